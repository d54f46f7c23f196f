/*
 * Runs the scoring tutorial. Initialize fills a DiverLevelState with buoys, a background scene,
 * landscape read from numbered XAML paths and an unanchored diver, then passes it to SetState
 * before the base initialization. Once the control loads, a MessagePanel with seven messages is
 * shown, and each message change calls UpdateTutorial. Reaching the last message turns on scoring,
 * mouse input, reset and the start button for a practice dive; the first Started event after that
 * hides the panel and unsubscribes itself. Completing the panel moves to the next level if
 * LevelManager reports one.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.DiverGame.UI;

namespace FarseerGames.DiverGame.Levels
{
    public partial class TutorialScoring : DiverLevel
    {
        /// <summary>
        /// Level description filled by the Set* helpers and Initialize before SetState.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();
        /// <summary>
        /// Built in the Loaded handler, so it is null before the control has loaded.
        /// </summary>
        private MessagePanel messagePanel;

        private float landscapeFrictionCoeficient = 0.95f;
        private float landscapeRestitutionCoeficient = 0.4f;
        private int state;
        private SpringboardGameObject gameSpringboard1;
        private SpringboardGameObject gameSpringboard2;

        private Path landscapePath;




        public TutorialScoring()
        {
            InitializeComponent();
            layoutRoot = LayoutRoot;
        }
        /// <summary>
        /// Scoring is not set in the level state here; UpdateTutorial turns it on at the last
        /// message.
        /// </summary>
        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = System.Windows.Visibility.Collapsed;

            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();
            diverLevelState.Id = 7;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";

            // Start position given in pixels (502, 300) and converted to simulation units.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(502, 300);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.MessageTitle = "First Dive";

            diverLevelState.WaveGeneratorMax = 2f;
            diverLevelState.WaveGeneratorMin = -2f;
            diverLevelState.WaveGeneratorStep = 1f;


            SetState(diverLevelState);
            Loaded += new RoutedEventHandler(TutorialScoring_Loaded);

            ShowNextPrevious = false;
            base.Initialize();
        }
        /// <summary>
        /// Navigation, the start button and reset stay off until UpdateTutorial reaches message
        /// index 6.
        /// </summary>
        void TutorialScoring_Loaded(object sender, RoutedEventArgs e)
        {
            HideLevelNavigationPanel();
            HideStartButton();

            SetMessages();
            DisableReset = true;
            Page.Instance.SelectADive.Visibility = System.Windows.Visibility.Collapsed;

        }
        public override void Activate()
        {
            base.Activate();
            // Collapsed after base.Activate, so the dive selector is hidden on every activation.
            Page.Instance.SelectADive.Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// The order of the Add calls defines CurrentIndex; index 6, the play-button message, is
        /// the one UpdateTutorial uses to start practice.
        /// </summary>
        private void SetMessages()
        {
            messagePanel = new MessagePanel();
            messagePanel.Title = "Scoring and Tips";
            messagePanel.Complete += new RoutedEventHandler(messagePanel_Complete);
            messagePanel.Add("You are scored on a scale of 0 to 10 based on how cleanly you enter the water.  You can enter head-first or feet-first.  (Try to avoid belly-first.)");
            messagePanel.Add("To successfully COMPLETE a dive, you must land between the buoys with a dive-score greater than 7.5.");
            messagePanel.Add("Some final tips. . .");
            messagePanel.Add("Use very controlled and deliberate mouse-movement.  It's very easy to 'panic' and loose control of the dive. ");
            messagePanel.Add("Do your best to keep the mouse inside the game window.  To far outside the window and the mouse will have no affect.");
            messagePanel.Add("That's it . . .   Wait!, one last thing . . . Dive Well! ");
            messagePanel.Add("Press the play button to practice diving or click 'Main Menu' for some real dives.");
            messagePanel.Show(Page.Instance.HeaderCanvas);
            // Subscribed after Show, so only message changes made after display reach
            // UpdateTutorial.
            messagePanel.MessageChanged += new RoutedEventHandler(messagePanel_MessageChanged);
        }
        private void messagePanel_MessageChanged(object sender, RoutedEventArgs e)
        {
            UpdateTutorial();
        }
        private void SetDiver()
        {
            DiverState diverState = new DiverState();
            // Feet are free from the start in this level.
            diverState.IsFootAnchored = false;
            diverLevelState.DiverState = diverState;
        }

        /// <summary>
        /// Offset 525 and width 75 put the left buoy at (535, 539) and the right buoy at (600,
        /// 539), 65 px apart, with anchors 50 px lower and 10 px outward at (525, 589) and (610,
        /// 589).
        /// </summary>
        private void SetBuoys()
        {
            BuoysState buoysState = new BuoysState();
            float offset = 525;
            float width = 75;
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(offset + width, 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(offset + width + 10, 589);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(offset, 589);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(offset + 10, 539);
            diverLevelState.BuoysState = buoysState;
        }
        private void SetDivingBoards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();


            SpringboardState spring3 = new SpringboardState();

            diverLevelState.SpringboardSystemState = springboardSystemState;
        }
        /// <summary>
        /// Walks Landscape0, Landscape1, and so on until FindName returns null, and marks only
        /// Landscape0 as the start platform. Without Landscape0, the landscape state is never
        /// assigned.
        /// </summary>
        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();

            int i = 0;
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + i.ToString());

            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                if (i == 0)
                    landscapeState.IsStartPlatform = true;

                landscapeSystemState.Add(landscapeState);

                diverLevelState.LandscapeSystemState = landscapeSystemState;
                i++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + i.ToString());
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

        public override void Deactivate()
        {
            messagePanel.Hide(Page.Instance.HeaderCanvas);
            base.Deactivate();
        }

        /// <summary>
        /// Moves on only when LevelManager reports a valid next level.
        /// </summary>
        private void messagePanel_Complete(object sender, RoutedEventArgs e)
        {
            if (LevelManager.Instance.NextLevelIsValid)
                LevelManager.Instance.Next();
        }

        /// <summary>
        /// Only indexes 6 and 7 change anything; every other index falls through the switch.
        /// </summary>
        public void UpdateTutorial()
        {
            switch (messagePanel.CurrentIndex)
            {
                case 0:
                    break;
                case 6:
                    // Show start button and enable reset and wait for dive start
                    state = 1;
                    // Subscribed only at this step, so only a dive started after the last message
                    // hides the panel.
                    Started += new RoutedEventHandler(TutorialScoring_Started);
                    // Unanchored before Reset so that the practice diver starts free;
                    // IsScoringEnabled makes this dive scored.
                    diverGameObject.IsFootAnchored = false;
                    Reset();
                    MouseInputEnabled = true;
                    IsScoringEnabled = true;
                    ShowStartButton();
                    DisableReset = false;
                    break;
                case 7:
                    // At index 7, the panel's continue button is disabled.
                    messagePanel.ContinueButton.Enabled = false;
                    break;

            }
        }

        /// <summary>
        /// Hides the panel when the dive starts, then detaches itself so later starts skip it;
        /// removal with a new delegate works because delegates with the same target and method
        /// compare equal.
        /// </summary>
        void TutorialScoring_Started(object sender, RoutedEventArgs e)
        {
            messagePanel.Hide(Page.Instance.HeaderCanvas);
            Started -= new RoutedEventHandler(TutorialScoring_Started);
        }

    }
}
