/*
 * Plays the opening splash as a chain of storyboards: PreFadeIn, FadeInLogo, FadeInText,
 * FadeInHold and FadeOut. It then activates the title level behind a loading screen with a
 * one-second fade.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;

namespace FarseerGames.DiverGame.Levels
{
    public partial class SplashScreen : DiverScreen
    {
        private DispatcherTimer timer;

        public SplashScreen()
        {
            InitializeComponent();
            Loaded += SplashScreen_Loaded;
        }

        private void SplashScreen_Loaded(object sender, RoutedEventArgs e)
        {
            // Each Completed handler is attached just before its storyboard begins and starts the
            // next one, so each stage waits for the previous one to finish.
            PreFadeIn.Completed += PreFadeIn_Completed;
            PreFadeIn.Begin();

        }

        void PreFadeIn_Completed(object sender, EventArgs e)
        {
            FadeInLogo.Completed += FadeInLogo_Completed;
            FadeInLogo.Begin();
        }

        void FadeInLogo_Completed(object sender, EventArgs e)
        {
            FadeInText.Completed += FadeInText_Completed;
            FadeInText.Begin();
        }

        public override void Initialize()
        {
            FarseerGames.FarseerGame.Game.Instance.FramerateVisibility = Visibility.Collapsed;
        }

        void FadeInText_Completed(object sender, EventArgs e)
        {
            FadeInHold.Completed += FadeInHold_Completed;
            FadeInHold.Begin();
        }

        void FadeInHold_Completed(object sender, EventArgs e)
        {
            FadeOut.Completed += FadeOut_Completed;
            FadeOut.Begin();
        }

        void FadeOut_Completed(object sender, EventArgs e)
        {
            // The TimeSpan of 0 days, 0 hours, 0 minutes, 0 seconds and 1000 milliseconds makes
            // the fade last one second.
            Game.Instance.Activate(new DiverLandingLevel(), new LoadingScreen(), new FadeTransition(new TimeSpan(0, 0, 0, 0, 1000)));
        }


    }
}
