/*
 * Runs the first diving tutorial as a step machine driven by a MessagePanel: each message change
 * calls UpdateTutorial, and the current message index decides which step runs. Each step switches
 * foot anchoring, mouse input, reset, the start button and several storyboards. Initialize fills a
 * DiverLevelState with the start position, buoys, landscape from named XAML paths and an anchored
 * diver, then passes it to SetState before the base initialization runs. The panel itself is built
 * only once the control has loaded. While mouse input is off, Draw copies an animated cursor's
 * position into mousePosition, so the demonstration storyboards set the mouse position instead of
 * the pointer. Storyboard Completed handlers chain the animations and check the state field so
 * that a chain stops once the tutorial has moved on.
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
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.DiverGame.UI;

namespace FarseerGames.DiverGame.Levels
{
    public partial class TutorialDiving : DiverLevel
    {
        /// <summary>
        /// Level description filled by the Set* helpers and Initialize, then handed to SetState.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();
        /// <summary>
        /// Created in the Loaded handler, so it is null until the control has loaded.
        /// </summary>
        private MessagePanel messagePanel;

        private float landscapeFrictionCoeficient = 0.95f;
        private float landscapeRestitutionCoeficient = 0.3f;
        /// <summary>
        /// Current tutorial step (1 to 4), written by UpdateTutorial; the storyboard Completed
        /// handlers compare it with 3 or 4 to abandon a chain the user has already moved past.
        /// </summary>
        private int state;
        private SpringboardGameObject gameSpringboard1;
        
        /// <summary>
        /// Scratch reference reused by SetLandscape while it walks the numbered Landscape paths.
        /// </summary>
        private Path landscapePath;



       

        public TutorialDiving()
        {
            InitializeComponent();
            // Exposes the named XAML root through the inherited layoutRoot field.
            layoutRoot = LayoutRoot;
        }
        /// <summary>
        /// All Set* helpers and property assignments fill diverLevelState before SetState is
        /// called; the Loaded handler is attached and base.Initialize runs last.
        /// </summary>
        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = System.Windows.Visibility.Collapsed;

            
            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();
            diverLevelState.Id = 1;
            diverLevelState.BackgroundScene = "";
            diverLevelState.ForegroundScene = "";

            // Start position given in screen pixels (502, 300) and converted to simulation units.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(502, 300);
            diverLevelState.IsBuoyEnabled = false;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.IsScoringEnabled = false;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.MessageTitle = "First Dive";

            diverLevelState.WaveGeneratorMax = 2f;
            diverLevelState.WaveGeneratorMin = -2f;
            diverLevelState.WaveGeneratorStep = 1f;


            SetState(diverLevelState);
            Loaded += new RoutedEventHandler(TutorialDiving_Loaded);

            ShowNextPrevious = false;
            base.Initialize();
        }
        /// <summary>
        /// Navigation and the start button are hidden and reset is disabled until UpdateTutorial
        /// reaches the first practice step.
        /// </summary>
        void TutorialDiving_Loaded(object sender, RoutedEventArgs e)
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
            // Collapsed after base.Activate, so the dive selector is hidden on every activation,
            // not only on first load.
            Page.Instance.SelectADive.Visibility = System.Windows.Visibility.Collapsed;
        }
        /// <summary>
        /// The order of the Add calls defines CurrentIndex for UpdateTutorial: 0 intro, 1
        /// demonstration, 2 first try, 3 spin control, 4 free try.
        /// </summary>
        private void SetMessages()
        {
            messagePanel = new MessagePanel();
            messagePanel.Title = "Diving Basics";
            messagePanel.Complete += new RoutedEventHandler(messagePanel_Complete);
            messagePanel.Add("You begin each dive with a back-flip");
            messagePanel.Add("The animation below shows the mouse-motion for performing a back-flip.");
            messagePanel.Add("This motion will take some practice. Click the start button and give it a try.   (WARNING: Your feet are no longer anchored to the ground.)");
            messagePanel.Add("Once in the air you can control your rate of spin similar to how a real diver does.  Extend to spin slower, tuck to spin faster.");
            messagePanel.Add("Give it a try.  Attempt to enter the water as straight as possible.  Try it without the animation this time, just the helper icons");
            messagePanel.Show(Page.Instance.HeaderCanvas);
            // Subscribed after Show, so UpdateTutorial only reacts to message changes made once
            // the panel is displayed.
            messagePanel.MessageChanged += new RoutedEventHandler(messagePanel_MessageChanged);
        }
        private void messagePanel_MessageChanged(object sender, RoutedEventArgs e)
        {
            UpdateTutorial();
        }
        private void SetDiver()
        {
            DiverState diverState = new DiverState();
            // The diver starts anchored; UpdateTutorial clears IsFootAnchored at steps 2 and 4 and
            // sets it again at step 3.
            diverState.IsFootAnchored = true;
            diverLevelState.DiverState = diverState;
        }
       
        /// <summary>
        /// Offset 270 and width 60 put the left buoy at (280, 539) and the right buoy at (330,
        /// 539), 50 px apart, each with an anchor 50 px lower and 10 px outward at (270, 589) and
        /// (340, 589).
        /// </summary>
        private void SetBuoys()
        {
            BuoysState buoysState = new BuoysState();
            float offset = 270;
            float width = 60;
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
        /// Reads Landscape0, Landscape1, and so on until FindName returns null, and marks only
        /// Landscape0 as the start platform. Without Landscape0 the loop never runs and
        /// diverLevelState.LandscapeSystemState stays unassigned.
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
            // Update the possition of the mouse on canvs
            if (!MouseInputEnabled)
            {
                // The translation part of the ellipse's transform to Viewport is its on-screen
                // pixel position; converted to simulation units, it becomes mousePosition while
                // the pointer is ignored.
                Transform transform = CursorEllipse.TransformToVisual(Viewport);

                Matrix matrix = (Matrix)transform.GetValue(MatrixTransform.MatrixProperty);

                double offsetX = matrix.OffsetX;
                double offsetY = matrix.OffsetY;

                mousePosition.X = ConvertUnits.ToSimUnits((float)offsetX);
                mousePosition.Y = ConvertUnits.ToSimUnits((float)offsetY);
            }
            base.Draw(elapsedTime);
        }

        public override void Deactivate()
        {
            messagePanel.Hide(Page.Instance.HeaderCanvas);
            base.Deactivate();
        }

        /// <summary>
        /// Advances when the panel completes, but only if LevelManager reports a valid next level.
        /// </summary>
        private void messagePanel_Complete(object sender, RoutedEventArgs e)
        {
            if (LevelManager.Instance.NextLevelIsValid)
                LevelManager.Instance.Next();
        }

        /// <summary>
        /// Index 0 does nothing, and any index above 4 falls through the switch unchanged.
        /// </summary>
        public void UpdateTutorial()
        {
            switch (messagePanel.CurrentIndex)
            {
                case 0:
                    break;
                case 1:
                    // The fade's Completed handler chains into the back-flip animation, and with
                    // mouse input off, Draw follows the animated cursor.
                    state = 1;
                    FadeInBackFlipIcons.Completed += new EventHandler(FadeInBackFlipIcons_Completed);
                    FadeInBackFlipIcons.Begin();
                    MouseInputEnabled = false;
                    break;
                case 2:
                    // Show start button and enable reset and wait for dive start
                    state = 2;
                    // Detaching before Stop keeps the fade from continuing the chain; -= with a
                    // new delegate works because delegates with the same target and method compare
                    // equal.
                    FadeInBackFlipIcons.Completed -= new EventHandler(FadeInBackFlipIcons_Completed);
                    FadeInBackFlipIcons.Stop();
                    BackflipMotion.Stop();
                    // Unanchored before Reset so that the reset diver starts free.
                    diverGameObject.IsFootAnchored = false;
                    Reset();
                    MouseInputEnabled = true;
                    ShowStartButton();
                    DisableReset = false;
                    BackflipMotionFirstRun.Begin();
                    break;
                case 3:
                    // User just completed dive. Anchor feet again.  Begin fading in spin control icons.
                    state = 3;
                    // With state at 3, any pending back-flip Completed handler returns instead of
                    // restarting the loop.
                    BackflipMotion.Stop();
                    BackflipMotionFirstRun.Stop();
                    HideStartButton();
                    HideLevelNavigationPanel();
                    MouseInputEnabled=false;
                    // Re-anchored before Reset so that the diver is restored anchored.
                    diverGameObject.IsFootAnchored = true;
                    DisableReset = true;
                    Reset();
                    // Chain: this fade, then BeginSpinControl, then SpinControl looping forever.
                    FadeInSpinControlIcons.Completed += new EventHandler(FadeInSpinControlIcons_Completed);
                    FadeInSpinControlIcons.Begin();
                    break;
                case 4:
                    // Stop the spin control storyboards and
                    // show one set of spin control icons
                    state = 4;
                    FadeInSpinControlIcons.Stop();
                    SpinControl.Stop();
                    ShowSpinControlIcons.Begin();
                    MouseInputEnabled = true;
                    diverGameObject.IsFootAnchored = false;
                    DisableReset = false;
                    Reset();
                    ShowStartButton();
                    // Its Completed handler was detached at step 2, so the icons fade in without
                    // the animated back-flip motion.
                    FadeInBackFlipIcons.Begin();
                    break;
            }
        }

        /// <summary>
        /// Returns once step 4 is reached, so the spin chain does not restart after the user has
        /// moved on.
        /// </summary>
        void FadeInSpinControlIcons_Completed(object sender, EventArgs e)
        {
            if (state == 4)
                return;
            BeginSpinControl.Completed += new EventHandler(BeginSpinControl_Completed);
            BeginSpinControl.Begin();
        }

        void BeginSpinControl_Completed(object sender, EventArgs e)
        {
            if (state == 4)
                return;
            SpinControl.RepeatBehavior = RepeatBehavior.Forever;
            SpinControl.Begin();
        }

        /// <summary>
        /// Detaches itself first so that it runs once per subscription; a later Begin of the fade
        /// does not restart the back-flip chain.
        /// </summary>
        void FadeInBackFlipIcons_Completed(object sender, EventArgs e)
        {
            FadeInBackFlipIcons.Completed -= new EventHandler(FadeInBackFlipIcons_Completed); // Remove handler
            if (state == 3)  // dive finished
                return;
            BackflipMotionFirstRun.Completed +=new EventHandler(BackflipMotionFirstRun_Completed);
            BackflipMotionFirstRun.Begin();
        }

        void BackflipMotionFirstRun_Completed(object sender, EventArgs e)
        {
            if (state == 3)  // dive finished
                return;
            // Loops the demonstration until step 2 or step 3 stops it.
            BackflipMotion.RepeatBehavior = RepeatBehavior.Forever;
            BackflipMotion.Begin();
        }
    }
}
