/*
 * Runs the second tutorial level, which teaches the back-flip start and spin control. Setup
 * follows TutorialControls: Initialize fills a DiverLevelState from buoy positions and the XAML
 * landscape paths, applies it and turns off next/previous, and the Loaded handler shows a
 * five-message panel. Each message change calls UpdateTutorial. It records the step in the state
 * field and sets the storyboards, mouse control, foot anchoring, reset and start button for that
 * step. Storyboard Completed handlers chain each demo (icon fade, one first run of a motion, then
 * an endless loop). They check state so that a chain stops once the user has moved past its step.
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
    public partial class TutorialDiving : DiverLevel
    {
        /// <summary>
        /// The Set* helpers and the assignments in Initialize fill this in, and it is then applied
        /// once through SetState.
        /// </summary>
        DiverLevelState diverLevelState = new DiverLevelState();
        float landscapeFrictionCoeficient = 0.95f;
        float landscapeRestitutionCoeficient = 0.3f;

        private MessagePanel messagePanel;
        private SpringboardGameObject gameSpringboard1;
        /// <summary>
        /// The step last set by UpdateTutorial. The storyboard Completed handlers read it, because
        /// they can fire after the user has already moved to a later message.
        /// </summary>
        private int state;
        private Path landscapePath;
    
        public TutorialDiving()
        {
            InitializeComponent();
            // Makes the XAML root available to the base class through the inherited layoutRoot
            // field.
            this.layoutRoot = LayoutRoot;
        }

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
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(502, 300);
            diverLevelState.IsBuoyEnabled = false;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.IsScoringEnabled = false;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.MessageTitle = "First Dive";
            diverLevelState.WaveGeneratorMax = ConvertUnits.ToSimUnits(2);
            diverLevelState.WaveGeneratorMin = ConvertUnits.ToSimUnits(-2);
            diverLevelState.WaveGeneratorStep = ConvertUnits.ToSimUnits(1);

            // All the Set* helpers have filled their parts of the state before it is applied.
            SetState(diverLevelState);
            Loaded += new RoutedEventHandler(TutorialDiving_Loaded);
            // Next/previous navigation is turned off before base.Initialize runs, and the Loaded
            // handler also hides the navigation panel.
            ShowNextPrevious = false;
            base.Initialize();
        }
        
        void TutorialDiving_Loaded(object sender, RoutedEventArgs e)
        {
            HideLevelNavigationPanel();
            HideStartButton();

            SetMessages();

            // Reset stays off until step 2 of UpdateTutorial turns it on.
            DisableReset = true;
            // These page elements are hidden both on load and in Activate.
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;            
            Page.Instance.QuickTips.Visibility = Visibility.Collapsed;
            Page.Instance.CurrentDiveTextBlock.Visibility = Visibility.Collapsed;            

        }

        public override void Activate()
        {
            base.Activate();
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;
            Page.Instance.QuickTips.Visibility = Visibility.Collapsed;
            Page.Instance.CurrentDiveTextBlock.Visibility = Visibility.Collapsed;
        }

        void SetMessages()
        {
            //----------diving basics

            messagePanel = new MessagePanel();
            messagePanel.Title = "Diving Basics";
            // Completing the panel tries to move on to the next level through LevelManager.
            messagePanel.Complete += new RoutedEventHandler(messagePanel_Complete);

            // Messages 0 to 4 match cases 0 to 4 in UpdateTutorial.
            messagePanel.Add("You begin each dive with a back-flip");
            messagePanel.Add(
                "The animation below shows the mouse-motion for performing a back-flip.");
            messagePanel.Add("This motion will take some practice. Click the start button and give it a try.   (WARNING: Your feet are no longer anchored to the ground.)");
            messagePanel.Add("Once in the air you can control your rate of spin similar to how a real diver does.  Extend to spin slower, tuck to spin faster.");
            messagePanel.Add("Give it a try.  Attempt to enter the water as straight as possible.  Try it without the animation this time, just the helper icons");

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
            // The feet start anchored. Steps 2 and 4 release them for a real attempt, and step 3
            // anchors them again.
            diverState.IsFootAnchored = true;
            diverLevelState.DiverState = diverState;
        }

        void SetBuoys()
        {
            BuoysState buoysState = new BuoysState();

            float xBuoyOrigin = 270;
            float xBuoyOffset = 60;
            // 596 - 57 is 539 for the buoys and 596 - 7 is 589 for the anchors, 50 pixels lower.
            // The buoy x values are 280 and 330, and the anchor x values are 270 and 340.
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(xBuoyOrigin + xBuoyOffset, 596 - 57);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(xBuoyOrigin + xBuoyOffset + 10, 596 - 7);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(xBuoyOrigin, 596 - 7);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(xBuoyOrigin + 10, 596 - 57);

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
            // Paths are looked up as Landscape0, Landscape1 and so on, stopping at the first
            // missing number. If Landscape0 is missing, no LandscapeSystemState is assigned.
            landscapePath = (Path)(LayoutRoot.FindName("Landscape" + pathIndex.ToString()));
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                //the first landscape is the start platform

                if(pathIndex==0)
                    landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);

                diverLevelState.LandscapeSystemState = landscapeSystemState;
                pathIndex++;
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
                // While mouse input is off, the cursor ellipse's translation into the viewport is
                // converted to simulation units and stands in for the mouse.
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
            // The next level loads only when LevelManager reports that it is valid.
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
                    //show the icons
                    state = 1;
                    // Step 1 chain: the icons fade in, BackflipMotionFirstRun plays once, then
                    // BackflipMotion loops forever. Mouse input is off throughout, so Draw follows
                    // the animated cursor.
                    FadeInBackFlipIcons.Completed += new EventHandler(FadeInBackFlipIcons_Completed);
                    FadeInBackFlipIcons.Begin();                    
                    MouseInputEnabled = false;
                    break;
                case 2:
                    state = 2;
                    //start up the animation
                    //cursor starts moving                    
                    FadeInBackFlipIcons.Completed -= FadeInBackFlipIcons_Completed;                    
                    FadeInBackFlipIcons.Stop(); //in case we skipped ahead and don't need the last animations
                    BackflipMotion.Stop();                    
                    // The feet are released so the back-flip can leave the ground, as message 2
                    // warns.
                    diverGameObject.IsFootAnchored = false;
                    Reset();
                    MouseInputEnabled = true;
                    ShowStartButton();
                    DisableReset = false;
                    // Mouse input is on here, so Draw ignores the cursor ellipse and this run only
                    // shows the motion on screen.
                    BackflipMotionFirstRun.Begin();                    
                    break;
                case 3:
                    // state 3 makes any pending back-flip Completed handler return without
                    // continuing its chain.
                    state = 3;
                    BackflipMotion.Stop();
                    BackflipMotionFirstRun.Stop();
                    HideStartButton();
                    HideLevelNavigationPanel();                    
                    MouseInputEnabled = false;                    
                    // While the spin demo plays, the diver is anchored and reset, reset is
                    // disabled and mouse input is off.
                    diverGameObject.IsFootAnchored = true;
                    DisableReset = true;

                    //show the control-icons about how to control the diver
                    Reset();
                    // Step 3 chain: the spin icons fade in, BeginSpinControl plays once, then
                    // SpinControl loops forever. Each handler in the chain returns if step 4 has
                    // been reached.
                    FadeInSpinControlIcons.Completed += new EventHandler(FadeInSpinControlIcons_Completed);
                    FadeInSpinControlIcons.Begin();
                    break;
                case 4:                    
                    state = 4;
                    FadeInSpinControlIcons.Stop();
                    SpinControl.Stop();
                    // Step 4 stops the spin demo, shows the spin icons without animation, and
                    // gives the user a free attempt with feet released and reset allowed.
                    ShowSpinControlIcons.Begin();
                    MouseInputEnabled = true;
                    diverGameObject.IsFootAnchored = false;
                    DisableReset = false;
                    Reset();
                    ShowStartButton();
                    // Replays the back-flip icon fade so the helper icons show again for the free
                    // attempt.
                    FadeInBackFlipIcons.Begin();
                    break;
            }
        }

        //control the icon fade-in and movement
        void FadeInSpinControlIcons_Completed(object sender, EventArgs e)
        {
            // If state is 4, the user has passed step 3, so BeginSpinControl is not started.
            if (state == 4)    //to handle if we just skipped ahead and caused a race condition
                return;

            BeginSpinControl.Completed += new EventHandler(BeginSpinControl_Completed);
            BeginSpinControl.Begin();
        }

        void BeginSpinControl_Completed(object sender, EventArgs e)
        {
            if (state == 4)    //to handle if we just skipped ahead and caused a race condition
                return;
            // Set to Forever before Begin, so the spin demo loops until step 4 stops it.
            SpinControl.RepeatBehavior = RepeatBehavior.Forever;
            SpinControl.Begin();                        
        }

        void FadeInBackFlipIcons_Completed(object sender, EventArgs e)
        {
            // The handler detaches itself before the state check, so it runs once for each time it
            // is attached.
            FadeInBackFlipIcons.Completed -= FadeInBackFlipIcons_Completed;
            if (state == 3)    //to handle if we just skipped ahead and caused a race condition
                return;
            
                // Starts the single first run of the back-flip motion. Its completion starts the
                // endless loop.
                BackflipMotionFirstRun.Completed += new EventHandler(BackflipMotionFirstRun_Completed);
                BackflipMotionFirstRun.Begin();            
        }

        void BackflipMotionFirstRun_Completed(object sender, EventArgs e)
        {

            if (state == 3)    //to handle if we just skipped ahead and caused a race condition
                return;

            // Loops until step 2 or step 3 stops it.
            BackflipMotion.RepeatBehavior = RepeatBehavior.Forever;
            BackflipMotion.Begin();                                    
        }      

    }

}
