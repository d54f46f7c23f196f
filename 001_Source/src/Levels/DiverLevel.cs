/*
 * Runs one dive level: it builds the scene layers, a physics border, the wave, diver,
 * springboards, optional buoys, splash and teleport effects, then steps them each frame in Update
 * and renders them and counts flips in Draw. Mouse movement steers the diver through a shared
 * mousePosition in simulation units, and a private Status value decides what a mouse-up or a water
 * entry may do. A dive begins with StartDive and ends when the torso geometry enters the water,
 * where it is scored. DelayedReset restarts it by hiding the diver, waiting on a timer and then
 * resetting the parts. SetState and GetState copy the level's settings and its game objects'
 * states to and from a DiverLevelState, and Initialize must run before Update, Draw, Reset or the
 * input handlers because it creates the objects they use.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.DiverGame.UI;
using FarseerGames.DiverGame.World;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using System.Windows.Threading;

namespace FarseerGames.DiverGame.Levels
{
    public class DiverLevel : DiverScreen
    {
        /// <summary>
        /// Inactive while the start button waits, Active during a dive, Resetting from DelayedReset
        /// until a dive starts again, ShowingScore while the score panel is up; mouse-ups are
        /// ignored in Inactive and Resetting, water entries in Resetting and ShowingScore.
        /// </summary>
        private enum Status { Active, Inactive, Resetting, ShowingScore }

        protected Canvas layoutRoot;
        /// <summary>
        /// Created in Initialize but only configured and started by DelayedReset; its Tick handler
        /// stops it and detaches itself.
        /// </summary>
        private DispatcherTimer respawnTimer;

        public ScoreDisplay scoreDisplay;

        private TeleportEffect teleportOutEffect;
        private TeleportEffect teleportInEffect;

        private LandscapeSystemGameObject landscapeSystem;
        private SpringboardSystemGameObject springboardSystem;
        private BuoysGameObject buoysGameObject;
        protected DiverGameObject diverGameObject;

        private Rectangle mouseInputRectangle;
        /// <summary>
        /// Steering target passed to the diver on every Update; it is pinned 100 pixels below the
        /// viewport centre until a dive starts, then follows the cursor.
        /// </summary>
        protected Vector2 mousePosition;

        private Wave wave;
        private Splash splash;
        private Score score;

        protected CollisionBorderEntity collisionBorder;

        private StartButton startButton;
        protected LevelNavigationPanel levelNavigationPanel;
        private UI.MessageBox messageBox;

        private Status status;
        /// <summary>
        /// Set when a scored entry ends the dive; a mouse-up triggers a respawn only while this is
        /// false.
        /// </summary>
        private bool levelEnded = false;

        /// <summary>
        /// False while the start button is showing; while false, mouse moves keep mousePosition
        /// pinned and a finished respawn leaves status unchanged.
        /// </summary>
        private bool isStarted = false;
        private bool isPaused = false;
        /// <summary>
        /// Set when the torso enters the water and cleared by Reset; while false, Draw keeps
        /// counting flips and tracking maximum altitude.
        /// </summary>
        private bool inWater = false;
        /// <summary>
        /// Set when a mouse-up lands over the start button, so respawnTimer_Tick starts the next
        /// dive at once instead of waiting for a click.
        /// </summary>
        private bool startAfterReset = false;

        /// <summary>
        /// Raised by StartDive each time a dive begins.
        /// </summary>
        public event RoutedEventHandler Started;

        /// <summary>
        /// Kept so Deactivate can detach the same delegates that InitializeInput attached to the
        /// page.
        /// </summary>
        private MouseEventHandler pageMouseEventHandler;
        private KeyEventHandler pageKeyUpEventHandler;

        public TextBlock resetAnytime;

        public DiverLevel()
        {
            // Defaults allow next/previous buttons, mouse-up resets and mouse steering; SetState
            // doesn't touch these three, so a level keeps them unless they are set directly.
            ShowNextPrevious = true;
            DisableReset = false;
            MouseInputEnabled = true;

            diverGameObject = new DiverGameObject();
            springboardSystem = new SpringboardSystemGameObject();
            buoysGameObject = new BuoysGameObject();
            landscapeSystem = new LandscapeSystemGameObject();

            // Default gravity of 3 along positive Y; InitializePhysics hands this value to the
            // simulator.
            Gravity = new Vector2(0, 3);

            Loaded += new RoutedEventHandler(DiverLevel_Loaded);
        }

        private void DiverLevel_Loaded(object sender, RoutedEventArgs e)
        {
            // Starts the looping wave sound at volume 0.2 when the control loads; Dispose stops
            // it.
            Game.Instance.SoundPlayer.PlayLoop((int)Sound.Waves, .2f);
        }
        #region properties

        //navigation
        private bool isNavigationEnabled;
        public bool IsNavigationEnabled
        {
            get { return isNavigationEnabled; }
            set { isNavigationEnabled = value; }
        }

        //buoys
        private bool isBuoyEnabled;
        public bool IsBuoyEnabled
        {
            get { return isBuoyEnabled; }
            set { isBuoyEnabled = value; }
        }

        //scoring
        private bool isScoringEnabled;
        public bool IsScoringEnabled
        {
            get { return isScoringEnabled; }
            set { isScoringEnabled = value; }
        }

        private bool showStartMessage;
        public bool ShowStartMessage
        {
            get { return showStartMessage; }
            set { showStartMessage = value; }
        }

        private string message;
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        private string messageTitle;
        public string MessageTitle
        {
            get { return messageTitle; }
            set { messageTitle = value; }
        }

        private float waveGeneratorMax;
        public float WaveGeneratorMax
        {
            get { return waveGeneratorMax; }
            set { waveGeneratorMax = value; }
        }

        private float waveGeneratorMin;
        public float WaveGeneratorMin
        {
            get { return waveGeneratorMin; }
            set { waveGeneratorMin = value; }
        }

        private float waveGeneratorStep;
        public float WaveGeneratorStep
        {
            get { return waveGeneratorStep; }
            set { waveGeneratorStep = value; }
        }

        private Vector2 gravity;
        public Vector2 Gravity
        {
            get { return gravity; }
            set { gravity = value; }
        }

        private Vector2 diverStartPosition;
        public Vector2 DiverStartPosition
        {
            get { return diverStartPosition; }
            set { diverStartPosition = value; }
        }

        private string backgroundScene;
        public string BackgroundScene
        {
            get { return backgroundScene; }
            set { backgroundScene = value; }
        }

        private string foregroundScene;
        public string ForegroundScene
        {
            get { return foregroundScene; }
            set { foregroundScene = value; }
        }

        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private int levelSetIndex;
        public int LevelSetIndex
        {
            get { return levelSetIndex; }
            set { levelSetIndex = value; }
        }

        private int levelIndex;
        public int LevelIndex
        {
            get { return levelIndex; }
            set { levelIndex = value; }
        }

        private bool showNextPrevious;
        public bool ShowNextPrevious
        {
            get { return showNextPrevious; }
            set { showNextPrevious = value; }
        }

        private bool disableReset;
        public bool DisableReset
        {
            get { return disableReset; }
            set { disableReset = value; }
        }

        private bool mouseInputEnabled;
        public bool MouseInputEnabled
        {
            get { return mouseInputEnabled; }
            set { mouseInputEnabled = value; }
        }
        #endregion
        /// <summary>
        /// Initialize reads most of these values (scene names, wave limits, start position, buoy,
        /// navigation and scoring switches) to build the level, so they take effect when set before
        /// it. Gravity, the two indexes and the three constructor flags are not carried.
        /// </summary>
        public void SetState(DiverLevelState state)
        {
            IsNavigationEnabled = state.IsNavigationEnabled;
            IsBuoyEnabled = state.IsBuoyEnabled;
            IsScoringEnabled = state.IsScoringEnabled;
            ShowStartMessage = state.ShowStartMessage;
            Message = state.Message;
            MessageTitle = state.MessageTitle;
            WaveGeneratorMax = state.WaveGeneratorMax;
            WaveGeneratorMin = state.WaveGeneratorMin;
            WaveGeneratorStep = state.WaveGeneratorStep;
            BackgroundScene = state.BackgroundScene;
            ForegroundScene = state.ForegroundScene;
            DiverStartPosition = state.DiverStartPosition;
            Id = state.Id;

            diverGameObject.SetState(state.DiverState);
            springboardSystem.SetState(state.SpringboardSystemState);
            buoysGameObject.SetState(state.BuoysState);
            landscapeSystem.SetState(state.LandscapeSystemState);
        }

        /// <summary>
        /// Mirrors SetState field for field, so a GetState/SetState round trip keeps exactly the
        /// fields SetState writes.
        /// </summary>
        public DiverLevelState GetState()
        {
            DiverLevelState state = new DiverLevelState();

            state.IsNavigationEnabled = IsNavigationEnabled;
            state.IsBuoyEnabled = IsBuoyEnabled;
            state.IsScoringEnabled = IsScoringEnabled;
            state.ShowStartMessage = ShowStartMessage;
            state.Message = Message;
            state.MessageTitle = MessageTitle;
            state.WaveGeneratorMax = WaveGeneratorMax;
            state.WaveGeneratorMin = WaveGeneratorMin;
            state.WaveGeneratorStep = WaveGeneratorStep;
            state.BackgroundScene = BackgroundScene;
            state.ForegroundScene = ForegroundScene;
            state.Id = Id;
            state.DiverStartPosition = DiverStartPosition;

            state.DiverState = diverGameObject.GetState();
            state.SpringboardSystemState = springboardSystem.GetState();
            state.BuoysState = buoysGameObject.GetState();
            state.LandscapeSystemState = landscapeSystem.GetState();

            return state;
        }

        public override void Initialize()
        {
            respawnTimer = new DispatcherTimer();

            // Order matters: the wave must exist before the diver and buoys register their
            // geometries with its drag controller, the diver must be initialized before Score
            // reads its Diver, and InitializeNavigation must create the start button before
            // ShowStartButton uses it.
            InitializeScene();
            InitializeSound();
            InitializeInput();
            InitializePhysics();
            InitializeWave();
            InitializeDiver();
            InitializeSpringboards();
            InitializeLandscapes();
            if (IsBuoyEnabled)
                InitializeBuoys();
            InitializeSplash();
            InitializeTeleportEffects();
            score = new Score(diverGameObject.Diver);

            InitializeNavigation();
            InitializeScoring();

            // Navigation levels open with the panel (Dive Again hidden) and the start button;
            // otherwise no start button is shown and status keeps its default value, Active.
            if (IsNavigationEnabled)
            {
                ShowLevelNavigationPanel(true);
                ShowStartButton();
            }
        }

        /// <summary>
        /// Shows the page's dive-selection and main-menu controls, which Deactivate collapses
        /// again.
        /// </summary>
        public override void Activate()
        {
            Page.Instance.TransitionTitleTo("d    i    v    e    r");
            Page.Instance.SelectADive.Visibility = Visibility.Visible;
            Page.Instance.MainMenu.Visibility = Visibility.Visible;
            Page.Instance.MainMenu.Foreground = new SolidColorBrush(Colors.White);
        }

        public override void Deactivate()
        {
            Page.Instance.TransitionTitleTo("d    i    v    e    r");
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;
            Page.Instance.MainMenu.Visibility = Visibility.Collapsed;

            // These objects may be null, hence the checks before closing them.
            if (scoreDisplay != null)
            {
                scoreDisplay.Deactivate();
            }
            if (messageBox != null)
                messageBox.Close();

            // Detaching the page handlers stops a deactivated level from tracking the mouse and
            // the pause key.
            Page.Instance.LayoutRoot.MouseMove -= pageMouseEventHandler;
            Page.Instance.KeyUp -= pageKeyUpEventHandler;
            HideLevelNavigationPanel();
            HideStartButton();
        }

        /// <summary>
        /// Returns the game objects to their pre-dive state and stops the wave loop started on
        /// Loaded.
        /// </summary>
        public override void Dispose()
        {
            HideLevelNavigationPanel();
            HideStartButton();
            Reset();
            Game.Instance.SoundPlayer.StopLoop((int)Sound.Waves);
        }

        private void InitializeScene()
        {
            // Scene names are type names in this assembly, created through reflection; the
            // background is inserted at index 0 so it sits behind everything already in
            // layoutRoot, and the foreground is appended so it draws on top. An empty name skips
            // that layer, and a name matching no type yields null and is skipped.
            if (BackgroundScene.Length > 0)
            {
                UserControl background = (UserControl)this.GetType().Assembly.CreateInstance(BackgroundScene);

                if (background != null) layoutRoot.Children.Insert(0, background);
            }

            if (ForegroundScene.Length > 0)
            {
                UserControl foreground = (UserControl)this.GetType().Assembly.CreateInstance(ForegroundScene);

                if (foreground != null) layoutRoot.Children.Add(foreground);
            }
        }


        private void InitializeSound()
        {
            Game.Instance.SoundPlayer.Play((int)Sound.SplashLarge, 0);
        }

        protected void InitializeInput()
        {
            pageKeyUpEventHandler = new KeyEventHandler(Page_KeyUp);
            pageMouseEventHandler = new MouseEventHandler(LayoutRoot_MouseMove);

            // Starts the steering point at the viewport centre, 100 pixels lower; ShowStartButton
            // and LayoutRoot_MouseMove reuse the same point.
            mousePosition = ConvertUnits.ToSimUnits((float)Viewport.Width / 2f, (100 + (float)Viewport.Height / 2f));
            Page.Instance.LayoutRoot.MouseMove += pageMouseEventHandler; 
            Page.Instance.KeyUp += pageKeyUpEventHandler;
        }

        private void InitializePhysics()
        {
            Game.Instance.PhysicsSimulator.BiasFactor = .2f;
            Game.Instance.PhysicsSimulator.AllowedPenetration = 0f;
            Game.Instance.PhysicsSimulator.Iterations = 10;
            Game.Instance.PhysicsSimulator.Gravity = Gravity;

            // 50 display units per simulation unit: for an 800 by 600 level the border is 16 wide,
            // 18 high (600 + 300 pixels), 0.8 thick, centred at (8, 4), that is 100 pixels above
            // the level's middle.
            ConvertUnits.SetDisplayUnitToSimUnitRatio(50);
            collisionBorder = new CollisionBorderEntity(ConvertUnits.ToSimUnits((float)Width), ConvertUnits.ToSimUnits((float)Height + 300), ConvertUnits.ToSimUnits(40),
                ConvertUnits.ToSimUnits(((float)Width / 2f), (-100 + (float)Height / 2f)));
            collisionBorder.Initialize(Game.Instance.PhysicsSimulator);
        }

        private void InitializeDiver()
        {
            // Each of the seven appendage geometries registered below can raise OnEntry on the
            // wave's drag controller; fluidDragController_OnEntry reacts only to the one tagged as
            // torso.
            diverGameObject.StartPosition = DiverStartPosition;
            diverGameObject.Initialize(layoutRoot);

            //add parts of diver to water
            wave.FluidDragController.AddGeom(diverGameObject.Diver.headAppendage.Geom);
            wave.FluidDragController.AddGeom(diverGameObject.Diver.torsoAppendage.Geom);
            wave.FluidDragController.AddGeom(diverGameObject.Diver.upperArmAppendage.Geom);
            wave.FluidDragController.AddGeom(diverGameObject.Diver.forearmAppendage.Geom);
            wave.FluidDragController.AddGeom(diverGameObject.Diver.upperLegAppendage.Geom);
            wave.FluidDragController.AddGeom(diverGameObject.Diver.lowerLegAppendage.Geom);
            wave.FluidDragController.AddGeom(diverGameObject.Diver.footAppendage.Geom);
        }

        private void InitializeSpringboards()
        {
            springboardSystem.Initialize(layoutRoot);
        }

        private void InitializeLandscapes()
        {
            landscapeSystem.Initialize();
        }

        private void InitializeBuoys()
        {
            buoysGameObject.Initialize(layoutRoot);

            // Both the float and the anchor of each buoy join the water's drag controller; the
            // floats' X positions later bound the scoring zone.
            wave.FluidDragController.AddGeom(buoysGameObject.BuoyLeft.buoyAppendage.Geom);
            wave.FluidDragController.AddGeom(buoysGameObject.BuoyLeft.anchorAppendage.Geom);

            wave.FluidDragController.AddGeom(buoysGameObject.BuoyRight.buoyAppendage.Geom);
            wave.FluidDragController.AddGeom(buoysGameObject.BuoyRight.anchorAppendage.Geom);
        }

        private void InitializeWave()
        {
            wave = new Wave();
            wave.WaveGeneratorMax = WaveGeneratorMax;
            wave.WaveGeneratorMin = WaveGeneratorMin;
            wave.WaveGeneratorStep = WaveGeneratorStep;
            wave.Initialize(layoutRoot);
            // Water entries drive scoring through fluidDragController_OnEntry.
            wave.FluidDragController.OnEntry += new FarseerGames.FarseerPhysics.Controllers.FluidDragController.OnEntryHandler(fluidDragController_OnEntry);
        }

        private void InitializeSplash()
        {
            splash = new Splash();
            splash.LayoutRoot = layoutRoot;
            splash.Initialize();
        }

        private void InitializeTeleportEffects()
        {
            // Separate instances: DelayedReset plays the out effect at the diver's last position,
            // and respawnTimer_Tick plays the in effect after Reset.
            teleportOutEffect = new TeleportEffect();
            teleportOutEffect.LayoutRoot = layoutRoot;
            teleportOutEffect.Initialize();

            teleportInEffect = new TeleportEffect();
            teleportInEffect.LayoutRoot = layoutRoot;
            teleportInEffect.Initialize();
        }

        private void InitializeNavigation()
        {
            startButton = new StartButton();
            startButton.Visibility = Visibility.Collapsed;

            levelNavigationPanel = new LevelNavigationPanel();
            // Z index 10000 keeps the panel above the scene layers; the start button uses the same
            // value.
            levelNavigationPanel.SetValue(Canvas.ZIndexProperty, 10000);
            levelNavigationPanel.SetValue(Canvas.LeftProperty, -3d);
            levelNavigationPanel.SetValue(Canvas.TopProperty, 0d);

            levelNavigationPanel.PreviousLevelClick += new RoutedEventHandler(levelNavigationPanel_PreviousLevelClick);
            levelNavigationPanel.DiveAgainClick += new RoutedEventHandler(levelNavigationPanel_DiveAgainClick);
            levelNavigationPanel.NextLevelClick += new RoutedEventHandler(levelNavigationPanel_NextLevelClick);


            // With next/previous turned off, only the Dive Again button can appear on the panel.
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

        protected void ShowStartButton()
        {
            isStarted = false;
            startButton.Visibility = Visibility.Visible;

            // Re-pins the steering point to the same spot LayoutRoot_MouseMove uses while
            // isStarted is false.
            mousePosition.X = ConvertUnits.ToSimUnits((float)Viewport.Width / 2f);
            mousePosition.Y = ConvertUnits.ToSimUnits(100 + (float)Viewport.Height / 2f);
            startButton.Cursor = Cursors.Hand;
            startButton.SetValue(Canvas.ZIndexProperty, 10000);
            // Centred horizontally with its top edge at the vertical middle; MouseCentered and
            // InSafeResetRegion test this same rectangle.
            startButton.SetValue(Canvas.LeftProperty, Viewport.Width / 2d - startButton.Width / 2d);
            startButton.SetValue(Canvas.TopProperty, (Viewport.Height / 2d));
            if (!Viewport.Children.Contains(startButton))
                Viewport.Children.Add(startButton);

            // Removing before adding keeps a single Click subscription however often the button is
            // shown.
            startButton.Click -= new RoutedEventHandler(startButton_Click);
            startButton.Click += new RoutedEventHandler(startButton_Click);
            // Inactive makes mouse-ups do nothing until StartDive.
            status = Status.Inactive;
        }

        protected void HideStartButton()
        {
            startButton.Visibility = Visibility.Collapsed;
            Viewport.Children.Remove(startButton);
        }

        protected void ShowLevelNavigationPanel(bool hideDiveAgainButton)
        {
            // Next and Previous are enabled from LevelManager every time the panel is shown, so
            // they follow the current level; the panel is added once and its fade-in replays on
            // each call.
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

            if (!Viewport.Children.Contains(levelNavigationPanel))
            {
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

        public void StartDive()
        {
            // start dive
            System.Diagnostics.Debug.WriteLine("-------start dive-------");
            isStarted = true;
            Page.Instance.TransitionTitleTo("d i v e   w e l l !");
            HideLevelNavigationPanel();
            HideStartButton();
            // Remove-then-add keeps repeated dives from stacking mouse-up handlers.
            MouseLeftButtonUp -= new MouseButtonEventHandler(DiverLevel_MouseLeftButtonUp);
            MouseLeftButtonUp += new MouseButtonEventHandler(DiverLevel_MouseLeftButtonUp);
            status = Status.Active;
            if (Started != null) Started(this, new RoutedEventArgs());
        }

        public void ShowScore()
        {
            // ShowingScore makes the next mouse-up close the score panel before respawning.
            status = Status.ShowingScore;
            scoreDisplay.Show(score, 0);
            Page.Instance.Title.Text = "";

            // A new high score is recorded only for entries between the buoys that strictly beat
            // the stored value, and the flip counts are saved with it.
            if (score.IsBetweenBuoys)
            {
                // new record if the total score beats the high score
                if (score.TotalScore > LevelManager.Instance.CurrentLevel.HighScore)
                {
                    LevelManager.Instance.CurrentLevel.HighScore = score.TotalScore;
                    LevelManager.Instance.CurrentLevel.FrontFlips = score.FrontFlips;
                    LevelManager.Instance.CurrentLevel.BackFlips = score.BackFlips;
                }
            }
        }

        public void Reset()
        {
            // Clears the end and water flags and resets wave, score, diver and springboards; buoys
            // and landscape keep their current state.
            levelEnded = false;
            inWater = false;
            wave.Reset();
            score.Reset();
            diverGameObject.Reset();
            springboardSystem.Reset();
        }

        private void DelayedReset()
        {
            // A reset already in progress blocks a second one, so only one Tick handler is
            // attached and the respawn runs once.
            if (status == Status.Resetting)
                return;

            Page.Instance.TransitionTitleTo("d    i    v    e    r");
            
            status = Status.Resetting;
            diverGameObject.Visibility = Visibility.Collapsed;
            Game.Instance.SoundPlayer.Play((int)Sound.RespawnStart, DiverSounds.Volume.Respawn);

            // The out effect plays at the diver's current position before Reset moves it; 450 ms
            // later respawnTimer_Tick finishes the respawn.
            teleportOutEffect.Play(diverGameObject.Diver.Position);

            respawnTimer.Interval = TimeSpan.FromMilliseconds(450);
            respawnTimer.Tick += new EventHandler(respawnTimer_Tick);
            respawnTimer.Start();
        }

        /// <summary>
        /// Tests whether the steering point lies strictly inside the start button's rectangle,
        /// converted to simulation units. Example: an 800 by 600 viewport and a 200 by 150 button
        /// give X bounds 6 to 10 and Y bounds 6 to 9, so the pinned point (8, 8) is inside. During
        /// a dive the test follows the real cursor.
        /// </summary>
        private bool MouseCentered()
        {
            bool mouseCentered = false;

            double xleft = (double)startButton.GetValue(Canvas.LeftProperty);
            double xright = xleft + startButton.Width;

            double ytop = (double)startButton.GetValue(Canvas.TopProperty);
            double ybottom = ytop + startButton.Height;

            xleft = ConvertUnits.ToSimUnits(xleft);
            xright = ConvertUnits.ToSimUnits(xright);

            ytop = ConvertUnits.ToSimUnits(ytop);
            ybottom = ConvertUnits.ToSimUnits(ybottom);

            if (mousePosition.X > xleft
                && mousePosition.X < xright
                && mousePosition.Y > ytop
                && mousePosition.Y < ybottom)
            {
                mouseCentered = true;
            }
            else
            {
                mouseCentered = false;
            }
            return mouseCentered;
        }

        public override void Update(TimeSpan elapsedTime)
        {
            // Pausing also switches off the physics simulator and skips every object update, so
            // the whole scene freezes.
            Game.Instance.PhysicsSimulator.Enabled = !isPaused;
            if (isPaused)
                return;


            wave.Update(elapsedTime);
            diverGameObject.Update(elapsedTime, mousePosition.X, mousePosition.Y);
            splash.Update(elapsedTime);
            springboardSystem.Update(elapsedTime);
            teleportOutEffect.Update(elapsedTime);
            teleportInEffect.Update(elapsedTime);

            //update camera
            Game.Instance.Camera.targetPosition = ConvertUnits.ToDisplayUnits(diverGameObject.Diver.Position);
        }

        public override void Draw(TimeSpan elapsedTime)
        {
            diverGameObject.Draw(elapsedTime);
            splash.Draw(elapsedTime);
            wave.Draw(elapsedTime);
            // Buoys exist only when enabled, matching the check in Initialize.
            if (IsBuoyEnabled)
                buoysGameObject.Draw(elapsedTime);

            // Flip counting and altitude tracking run every frame in Draw, but only until the
            // torso reaches the water, so the score is fixed at entry.
            if (!inWater)
            {
                score.CountFlips();
                score.UpdateMaxAltitude();
            }

            springboardSystem.Draw(elapsedTime);
            teleportOutEffect.Draw(elapsedTime);
            teleportInEffect.Draw(elapsedTime);
        }

        private bool InSafeResetRegion(float mouseX, float mouseY)
        {
            // Same rectangle as the start button, but computed from the viewport and button sizes
            // in display units, with both bounds excluded.
            float xMin = ((float)Viewport.Width / 2f) - ((float)startButton.Width / 2f);
            float xMax = ((float)Viewport.Width / 2f) + ((float)startButton.Width / 2f);
            float yMin = ((float)Viewport.Height / 2f);
            float yMax = ((float)Viewport.Height / 2f) + ((float)startButton.Height);

            return
                Calculator.IsBetweenNonInclusive(mouseX, xMin, xMax)
                && Calculator.IsBetweenNonInclusive(mouseY, yMin, yMax);
        }

        private void respawnTimer_Tick(object sender, EventArgs e)
        {
            // Stopping and detaching first means the timer doesn't fire again and the next
            // DelayedReset attaches a fresh handler.
            respawnTimer.Stop();
            respawnTimer.Tick -= new EventHandler(respawnTimer_Tick);

            Reset();
            teleportInEffect.Play(diverGameObject.Diver.Position);
            diverGameObject.Visibility = Visibility.Visible;
            Game.Instance.SoundPlayer.Play((int)Sound.RespawnEnd, DiverSounds.Volume.Respawn);

            // After a mouse-up over the start button the dive restarts immediately. Otherwise
            // isStarted is false after ShowStartButton, and status stays Resetting, which keeps
            // ignoring mouse-ups and water entries until the start button is clicked.
            if (startAfterReset)
                StartDive();

            if (isStarted)
            {
                status = Status.Active;
            }
        }

        private void startButton_Click(object sender, RoutedEventArgs e)
        {
            StartDive();
        }

        private void DiverLevel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Levels with DisableReset ignore mouse-ups entirely.
            if (DisableReset)
                return;

            bool isDiveAgain = true;

            // A mouse-up while the score is showing first closes it, then falls through to a
            // respawn without the Dive Again button.
            if (status == Status.ShowingScore)
            {
                scoreDisplay.Hide();
                isDiveAgain = false;
                status = Status.Active;
                levelEnded = false;
            }

            //only restart if status is active
            //if status is resetting, the mouse up is ignored
            //this is done in order to handle mouse down, up, down , up events
            if (status == Status.Resetting || status == Status.Inactive)
                return;

            startAfterReset = false;

            if (!levelEnded)
            {
                if (isDiveAgain)
                {
                    // In levels with next/previous buttons, a release away from the start button
                    // brings the panel back with Dive Again hidden.
                    if (ShowNextPrevious)
                    {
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
                    // After the score is closed, Dive Again is hidden because the respawn starts
                    // anyway.
                    levelNavigationPanel.btnDiveAgain.Visibility = Visibility.Collapsed;
                }

                // Releasing over the start button restarts right after the respawn. Anywhere else
                // the start button is shown, and the player must click it once the respawn
                // finishes.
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

        private void LayoutRoot_MouseMove(object sender, MouseEventArgs e)
        {
            // With mouse input disabled, the last steering point is kept. While no dive runs, the
            // point stays at the centre, 100 pixels lower, whatever the cursor does; during a dive
            // it follows the cursor relative to Viewport.
            if (!MouseInputEnabled)
                return;

            float mousex;
            float mousey;
            if (!isStarted)
            {
                mousex = (float)Viewport.Width / 2f;
                mousey = (float)Viewport.Height / 2f;
                mousey += 100; //adjust for cursor height
            }
            else
            {
                mousex = (float)e.GetPosition(Viewport).X;
                mousey = (float)e.GetPosition(Viewport).Y;
            }

            mousePosition.X = ConvertUnits.ToSimUnits(mousex);
            mousePosition.Y = ConvertUnits.ToSimUnits(mousey);
        }

        private void fluidDragController_OnEntry(Geom geom)
        {
            // Entries while the screen is closing are ignored.
            if (Closing)
                return;

            // Only the geometry tagged as torso ends the dive; other diver parts and the buoys'
            // geometries, which share the same controller, fall through.
            if (geom.Tag != null && ((CollisionTag)geom.Tag).CollisionTagId == CollisionEnums.CollisionTagId.Torso)
            {
                // Entries during a respawn or while a score is showing are not scored.
                if (status == Status.Resetting || status == Status.ShowingScore)
                    return;

                inWater = true;

                // Without buoys every entry counts as between them. With buoys the torso X must
                // lie strictly between the floats' X positions; with floats at 5 and 11, a torso
                // at 8 qualifies but one at 11 does not.
                bool betweenBuoys = true;
                if (IsBuoyEnabled)
                {
                    float xBuoyLeft = buoysGameObject.BuoyLeft.buoyAppendage.Body.Position.X;
                    float xBuoyRight = buoysGameObject.BuoyRight.buoyAppendage.Body.Position.X;

                    betweenBuoys = ((diverGameObject.Diver.torsoAppendage.Position.X > xBuoyLeft)
                        && (diverGameObject.Diver.torsoAppendage.Position.X < xBuoyRight));
                }
                score.Calculate(betweenBuoys, springboardSystem.SpringboardCount, springboardSystem.SpringboardSprungCount);

                //splash
                splash.DoSplash(score);

                // Only scoring levels end the dive here and show the score; the navigation panel
                // then comes back with Dive Again visible.
                if (IsScoringEnabled)
                {
                    levelEnded = true;
                    ShowScore();
                }

                if (IsNavigationEnabled)
                    ShowLevelNavigationPanel(false);
            }
        }

        private void levelNavigationPanel_NextLevelClick(object sender, RoutedEventArgs e)
        {
            // Validity is checked again before leaving, because the button's enabled state was set
            // when the panel was last shown.
            if (LevelManager.Instance.NextLevelIsValid)
            {
                HideStartButton();
                HideLevelNavigationPanel();
                LevelManager.Instance.Next();
            }
        }

        private void levelNavigationPanel_DiveAgainClick(object sender, RoutedEventArgs e)
        {
            // Closes the score if scoring is on, hides Dive Again and respawns behind the start
            // button, as a mouse-up released away from the button does.
            if (IsScoringEnabled)
                scoreDisplay.Hide();
            status = Status.Active;
            levelNavigationPanel.btnDiveAgain.Visibility = Visibility.Collapsed;

            if (!ShowNextPrevious)
                HideLevelNavigationPanel();

            ShowStartButton();
            DelayedReset();
        }

        private void levelNavigationPanel_PreviousLevelClick(object sender, RoutedEventArgs e)
        {
            if (LevelManager.Instance.PreviousLevelIsValid)
            {
                HideStartButton();
                HideLevelNavigationPanel();
                LevelManager.Instance.Previous();
            }
        }

        private void messageBox_OkClicked(object sender, EventArgs e)
        {
            // Marks the level started and turns on mouse-up handling and the Active state as
            // StartDive does, but without hiding the panels or raising Started.
            isStarted = true;
            MouseLeftButtonUp += new MouseButtonEventHandler(DiverLevel_MouseLeftButtonUp);
            status = Status.Active;
        }

        private void Page_KeyUp(object sender, KeyEventArgs e)
        {
            // P toggles pause; Update reads isPaused each frame and switches physics off while it
            // is set.
            if (e.Key == System.Windows.Input.Key.P) // Pause
            {
                isPaused = !isPaused;
            }
        }
    }
}
