/*
 * Sets up a further diving level. Initialize first fills a DiverLevelState with buoy, landscape,
 * springboard and diver data through separate helpers. It then sets the level id, the background
 * scene, the start position, the messages and the wave range before calling SetState and
 * base.Initialize in that order. The landscape comes from Path elements named Landscape0 upward in
 * the loaded XAML. A quick-tip dialog shows on load until it has been closed once; closing it
 * saves a shared flag in GameState.
 */
using System.Windows;
using System.Windows.Controls;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.DiverGame.IO;
using FarseerGames.DiverGame.UI;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame.Levels;
using System;
using System.Text;

namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevel4 : DiverLevel
    {
        /// <summary>
        /// Accumulates the level's configuration during Initialize before SetState takes it.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();
        private System.Windows.Shapes.Path landscapePath;
        

        public GameLevel4()
        {
            // Loads the XAML so LayoutRoot, which SetLandscape searches, is assigned.
            InitializeComponent();
            layoutRoot = LayoutRoot;
        }



        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Visible;

            // Independent helpers; each sets its own property of diverLevelState.
            SetBuoys();
            SetLandscape();
            SetDivingBoards();    
            SetDiver();
            // The id set here is 3, and the background uses Scene2 rather than Scene1.
            diverLevelState.Id = 3;           
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
            // Layout pixels (387, 80) converted to simulation units; this start position is the
            // highest of the levels, at y 80.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(387, 80);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.Message = GetMessage();
            diverLevelState.MessageTitle = "First Dive";
            diverLevelState.WaveGeneratorMax = 2;
            diverLevelState.WaveGeneratorMin = -2;
            diverLevelState.WaveGeneratorStep = 1;
            // Filling the state, SetState and then base.Initialize must keep this order.
            SetState(diverLevelState);
            base.Initialize();            

            //display start instructions only once.
            if (!GameState.Instance.HasSeenResetMessage)
            {
                FarseerGames.DiverGame.UI.MessageBox resetMessageBox = new FarseerGames.DiverGame.UI.MessageBox();
                // HasSeenResetMessage is only set in the Closed handler below.
                resetMessageBox.Closed += new System.EventHandler(resetMessageBox_Closed);
                resetMessageBox.Show("Quick Tip" + System.Environment.NewLine + "Once started, a dive can be reset at anytime." + System.Environment.NewLine + "Click the center of the screen for a quick reset. Click off-center to reset plus show menu buttons.", "Ok", DialogStyle.Modal);
            }
        }
        private void resetMessageBox_Closed(object sender, System.EventArgs e)
        {
            // The same flag is checked in every level and saved immediately.
            GameState.Instance.HasSeenResetMessage = true;
            GameState.Save();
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
            // With leftAnchorX 485 and buoySpace 50: anchors at x 485 and 545 (y 589), buoys at x
            // 495 and 535 (y 539), so the buoys are 40 apart, well to the right of the other
            // levels.
            float leftAnchorX = 485;
            float buoySpace = 50;

            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(leftAnchorX + buoySpace, 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(leftAnchorX + buoySpace + 10, 589);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX, 589);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX + 10, 539);
            diverLevelState.BuoysState = buoysState;
        }



        private void SetDivingBoards()
        {
            // The springboard system is left empty.
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();

            diverLevelState.SpringboardSystemState = springboardSystemState;
        }

        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int index = 0;
            // The search stops at the first missing LandscapeN name, so numbering must be
            // consecutive; each element found must be a Path or the cast throws.
            landscapePath = (System.Windows.Shapes.Path)LayoutRoot.FindName("Landscape" + index.ToString());
            while (landscapePath != null)
            {
                LandscapeState lands = new LandscapeState();
                lands.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // The first path becomes the start platform.
                if (index == 0) lands.IsStartPlatform = true;
                landscapeSystemState.Add(lands);

                // Only assigned if at least one path is found.
                diverLevelState.LandscapeSystemState = landscapeSystemState;
                index++;
                landscapePath = (System.Windows.Shapes.Path)LayoutRoot.FindName("Landscape" + index.ToString());
            }
        }

        private string GetMessage()
        {

            // Builds the level text line by line; the empty AppendLine calls insert blank lines.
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

        public override void Update(TimeSpan elapsedTime)
        {

            // No extra per-frame logic; Update and Draw defer to DiverLevel.
            base.Update(elapsedTime);
        }

        public override void Draw(TimeSpan elapsedTime)
        {

            base.Draw(elapsedTime);
        }

    }
}
