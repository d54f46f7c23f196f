/*
 * Hosts the game. On construction it loads the saved GameState and tops it up to three level sets.
 * On load it scales the layout, mounts the shared Game control, registers every sound effect and
 * navigates to the splash screen. Menu buttons save state before handing a new screen, a loading
 * screen and the shared fade transition to Game.Instance.Activate. A two-step storyboard swaps the
 * title text: fade out, change the text, fade in. Page.Instance is the single page used by App,
 * and the FadeTransition the menus rely on is only created there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FarseerGames.FarseerGame;
using System.Windows.Media;
using FarseerGames.DiverGame2.IO;
using FarseerGames.DiverGame2.Levels;
using FarseerGames.FarseerGame.ScreenSystem;
using System.Windows.Input;
using FarseerGames.DiverGame2.UI;
using System.Text;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace FarseerGames.DiverGame2
{
    public partial class Page : UserControl
    {
        public FadeTransition FadeTransition { get; set; }
        public bool isLoggedIn = false;

        public Page()
        {
            InitializeComponent();
            this.Loaded += this.Page_Loaded;
            // Load before reading LevelSets, so an existing save is kept and only missing sets are
            // added.
            GameState.Load();

            // An empty state gets level sets 0 and 1 built from scratch.
            if (GameState.Instance.LevelSets.Count == 0)
            {
                LevelSets levelSets = new LevelSets();
                levelSets.InitializeLevelSet(0);
                levelSets.InitializeLevelSet(1);
                GameState.Instance.LevelSets = levelSets;
            }

            // A saved state with exactly two sets is given a third. This check also runs after the
            // branch above, so a fresh state that ends up with two sets receives set 2 as well.
            if (GameState.Instance.LevelSets.Count == 2)
            {
                GameState.Instance.LevelSets.InitializeLevelSet(2);
            }

            // Save right away so any sets added above persist even if the player leaves before any
            // menu action.
            GameState.Save();

            LevelManager.Instance.HighScoreThreshold = 75;
        }

        static Page instance;
        /// <summary>
        /// Created lazily on first access, together with a 500 ms fade transition. FadeTransition
        /// is set here rather than in the constructor, so only the instance returned by this
        /// property has one.
        /// </summary>
        public static Page Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Page();
                    instance.FadeTransition = new FadeTransition(new TimeSpan(0, 0, 0, 0, 500));
                }
                return instance;
            }
        }

        /// <summary>
        /// Uniform scale factor applied to SubLayoutRoot when the page loads. App sets it during
        /// startup.
        /// </summary>
        public double Scale { get; set; }

        /// <summary>
        /// Write-only; prefixes the value, so "3" shows as "Dive #3".
        /// </summary>
        public string CurrentDive
        {
            set
            {
                CurrentDiveTextBlock.Text = "Dive #" + value;
            }
        }
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The same factor is used for both axes, so 0.87 shrinks the whole layout to 87% of
            // its designed size without distortion.
            this.SubLayoutRoot.RenderTransform = new ScaleTransform() { ScaleX = Scale, ScaleY = Scale };

            // Menu controls start collapsed. The screens that come later are expected to reveal
            // them.
            this.SelectADive.Visibility = Visibility.Collapsed;
            this.QuickTips.Visibility = Visibility.Collapsed;
            this.CurrentDiveTextBlock.Visibility = Visibility.Collapsed;
            this.MainMenu.Visibility = Visibility.Collapsed;
            
            // When the check fails, only a message is shown and the game is never mounted or
            // initialized.
            if (!this.IsValidReferrer())
            {
                this.HandleInvalidReferrer();
                return;
            }

            // The shared Game control is placed in the visual tree before it is initialized.
            // Sounds are registered on its SoundPlayer only after that.
            this.GameRoot.Children.Add(FarseerGames.FarseerGame.Game.Instance);
            Game.Instance.Initialize();

            InitializeSounds();

            SplashScreen splashScreen = new SplashScreen();
            
            Game.Instance.Navigate(new Screen(splashScreen));
        }

        /// <summary>
        /// Builds one named MediaElement per effect from a relative path under /Contents/Sounds and
        /// registers it on the game's SoundPlayer under the integer value of its SoundType. Other
        /// code plays a sound through that key.
        /// </summary>
        void InitializeSounds()
        {
            MediaElement splashSmall = new MediaElement();
            splashSmall.SetValue(MediaElement.NameProperty, "splashSmall");
            splashSmall.Source = new Uri("/Contents/Sounds/SplashSmall.mp3", UriKind.Relative);

            MediaElement splashMedium = new MediaElement();
            splashMedium.SetValue(MediaElement.NameProperty, "splashMedium");
            splashMedium.Source = new Uri("/Contents/Sounds/SplashMedium.mp3", UriKind.Relative);
            // Zero buffering time for the medium and large splashes. The other elements keep the
            // default.
            splashMedium.BufferingTime = new TimeSpan(0, 0, 0);

            MediaElement splashLarge = new MediaElement();
            splashLarge.SetValue(MediaElement.NameProperty, "splashLarge");
            splashLarge.Source = new Uri("/Contents/Sounds/SplashLarge.mp3", UriKind.Relative);
            splashLarge.BufferingTime = new TimeSpan(0, 0, 0);

            MediaElement divingBoard = new MediaElement();
            divingBoard.SetValue(MediaElement.NameProperty, "divingBoard");
            divingBoard.Source = new Uri("/Contents/Sounds/DivingBoard3.mp3", UriKind.Relative);

            MediaElement respawn = new MediaElement();
            respawn.SetValue(MediaElement.NameProperty, "RespawnStart");
            respawn.Source = new Uri("/Contents/Sounds/Respawn.mp3", UriKind.Relative);

            // Same file as RespawnStart, but a separate element so the start and end effects have
            // their own keys and players.
            MediaElement respawn2 = new MediaElement();
            respawn2.SetValue(MediaElement.NameProperty, "RespawnEnd");
            respawn2.Source = new Uri("/Contents/Sounds/Respawn.mp3", UriKind.Relative);

            MediaElement bodyImpactSound = new MediaElement();
            bodyImpactSound.SetValue(MediaElement.NameProperty, "BodyImpact1");
            bodyImpactSound.Source = new Uri("/Contents/Sounds/BodyImpact/BodyImpact1.mp3", UriKind.Relative);

            MediaElement bodyImpactSound2 = new MediaElement();
            bodyImpactSound2.SetValue(MediaElement.NameProperty, "BodyImpact2");
            bodyImpactSound2.Source = new Uri("/Contents/Sounds/BodyImpact/BodyImpact2.mp3", UriKind.Relative);

            MediaElement pain1 = new MediaElement();
            pain1.SetValue(MediaElement.NameProperty, "Pain1");
            pain1.Source = new Uri("/Contents/Sounds/BodyImpact/Pain1.mp3", UriKind.Relative);

            MediaElement pain2 = new MediaElement();
            pain2.SetValue(MediaElement.NameProperty, "Pain2");
            pain2.Source = new Uri("/Contents/Sounds/BodyImpact/Pain2.mp3", UriKind.Relative);

            MediaElement pain3 = new MediaElement();
            pain3.SetValue(MediaElement.NameProperty, "Pain3");
            pain3.Source = new Uri("/Contents/Sounds/BodyImpact/Pain3.mp3", UriKind.Relative);

            MediaElement neckBreak = new MediaElement();
            neckBreak.SetValue(MediaElement.NameProperty, "NeckBreak1");
            neckBreak.Source = new Uri("/Contents/Sounds/BodyImpact/NeckBreak1.mp3", UriKind.Relative);

            MediaElement neckBreak2 = new MediaElement();
            neckBreak2.SetValue(MediaElement.NameProperty, "NeckBreak2");
            neckBreak2.Source = new Uri("/Contents/Sounds/BodyImpact/NeckBreak2.mp3", UriKind.Relative);

            MediaElement grunt = new MediaElement();
            grunt.SetValue(MediaElement.NameProperty, "Grunt1");
            grunt.Source = new Uri("/Contents/Sounds/BodyImpact/Grunt1.mp3", UriKind.Relative);

            MediaElement grunt2 = new MediaElement();
            grunt2.SetValue(MediaElement.NameProperty, "Grunt2");
            grunt2.Source = new Uri("/Contents/Sounds/BodyImpact/Grunt2.mp3", UriKind.Relative);

            MediaElement waves = new MediaElement();
            waves.SetValue(MediaElement.NameProperty, "Waves");
            waves.Source = new Uri("/Contents/Sounds/Background/Waves.mp3", UriKind.Relative);

            MediaElement buoy = new MediaElement();
            buoy.SetValue(MediaElement.NameProperty, "Buoy");

            buoy.Source = new Uri("/Contents/Sounds/BodyImpact/Buoy.mp3", UriKind.Relative);

            Game.Instance.SoundPlayer.Add((int)SoundType.SplashSmall, splashSmall);
            Game.Instance.SoundPlayer.Add((int)SoundType.SplashMedium, splashMedium);
            Game.Instance.SoundPlayer.Add((int)SoundType.SplashLarge, splashLarge);
            Game.Instance.SoundPlayer.Add((int)SoundType.DivingBoard, divingBoard);
            Game.Instance.SoundPlayer.Add((int)SoundType.RespawnStart, respawn);
            Game.Instance.SoundPlayer.Add((int)SoundType.RespawnEnd, respawn2);
            Game.Instance.SoundPlayer.Add((int)SoundType.Impact1, bodyImpactSound);
            Game.Instance.SoundPlayer.Add((int)SoundType.Impact2, bodyImpactSound2);
            Game.Instance.SoundPlayer.Add((int)SoundType.Pain1, pain1);
            Game.Instance.SoundPlayer.Add((int)SoundType.Pain2, pain2);
            Game.Instance.SoundPlayer.Add((int)SoundType.Pain3, pain3);
            Game.Instance.SoundPlayer.Add((int)SoundType.NeckBreak1, neckBreak);
            Game.Instance.SoundPlayer.Add((int)SoundType.NeckBreak2, neckBreak2);
            Game.Instance.SoundPlayer.Add((int)SoundType.Grunt1, grunt);
            Game.Instance.SoundPlayer.Add((int)SoundType.Grunt2, grunt2);
            Game.Instance.SoundPlayer.Add((int)SoundType.Buoy, buoy);
            Game.Instance.SoundPlayer.Add((int)SoundType.Waves, waves);
        }

        /// <summary>
        /// Holds the new title text while the fade-out runs. FadeOutTitle_Completed reads it.
        /// </summary>
        private string temporaryTitle;
        /// <summary>
        /// Does nothing when the text is already shown. Otherwise it stores the text and starts the
        /// fade-out. The swap and fade-in happen in FadeOutTitle_Completed.
        /// </summary>
        public void TransitionTitleTo(string text)
        {
            if (text == Title.Text) return;
            temporaryTitle = text;
            this.FadeOutTitle.Completed += this.FadeOutTitle_Completed;
            this.FadeOutTitle.Begin();
        }

        private void FadeOutTitle_Completed(object sender, EventArgs e)
        {
            // Unsubscribe first so the handler runs once per transition and does not stack up on
            // later calls.
            this.FadeOutTitle.Completed -= this.FadeOutTitle_Completed;
            this.Title.Text = temporaryTitle;
            this.FadeInTitle.Begin();
        }

        #region Page Utility
        private bool IsValidReferrer()
        {
            return true;
        }

        /// <summary>
        /// Replaces the game with a single line of white text in GameRoot.
        /// </summary>
        private void HandleInvalidReferrer()
        {
            TextBlock textBlock = new TextBlock();
            textBlock.Text = "Please Visit www.divergame.example to play Diver";
            textBlock.Foreground = new SolidColorBrush(Colors.White);
            this.GameRoot.Children.Add(textBlock);
        }
        #endregion

        #region UI Events
        private void Sound_Click(object sender, RoutedEventArgs e)
        {
            // The button's state is inverted: a button that is on gives Mute(false), so sound
            // plays.
            Game.Instance.SoundPlayer.Mute(!((SoundButton)sender).IsOn);
        }

        /// <summary>
        /// Saves progress, then activates the landing level behind a loading screen with the shared
        /// fade.
        /// </summary>
        private void MainMenu_Click(object sender, RoutedEventArgs e)
        {
            GameState.Save();
            Game.Instance.Activate(new Screen(new DiverLandingLevel()), new Screen(new LoadingScreen()), this.FadeTransition);
            // The level index is reset after the activation call.
            LevelManager.Instance.ResetIndex();
        }

        /// <summary>
        /// Points LevelManager at level set 1 and opens the selector on that same set. The two
        /// indexes must stay matched.
        /// </summary>
        private void SelectADive_Click(object sender, RoutedEventArgs e)
        {
            GameState.Save();
            LevelManager.Instance.Initialize(GameState.Instance.LevelSets[1]);
            FarseerGames.DiverGame2.Levels.LevelSelector levelSelector = new LevelSelector();
            levelSelector.CurrentLevelSetIndex = 1;
            Game.Instance.Activate(new Screen(levelSelector), new Screen(new LoadingScreen()), this.FadeTransition);
        }

        private void DiverTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Opens the external page in a browser window targeted by the name "blank". Repeated
            // clicks reuse that named window.
            HtmlPage.Window.Navigate(new Uri("http://www.divergame.example/Krashlander"), "blank");
        }

        /// <summary>
        /// Builds seven numbered tips, separated by blank lines, and shows them in a modal,
        /// centered message box with a Close button.
        /// </summary>
        private void QuickTips_Click(object sender, RoutedEventArgs e)
        {
            UI.MessageBox messageBox = new UI.MessageBox();
            StringBuilder message = new StringBuilder();

            message.AppendLine("1.	Use deliberate, controlled mouse movements. Flailing your mouse around like a mad-man will get you nowhere.  A track-pad is not recommended");
            message.AppendLine("");
            message.AppendLine("2.	Your dive score is based solely on how cleanly you enter the water. 100 is a perfect dive, 0 is a perfect belly-flop.");
            message.AppendLine("");
            message.AppendLine("3.	Feet first dives count!");
            message.AppendLine("");
            message.AppendLine("4.	Your horizontal dive distance is heavily influenced by where you hit the diving board.  The closer to the end of the diving board, the further you will go.");
            message.AppendLine("");
            message.AppendLine("5.   Try to hit the diving board feet first, crouch as the board springs downward, then swipe your mouse in an arc up and to the right (if diving to the right) as the diving board springs upward.");
            message.AppendLine("");
            message.AppendLine("6.   You can hit and bounce of any rock safely if you do so feet first.  This can sometimes help you save a dive gone bad.");
            message.AppendLine("");
            message.AppendLine("7.   Try not to get frustrated when first learning to dive. It's a skill and takes practice but it's worth it once you nail your first long distance dive.");

            messageBox.Show(message.ToString(), "Close", DialogStyle.Modal, TextAlignment.Center, 14, 620, 520);
        }
        #endregion
    }
}
