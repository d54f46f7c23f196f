/*
 * Builds and runs the title level, which is a live diver scene with no navigation, no scoring and
 * no start message, plus Play, How to Play and full-screen controls. Initialize fills one
 * DiverLevelState through the SetLandscape, SetSpringBoards, SetBuoys and SetDiver helpers and
 * then hands it to SetState. On load, a first-run question can lead to a tutorial offer, whose
 * answer may load the first tutorial level directly. The Play and How to Play handlers pick a
 * level set and fade to a LevelSelector. Activate re-arms those handlers each time the level is
 * shown.
 */
using System;
using System.Windows.Controls;
using System.Windows.Shapes;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.DiverGame.IO;
using FarseerGames.DiverGame.UI;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using System.Reflection;

namespace FarseerGames.DiverGame.Levels
{
    public partial class DiverLandingLevel : DiverLevel
    {
        /// <summary>
        /// Together with howToPlayClicked, this is set on the first click and cleared in Activate,
        /// so repeated clicks start only one transition until the level is shown again.
        /// </summary>
        private bool playClicked;
        private bool howToPlayClicked;
        /// <summary>
        /// The Set* helpers fill this during Initialize; it is passed to SetState only after they
        /// are all done.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();
        /// <summary>
        /// Holds the last path looked up by SetLandscape and is null once that loop ends.
        /// </summary>
        private Path landscapePath;
        private double originalScale;

        public DiverLandingLevel()
        {
            InitializeComponent();
            layoutRoot = LayoutRoot;
            IsNavigationEnabled = false;
            Loaded += DiverLandingLevel_Loaded;
        }

        private void DiverLandingLevel_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The question appears only while the saved state says the game has never been played.
            if(!GameState.Instance.HasPlayedBefore)
            {
                MessageBox messageBox = new MessageBox();
                messageBox.Closed += playedBeforeMessageBox_Closed;
                messageBox.Show("Have you played this game before?", "No", "Yes", DialogStyle.Modal);    
            }
               
            System.Windows.Application.Current.Host.Content.FullScreenChanged += Content_FullScreenChanged;
 
        }

        void playedBeforeMessageBox_Closed(object sender, EventArgs e)
        {
            // The flag is set and saved before the answer is read, so the question is not asked
            // again whatever the reply.
            GameState.Instance.HasPlayedBefore = true;
            GameState.Save();

            MessageBox messageBox = sender as MessageBox;
            // Only a No answer leads on to the tutorial offer; any other result ends the dialog
            // chain here.
            if(messageBox.DialogResult == MessageBox.YesNoDialogResult.No)
            {
                messageBox = new MessageBox();
                messageBox.Closed += tutorialOkMessageBox_Closed;
                messageBox.Show("Ok, then let's learn how to jump off cliffs!", "Ok", "No Thanks", DialogStyle.Modal);
            }
        }

        void tutorialOkMessageBox_Closed(object sender, EventArgs e)
        {
            MessageBox messageBox = sender as MessageBox;
            // A No here skips the level selector and loads level 0 of level set 0 straight away.
            if (messageBox.DialogResult == MessageBox.YesNoDialogResult.No)
            {
                LevelManager.Instance.Initialize(GameState.Instance.LevelSets[0]);
                LevelManager.Instance.LoadLevel(0);     
           }
        }

        public override void Initialize()
        {
            FarseerGames.FarseerGame.Game.Instance.FramerateVisibility = System.Windows.Visibility.Collapsed;
            // Like the buoy positions, the start point is written in screen coordinates and
            // converted with ConvertUnits.ToSimUnits.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(249f, 243f);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = false;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.IsScoringEnabled = false;
            // The wave range is symmetric around zero, -6 to 6 with a step of 2, whereas the
            // DiverLevelState defaults leave all three at 0.
            diverLevelState.WaveGeneratorMax = 6f;
            diverLevelState.WaveGeneratorMin = -6f;
            diverLevelState.WaveGeneratorStep = 2f;
            // All four helpers write into diverLevelState, so they must run before SetState
            // receives it.
            SetLandscape();
            SetSpringBoards();
            SetBuoys();
            SetDiver();

            SetState(diverLevelState);
            // A ZIndex of 5000 places both texts above canvas children with a lower ZIndex, such
            // as the score panel at 1000.
            txtCreatedBy.SetValue(Canvas.ZIndexProperty, 5000);
            txtVersion.SetValue(Canvas.ZIndexProperty, 5000);

            // get the version
            Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // An assembly full name has the form "Name, Version=…, Culture=…, PublicKeyToken=…",
            // so part 1 is " Version=…", with a leading space, and the Replace turns it into "
            // Version: …".
            string[] verParts = assembly.FullName.Split(',');
            string ver = verParts[1];    
            base.Initialize();
            txtVersion.Text = ver.Replace("=", ": ");
        }

        

        private void SetSpringBoards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }

        private void SetBuoys()
        {
            BuoysState buoysState = new BuoysState();
            // Each anchor sits at y 620 with its buoy 40 higher at y 580 and 10 further out: the
            // left pair uses x 380 and 390, the right pair x 270 and 260.
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(380, 620);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(390, 580);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(270, 620);
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(260, 580);
            diverLevelState.BuoysState = buoysState;
        }

        private void SetDiver()
        {
            DiverState diverState = new DiverState();
            diverState.IsFootAnchored = false;
            diverLevelState.DiverState = diverState;
        }

        public override void Activate()
        {
            // Clearing both guards here lets Play and How to Play work again after a return to
            // this level.
            playClicked = false;
            howToPlayClicked = false;
            base.Activate();
            // The main menu and dive selection panels on Page are hidden while this level is
            // showing.
            Page.Instance.MainMenu.Visibility = System.Windows.Visibility.Collapsed;
            Page.Instance.SelectADive.Visibility = System.Windows.Visibility.Collapsed;
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            // Paths named Landscape0, Landscape1 and so on are read in order until a name is not
            // found, so a gap in the numbering ends the search.
            int i = 0;
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + i);
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // Only the first path, Landscape0, is marked as the start platform.
                if(i == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                // Because this assignment is inside the loop, a missing Landscape0 leaves
                // LandscapeSystemState unset, which means null.
                diverLevelState.LandscapeSystemState = landscapeSystemState;

                i++;
                landscapePath = (Path) LayoutRoot.FindName("Landscape" + i);
            }
        }

        public override void Update(TimeSpan elapsedTime)
        {

            base.Update(elapsedTime);
        }

        public override void Draw(TimeSpan elapsedTime)
        {
            base.Draw(elapsedTime);
        }


        private void Play_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Ignores any further releases until Activate clears the flag.
            if (playClicked) return;
            playClicked = true;

            // Play uses level set 1 and gives the selector the same index, while How to Play uses
            // set 0.
            LevelManager.Instance.Initialize(GameState.Instance.LevelSets[1]);
            LevelSelector levelSelector = new LevelSelector();
            levelSelector.CurrentLevelSetIndex = 1;
            Game.Instance.Activate(levelSelector, Page.Instance.FadeTransition);
         
        }

        private void Play_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The text turns yellow while the pointer is over it and back to black when it leaves.
            Play.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Yellow);
        }

        private void Play_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Play.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        }

        private void Play_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void txtComingSoon_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ShowStartButton();
        }

        private void HowToPlay_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (howToPlayClicked) return;
            howToPlayClicked = true;

            // Opens the selector on level set 0, the same set that the first-run tutorial path
            // loads.
            LevelManager.Instance.Initialize(GameState.Instance.LevelSets[0]);
            LevelSelector levelSelector = new LevelSelector();
            levelSelector.CurrentLevelSetIndex = 0;
            Game.Instance.Activate(levelSelector, Page.Instance.FadeTransition);
        }

        private void HowToPlay_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            HowToPlay.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Yellow);
        }

        private void HowToPlay_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            HowToPlay.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
        }

        private void FullScreen_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Application.Current.Host.Content.IsFullScreen = true;
        }

        void Content_FullScreenChanged(object sender, EventArgs e)
        {
        }
      

    }
}
