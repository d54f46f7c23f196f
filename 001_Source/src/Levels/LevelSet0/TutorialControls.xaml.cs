/*
 * Sets up the control tutorial level. Initialize fills diverLevelState with buoy positions,
 * landscape shapes read from named Path elements, an empty springboard set and a foot-anchored
 * diver, then passes it to SetState before base.Initialize. Once the control is loaded, it hides
 * navigation, the start button and reset, and shows a three-message panel in the header canvas.
 * Each message change runs UpdateTutorial, which at index 1 turns off the mouse and plays
 * storyboards that move CursorEllipse; Draw then feeds that ellipse's position into mousePosition.
 * Completing the panel moves to the next level when one is valid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame;
using FarseerGames.DiverGame.UI;

namespace FarseerGames.DiverGame.Levels
{
    public partial class TutorialControls : DiverLevel
    {

        /// <summary>
        /// Level description that the Set* helpers and Initialize fill in, then hand to SetState in
        /// one call.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();
        /// <summary>
        /// Created only in SetMessages, which runs from the Loaded handler; Deactivate and
        /// UpdateTutorial dereference it, so they rely on that handler having run first.
        /// </summary>
        private MessagePanel messagePanel;
        private SpringboardGameObject gameSpringboard1;

        #region Level Variables
        private Path landscapePath;
        private float landscapeFrictionCoeficient = .95f;
        private float landscapeRestitutionCoeficient = .3f;
        #endregion

        public TutorialControls()
        {
            InitializeComponent();
            // Keeps the XAML root in the inherited layoutRoot field.
            this.layoutRoot = LayoutRoot;
        }

        #region Initialization

        /// <summary>
        /// The helpers write their parts into diverLevelState first, the scalar settings follow,
        /// and only then is the finished state passed to SetState and base.Initialize is called.
        /// </summary>
        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;

            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();
            diverLevelState.Id = 1;
            diverLevelState.BackgroundScene = "";
            diverLevelState.ForegroundScene = "";
            // Start position is given in screen pixels and converted with ConvertUnits, as are all
            // positions in this level.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(502, 300);
            diverLevelState.IsBuoyEnabled = false;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.IsScoringEnabled = false;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.MessageTitle = "First Dive";
            diverLevelState.WaveGeneratorMax = 2.0f;
            diverLevelState.WaveGeneratorMin = -2.0f;
            diverLevelState.WaveGeneratorStep = 1.0f;
            SetState(diverLevelState);

            // Panel creation and control hiding wait for Loaded, so they run once the control's
            // named elements exist in the tree.
            this.Loaded += new RoutedEventHandler(TutorialControls_Loaded);
            base.Initialize();
            
        }

        void TutorialControls_Loaded(object sender, RoutedEventArgs e)
        {
            levelNavigationPanel.btnNextLevel.Visibility = Visibility.Collapsed;
            levelNavigationPanel.btnPreviousLevel.Visibility = Visibility.Collapsed;
            HideLevelNavigationPanel();

            HideStartButton();
            SetMessages();

            // Turns off reset while the tutorial is showing.
            this.DisableReset = true;
            
        }

        public override void Activate()
        {
            base.Activate();
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;

        }

        private void SetMessages()
        {
            messagePanel = new MessagePanel();
            messagePanel.Title = "Control Basics";
            // Complete is wired before Show, but MessageChanged only after Show, so a change
            // raised during Show would not reach UpdateTutorial.
            messagePanel.Complete += messagePanel_Complete;
            messagePanel.Add("You are Diver.");
            messagePanel.Add("Diver is controlled by the mouse. The position of the mouse on the screen determines Diver's posture.");
            messagePanel.Add("Give it a try.  Pay attention to Diver's posture as you move your mouse between the Diver icons.");

            messagePanel.Show(Page.Instance.HeaderCanvas);
            messagePanel.MessageChanged += new RoutedEventHandler(messagePanel_MessageChanged);
        }

        void messagePanel_MessageChanged(object sender, RoutedEventArgs e)
        {
            UpdateTutorial();
        }

        private void SetDiver()
        {
            DiverState diverState = new DiverState();
            // The diver starts with its foot anchored, unlike the scored levels, which set this to
            // false.
            diverState.IsFootAnchored = true;
            diverLevelState.DiverState = diverState;
        }

        private void SetBuoys()
        {

            BuoysState buoysState = new BuoysState();
            
            // Worked positions for 270 and 60: left anchor (270, 589), left buoy (280, 539), right
            // buoy (330, 539), right anchor (340, 589). Each buoy sits 50 pixels above its anchor,
            // and the buoys are 50 pixels apart.
            float leftAnchorX = 270.0f;
            float buoySpace = 60.0f;
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(leftAnchorX+buoySpace, 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(leftAnchorX+buoySpace+10, 589);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX, 589);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX + 10, 539);
            diverLevelState.BuoysState = buoysState;
        }

        private void SetDivingBoards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();

            SpringboardState springboardState = new SpringboardState();
           
            // No board is added, so the springboard system is empty.
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }

        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();

            // Probes Landscape0, Landscape1 and so on until FindName returns null. A gap in the
            // numbering ends the scan, and without Landscape0 no landscape state is assigned at
            // all.
            int i = 0;
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + i.ToString());
            while (landscapePath != null)
            {

                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // Only the first found shape is marked as the start platform.
                if (i == 0) landscapeState.IsStartPlatform = true;

                landscapeSystemState.Add(landscapeState);

                diverLevelState.LandscapeSystemState = landscapeSystemState;
                i++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + i.ToString());
            }
        }



        #endregion

        #region Updates

        public override void Update(TimeSpan elapsedTime)
        {
            base.Update(elapsedTime);
        }


        #endregion

        #region Draws

        public override void Draw(TimeSpan elapsedTime)
        {
            // While the storyboards drive the cursor, the ellipse's on-screen position replaces
            // the mouse. mousePosition is updated here before base.Draw is called.
            if (!this.MouseInputEnabled)
            {
                Transform t = CursorEllipse.TransformToVisual(Viewport);
                // OffsetX and OffsetY of the transform matrix are the ellipse origin's translation
                // in Viewport coordinates.
                Matrix m = (Matrix)t.GetValue(MatrixTransform.MatrixProperty);
                double x = m.OffsetX;
                double y = m.OffsetY;
                mousePosition.X = ConvertUnits.ToSimUnits((float)(x));
                mousePosition.Y = ConvertUnits.ToSimUnits((float)(y));
               
            }
            base.Draw(elapsedTime);
        }

        #endregion

        public override void Deactivate()
        {
            messagePanel.Hide(Page.Instance.HeaderCanvas);

            base.Deactivate();
        }
        void messagePanel_Complete(object sender, RoutedEventArgs e)
        {
            // When there is no valid next level, finishing the panel does nothing.
            if (LevelManager.Instance.NextLevelIsValid) LevelManager.Instance.Next();
        }

        /// <summary>
        /// Acts on the panel's current message index. Index 0 and index 3 do nothing. Index 1
        /// starts the scripted cursor demo. Index 2 gives control back and starts the dive.
        /// </summary>
        public void UpdateTutorial()
        {
            switch (messagePanel.CurrentIndex)
            {
                case 0:
                    break;
                case 1:
                    MouseInputEnabled = false;
                    // Subscribing before Begin chains the cursor demo to the end of TransitionTo1.
                    TransitionTo1.Completed += TransitionTo1_Completed;
                    TransitionTo1.Begin();
                    break;
                case 2:
                    // The mouse is restored before the demo stops, so Draw no longer overwrites
                    // mousePosition from the ellipse.
                    MouseInputEnabled = true;
                    TransitionTo2.Begin();
                    MoveMouseBetweenIcons.Stop();
                    StartDive();
                    break;
                case 3:
                    break;
            }
           
        }

        void TransitionTo1_Completed(object sender, EventArgs e)
        {
            MoveMouseBetweenIcons.Begin();
        }

        /// <summary>
        /// Restarts the cursor demo. Draw follows the ellipse only while MouseInputEnabled is
        /// false.
        /// </summary>
        private void ReplayButton_Click(object sender, RoutedEventArgs e)
        {
            MoveMouseBetweenIcons.Begin();
        }
    }
}
