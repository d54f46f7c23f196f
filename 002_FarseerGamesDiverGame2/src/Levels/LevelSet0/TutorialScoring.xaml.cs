/*
 * Builds a tutorial level that explains scoring through a paged message panel and then lets the
 * player practice a dive. Initialize fills one DiverLevelState with buoys, landscape shapes found
 * in the XAML, a springboard system and an unanchored diver, applies it with SetState and then
 * runs the base initialization. Once the control loads, navigation and the start button are hidden
 * and the message panel is shown. Each page change runs UpdateTutorial, which at index 6 turns on
 * input, scoring and the start button. Starting a dive hides the panel, and completing the panel
 * moves to the next level when one is valid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.DiverGame2.UI;

using FarseerGames.DiverGame2.GameObjects;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame;
namespace FarseerGames.DiverGame2.Levels
{
    public partial class TutorialScoring : DiverLevel
    {
        MessagePanel messagePanel;
        int state;
        SpringboardGameObject gameSpringboard1;
        SpringboardGameObject gameSpringboard2;
        /// <summary>
        /// Holds the most recent FindName result from SetLandscape, so it is null once the scan has
        /// finished.
        /// </summary>
        Path landscapePath;

        /// <summary>
        /// Built up by SetBuoys, SetLandscape, SetDivingBoards and SetDiver before Initialize
        /// passes it to SetState, so those calls must come first.
        /// </summary>
        DiverLevelState diverLevelState = new DiverLevelState();
        float landscapeFrictionCoeficient = .95f;
        float landscapeRestitutionCoeficient = .4f;

        public TutorialScoring()
        {
            InitializeComponent();
            layoutRoot = LayoutRoot;
        }

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;

            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();


            diverLevelState.Id = 7;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame2.Scene4";
            // The diver starts at pixel point (502, 300), converted to simulation units like every
            // other position here.
            diverLevelState.DiverStartPosition = FarseerGames.FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(502, 300);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.MessageTitle = "First Dive";
            // The wave generator range runs from -2 to 2 pixels in steps of 1, each converted to
            // simulation units.
            diverLevelState.WaveGeneratorMax = ConvertUnits.ToSimUnits(2);
            diverLevelState.WaveGeneratorMin = ConvertUnits.ToSimUnits(-2);
            diverLevelState.WaveGeneratorStep = ConvertUnits.ToSimUnits(1f);
            SetState(diverLevelState);


            // Hiding page UI and showing the message panel wait for Loaded, when the page elements
            // exist.
            Loaded += TutorialScoring_Loaded;
            ShowNextPrevious = false;

            base.Initialize();
            // After base initialization has placed the diver, the foot body's previous position is
            // set equal to its current position.
            diverGameObject.Diver.footAppendage.Body._previousPosition = diverGameObject.Diver.footAppendage.Body.Position;
        }

        private void TutorialScoring_Loaded(object sender, RoutedEventArgs e)
        {
            HideLevelNavigationPanel();
            HideStartButton();
            SetMessages();
            DisableReset = true;
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;
            Page.Instance.QuickTips.Visibility = Visibility.Collapsed;
            Page.Instance.CurrentDiveTextBlock.Visibility = Visibility.Collapsed;
        }

        public override void Activate()
        {
            // Runs after the base activation, so these three page elements end up collapsed on
            // every activation, not only on the first load.
            base.Activate();
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;
            Page.Instance.QuickTips.Visibility = Visibility.Collapsed;
            Page.Instance.CurrentDiveTextBlock.Visibility = Visibility.Collapsed;
        }

        void SetMessages()
        {
            messagePanel = new MessagePanel();
            messagePanel.Title = "Scoring and Tips";
            messagePanel.Complete += new RoutedEventHandler(messagePanel_Complete);
            messagePanel.Add("You are scored on a scale of 0 to 100 based on how cleanly you enter the water.  You can enter head-first or feet-first.  (Try to avoid belly-first.)");
            messagePanel.Add("To successfully COMPLETE a dive, you must land between the buoys with a dive-score greater than 75.");
            messagePanel.Add("Some final tips. . .");
            messagePanel.Add("Use very controlled and deliberate mouse-movement.  It's very easy to 'panic' and loose control of the dive. ");
            messagePanel.Add("Do your best to keep the mouse inside the game window.  To far outside the window and the mouse will have no affect.");
            messagePanel.Add("That's it . . .   Wait!, one last thing . . . Dive Well! ");
            messagePanel.Add("Press the play button to practice diving or click 'Main Menu' for some real dives.");
            messagePanel.Show(Page.Instance.HeaderCanvas);
            // Subscribed after Show, so a message change raised while the panel is being shown
            // does not reach UpdateTutorial.
            messagePanel.MessageChanged += new RoutedEventHandler(messagePanel_MessageChanged);

        }

        void messagePanel_MessageChanged(object sender, RoutedEventArgs e)
        {
            UpdateTutorial();
        }

        private void SetDiver()
        {
            DiverState diverState = new DiverState();
            diverState.IsFootAnchored = false;
            diverLevelState.DiverState = diverState;
        }

        /// <summary>
        /// With offset 525 and anchorOffset 75, the left buoy sits at x 535 and the right at x 600,
        /// both at y 539. The anchors sit 50 pixels lower, at x 525 and 610.
        /// </summary>
        private void SetBuoys()
        {
            BuoysState buoysState = new BuoysState();
            float offset = 525;
            float anchorOffset = 75;
            float ypos = 50;
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(offset + anchorOffset, 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(offset + anchorOffset + 10, 539 + ypos);

            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(offset, 539 + ypos);

            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(offset + 10, 539);
            diverLevelState.BuoysState = buoysState;
        }

        /// <summary>
        /// Gives the level a springboard system with no springboards added to it.
        /// </summary>
        private void SetDivingBoards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();

            SpringboardState springboardState = new SpringboardState();
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }
        /// <summary>
        /// Looks up Landscape0, Landscape1 and so on, stopping at the first missing name, so a gap
        /// in the numbering ends the scan. If Landscape0 is absent, the level state's landscape
        /// system is never assigned.
        /// </summary>
        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int count = 0;
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + count.ToString());
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // Only the first shape found is marked as the starting platform.
                if (count == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                diverLevelState.LandscapeSystemState = landscapeSystemState;
                count++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + count.ToString());
            }
        }

        public override void Update(TimeSpan elapsedTime)
        {
            base.Update(elapsedTime);
        }

        public override void Draw(float interpolationFactor)
        {

            base.Draw(interpolationFactor);
        }

        public override void Deactivate()
        {
            // Hides the panel before base deactivation, so it does not stay in the header canvas
            // after the level is left.
            messagePanel.Hide(Page.Instance.HeaderCanvas);
            base.Deactivate();
        }

        void messagePanel_Complete(object sender, RoutedEventArgs e)
        {
            // Advances only when the level manager reports a valid next level; otherwise
            // completing the panel does nothing.
            if (LevelManager.Instance.NextLevelIsValid)
                LevelManager.Instance.Next();
        }

        public void UpdateTutorial()
        {

            // Index 0 does nothing. Index 6 switches from reading to practice: the diver is
            // unanchored and reset, then input, scoring, the start button and resetting are
            // enabled. Index 7 disables the continue button so the panel cannot advance further.
            switch (messagePanel.CurrentIndex)
            {
                case 0:
                    break;

                case 6:
                    state = 1;
                    // The Started handler hides the panel when the first practice dive begins.
                    Started += TutorialScoring_Started;
                    diverGameObject.IsFootAnchored = false;
                    Reset();

                    MouseInputEnabled = true;                    
                    IsScoringEnabled = true;
                    ShowStartButton();
                    DisableReset = false;
                    break;
                case 7:

                    messagePanel.ContinueButton.Enabled = false;

                    break;

            }//case

        }

        void TutorialScoring_Started(object sender, RoutedEventArgs e)
        {

            messagePanel.Hide(Page.Instance.HeaderCanvas);
            // Unsubscribes itself, so one subscription hides the panel only once.
            Started -= TutorialScoring_Started;
        }

    }
}
