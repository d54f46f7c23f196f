/*
 * Builds one diving level by filling the shared diverLevelState field and handing it to the base
 * class through SetState. Initialize calls the helpers for buoys, landscape, springboards and
 * diver, and each fills a separate property. It then sets the start position, message and wave
 * values before SetState and base.Initialize run. This level has two springboards, while every
 * other setting follows the same pattern. All coordinates are display units passed through
 * ConvertUnits.ToSimUnits.
 */
namespace FarseerGames.DiverGame.Levels
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using FarseerGames.DiverGame.GameObjects;
    using FarseerGames.DiverGame.Levels;
    using FarseerGames.FarseerGame;
    using FarseerGames.FarseerPhysics.Mathematics;

    using System.Text;
    using FarseerGames.FarseerGame.PhysicsSystem;


    public partial class GameLevelD15 : DiverLevel
    {
        /// <summary>
        /// Collects every part of the level; it must be complete before SetState receives it.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();

        private Path landscapePath;

        //this is a friction constant for the 2d game that is not from this planet
        private float landscapeFrictionCoeficient = .95f;

        /// <summary>
        /// InitializeComponent must run first because it is what fills LayoutRoot before it is
        /// copied into layoutRoot.
        /// </summary>
        public GameLevelD15()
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
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
            // The diver starts at display point (83, 100), which is converted to simulation units
            // like every other position.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(83, 100);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.Message = GetMessage();
            diverLevelState.MessageTitle = "First Dive";
            diverLevelState.WaveGeneratorMax = 4;
            diverLevelState.WaveGeneratorMin = -4;
            diverLevelState.WaveGeneratorStep = 2;


            // All properties are set before the hand-over, and base.Initialize runs last.
            SetState(diverLevelState);
            base.Initialize();
        }

        void SetDiver()
        {
            DiverState diverState = new DiverState();
            diverState.IsFootAnchored = false;

            diverLevelState.DiverState = diverState;


        }

        /// <summary>
        /// With anchorX 612 and xOffset 125, the left anchor is at x 612, the left buoy at 622, the
        /// right buoy at 737 and the right anchor at 747. The buoys are at y 539 and the anchors at
        /// y 589, so the buoys are 115 units apart.
        /// </summary>
        void SetBuoys()
        {
            BuoysState buoysState = new BuoysState();

            float anchorX = 612;
            float xOffset = 125;
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(anchorX + xOffset, 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(anchorX + xOffset + 10, 589);

            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(anchorX, 589);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(anchorX + 10, 539);
            diverLevelState.BuoysState = buoysState;
        }

        /// <summary>
        /// Two boards go into one system state, both facing right at target angle 0.
        /// </summary>
        void SetDivingBoards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();
            SpringboardState springboardState1 = new SpringboardState();

            springboardState1.BoardSize = ConvertUnits.ToSimUnits(100, 8);
            springboardState1.SpringConstant = 210;
            springboardState1.DampningConstant = 5;
            springboardState1.PowerFactor = 2f;
            springboardState1.IsFacingRight = true;
            springboardState1.TargetAngle = 0;
            springboardState1.Position = ConvertUnits.ToSimUnits(78, 237);

            // The second board is wider (110 instead of 100), has a lower spring constant (185
            // against 210) and a higher power factor (4.5 against 2). It sits at (205, 291), to
            // the right of the first board at (78, 237).
            SpringboardState springboardState2 = new SpringboardState();
            springboardState2.BoardSize = ConvertUnits.ToSimUnits(110, 8);
            springboardState2.SpringConstant = 185;
            springboardState2.DampningConstant = 5;
            springboardState2.PowerFactor = 4.5f;
            springboardState2.IsFacingRight = true;
            springboardState2.TargetAngle = 0;
            springboardState2.Position = ConvertUnits.ToSimUnits(205, 291);

            // Boards are added in order, first board then second.
            springboardSystemState.Add(springboardState1);
            springboardSystemState.Add(springboardState2);
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }


        /// <summary>
        /// Scans Landscape0, Landscape1 and so on until a name is missing, so paths must be
        /// numbered without gaps. Each path becomes a LandscapeState with the shared friction
        /// value.
        /// </summary>
        void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int i = 0;
            //landscape is a path of a specific name
            landscapePath = LayoutRoot.FindName("Landscape" + i.ToString()) as Path;

            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.FrictionCoeficient = landscapeFrictionCoeficient;
                landscapeState.LandscapeVertices =
                    EntityFactory.GetVerticesFromPath(landscapePath);
                // Only Landscape0 becomes the start platform.
                if (i == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                // The same collection is assigned on every pass, so if no path exists the property
                // is never set here.
                diverLevelState.LandscapeSystemState = landscapeSystemState;
                i++;
                landscapePath = LayoutRoot.FindName("Landscape" + i.ToString()) as Path;
            }
        }

        /// <summary>
        /// Each empty AppendLine produces a blank line in the instructions text.
        /// </summary>
        string GetMessage()
        {
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.AppendLine("Use the back-flip arrow to practice leaping off the platform into the water.  You will be scored by how smoothly you enter the water either head or feet first.");
            messageBuilder.AppendLine("");
            messageBuilder.AppendLine("To complete the levels beyond this simple dive you must: ");
            messageBuilder.AppendLine("1. Use each diving board at least once. (If one exists)");
            messageBuilder.AppendLine("2. Land in the water between the buoys.");
            messageBuilder.AppendLine("3. Get dive-score greater than or equal to 7.5");
            messageBuilder.AppendLine("");
            messageBuilder.AppendLine("Dive Well !");

            return messageBuilder.ToString();
        }

        /// <summary>
        /// Update only forwards to the base class.
        /// </summary>
        public override void Update(TimeSpan elapsedTime)
        {

            base.Update(elapsedTime);
        }

        public override void Draw(TimeSpan elapsedTime)
        {
            base.Draw(elapsedTime);
        }
    }

}
