/*
 * Sets up a diving level by collecting its whole configuration into one DiverLevelState and
 * handing it to the DiverLevel base. Initialize calls the private Set helpers, and each one writes
 * its part (buoys, landscape, springboards, diver) into the shared diverLevelState field. It then
 * fills in the scene, message and wave settings and passes the finished state to SetState before
 * calling base.Initialize. Landscape shapes are read from named Path elements in the loaded XAML,
 * and buoy and springboard positions are given in display units and converted to simulation units.
 */
using System;
using System.Text;
using System.Windows.Shapes;
using System.Windows;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.FarseerGame;



namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevelD16 : DiverLevel
    {
        /// <summary>
        /// Shared by all the Set helpers; it must be fully filled before Initialize hands it to
        /// SetState.
        /// </summary>
        DiverLevelState diverLevelState = new DiverLevelState();
        Path landscapePath;
        float landscapeFrictionCoeficient = 0.95f;

      
        public GameLevelD16()
        {
            InitializeComponent();
            // Hands the loaded root canvas to the base class field, so InitializeComponent has to
            // run first.
            layoutRoot = LayoutRoot;
        }
        
        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Visible;
            // These helpers only write into diverLevelState, so their order among themselves does
            // not matter, but they must all run before SetState.
            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();

            diverLevelState.Id = 7;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
            diverLevelState.DiverStartPosition = FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(116, 60);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.Message = GetMessage();
            diverLevelState.MessageTitle = "First Dive";
            // The wave generator range is -6 to 6 in steps of 2.0.
            diverLevelState.WaveGeneratorMax = 6;
            diverLevelState.WaveGeneratorMin = -6;
            diverLevelState.WaveGeneratorStep = 2.0f;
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
            // baseX is 700 and offSetX is 300. The left anchor sits at x 700, the left buoy at
            // 710, the right buoy at 1000 and the right anchor at 1010. The buoys are at y 539 and
            // the anchors 50 lower, at 589.
            float baseX = 20.0f * 35;
            float offSetX = 10.0f * 30;
            buoysState.BuoyRightPosition = FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(baseX + offSetX, 539);
            buoysState.AnchorRightPosition = FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(baseX + offSetX + 10, 589);
            buoysState.AnchorLeftPosition = FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(baseX, 589);
            buoysState.BuoyLeftPosition = FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(baseX + 10, 539);
            diverLevelState.BuoysState = buoysState;
        }

        private void SetDivingBoards()
        {
            SpringboardSystemState baseSpringSystemState = new SpringboardSystemState();
            
            SpringboardState springboardState = new SpringboardState();
            springboardState.BoardSize = FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(100, 8);
            springboardState.SpringConstant = 180;
            springboardState.DampningConstant = 5;
            springboardState.PowerFactor = 2.2f;
            springboardState.IsFacingRight = true;
            springboardState.TargetAngle = 0;
            springboardState.Position = FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(106, 183);


            // The second board is longer (120 against 100), stiffer, more damped and has more than
            // twice the power factor, and it sits lower and further right.
            SpringboardState springboardState2 = new SpringboardState();
            springboardState2.BoardSize = FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(120, 8);
            springboardState2.SpringConstant = 200;
            springboardState2.DampningConstant = 6;
            springboardState2.PowerFactor = 5.5f;
            springboardState2.IsFacingRight = true;
            springboardState2.TargetAngle = 0;
            springboardState2.Position = FarseerPhysics.Mathematics.ConvertUnits.ToSimUnits(256, 333);



            baseSpringSystemState.Add(springboardState);
            baseSpringSystemState.Add(springboardState2);

            diverLevelState.SpringboardSystemState = baseSpringSystemState;
        }
        
        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int i = 0;
            // Looks up Landscape0, Landscape1 and so on until a name is missing or is not a Path.
            // A gap in the numbering ends the scan, so any shapes numbered after the gap are
            // skipped.
            landscapePath = LayoutRoot.FindName("Landscape" + i.ToString()) as Path;
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // Only the first shape found, Landscape0, is marked as the start platform.
                if (i == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                // This is assigned inside the loop, so if Landscape0 is absent the level state
                // gets no landscape system at all.
                diverLevelState.LandscapeSystemState = landscapeSystemState;
                i++;
                landscapePath = LayoutRoot.FindName("Landscape" + i.ToString()) as Path;
            }
        }

        private string GetMessage()
        {
            StringBuilder messageText = new StringBuilder();
            messageText.AppendLine("Use the back-flip arrow to practice leaping off the platform into the water.  You will be scored by how smoothly you enter the water either head or feet first.");
            // Empty AppendLine calls produce blank separator lines in the message.
            messageText.AppendLine("");
            messageText.AppendLine("To complete the levels beyond this simple dive you must: ");
            messageText.AppendLine("1. Use each diving board at least once. (If one exists)");
            messageText.AppendLine("2. Land in the water between the buoys.");
            messageText.AppendLine("3. Get dive-score greater than or equal to 7.5");
            messageText.AppendLine("");
            messageText.AppendLine("Dive Well !");

            return messageText.ToString();
        }



        /// <summary>
        /// Adds no per-frame behaviour beyond the base class; Draw does the same.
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
