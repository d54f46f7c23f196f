/*
 * Hosts the game as a lazily created singleton page and wires up its startup. The constructor
 * loads GameState, creates level sets 0 and 1 when none are stored, and saves. On Loaded it scales
 * the layout, adds Game.Instance to GameRoot, initializes it, registers every sound with the
 * game's SoundPlayer under its Sound key, and navigates to the splash screen. Screens reach back
 * through Page.Instance to use the shared FadeTransition, toggle the SelectADive and MainMenu
 * buttons, and call TransitionTitleTo. The button handlers save GameState before activating the
 * main landing level or the level selector.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using FarseerGames.DiverGame.Levels;
using FarseerGames.DiverGame.UI;

using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.FarseerGame.SoundSystem;
using FarseerGames.DiverGame.IO;

namespace FarseerGames.DiverGame
{
    public partial class Page : UserControl
    {

        /// <summary>
        /// Backing field for Instance; it stays null until the first access.
        /// </summary>
        private static Page instance;

        public FadeTransition FadeTransition { get; set; }

        public static Page Instance
        {
            get {
                // Created on first access, together with the transition the screens reuse for
                // activation.
                if (instance == null)
                {
                    instance = new Page();
                    // The fade lasts 500 ms.
                    instance.FadeTransition = new FadeTransition(new TimeSpan(0, 0, 0, 0, 500));
                }
                return instance;
            }
        }

        public double Scale { get; set; }

        public Page()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(Page_Loaded);
            // Stored state is loaded first, so default level sets are created only when nothing
            // was stored.
            GameState.Load();
            if (GameState.Instance.LevelSets.Count == 0)
            {
                var levelSets = new LevelSets();
                // Set 1 is the one the level selector opens and the one its reset rebuilds.
                levelSets.InitializeLevelSet(0);
                levelSets.InitializeLevelSet(1);
                GameState.Instance.LevelSets = levelSets;
            }
            // Saving runs on every start, so freshly created defaults are persisted immediately.
            GameState.Save();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Scale is applied only here, so it must be set before the page loads; later changes
            // are not picked up.
            SubLayoutRoot.RenderTransform = new ScaleTransform { ScaleX = Scale, ScaleY = Scale };
            // Both buttons stay hidden until a screen shows them; LevelSelector.Activate shows
            // MainMenu, for example.
            SelectADive.Visibility = Visibility.Collapsed;
            MainMenu.Visibility = Visibility.Collapsed;
            //Check for a valid referrer, and if so, create Game and play !
            if (!IsValidReferrer())
            {
                HandleInvalidReferrer();
            }
            else
            {
                // Game is added to the visual tree and initialized before sounds are registered
                // and before the first screen is navigated to.
                GameRoot.Children.Add(Game.Instance);
                Game.Instance.Initialize();
                InitializeSounds();
                var splashScreen = new SplashScreen();
                Game.Instance.Navigate(splashScreen);
            }
        }

        private void InitializeSounds()
        {
            // Each MediaElement is built with a name and a relative source path, and is registered
            // below under its Sound key.
            var splashSmall = new MediaElement { Name = "splashSmall", Source = new Uri(@"/Contents/Sounds/SplashSmall.mp3", UriKind.RelativeOrAbsolute) };
            var splashMedium = new MediaElement { Name = "splashMedium", Source = new Uri(@"/Contents/Sounds/SplashMedium.mp3", UriKind.RelativeOrAbsolute), BufferingTime = new TimeSpan(0, 0, 0) };
            var splashLarge = new MediaElement { Name = "splashLarge", Source = new Uri(@"/Contents/Sounds/SplashLarge.mp3", UriKind.RelativeOrAbsolute), BufferingTime = new TimeSpan(0, 0, 0) };
            var divingBoard = new MediaElement { Name = "divingBoard", Source = new Uri(@"/Contents/Sounds/DivingBoard3.mp3", UriKind.RelativeOrAbsolute) };
            // RespawnStart and RespawnEnd use the same file but separate elements, so each has its
            // own key in SoundPlayer.
            var respawnStart = new MediaElement { Name = "RespawnStart", Source = new Uri(@"/Contents/Sounds/Respawn.mp3", UriKind.RelativeOrAbsolute) };
            var respawnEnd = new MediaElement { Name = "RespawnEnd", Source = new Uri(@"/Contents/Sounds/Respawn.mp3", UriKind.RelativeOrAbsolute) };
            var bodyImpact1 = new MediaElement { Name = "BodyImpact1", Source = new Uri(@"/Contents/Sounds/BodyImpact/BodyImpact1.mp3", UriKind.RelativeOrAbsolute) };
            var bodyImpact2 = new MediaElement { Name = "BodyImpact2", Source = new Uri(@"/Contents/Sounds/BodyImpact/BodyImpact2.mp3", UriKind.RelativeOrAbsolute) };
            var pain1 = new MediaElement { Name = "Pain1", Source = new Uri(@"/Contents/Sounds/BodyImpact/Pain1.mp3", UriKind.RelativeOrAbsolute) };
            var pain2 = new MediaElement { Name = "Pain2", Source = new Uri(@"/Contents/Sounds/BodyImpact/Pain2.mp3", UriKind.RelativeOrAbsolute) };
            var pain3 = new MediaElement { Name = "Pain3", Source = new Uri(@"/Contents/Sounds/BodyImpact/Pain3.mp3", UriKind.RelativeOrAbsolute) };
            var neckBreak1 = new MediaElement { Name = "NeckBreak1", Source = new Uri(@"/Contents/Sounds/BodyImpact/NeckBreak1.mp3", UriKind.RelativeOrAbsolute) };
            var neckBreak2 = new MediaElement { Name = "NeckBreak2", Source = new Uri(@"/Contents/Sounds/BodyImpact/NeckBreak2.mp3", UriKind.RelativeOrAbsolute) };
            var grunt1 = new MediaElement { Name = "Grunt1", Source = new Uri(@"/Contents/Sounds/BodyImpact/Grunt1.mp3", UriKind.RelativeOrAbsolute) };
            var grunt2 = new MediaElement { Name = "Grunt2", Source = new Uri(@"/Contents/Sounds/BodyImpact/Grunt2.mp3", UriKind.RelativeOrAbsolute) };
            var waves = new MediaElement { Name = "Waves", Source = new Uri(@"/Contents/Sounds/Background/Waves.mp3", UriKind.RelativeOrAbsolute) };
            var buoy = new MediaElement { Name = "Buoy", Source = new Uri(@"/Contents/Sounds/BodyImpact/Buoy.mp3", UriKind.RelativeOrAbsolute) };
            // Screens play these sounds by casting a Sound value to int, as LevelSelector does
            // with Sound.Waves and Sound.Pain2.
            Game.Instance.SoundPlayer.Add((int)Sound.SplashSmall, splashSmall);
            Game.Instance.SoundPlayer.Add((int)Sound.SplashMedium, splashMedium);
            Game.Instance.SoundPlayer.Add((int)Sound.SplashLarge, splashLarge);
            Game.Instance.SoundPlayer.Add((int)Sound.DivingBoard, divingBoard);
            Game.Instance.SoundPlayer.Add((int)Sound.RespawnStart, respawnStart);
            Game.Instance.SoundPlayer.Add((int)Sound.RespawnEnd, respawnEnd);
            Game.Instance.SoundPlayer.Add((int)Sound.BodyImpact1, bodyImpact1);
            Game.Instance.SoundPlayer.Add((int)Sound.BodyImpact2, bodyImpact2);
            Game.Instance.SoundPlayer.Add((int)Sound.Pain1, pain1);
            Game.Instance.SoundPlayer.Add((int)Sound.Pain2, pain2);
            Game.Instance.SoundPlayer.Add((int)Sound.Pain3, pain3);
            Game.Instance.SoundPlayer.Add((int)Sound.NeckBreak1, neckBreak1);
            Game.Instance.SoundPlayer.Add((int)Sound.NeckBreak2, neckBreak2);
            Game.Instance.SoundPlayer.Add((int)Sound.Grunt1, grunt1);
            Game.Instance.SoundPlayer.Add((int)Sound.Grunt2, grunt2);
            Game.Instance.SoundPlayer.Add((int)Sound.Buoy, buoy);
            Game.Instance.SoundPlayer.Add((int)Sound.Waves, waves);
        }

        private string temporaryTitle;

        public void TransitionTitleTo(string text)
        {
            // Asking for the title already shown does nothing, so no fade runs.
            if (text == Title.Text) return;
            // The new text is held until the fade-out completes.
            temporaryTitle = text;
            // The title text is swapped only once the fade-out storyboard finishes.
            FadeOutTitle.Completed += FadeOutTitle_Completed;
            FadeOutTitle.Begin();
        }

        private void FadeOutTitle_Completed(object sender, EventArgs e)
        {
            // Unsubscribing here means each subscription made in TransitionTitleTo fires once, not
            // again on later fades.
            FadeOutTitle.Completed -= FadeOutTitle_Completed;
            Title.Text = temporaryTitle;
            FadeInTitle.Begin();
        }


        private bool IsValidReferrer()
        {
            return true; // allowing free play, no longer checking for valid referrer
        }

        private void HandleInvalidReferrer()
        {
            // The message includes the referrer text and is added directly to GameRoot instead of
            // the game.
            var text = new TextBlock
            {
                Text = "Please Visit www.games.example to play Diver (" + Referrer.Text + "is not valid)",
                Foreground = new SolidColorBrush(Colors.White)
            };
            GameRoot.Children.Add(text);
        }

        private void Sound_Click(object sender, RoutedEventArgs e)
        {
            // A button that is switched off mutes all sound, and switching it back on unmutes.
            Game.Instance.SoundPlayer.Mute(!((SoundButton)sender).IsOn);
        }

        private void MainMenu_Click(object sender, RoutedEventArgs e)
        {
            // Progress is saved before leaving the current screen.
            GameState.Save();
            Game.Instance.Activate(new DiverLandingLevel(), new LoadingScreen(), FadeTransition);
            // The level index is reset after the landing level is activated.
            LevelManager.Instance.ResetIndex();
        }

        private void SelectADive_Click(object sender, RoutedEventArgs e)
        {
            GameState.Save();
            var ls = new LevelSelector();
            // Level set 1 matches the set that LevelSelector's reset clears.
            ls.CurrentLevelSetIndex = 1;
            Game.Instance.Activate(ls, new LoadingScreen(), FadeTransition);
        }

        private void DiverTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens an external page in the browser.
            HtmlPage.Window.Navigate(new Uri("http://www.games.example/krashlander", UriKind.Absolute), "blank");
        }
    }
}
