/*
 * Prepares a diving level by collecting the buoys, one springboard, the landscape shapes named in
 * the XAML, the diver state and a start message into one shared diverLevelState. Initialize fills
 * that object through the Set helpers and its own assignments, gives it to SetState, and then runs
 * base.Initialize. Positions are written in layout coordinates and converted to simulation units
 * as they are stored. Update and Draw only call through to DiverLevel.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.DiverGame.IO;
using FarseerGames.DiverGame.UI;

namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevelD4 : DiverLevel
    {
        /// <summary>
        /// The shared target of every Set helper. Its contents reach the base class through the one
        /// SetState call.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();
        /// <summary>
        /// Every landscape piece gets this value.
        /// </summary>
        private float landscapeFrictionCoeficient = .95f;
        /// <summary>
        /// The last lookup result. After SetLandscape it is null, because the loop exits only on a
        /// missing name.
        /// </summary>
        private Path landscapePath;

        public GameLevelD4()
        {
            InitializeComponent();
            // LayoutRoot exists only after InitializeComponent, so the order of these two lines
            // matters.
            layoutRoot = LayoutRoot;            
        }

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;
            // Each helper fills a separate sub-state, so their relative order is free as long as
            // all of them run before SetState.
            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();

            diverLevelState.Id = 7;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
            // A layout-coordinate start point converted with ConvertUnits.ToSimUnits.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(328, 324);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;

            diverLevelState.ShowStartMessage = false;
            // The message is stored while ShowStartMessage is false.
            diverLevelState.Message = GetMessage();
            diverLevelState.MessageTitle = "First Dive";

            diverLevelState.WaveGeneratorMax = 4;
            diverLevelState.WaveGeneratorMin = -4;
            diverLevelState.WaveGeneratorStep = 2;

            // Called once, after every field is set; base.Initialize runs after it.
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
            float leftAnchorX = 650;
            float buoySpace = 200;
            // With leftAnchorX 650 and buoySpace 200, the buoys sit at x 660 and 850 at height
            // 539, and the anchors at x 650 and 860 at height 589. Each anchor is 10 outside its
            // buoy.
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(leftAnchorX + buoySpace, 506 + 33);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(leftAnchorX + buoySpace + 10, 505 + 84);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX, 505 + 84);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX + 10, 506 + 33);
            diverLevelState.BuoysState = buoysState;
        }

        private void SetDivingBoards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();

            SpringboardState springboardState = new SpringboardState();
            springboardState.BoardSize = ConvertUnits.ToSimUnits(100, 8);
            // Spring constant 220, damping 7 and power factor 9 for the single board at layout
            // point (316, 459).
            springboardState.SpringConstant = 220;
            springboardState.DampningConstant = 7;
            springboardState.PowerFactor = 9;
            springboardState.IsFacingRight = true;
            springboardState.TargetAngle = 0;
            springboardState.Position = ConvertUnits.ToSimUnits(316, 459);
            springboardSystemState.Add(springboardState);
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }



        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int count = 0;
            // Tries Landscape0, Landscape1 and so on, and stops at the first missing name, so the
            // numbering must be continuous. A matching element that is not a Path makes the cast
            // throw.
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + count.ToString());
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.FrictionCoeficient = landscapeFrictionCoeficient;
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // The start-platform flag goes only to the first piece.
                if (count == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                // This is assigned within the loop, so when Landscape0 is absent, the level state
                // gets no landscape system here.
                diverLevelState.LandscapeSystemState = landscapeSystemState;
                count++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + count.ToString());
            }
        }

        private string GetMessage()
        {
            // Every AppendLine ends its entry with a newline. The empty calls give blank separator
            // lines, and the result ends in a line break.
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
        /// Adds no behavior of its own; it calls straight through to DiverLevel.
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
