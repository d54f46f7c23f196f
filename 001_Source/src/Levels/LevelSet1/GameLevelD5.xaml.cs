/*
 * Configures a scored dive level. Initialize runs helpers that fill diverLevelState with buoy
 * positions, a single left-facing springboard, landscape shapes read from Path elements named
 * Landscape0, Landscape1 and so on, and an unanchored diver. It then sets the id, background
 * scene, start position, wave range and instruction text, and passes everything to SetState before
 * base.Initialize. Update and Draw only forward to the base class.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame;

namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevelD5 : DiverLevel
    {

        /// <summary>
        /// Built by the helpers and Initialize, then handed to SetState as a whole.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();

        #region Level Variables

        private Path landscapePath;
        /// <summary>
        /// Friction applied to every landscape shape found by SetLandscape.
        /// </summary>
        private float landscapeFrictionCoeficient = .95f;

        #endregion

        public GameLevelD5()
        {
            InitializeComponent();
            this.layoutRoot = LayoutRoot;
        }

        #region Initialization

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;

            // The helpers must run before SetState, because SetState receives the object they
            // populate.
            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();
            diverLevelState.Id = 7;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2"; 
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(571, 333);
            diverLevelState.IsBuoyEnabled = true;

            
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            // The instruction text is built once by GetMessage and stored on the state.
            diverLevelState.Message = GetMessage();
            diverLevelState.MessageTitle = "First Dive";
            // Waves range from -4 to 4 in steps of 2.
            diverLevelState.WaveGeneratorMax = 4f;
            diverLevelState.WaveGeneratorMin = -4f;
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
            // Worked positions for 290 and 100: left anchor (290, 589), left buoy (300, 539),
            // right buoy (390, 539), right anchor (400, 589), leaving 90 pixels between the buoys.
            float leftAnchorX = 290.0f;
            float buoySpace = 100.0f;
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
            // Board size is 100 by 8 pixels, converted to sim units like the positions.
            springboardState.BoardSize = ConvertUnits.ToSimUnits(100, 8);
            springboardState.SpringConstant = 235;
            springboardState.DampningConstant = 5.0f;
            springboardState.PowerFactor = 7.5f;
            // The board faces left and is placed at pixel (722, 450).
            springboardState.IsFacingRight = false;
            springboardState.TargetAngle = 0;
            springboardState.Position = ConvertUnits.ToSimUnits(722, 450);
            springboardSystemState.Add(springboardState);
           
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }

        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            
            // Scans Landscape0, Landscape1 and so on until FindName returns null. A gap in the
            // numbering stops the scan early.
            int i = 0;
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + i.ToString());
            while (landscapePath != null)
            {
               
                    LandscapeState landscapeState = new LandscapeState();
                    landscapeState.FrictionCoeficient = landscapeFrictionCoeficient;
                    landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                    // Only the first shape found, Landscape0, is the start platform.
                    if (i == 0) landscapeState.IsStartPlatform = true;
                    
                    landscapeSystemState.Add(landscapeState);
                
                // The same collection is reassigned on every pass. Without Landscape0, nothing is
                // assigned.
                diverLevelState.LandscapeSystemState = landscapeSystemState;
                i++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + i.ToString());
            }
        }

        #endregion

        private string GetMessage()
        {
            // Each AppendLine ends its line with a newline, and AppendLine("") adds a blank line
            // between sections.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Use the back-flip arrow to practice leaping off the platform into the water.  You will be scored by how smoothly you enter the water either head or feet first.");
            sb.AppendLine("");
            sb.AppendLine("To complete the levels beyond this simple dive you must: ");
            sb.AppendLine("1. Use each diving board at least once. (If one exists)");
            sb.AppendLine("2. Land in the water between the buoys.");
            sb.AppendLine("3. Get dive-score greater than or equal to 7.5");
            sb.AppendLine("");
            sb.AppendLine("Dive Well !");
            return sb.ToString();
        }

        #region Updates

        /// <summary>
        /// No level-specific per-frame logic; the base update does the work.
        /// </summary>
        public override void Update(TimeSpan elapsedTime)
        {
            base.Update(elapsedTime);
        }


        #endregion

        #region Draws

        /// <summary>
        /// Drawing is left entirely to the base class.
        /// </summary>
        public override void Draw(TimeSpan elapsedTime)
        {
            base.Draw(elapsedTime);
        }

        #endregion
    }
}
