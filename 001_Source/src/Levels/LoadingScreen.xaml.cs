/*
 * Screen passed to Game.Instance.Activate by LevelManager.LoadLevel while a level loads; its
 * Initialize only makes the framerate display visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FarseerGames.FarseerGame;

namespace FarseerGames.DiverGame.Levels
{
	public partial class LoadingScreen : DiverScreen
	{
        DispatcherTimer timer;

		public LoadingScreen()
		{
			InitializeComponent();
		}

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Visible;
        }
    }
}
