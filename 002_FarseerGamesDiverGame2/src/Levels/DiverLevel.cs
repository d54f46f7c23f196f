/*
 * Runs one playable level of a springboard diving game: it builds the scene, physics, water, diver
 * and level objects, takes mouse and keyboard input, scores each dive and cycles the player
 * through start, dive, score and respawn. Configuration arrives through the properties or
 * SetState, and Initialize must come after it, with layoutRoot and Viewport set, because it reads
 * those values to build everything. The wave is created before the diver and buoys so their
 * geometries can be registered with its fluid drag controller, whose entry event is how a dive
 * ends. The private Status field gates each mouse and water event. The mouse position, held in
 * simulation units, is passed to the diver on every Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Windows.Shapes;
using System.Windows.Threading;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame2.GameObjects;
using FarseerGames.DiverGame2.World;
using FarseerGames.FarseerPhysics;
using FarseerGames.DiverGame2.UI;
using System.Windows.Media;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerGame.PhysicsSystem;

namespace FarseerGames.DiverGame2.Levels
{
    /// <summary>
    /// Level screen that owns every game object of one dive and drives them through the IScreen
    /// Initialize, Activate, Update, Draw, Deactivate and Dispose calls.
    /// </summary>
    public class DiverLevel : UserControl, IScreen
    {

        /// <summary>
        /// Canvas that receives the scenes, diver, wave, splash and effects; it is never assigned
        /// in this class, so it must be non-null before Initialize runs.
        /// </summary>
        protected Canvas layoutRoot;
                
        /// <summary>
        /// Created in InitializeScoring on the page header canvas; Deactivate checks it for null
        /// because Deactivate can run on a level that was never initialized.
        /// </summary>
        public ScoreDisplay scoreDisplay;
        /// <summary>
        /// Created in Initialize; DelayedReset arms it for 450 ms and its tick handler stops it
        /// again, so each arming fires once.
        /// </summary>
        private DispatcherTimer respawnTimer;
        /// <summary>
        /// Played at the diver's position when a respawn begins, while the diver is hidden.
        /// </summary>
        private TeleportEffect teleportOutEffect;
        /// <summary>
        /// Played at the diver's restored position once the respawn timer fires.
        /// </summary>
        private TeleportEffect teleportInEffect;
        private LandscapeSystemGameObject landscapeSystem;
        private SpinnerSystemGameObject spinnerSystem;
        private SpringboardSystemGameObject springboardSystem;
        private BuoysGameObject buoysGameObject;
        protected DiverGameObject diverGameObject;
        private Rectangle mouseInputRectangle;
        /// <summary>
        /// Every Update passes it to the diver; before a dive starts it stays at the viewport
        /// centre, 100 pixels down.
        /// </summary>
        protected Vector2 mousePosition; //position of the mouse converted to sim units.
        private Wave wave;
        private Splash splash;
        private Score score;
        /// <summary>
        /// Box of four walls around the level, built in InitializePhysics from the control's Width
        /// and Height.
        /// </summary>
        protected CollisionBorderEntity collisionBorder;
        private StartButton startButton;
        protected LevelNavigationPanel levelNavigationPanel;
        private UI.MessageBox messageBox;
        private Status status;
        /// <summary>
        /// Raised by StartDive each time a dive begins, including one that starts automatically
        /// after a respawn.
        /// </summary>
        public event RoutedEventHandler Started;
        /// <summary>
        /// Stored so that Deactivate can detach the same delegate instances that InitializeInput
        /// attached to the page.
        /// </summary>
        private MouseEventHandler pageMouseEventHandler;
        private KeyEventHandler pageKeyUpEventHandler;
        public TextBlock resetAnytime;
        /// <summary>
        /// Not the Message property; SetState and GetState use Message instead.
        /// </summary>
        private string message;
        /// <summary>
        /// Set when a scored water entry ends the dive; the click handler clears it again when it
        /// dismisses the score.
        /// </summary>
        private bool levelEnded = false;


        /// <summary>
        /// Copied into the physics simulator only inside InitializePhysics, so a change made after
        /// Initialize does not reach the simulation through this class.
        /// </summary>
        public Vector2 Gravity { get; set; }

        /// <summary>
        /// Gets or sets the diver start position. (in sim. units)
        /// </summary>
        /// <remarks>
        /// This is where the start position is for the diver. 
        /// </remarks>
        public Vector2 DiverStartPosition { get; set; }

        /// <summary>
        /// Gets or sets the background scene.
        /// </summary>
        /// <remarks>
        /// The string should be the full class name of a user control in this 
        /// assembly. The scene is created from that name at initialization.
        /// </remarks>
        public string BackgroundScene { get; set; }
        /// <summary>
        /// Handled like BackgroundScene, except the created control is added last so it draws in
        /// front of the level.
        /// </summary>
        public string ForegroundScene { get; set; }

        /// <summary>
        /// Gets or sets the screen id.
        /// </summary>
        /// <value>The id.</value>
        public int Id { get; set; }
        public int LevelSetIndex { get; set; }
        public int LevelIndex { get; set; }

        /// <summary>
        /// Set to show or hide navigation buttons after a dive
        /// </summary>
        public bool ShowNextPrevious { get; set; }

        /// <summary>
        /// Set to disable reset of the dive
        /// </summary>
        public bool DisableReset { get; set; }

        /// <summary>
        /// Set to disable taking input with the mouse over the layoutroot
        /// </summary>
        public bool MouseInputEnabled { get; set; }


        #region public properties
        /// <summary>
        /// False until StartDive; while false, mouse moves do not steer the diver and a finished
        /// respawn does not set the status back to Active.
        /// </summary>
        private bool isStarted = false;
        /// <summary>
        /// Toggled by the P key; Update reads it to freeze the simulator and skip every object
        /// update.
        /// </summary>
        private bool isPaused = false;
        /// <summary>
        /// Set when the torso enters the water; it stops flip and altitude counting in Draw until
        /// Reset clears it.
        /// </summary>
        private bool inWater = false;
        /// <summary>
        /// Set when the player clicks over the start button area during a dive, so the respawn
        /// timer starts the next dive without a separate button click.
        /// </summary>
        private bool startAfterReset = false;
        /// <summary>
        /// The five game objects are created here rather than in Initialize so that SetState can
        /// configure them first.
        /// </summary>
        public DiverLevel()
        {
            ShowNextPrevious = true;
            DisableReset = false;
            MouseInputEnabled = true;

            diverGameObject = new DiverGameObject();
            springboardSystem = new SpringboardSystemGameObject();
            buoysGameObject = new BuoysGameObject();
            landscapeSystem = new LandscapeSystemGameObject();
            spinnerSystem = new SpinnerSystemGameObject();

            // Default gravity of 3 simulation units per second squared, pointing down; a later
            // assignment or InitializePhysics decides what the simulator finally uses.
            Gravity = new Vector2(0, 3);
            this.Loaded += new RoutedEventHandler(DiverLevel_Loaded);
        }

        void DiverLevel_Loaded(object sender, RoutedEventArgs e)
        {
            // The waves loop runs at 0.2 volume from load until Dispose stops it.
            Game.Instance.SoundPlayer.PlayLoop((int)SoundType.Waves, 0.2f);
        }


        public bool IsNavigationEnabled { get; set; }
        public bool IsBuoyEnabled { get; set; }
        public bool IsScoringEnabled { get; set; }
        public bool ShowStartMessage { get; set; }
        public string Message { get; set; }
        public string MessageTitle { get; set; }

        public float WaveGeneratorMax { get; set; }

        public float WaveGeneratorMin { get; set; }

        public float WaveGeneratorStep { get; set; }

        /// <summary>
        /// Copies a saved level description onto this level and hands each sub-state to its game
        /// object; it must run before Initialize, which reads these values to build the scene, wave
        /// and buoys.
        /// </summary>
        public void SetState(DiverLevelState state)
        {
            this.IsNavigationEnabled = state.IsNavigationEnabled;
            this.IsBuoyEnabled = state.IsBuoyEnabled;
            this.IsScoringEnabled = state.IsScoringEnabled;
            this.ShowStartMessage = state.ShowStartMessage;
            this.Message = state.Message;
            this.MessageTitle = state.MessageTitle;

            this.WaveGeneratorMax = state.WaveGeneratorMax;
            this.WaveGeneratorMin = state.WaveGeneratorMin;
            this.WaveGeneratorStep = state.WaveGeneratorStep;
            this.BackgroundScene = state.BackgroundScene;
            this.ForegroundScene = state.ForegroundScene;
            this.DiverStartPosition = state.DiverStartPosition;
            this.Id = state.Id;

            diverGameObject.SetState(state.DiverState);
            springboardSystem.SetState(state.SpringboardSystemState);
            buoysGameObject.SetState(state.BuoysState);
            landscapeSystem.SetState(state.LandscapeSystemState);
            spinnerSystem.SetState(state.SpinnerSystemState);
        }

        /// <summary>
        /// Mirror of SetState that gathers the same fields and the sub-states of the five game
        /// objects; Gravity, ShowNextPrevious, DisableReset, MouseInputEnabled, LevelSetIndex and
        /// LevelIndex are not included in the result.
        /// </summary>
        public DiverLevelState GetState()
        {
            DiverLevelState diverLevelState = new DiverLevelState();
            diverLevelState.IsNavigationEnabled = this.IsNavigationEnabled;
            diverLevelState.IsBuoyEnabled = this.IsBuoyEnabled;
            diverLevelState.IsScoringEnabled = this.IsScoringEnabled;
            diverLevelState.ShowStartMessage = this.ShowStartMessage;
            diverLevelState.Message = this.Message;
            diverLevelState.MessageTitle = this.MessageTitle;

            diverLevelState.WaveGeneratorMax = this.WaveGeneratorMax;
            diverLevelState.WaveGeneratorMin = this.WaveGeneratorMin;
            diverLevelState.WaveGeneratorStep = this.WaveGeneratorStep;
            diverLevelState.BackgroundScene = this.BackgroundScene;
            diverLevelState.ForegroundScene = this.ForegroundScene;
            diverLevelState.Id = this.Id;
            diverLevelState.DiverStartPosition = this.DiverStartPosition;

            diverLevelState.DiverState = diverGameObject.GetState();
            diverLevelState.SpringboardSystemState = springboardSystem.GetState();
            diverLevelState.BuoysState = buoysGameObject.GetState();
            diverLevelState.LandscapeSystemState = landscapeSystem.GetState();
            diverLevelState.SpinnerSystemState = spinnerSystem.GetState();

            return diverLevelState;
        }
        #endregion public properties


        /// <summary>
        /// While true, water entries are ignored, so a closing level cannot score or show panels.
        /// </summary>
        public bool Closing
        {
            get;
            set;
        }

        /// <summary>
        /// Host surface for the start button and navigation panel and the reference frame for mouse
        /// coordinates; it must be set before Initialize.
        /// </summary>
        public Viewport Viewport
        {
            get;
            set;
        }

        #region ILevel Members
        /// <summary>
        /// Order matters here: the scene goes first so it sits behind everything, physics must
        /// exist before any bodies, the wave before the diver and buoys, and the diver before the
        /// score that reads it.
        /// </summary>
        public virtual void Initialize()
        {
            respawnTimer = new System.Windows.Threading.DispatcherTimer();

            InitializeScene();
            InitializeSound();
            InitializeInput();
            InitializePhysics();

            //Initializing wave here, instance used during initialization of diver.
            InitializeWave();
            InitializeDiver();
            InitializeSpringboards();
            InitializeLandscapes();
            InitializeSpinners();
            
            // Buoys exist only when enabled; Draw and the water-entry handler check the same flag
            // before touching them.
            if (IsBuoyEnabled) InitializeBuoys();

            InitializeSplash();
            InitializeTeleportEffects();
            // The score is bound to the diver's ragdoll, so it can be created only after
            // InitializeDiver.
            score = new Score(diverGameObject.Diver);
            InitializeNavigation();
            InitializeScoring();
            // With navigation enabled the level opens with the panel showing, its dive-again
            // button hidden, and the start button waiting; otherwise neither is shown.
            if (IsNavigationEnabled)
            {
                ShowLevelNavigationPanel(true);
                ShowStartButton();
            }

            Game.Instance.RenderLoop.SlowMoEnabled = false;
        }

        /// <summary>
        /// Brings up the page elements that belong to the dive screen and sets the main menu text
        /// to white.
        /// </summary>
        public virtual void Activate()
        {
            Page.Instance.TransitionTitleTo("d    i    v    e    r    2");
            Page.Instance.SelectADive.Visibility = Visibility.Visible;
            Page.Instance.QuickTips.Visibility = Visibility.Visible;
            Page.Instance.CurrentDiveTextBlock.Visibility = Visibility.Visible;
            Page.Instance.MainMenu.Visibility = Visibility.Visible;
            Page.Instance.MainMenu.Foreground = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Hides the page elements that Activate showed, closes any score or message, detaches the
        /// page input handlers and removes the button and panel from the viewport.
        /// </summary>
        public virtual void Deactivate()
        {
            Page.Instance.TransitionTitleTo("d    i    v    e    r    2");

            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;
            Page.Instance.QuickTips.Visibility = Visibility.Collapsed;
            Page.Instance.CurrentDiveTextBlock.Visibility = Visibility.Collapsed;
            Page.Instance.MainMenu.Visibility = Visibility.Collapsed;

            if (scoreDisplay != null)
            {
                scoreDisplay.Deactivate();
            }

            if (messageBox != null) messageBox.Close();

            Page.Instance.LayoutRoot.MouseMove -= pageMouseEventHandler;
            Page.Instance.KeyUp -= pageKeyUpEventHandler;

            HideLevelNavigationPanel();
            HideStartButton();
        }

        /// <summary>
        /// Returns the diver, wave, score and springboards to their start state through Reset and
        /// stops the waves loop started on load.
        /// </summary>
        public virtual void Dispose()
        {
            HideLevelNavigationPanel();
            HideStartButton();

            Reset();
            Game.Instance.SoundPlayer.StopLoop((int)SoundType.Waves);
        }


        /// <summary>
        /// Each scene string is a type name created from this assembly; an empty string skips it,
        /// and a name with no matching type makes CreateInstance return null, so nothing is added.
        /// </summary>
        private void InitializeScene()
        {
            //Check to see if a background scene has been set, if not do nothing.
            if (BackgroundScene.Length > 0)
            {
                //Create the background scene from its class name in this assembly
                UserControl uc = (UserControl)base.GetType().Assembly.CreateInstance(BackgroundScene);
                //Insert the background scene in layoutroot
                if (uc != null) layoutRoot.Children.Insert(0, uc);
            }

            if (ForegroundScene.Length > 0)
            {
                //Create the foreground scene from its class name in this assembly
                UserControl uc = (UserControl)base.GetType().Assembly.CreateInstance(ForegroundScene);
                //Add the foreground scene in front of the background and the level
                if (uc != null) layoutRoot.Children.Add(uc);
            }
        }

        private void InitializeSound()
        {
            Game.Instance.SoundPlayer.Play((int)SoundType.RespawnEnd, .0f);
        }

        /// <summary>
        /// The handlers are kept in fields so Deactivate can remove exactly these instances from
        /// the page.
        /// </summary>
        protected void InitializeInput()
        {
            pageKeyUpEventHandler = new KeyEventHandler(Page_KeyUp);
            pageMouseEventHandler = new MouseEventHandler(LayoutRoot_MouseMove);
            mousePosition = ConvertUnits.ToSimUnits((float)Viewport.Width / 2f, 100f + (float)Viewport.Height / 2f);

            Page.Instance.LayoutRoot.MouseMove += pageMouseEventHandler;
            Page.Instance.KeyUp += pageKeyUpEventHandler;
        }

        /// <summary>
        /// The narrow-phase collider is assigned on the simulator type rather than the instance;
        /// the other settings apply to the shared game simulator.
        /// </summary>
        private void InitializePhysics()
        {
            PhysicsSimulator.NarrowPhaseCollider = NarrowPhaseCollider.SAT;

            Game.Instance.PhysicsSimulator.BiasFactor = .2f;
            Game.Instance.PhysicsSimulator.AllowedPenetration = 0f;
            Game.Instance.PhysicsSimulator.Iterations = 10;
            Game.Instance.PhysicsSimulator.Gravity = Gravity;
            
            // 50 display pixels per simulation unit, so 400 pixels become 8 units; every later
            // ToSimUnits and ToDisplayUnits call depends on this ratio.
            ConvertUnits.SetDisplayUnitToSimUnitRatio(50f);
            // For a 800 by 600 control this gives a border 16 units wide and 18 tall with 0.8 unit
            // walls, centred at (8, 4): the extra 300 pixels of height and the 100 pixel upward
            // shift extend it above the visible area.
            collisionBorder = new CollisionBorderEntity(ConvertUnits.ToSimUnits((float)Width), ConvertUnits.ToSimUnits((float)Height + 300f), ConvertUnits.ToSimUnits(40), ConvertUnits.ToSimUnits(((float)Width / 2f), -100f + (float)Height / 2f));
            collisionBorder.Initialize(Game.Instance.PhysicsSimulator);
            
        }

        /// <summary>
        /// Uses the wave's drag controller, so InitializeWave must already have run.
        /// </summary>
        private void InitializeDiver()
        {
            diverGameObject.StartPosition = DiverStartPosition;
            diverGameObject.Initialize(layoutRoot);

            // Each of the seven body-part geometries is registered so every part feels water drag;
            // the torso registration also lets its entry end the dive.
            wave.FluidDragController.AddGeom(this.diverGameObject.Diver.headAppendage.Geom);
            wave.FluidDragController.AddGeom(this.diverGameObject.Diver.torsoAppendage.Geom);
            wave.FluidDragController.AddGeom(this.diverGameObject.Diver.upperArmAppendage.Geom);
            wave.FluidDragController.AddGeom(this.diverGameObject.Diver.forearmAppendage.Geom);
            wave.FluidDragController.AddGeom(this.diverGameObject.Diver.upperLegAppendage.Geom);
            wave.FluidDragController.AddGeom(this.diverGameObject.Diver.lowerLegAppendage.Geom);
            wave.FluidDragController.AddGeom(this.diverGameObject.Diver.footAppendage.Geom);
        }

        private void InitializeSpringboards()
        {
            springboardSystem.Initialize(layoutRoot);
        }

        private void InitializeLandscapes()
        {
            landscapeSystem.Initialize();
        }

        private void InitializeSpinners()
        {
            spinnerSystem.Initialize();
        }

        /// <summary>
        /// Both the float and the anchor of each buoy are registered with the water drag so they
        /// ride on the waves.
        /// </summary>
        private void InitializeBuoys()
        {
            buoysGameObject.Initialize(layoutRoot);

            wave.FluidDragController.AddGeom(this.buoysGameObject.BuoyLeft.buoyAppendage.Geom);
            wave.FluidDragController.AddGeom(this.buoysGameObject.BuoyLeft.anchorAppendage.Geom);

            wave.FluidDragController.AddGeom(this.buoysGameObject.BuoyRight.buoyAppendage.Geom);
            wave.FluidDragController.AddGeom(this.buoysGameObject.BuoyRight.anchorAppendage.Geom);
        }

        /// <summary>
        /// The generator limits and step come from the level configuration and must be set before
        /// the wave initializes.
        /// </summary>
        private void InitializeWave()
        {
            wave = new Wave();
            wave.WaveGeneratorMax = WaveGeneratorMax;
            wave.WaveGeneratorMin = WaveGeneratorMin;
            wave.WaveGeneratorStep = WaveGeneratorStep;
            wave.Initialize(layoutRoot);

            // This entry event is what detects the diver landing in the water and ends the dive.
            wave.FluidDragController.Entry += new FluidDragController.EntryEventHandler(fluidDragController_OnEntry);
        }

        private void InitializeSplash()
        {
            splash = new Splash();
            splash.LayoutRoot = layoutRoot;
            splash.Initialize();
        }

        private void InitializeTeleportEffects()
        {
            teleportOutEffect = new TeleportEffect();
            teleportOutEffect.LayoutRoot = layoutRoot;
            teleportOutEffect.Initialize();

            teleportInEffect = new TeleportEffect();
            teleportInEffect.LayoutRoot = layoutRoot;
            teleportInEffect.Initialize();
        }

        /// <summary>
        /// The panel gets a high Z index so it stays above the level; it starts outside the
        /// viewport and ShowLevelNavigationPanel adds it when needed.
        /// </summary>
        private void InitializeNavigation()
        {
            startButton = new StartButton();
            startButton.Visibility = Visibility.Collapsed;

            //Create the level navigation panel and add the event handlers
            levelNavigationPanel = new LevelNavigationPanel();
            levelNavigationPanel.SetValue(Canvas.ZIndexProperty, 10000);
            levelNavigationPanel.SetValue(Canvas.LeftProperty, -3d);
            levelNavigationPanel.SetValue(Canvas.TopProperty, 0d);

            levelNavigationPanel.PreviousLevelClick += levelNavigationPanel_PreviousLevelClick;
            levelNavigationPanel.DiveAgainClick += levelNavigationPanel_DiveAgainClick;
            levelNavigationPanel.NextLevelClick += levelNavigationPanel_NextLevelClick;
            // Levels that hide next and previous keep only the dive-again button.
            if (!ShowNextPrevious)
            {
                levelNavigationPanel.btnNextLevel.Visibility = Visibility.Collapsed;
                levelNavigationPanel.btnPreviousLevel.Visibility = Visibility.Collapsed;
            }
        }

        private void InitializeScoring()
        {
            scoreDisplay = new ScoreDisplay(Page.Instance.HeaderCanvas);
        }




        /// <summary>
        /// Puts the level back in its waiting state: the mouse target is pinned and the status
        /// becomes Inactive, which makes level clicks ignored until the button starts a dive.
        /// </summary>
        protected void ShowStartButton()
        {
            isStarted = false;
            startButton.Visibility = Visibility.Visible;
            // With an 800 by 600 viewport and the 50 pixel ratio, the target becomes (8, 8), the
            // same point InitializeInput uses.
            mousePosition.X = ConvertUnits.ToSimUnits((float)Viewport.Width / 2f);
            mousePosition.Y = ConvertUnits.ToSimUnits(100f + (float)Viewport.Height / 2f);

            startButton.Cursor = Cursors.Hand;
            startButton.SetValue(Canvas.ZIndexProperty, 10000);
            // Centred horizontally with its top at the viewport's vertical middle: a 200 pixel
            // wide button in an 800 pixel viewport sits at left 300.
            startButton.SetValue(Canvas.LeftProperty, Viewport.Width / 2 - startButton.Width / 2);
            startButton.SetValue(Canvas.TopProperty, Viewport.Height / 2);
            if (!Viewport.Children.Contains(startButton)) Viewport.Children.Add(startButton);

            // Removing before adding keeps one handler attached no matter how often the button is
            // shown.
            startButton.Click -= startButton_Click;
            startButton.Click += startButton_Click;

            status = Status.Inactive;
        }

        protected void HideStartButton()
        {
            startButton.Visibility = Visibility.Collapsed;
            Viewport.Children.Remove(startButton);
        }

        /// <summary>
        /// The next and previous buttons are enabled only when the level manager has a valid level
        /// in that direction; hideDiveAgainButton is true before a dive and false after a water
        /// entry.
        /// </summary>
        protected void ShowLevelNavigationPanel(bool hideDiveAgainButton)
        {

            // disable the buttons if the level is not valid
            levelNavigationPanel.btnNextLevel.Enabled = LevelManager.Instance.NextLevelIsValid;
            levelNavigationPanel.btnPreviousLevel.Enabled = LevelManager.Instance.PreviousLevelIsValid;

            if (hideDiveAgainButton)
            {
                levelNavigationPanel.btnDiveAgain.Visibility = Visibility.Collapsed;
            }
            else
            {
                levelNavigationPanel.btnDiveAgain.Visibility = Visibility.Visible;
            }

            // Opacity is reset to 0 only when the panel is newly added, so the fade runs from
            // invisible; if the panel is already present the fade animation simply runs again.
            if (!Viewport.Children.Contains(levelNavigationPanel))
            {
                //Start transparent so the panel can fade in
                levelNavigationPanel.Opacity = 0;
                Viewport.Children.Add(levelNavigationPanel);
            }

            levelNavigationPanel.FadeIn.Begin();

        }

        protected virtual void HideLevelNavigationPanel()
        {
            if (Viewport.Children.Contains(levelNavigationPanel))
            {
                Viewport.Children.Remove(levelNavigationPanel);
            }
        }

        /// <summary>
        /// Public so the start button, the respawn tick and subclasses can begin a dive; the click
        /// handler is removed before it is added so repeated starts attach it once.
        /// </summary>
        public void StartDive()
        {
            isStarted = true;
            Page.Instance.TransitionTitleTo("d i v e   w e l l !");
            HideLevelNavigationPanel();
            HideStartButton();
            MouseLeftButtonUp -= DiverLevel_MouseLeftButtonUp;
            MouseLeftButtonUp += DiverLevel_MouseLeftButtonUp;
            status = Status.Active;
            if (Started != null) Started(this, new RoutedEventArgs());

        }

        /// <summary>
        /// Shows score
        /// </summary>
        public void ShowScore()
        {
            // ShowingScore makes water entries ignored and turns the next level click into a
            // dismissal of the score.
            status = Status.ShowingScore;
            scoreDisplay.Show(score, 0);

            // A high score is recorded only for a dive between the buoys and only when strictly
            // higher, so an equal score keeps the stored flip counts.
            if (score.IsBetweenBuoys)
            {
                if (score.TotalScore > LevelManager.Instance.CurrentLevel.HighScore)
                {
                    LevelManager.Instance.CurrentLevel.HighScore = score.TotalScore;
                    LevelManager.Instance.CurrentLevel.FrontFlips = score.FrontFlips;
                    LevelManager.Instance.CurrentLevel.BackFlips = score.BackFlips;
                }
            }
        }

        /// <summary>
        /// Resets the level.
        /// </summary>
        public void Reset()
        {
            // Clearing both flags lets the next water entry score again and lets Draw resume
            // counting flips and altitude.
            levelEnded = false;
            inWater = false;
            wave.Reset();
            score.Reset();
            diverGameObject.Reset();
            springboardSystem.Reset();
        }


        /// <summary>
        /// Delays the reset.
        /// </summary>
        private void DelayedReset()
        {
            // Guards against starting a second respawn while one is in progress, since a second
            // teleport and another timer handler would otherwise be added.
            if (status == Status.Resetting)
            {
                return;
            }

            Page.Instance.TransitionTitleTo("d    i    v    e    r    2");
            status = Status.Resetting;
            // The diver is hidden while the teleport-out effect plays, then the timer tick
            // restores and shows it.
            diverGameObject.Visibility = Visibility.Collapsed;
            Game.Instance.SoundPlayer.Play((int)SoundType.RespawnStart, DiverSounds.Volume.Respawn);
            teleportOutEffect.Play(diverGameObject.Diver.Position);

            respawnTimer.Interval = TimeSpan.FromMilliseconds(450);
            // The tick handler detaches itself, so together with the Resetting guard the handler
            // is attached once per respawn.
            respawnTimer.Tick += new EventHandler(respawnTimer_Tick);
            respawnTimer.Start();
        }



        /// <summary>
        /// Converts the start button's pixel rectangle to simulation units and tests the mouse
        /// target against it with strict bounds: a button at left 300, width 200 gives x between 6
        /// and 10 units.
        /// </summary>
        private bool MouseCentered()
        {
            bool isCentered = false;
            double left = (double)startButton.GetValue(Canvas.LeftProperty);
            double right = left + startButton.Width;
            double top = (double)startButton.GetValue(Canvas.TopProperty);
            double bottom = top + startButton.Height;

            left = ConvertUnits.ToSimUnits(left);
            right = ConvertUnits.ToSimUnits(right);
            top = ConvertUnits.ToSimUnits(top);
            bottom = ConvertUnits.ToSimUnits(bottom);

            if (mousePosition.X > left && mousePosition.X < right && mousePosition.Y > top && mousePosition.Y < bottom)
            {
                isCentered = true;
            }
            else
            {
                isCentered = false;
            }
            return isCentered;
        }

        /// <summary>
        /// Updates this level.
        /// </summary>
        /// <param name="elapsedTime">The elapsed time.</param>
        public virtual void Update(TimeSpan elapsedTime)
        {
            // Pausing disables the whole simulator and skips every object update; Draw still runs,
            // so the frozen scene keeps rendering.
            Game.Instance.PhysicsSimulator.Enabled = !isPaused;
            if (isPaused) return;
            

            // Buoys and landscapes are not updated here; they are moved by the physics simulator
            // and drawn in Draw.
            wave.Update(elapsedTime);
            diverGameObject.Update(elapsedTime, mousePosition.X, mousePosition.Y);
            splash.Update(elapsedTime);
            springboardSystem.Update(elapsedTime);
            spinnerSystem.Update(elapsedTime);
            teleportOutEffect.Update(elapsedTime);
            teleportInEffect.Update(elapsedTime);

            // The camera target is in display units, so the diver's simulation position is scaled
            // back by the 50 pixel ratio.
            Game.Instance.Camera.targetPosition = ConvertUnits.ToDisplayUnits(diverGameObject.Diver.Position);

        }


        /// <summary>
        /// Draws the level.
        /// </summary>
        public virtual void Draw(float interpolationFactor)
        {
            diverGameObject.Draw(interpolationFactor);
            splash.Draw(interpolationFactor);
            wave.Draw(interpolationFactor);

            if (IsBuoyEnabled) buoysGameObject.Draw(interpolationFactor);
            spinnerSystem.Draw(interpolationFactor);

            // Flips and maximum height are counted on each drawn frame only while the diver is
            // airborne; after a water entry the score stays fixed until Reset.
            if (!inWater)
            {
                score.CountFlips();
                score.UpdateMaxAltitude();
            }

            springboardSystem.Draw(interpolationFactor);
            teleportOutEffect.Draw(interpolationFactor);
            teleportInEffect.Draw(interpolationFactor);

        }



        /// <summary>
        /// Pixel version of the start button rectangle as ShowStartButton places it, with both ends
        /// excluded on each axis.
        /// </summary>
        private bool InSafeResetRegion(float mouseX, float mouseY)
        {
            float xMin = (float)Viewport.Width / 2f - (float)startButton.Width / 2f;
            float xMax = (float)Viewport.Width / 2f + (float)startButton.Width / 2f;

            float yMin = (float)Viewport.Height / 2f;
            float yMax = (float)Viewport.Height / 2f + (float)startButton.Height;

            return (Calculator.IsBetweenNonInclusive(mouseX, xMin, xMax) && Calculator.IsBetweenNonInclusive(mouseY, yMin, yMax));
        }

        #endregion ILevel Members



        #region EventHandlers

        /// <summary>
        /// Handles the Tick event of the respawnTimer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void respawnTimer_Tick(object sender, EventArgs e)
        {

            // Stopping and detaching first makes the tick fire once even though the timer object
            // is reused for every respawn.
            respawnTimer.Stop();
            respawnTimer.Tick -= respawnTimer_Tick;
            Reset();
            teleportInEffect.Play(diverGameObject.Diver.Position);
            diverGameObject.Visibility = Visibility.Visible;
            Game.Instance.SoundPlayer.Play((int)SoundType.RespawnEnd, DiverSounds.Volume.Respawn);

            // When the reset came from a click over the start button area, the next dive begins at
            // once without showing the button again.
            if (startAfterReset) StartDive();

            // If no dive is running, the status stays Resetting, and ShowStartButton or StartDive
            // sets it again later.
            if (isStarted)
            {
                status = Status.Active;
            }
        }

        /// <summary>
        /// Handles the Click event of the startButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void startButton_Click(object sender, RoutedEventArgs e)
        {
            StartDive();
        }


        /// <summary>
        /// Handles the MouseLeftButtonUp event of the level.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void DiverLevel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Click while a score is shown: the score is hidden and the code then falls through to
            // a reset as if the dive had ended. Click mid-dive: the dive is abandoned and
            // respawned.
            if (DisableReset) return;
            bool isDiveAgain = true;      

            if (status == Status.ShowingScore)
            {
                scoreDisplay.Hide();
                isDiveAgain = false;
                status = Status.Active;
                levelEnded = false;
            }

            // Clicks are ignored during a respawn and while the level is waiting for its start
            // button.
            if (status == Status.Resetting || status == Status.Inactive) return;
            
            startAfterReset = false;

            if (!levelEnded)
            {
                if (isDiveAgain)
                {
                    if (ShowNextPrevious)
                    {
                        // The navigation panel is shown only when the click was away from the
                        // start button area; a click over it goes straight into a new dive.
                        if (!MouseCentered())
                        {
                            ShowLevelNavigationPanel(true);
                        }
                    }
                    else
                    {
                        HideLevelNavigationPanel();
                    }
                }
                else
                {
                    levelNavigationPanel.btnDiveAgain.Visibility = Visibility.Collapsed;
                }


                // Away from the button the level returns to waiting for the start button; over it
                // the respawn is flagged to start the next dive by itself.
                if (!MouseCentered())
                {
                    ShowStartButton();
                    DelayedReset();
                }
                else
                {
                    startAfterReset = true;
                    DelayedReset();
                }
            }
        }


        /// <summary>
        /// Handles the MouseMove event of the layoutRoot control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseEventArgs"/> instance containing the event data.</param>
        private void LayoutRoot_MouseMove(object sender, MouseEventArgs e)
        {
            // Before a dive starts the target stays at the viewport centre 100 pixels down, so the
            // diver is not steered while waiting; after that it follows the pointer in viewport
            // coordinates.
            if (!MouseInputEnabled) return;
            
            float x, y;
            if (!isStarted)
            {
                x = (float)Viewport.Width / 2;
                y = (float)Viewport.Height / 2;
                y += 100;
            }
            else
            {
                x = (float)(e.GetPosition(Viewport).X);
                y = (float)(e.GetPosition(Viewport).Y);
            }
            mousePosition.X = ConvertUnits.ToSimUnits(x);
            mousePosition.Y = ConvertUnits.ToSimUnits(y);
        }


        /// <summary>
        /// Handles the Entry event of the fluidDragController control.
        /// </summary>
        /// <param name="geom">The geom.</param>
        /// <param name="verts">The verts.</param>
        private void fluidDragController_OnEntry(Geom geom, Vertices verts)
        {
            // Water entries are ignored while the level closes or a score is shown, so a body part
            // sinking further cannot rescore the dive.
            if (Closing) return;
            if (status == Status.ShowingScore) return;

            // Only the torso ends a dive; other limbs and the buoys enter the water without effect
            // here, and a torso entry during a respawn is also ignored.
            if (geom.Tag != null && ((CollisionTag)geom.Tag).CollisionTagId == CollisionEnums.CollisionTagId.Torso)
            {
                if (status == Status.Resetting) return;
                inWater = true;
                bool diveBetweenBuoys = true;
                
                if (IsBuoyEnabled)
                {
                    float buoyLeftX = this.buoysGameObject.BuoyLeft.buoyAppendage.Body.Position.X;
                    float buoyRightX = this.buoysGameObject.BuoyRight.buoyAppendage.Body.Position.X;
                    // The torso must be strictly between the two buoys' x positions: with buoys at
                    // 5 and 11, a torso at 8 counts and one at 11 does not; without buoys every
                    // dive counts.
                    diveBetweenBuoys = (this.diverGameObject.Diver.torsoAppendage.Position.X > buoyLeftX) && (this.diverGameObject.Diver.torsoAppendage.Position.X < buoyRightX);
                }

                // The springboard totals feed into the score along with the between-buoys result.
                score.Calculate(diveBetweenBuoys, springboardSystem.SpringboardCount, springboardSystem.SpringboardSprungCount);
                splash.DoSplash(score);

                if (IsScoringEnabled)
                {
                    // Only scored levels mark the dive as ended and show the score; other levels
                    // just show the panel, this time with the dive-again button.
                    levelEnded = true;
                    ShowScore();
                }

                ShowLevelNavigationPanel(false);
            }
        }

        /// <summary>
        /// Handles the NextLevelClick event of the levelNavigationPanel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void levelNavigationPanel_NextLevelClick(object sender, RoutedEventArgs e)
        {
            // Validity is checked again because a click can arrive after the manager's state
            // changed since the panel was shown.
            if (LevelManager.Instance.NextLevelIsValid)
            {
                HideStartButton();
                HideLevelNavigationPanel();
                LevelManager.Instance.Next();
            }

        }

        /// <summary>
        /// Handles the DiveAgainClick event of the levelNavigationPanel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void levelNavigationPanel_DiveAgainClick(object sender, RoutedEventArgs e)
        {
            // Hides the score only on scoring levels, then sets Active so the respawn guard lets
            // DelayedReset start.
            if (IsScoringEnabled) scoreDisplay.Hide();
            status = Status.Active;
            levelNavigationPanel.btnDiveAgain.Visibility = Visibility.Collapsed;
            if (!ShowNextPrevious) HideLevelNavigationPanel();
            // ShowStartButton sets Inactive before DelayedReset switches the status to Resetting,
            // so the respawn ends with the level waiting for the start button.
            ShowStartButton();
            DelayedReset();
        }

        /// <summary>
        /// Handles the PreviousLevelClick event of the levelNavigationPanel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        void levelNavigationPanel_PreviousLevelClick(object sender, RoutedEventArgs e)
        {

            // Same validation as the next-level handler, in the other direction.
            if (LevelManager.Instance.PreviousLevelIsValid)
            {
                HideStartButton();
                HideLevelNavigationPanel();
                LevelManager.Instance.Previous();
            }

        }


        /// <summary>
        /// Handles the OkClicked event of the messageBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void messageBox_OkClicked(object sender, EventArgs e)
        {
            // Starts play directly, attaching the level click handler and setting the Active
            // status.
            isStarted = true;
            MouseLeftButtonUp += DiverLevel_MouseLeftButtonUp;
            status = Status.Active;
        }

        /// <summary>
        /// Handles the KeyUp event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void Page_KeyUp(object sender, KeyEventArgs e)
        {
            // P toggles the pause flag that Update reads.
            if (e.Key == Key.P)
            {
                isPaused = !isPaused;
            }
        }

        #endregion EventHandlers

        /// <summary>
        /// Inactive waits for the start button, Active is a dive in progress, Resetting covers the
        /// respawn delay and ShowingScore holds the score until the next click.
        /// </summary>
        enum Status
        {
            Active,
            Inactive,
            Resetting,
            ShowingScore
        }

    }
}
