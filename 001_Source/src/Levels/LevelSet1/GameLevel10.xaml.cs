/*
 * Describes a single-platform dive level by filling a DiverLevelState and handing it to the
 * DiverLevel base. Initialize runs the Set helpers, which each attach a sub-state (buoys,
 * landscape, springboards, diver). It then sets scalar options and calls SetState, and only after
 * that base.Initialize. Terrain comes from XAML paths named Landscape0, Landscape1 and so on in
 * LayoutRoot.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Rectangle=System.Windows.Shapes.Rectangle;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.DiverGame.Levels;
using FarseerGames.DiverGame.IO;

namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevel10 : DiverLevel
    {
        public GameLevel10()
		{
			InitializeComponent();
            // Hands the XAML root to the base class field, so it must follow InitializeComponent,
            // which creates LayoutRoot.
            layoutRoot = LayoutRoot;
		}

        DiverLevelState diverLevelState = new DiverLevelState();
        PolygonEntity startPlatform;
        PolygonEntity land1;
        PolygonEntity land2;        
        /// <summary>
        /// Friction given to every landscape piece found in SetLandscape.
        /// </summary>
        float landscapeFrictionCoeficient = 0.95f;
        float landscapeRestitutionCoeficient = 0.4f;

        SpringboardGameObject gameSpringboard1;
        SpringboardGameObject gameSpringboard2;

        Path landscapePath;

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Visible;
            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();
            // Id is a literal and is not derived from the class name or from this level's position
            // in LevelSets.
            diverLevelState.Id = 7;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
            // Start position is given in display units and converted to simulation units, like all
            // positions below.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(223, 101);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.Message = GetMessage();
            diverLevelState.MessageTitle = "First Dive";
            // Wave bounds span -1 to 1, a width of 2, which is four steps of 0.5.
            diverLevelState.WaveGeneratorMax = 1f;
            diverLevelState.WaveGeneratorMin = -1f;
            diverLevelState.WaveGeneratorStep = 0.5f;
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
            float baseX = 300;
            float distance = 30;

            // With baseX 300 and distance 30, the right buoy sits at x 330 and its anchor at 340.
            // Both anchors are 50 units lower, at y 589.
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(baseX + distance, 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits((baseX + distance + 10), 589);

            // Left anchor at x 300 and left buoy at 310, so the two buoys stand 20 units apart.
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(baseX, 589);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits((baseX + 10), 539);
            diverLevelState.BuoysState = buoysState;            
        }

        private void SetDivingBoards()
        {            
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();

            // No springboard entries are added, so this level has an empty springboard system.
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }

        private void SetLandscape()
        {            
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int landscapeID = 0;
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + landscapeID.ToString());
            // Stops at the first missing name: with Landscape0 and Landscape2 but no Landscape1,
            // only Landscape0 is read. A named element that is not a Path makes the cast throw.
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.FrictionCoeficient = landscapeFrictionCoeficient;
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // Only the first path found becomes the start platform.
                if (landscapeID == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                // Reassigned on each pass with the same object. If Landscape0 is absent, the loop
                // never runs and this property is left untouched.
                diverLevelState.LandscapeSystemState = landscapeSystemState;

                landscapeID++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + landscapeID.ToString());
            }
        }

        private string GetMessage()
        {
            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.AppendLine("Use the back-flip arrow to practice leaping off the platform into the water.  You will be scored by how smoothly you enter the water either head or feet first.");
            messageBuilder.AppendLine("");
            messageBuilder.AppendLine("To complete the levels beyond this simple dive you must: ");
            messageBuilder.AppendLine("1. Use each diving board at least once. (If one exists)");
            messageBuilder.AppendLine("2. Land in the water between the buoys.");
            // The 7.5 is plain text; changing LevelManager.HighScoreThreshold does not update it.
            messageBuilder.AppendLine("3. Get dive-score greater than or equal to 7.5");
            messageBuilder.AppendLine("");
            messageBuilder.AppendLine("Dive Well !");
            return messageBuilder.ToString();
                    }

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
