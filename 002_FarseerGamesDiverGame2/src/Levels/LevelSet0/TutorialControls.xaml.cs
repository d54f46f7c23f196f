/*
 * Runs the first tutorial level, which teaches that the mouse position sets the diver's posture.
 * Initialize fills a DiverLevelState from fixed buoy and start positions and from the XAML
 * landscape paths, applies it through SetState and then runs the base initialization. The Loaded
 * handler hides the navigation, locks reset and shows a three-message panel. Each message change
 * calls UpdateTutorial: on the second message it takes over the mouse and plays a cursor
 * animation, and on the third it gives control back and starts a dive. While mouse input is off,
 * Draw feeds the animated cursor's position into mousePosition, so the diver moves as if the user
 * were steering.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame2.GameObjects;
using FarseerGames.DiverGame2.UI;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class TutorialControls : DiverLevel
    {
        /// <summary>
        /// The Set* helpers and the assignments in Initialize build this up, and it is then passed
        /// to SetState once.
        /// </summary>
        DiverLevelState diverLevelState = new DiverLevelState();
        float landscapeFrictionCoeficient = 0.95f;
        float landscapeRestitutionCoeficient = 0.3f;

        private MessagePanel messagePanel;
        private SpringboardGameObject gameSpringboard1;
        private Path landscapePath;
    
        public TutorialControls()
        {
            InitializeComponent();
            // Makes the XAML root available to the base class through the inherited layoutRoot
            // field.
            this.layoutRoot = LayoutRoot;
        }

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;

            // Each Set* helper fills part of diverLevelState, so they must run before SetState.
            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();

            diverLevelState.Id = 1;      
            diverLevelState.BackgroundScene = "";
            diverLevelState.ForegroundScene = "";
            // Pixel coordinates are converted to simulation units, as for every position in this
            // level.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(502, 300);
            diverLevelState.IsBuoyEnabled = false;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.IsScoringEnabled = false;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.MessageTitle = "First Dive";
            diverLevelState.WaveGeneratorMax = ConvertUnits.ToSimUnits(2);
            diverLevelState.WaveGeneratorMin = ConvertUnits.ToSimUnits(-2);
            diverLevelState.WaveGeneratorStep = ConvertUnits.ToSimUnits(1);

            // The state is applied before base.Initialize runs. The Loaded handler attached here
            // does the UI setup once the control is loaded.
            SetState(diverLevelState);
            Loaded += new RoutedEventHandler(TutorialControls_Loaded);
            base.Initialize();
        }
        
        void TutorialControls_Loaded(object sender, RoutedEventArgs e)
        {
            // Both navigation buttons are hidden, so this level is left through the message
            // panel's Complete event rather than through these buttons.
            levelNavigationPanel.btnNextLevel.Visibility = Visibility.Collapsed;
            levelNavigationPanel.btnPreviousLevel.Visibility = Visibility.Collapsed;

            HideLevelNavigationPanel();
            HideStartButton();

            SetMessages();

            // No step of UpdateTutorial in this level changes DisableReset, so reset stays off
            // here.
            DisableReset = true;
        }

        public override void Activate()
        {
            base.Activate();
            // The page's dive selection, quick tips and dive number are hidden each time the level
            // becomes active, after base.Activate has run.
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;
            Page.Instance.QuickTips.Visibility = Visibility.Collapsed;
            Page.Instance.CurrentDiveTextBlock.Visibility = Visibility.Collapsed;
        }

        void SetMessages()
        {
            //----------control basics

            messagePanel = new MessagePanel();
            // Completing the panel tries to move on to the next level through LevelManager.
            messagePanel.Title = "Control Basics";
            messagePanel.Complete += new RoutedEventHandler(messagePanel_Complete);

            // These three messages are indexes 0 to 2, which UpdateTutorial reads from
            // CurrentIndex.
            messagePanel.Add("You are Diver.");
            messagePanel.Add(
                "Diver is controlled by the mouse. The position of the mouse on the screen determines Diver's posture.");
            messagePanel.Add(
                "Give it a try.  Pay attention to Diver's posture as you move your mouse between the Diver icons.");

            messagePanel.Show(Page.Instance.HeaderCanvas);
            // Subscribed after Show. From then on, each message change runs UpdateTutorial for the
            // new index.
            messagePanel.MessageChanged += new RoutedEventHandler(messagePanel_MessageChanged);

        }

        //------------message panel
        void messagePanel_MessageChanged(object sender, RoutedEventArgs e)
        {
            UpdateTutorial();
        }

        //-----game set up
        void SetDiver()
        {
            DiverState diverState = new DiverState();           
            // The feet start anchored, and nothing in this level releases them.
            diverState.IsFootAnchored = true;
            diverLevelState.DiverState = diverState;
        }

        void SetBuoys()
        {
            BuoysState buoysState = new BuoysState();

            // Buoys sit at x 280 and 330 pixels at y 539. Their anchors are 50 pixels lower at y
            // 589, at x 270 and 340.
            float xBuoyOrigin = 270;
            float xBuoyOffset = 60;
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(xBuoyOrigin + xBuoyOffset, 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(xBuoyOrigin + xBuoyOffset + 10, 589);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(xBuoyOrigin, 589);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(xBuoyOrigin + 10, 539);

            diverLevelState.BuoysState = buoysState;
        }

        void SetDivingBoards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();           
            SpringboardState board1State = new SpringboardState();           
            // An empty springboard system is stored, so this level sets up no boards.
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }

        private void SetLandscape()
        {
            //---------------------------- FOR THE LANDSCAPE THAT ISN'T SUPPOSED TO BE CANVAS
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int pathIndex = 0;
            // Landscape paths are looked up by name (Landscape0, Landscape1 and so on). The search
            // stops at the first missing number, so any path after a gap in the numbering is
            // ignored.
            landscapePath = (Path)(LayoutRoot.FindName("Landscape" + pathIndex.ToString()));
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);

                if(pathIndex==0) //make the start platform be the first one
                            landscapeState.IsStartPlatform = true;

                landscapeSystemState.Add(landscapeState);
                // If Landscape0 does not exist, the loop body never runs and this method assigns
                // no LandscapeSystemState.
                diverLevelState.LandscapeSystemState = landscapeSystemState;
                pathIndex++;
                //get the next path
                landscapePath = (Path)(LayoutRoot.FindName("Landscape" + pathIndex.ToString()));
            }
            //***FOR THE LANDSCAPE THAT ISN'T SUPPOSED TO BE CANVAS------------------
        }                

        //-------------normal
        public override void Update(TimeSpan elapsedTime)
        {
            base.Update(elapsedTime);
        }

        public override void Draw(float interpolationFactor)
        {
            //convert cursor ellipse into mouse position
            if (!MouseInputEnabled)
            {
                // The translation part of the cursor ellipse's transform into the viewport gives
                // its pixel position, which is then converted to simulation units.
                Transform transform = CursorEllipse.TransformToVisual(Viewport);
                Matrix matrix = (Matrix)transform.GetValue(MatrixTransform.MatrixProperty);
                double xOffset = matrix.OffsetX;
                double yOffset = matrix.OffsetY;
                mousePosition.X = ConvertUnits.ToSimUnits((float)xOffset);
                mousePosition.Y = ConvertUnits.ToSimUnits((float)yOffset);
            }
            
            base.Draw(interpolationFactor);
        }

        public override void Deactivate()
        {            
            // messagePanel is created in the Loaded handler, so Deactivate relies on that handler
            // having run.
            messagePanel.Hide(Page.Instance.HeaderCanvas);
            base.Deactivate();                   
        }

        void messagePanel_Complete(object sender, RoutedEventArgs e)
        {            
            // The next level loads only when LevelManager reports that it is valid. Otherwise the
            // panel completes and this level stays.
            if (LevelManager.Instance .NextLevelIsValid)
                LevelManager.Instance.Next();                            
        }
                
        public void UpdateTutorial()
        {
            switch (messagePanel.CurrentIndex)
            {
                case 0:
                        //DO NOTHING                        
                    break;
                case 1:
                    // With mouse input off, Draw takes the position from the animated cursor
                    // ellipse instead of the real mouse.
                    MouseInputEnabled = false;
                    // The cursor demo MoveMouseBetweenIcons starts only after TransitionTo1 has
                    // finished.
                    TransitionTo1.Completed += new EventHandler(TransitionTo1_Completed);
                    TransitionTo1.Begin();
                    break;
                case 2:
                    //start up the animation at the same time as transitioning
                    MouseInputEnabled = true;
                    TransitionTo2.Begin();
                    // The demo stops once the real mouse is back in control, and StartDive then
                    // starts a dive.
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

        void ReplayButton_Click(object sender, RoutedEventArgs e)
        {
            // Replays the cursor demo without turning mouse input off, so during the replay the
            // diver keeps following the real mouse and not the animated cursor.
            MoveMouseBetweenIcons.Begin();
        }     
                       
    }

}
