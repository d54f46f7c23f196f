/*
 * Sets up one diving level by building a DiverLevelState and handing it to DiverLevel. Initialize
 * has helper methods attach sub-states for buoys, terrain, the springboard and the diver, then
 * assigns the start position, message and wave range, and finally calls SetState before
 * base.Initialize. Terrain outlines are read from named XAML Path elements, so InitializeComponent
 * must have run in the constructor. Every position is given in pixels and converted to simulation
 * units.
 */
#pragma warning disable 1591

namespace FarseerGames.DiverGame.Levels
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using System.Text;
    using Levels;
    using FarseerGames.DiverGame;
    using FarseerGames.FarseerPhysics.Mathematics;
    using FarseerGames.FarseerGame;
    using FarseerGames.FarseerGame.PhysicsSystem;
    using GameObjects;

    public partial class GameLevelD3 : DiverLevel
    {        
        #region Private Fields

        /// <summary>
        /// A single instance collects the output of every Set helper and is what Initialize hands
        /// to SetState.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();
        private Path landscapePath;
        /// <summary>
        /// This friction is copied onto every terrain segment in SetLandscape.
        /// </summary>
        private float landscapeFrictionCoeficient = .95f;

        #endregion

        public GameLevelD3()
        {
            InitializeComponent();

            // The assignment needs InitializeComponent to have created LayoutRoot; before that the
            // element is null.
            layoutRoot = LayoutRoot;
        }

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;
            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();
            // The whole state is filled in before SetState, and SetState runs before
            // base.Initialize.
            diverLevelState.Id = 7;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(39, 246);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.Message = GetMessage();
            diverLevelState.MessageTitle = "First Dive";
            // The wave range runs from -4 to 4 in steps of 2.
            diverLevelState.WaveGeneratorMax = 4f;
            diverLevelState.WaveGeneratorMin = -4f;
            diverLevelState.WaveGeneratorStep = 2f;

            SetState(diverLevelState);
            base.Initialize();
        }

        private void SetDiver()
        {
            DiverState diverState = new DiverState();
            diverState.IsFootAnchored = false;
            diverLevelState.DiverState = diverState;
        }

        private void SetBuoys()
        {
            BuoysState buoysState = new BuoysState();
            float leftAnchorX = 840;
            float buoySpace = 125;
            // With a left anchor at x 840 and a spacing of 125, the buoys land at x 850 and 965
            // and the anchors at x 840 and 975; the buoys are at y 539 and the anchors at y 589.
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(leftAnchorX + buoySpace, 0 + 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(leftAnchorX + buoySpace + 10, 0 + 589);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX, 0 + 589);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX + 10, 0 + 539);

            diverLevelState.BuoysState = buoysState;
        }

        private void SetDivingBoards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();

            SpringboardState boardState = new SpringboardState();
            boardState.BoardSize = ConvertUnits.ToSimUnits(100f, 8f);
            boardState.SpringConstant = 130;
            boardState.DampningConstant = 5;
            boardState.PowerFactor = 8f;
            boardState.IsFacingRight = true;
            boardState.TargetAngle = 0;
            // Pixel (45, 457) is 6 pixels right of and 211 pixels below the diver start at (39,
            // 246).
            boardState.Position = ConvertUnits.ToSimUnits(45f, 457f);
            springboardSystemState.Add(boardState);

            diverLevelState.SpringboardSystemState = springboardSystemState;
        }

        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();

            // Names Landscape0, Landscape1 and so on are tried in order until one is not found.
            // Any segment after a gap in the numbering is ignored, and if Landscape0 is missing,
            // no LandscapeSystemState is assigned here.
            int counter = 0;
            // InvalidCastException results if the named element exists but is not a Path.
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + counter);
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.FrictionCoeficient = landscapeFrictionCoeficient;
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // Only Landscape0 is flagged as the start platform.
                if (counter == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                diverLevelState.LandscapeSystemState = landscapeSystemState;
                counter++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + counter);
            }
        }

        /// <summary>
        /// Blank AppendLine calls separate the paragraphs of the returned text.
        /// </summary>
        private string GetMessage()
        {
            StringBuilder message = new StringBuilder();
            message.AppendLine("Use the back-flip arrow to practice leaping off the platform into the water.  You will be scored by how smoothly you enter the water either head or feet first.");
            message.AppendLine("");
            message.AppendLine("To complete the levels beyond this simple dive you must: ");
            message.AppendLine("1. Use each diving board at least once. (If one exists)");
            message.AppendLine("2. Land in the water between the buoys.");
            message.AppendLine("3. Get dive-score greater than or equal to 7.5");
            message.AppendLine("");
            message.AppendLine("Dive Well !");            
            return message.ToString();
        }

        #region Level Update/Draw

        /// <summary>
        /// Both overrides only call into DiverLevel, so any frame logic for this level belongs
        /// around the base calls.
        /// </summary>
        public override void Update(TimeSpan elapsedTime)
        {
            base.Update(elapsedTime);
        }

        public override void Draw(TimeSpan elapsedTime)
        {
            base.Draw(elapsedTime);
        }

        #endregion
    }
}
#pragma warning restore 1591
