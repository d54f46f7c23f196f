/*
 * Sets up a diving level and shows a one-time tip about resetting a dive. Initialize fills
 * diverLevelState through helper methods (buoys, landscape shapes taken from the XAML page, an
 * empty springboard set, a diver) plus fixed settings, calls SetState and then base.Initialize.
 * After that, if the saved game state says the tip was not seen, it opens a modal message box.
 * Closing the box records the flag and saves it.
 */
using System;
using System.Windows;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame;
using System.Windows.Controls;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.DiverGame.IO;
using FarseerGames.DiverGame.UI;
using System.Text;
using Path = System.Windows.Shapes.Path;
using MessageBox = FarseerGames.DiverGame.UI.MessageBox;


namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevel3:DiverLevel
    {
        private DiverLevelState diverLevelState = new DiverLevelState();        
        private Path landscapePath;

        public GameLevel3()
        {
            InitializeComponent();

            // Stores the page root in the inherited layoutRoot field while constructing, ahead of
            // Initialize.
            layoutRoot = LayoutRoot;            
        }

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;       
            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();
            
            diverLevelState.Id = 3;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
            // The page position (400, 79) is converted to simulation units like all coordinates
            // here.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(400, 79);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.Message = GetMessage();
            diverLevelState.MessageTitle = "First Dive";
            // This level uses wave bounds -2 to 2 with step 1, where GameLevel6, GameLevel11 and
            // GameLevel12 use -6 to 6 with step 2.
            diverLevelState.WaveGeneratorMax = 2;
            diverLevelState.WaveGeneratorMin = -2;
            diverLevelState.WaveGeneratorStep = 1;
            
            // The state is complete before this call, and the tip below appears only after
            // base.Initialize finishes.
            SetState(diverLevelState);

            base.Initialize();

            // GameLevel6 reads the same GameState flag, so seeing the tip in either level
            // suppresses it in both.
            if (!GameState.Instance.HasSeenResetMessage)
            {
                MessageBox resetMessageBox = new MessageBox();
                resetMessageBox.Closed += resetMessageBox_Closed;
                // The flag is set only when the box closes, so if the box is never closed the tip
                // is shown again on the next Initialize.
                resetMessageBox.Show("Quick Tip" + Environment.NewLine + "Once started, a dive can be reset at anytime." + Environment.NewLine + "Click the center of the screen for a quick reset. Click off-center to reset plus show menu buttons.", "Ok", DialogStyle.Modal);
                
            }

        }

        /// <summary>
        /// Marks the tip as seen and persists it with GameState.Save, so it stays hidden after a
        /// restart.
        /// </summary>
        private void resetMessageBox_Closed(object sender, EventArgs e)
        {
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
            // With left 485 and offset 50: right buoy at x 535, right anchor at 545, left anchor
            // at 485 and left buoy at 495. The buoys are at y 539 and the anchors 50 lower at 589.
            float left = 485;
            float offset = 50;
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(left+offset, 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(left + offset + 10, 539+50);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(left , 539+50);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(left+10, 539);
            diverLevelState.BuoysState = buoysState;
        }
        private void SetDivingBoards()
        {
            // Nothing is added to this SpringboardSystemState, so the level has no springboards.
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();
            //setting diving boards            
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }
        /// <summary>
        /// Turns each XAML Path named Landscape0, Landscape1 and so on into a LandscapeState,
        /// stopping at the first number that FindName cannot find.
        /// </summary>
        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int index = 0;
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + index.ToString());
            // Shapes after a gap in the numbering are never read, and a non-Path element under
            // such a name makes the cast throw.
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                if (index == 0) landscapeState.IsStartPlatform = true;

                landscapeSystemState.Add(landscapeState);
                // When Landscape0 is missing this line never runs, so LandscapeSystemState is left
                // unassigned here.
                diverLevelState.LandscapeSystemState = landscapeSystemState;

                index++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + index.ToString());
            }
        }
        /// <summary>
        /// Returns the instruction text, one AppendLine per line, with empty calls producing blank
        /// lines.
        /// </summary>
        private string GetMessage()
        {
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
            base.Update(elapsedTime);
        }
        public override void Draw(TimeSpan elapsedTime)
        {
            base.Draw(elapsedTime);
        }
    }
}
