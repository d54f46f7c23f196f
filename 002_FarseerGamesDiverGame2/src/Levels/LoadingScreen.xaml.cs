/*
 * A UserControl that takes part in the screen system as an IScreen. Its Initialize hides the
 * game's framerate display, and its activation, update, draw and dispose hooks do nothing, so the
 * screen only shows its XAML content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.FarseerGame;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class LoadingScreen : UserControl, IScreen
    {
        private System.Windows.Threading.DispatcherTimer timer;
        public LoadingScreen()
        {
            InitializeComponent();
        }

        #region IScreen Members

        public bool Closing { get; set; }

        public FarseerGames.FarseerGame.ScreenSystem.Viewport Viewport { get; set; }

        public void Initialize()
        {
            // Collapsed hides the framerate display and removes it from layout, and nothing in
            // this class shows it again.
            Game.Instance.FramerateVisibility = Visibility.Collapsed;
        }

        public void Activate()
        {
        }

        public void Deactivate()
        {
        }

        public void Dispose()
        {
        }

        #endregion

        public void Update(TimeSpan elapsedTime)
        {
        }

        public void Draw(float interpolationFactor)
        {
        }
    }
}
