/*
 * The first screen. It hides the framerate display and plays the logo fade once loaded. When the
 * fade ends, it activates the landing level together with a loading screen and a one-second fade
 * transition. The other IScreen members do nothing, so the storyboard alone drives this screen.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class SplashScreen : UserControl, IScreen
    {
        DispatcherTimer timer;
        public SplashScreen()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(SplashScreen_Loaded);
        }

        void SplashScreen_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is attached before Begin so that the end of the fade triggers the
            // handoff.
            FadeLogo.Completed += new EventHandler(FadeLogo_Completed);
            FadeLogo.Begin();
        }

        public bool Closing { get; set; }

        public FarseerGames.FarseerGame.ScreenSystem.Viewport Viewport { get; set; }

        public void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;
        }

        void FadeLogo_Completed(object sender, EventArgs e)
        {
            // Activates the landing level with a LoadingScreen and a 1000 ms FadeTransition.
            Game.Instance.Activate(new Screen(new DiverLandingLevel()), new Screen(new LoadingScreen()), new FadeTransition(TimeSpan.FromMilliseconds(1000)));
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

        public void Update(TimeSpan elapsedTime)
        {
        }

        public void Draw(float interpolationFactor)
        {
        }
    }
}
