/*
 * Configures a diving level and, on first play, shows a reset tip. Initialize fills
 * diverLevelState through helper methods with buoys, landscape shapes from the page, an empty
 * springboard set and a diver, and adds fixed settings. It then calls SetState and base.Initialize
 * in that order, after which the modal tip may open. Closing the tip saves a flag in GameState
 * that is shared with GameLevel3.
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
using Path = System.Windows.Shapes.Path;
using MessageBox = FarseerGames.DiverGame.UI.MessageBox;


namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevel6:DiverLevel
    {
        private DiverLevelState diverLevelState = new DiverLevelState();        
        private Path landscapePath;

        public GameLevel6()
        {
            InitializeComponent();

            // The inherited layoutRoot gets the page root during construction, before Initialize
            // runs.
            layoutRoot = LayoutRoot;            
        }

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;           
            SetBuoys();
            SetLandscape();
            SetDivingBoards();            
            SetDiver();

            diverLevelState.Id = 4;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
            // The page position (349, 89) is converted to simulation units.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(349, 89);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;
            diverLevelState.ShowStartMessage = false;
            diverLevelState.MessageTitle = "First Dive";
            diverLevelState.WaveGeneratorMax = 6;
            diverLevelState.WaveGeneratorMin = -6;
            diverLevelState.WaveGeneratorStep = 2;

            // The state is handed over only once every part has been assigned.
            SetState(diverLevelState);

            base.Initialize();

            //Message box pop up
            if (!GameState.Instance.HasSeenResetMessage)
            {
                // The tip opens only after base.Initialize, and only while the saved flag is still
                // false.
                MessageBox resetMessageBox = new MessageBox();
                resetMessageBox.Closed += resetMessageBox_Closed;
                resetMessageBox.Show("Quick Tip" + Environment.NewLine + "Once started, a dive can be reset at anytime." + Environment.NewLine + "Click the center of the screen for a quick reset. Click off-center to reset plus show menu buttons.", "Ok", DialogStyle.Modal);
                
            } 
           
        }
        /// <summary>
        /// Setting the flag and saving it keeps the tip hidden in later sessions and in GameLevel3.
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
            // With left 430 and offset 50, the buoys land at x 440 (left) and 480 (right) at y
            // 539, and the anchors at x 430 and 490 at y 589.
            float left = 430;
            float offset = 50;
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(left + offset, 539);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(left + offset + 10, 539 + 50);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(left, 539 + 50);
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(left + 10, 539);
            diverLevelState.BuoysState = buoysState;
        }
        private void SetDivingBoards()
        {
            //The empty spirngboard (We don't use springboardSystemState).
            SpringboardSystemState springboardSystemState = new SpringboardSystemState(); 
            
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }
        /// <summary>
        /// Gathers the shapes Landscape0, Landscape1 and so on from the page until a name is not
        /// found; each becomes a LandscapeState with vertices from
        /// EntityFactory.GetVerticesFromPath.
        /// </summary>
        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int index = 0;
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + index.ToString());
            // The loop ends at the first gap in the numbering, and a named element that is not a
            // Path makes the cast throw.
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // Only the first shape becomes the start platform.
                if (index == 0) landscapeState.IsStartPlatform = true;

                landscapeSystemState.Add(landscapeState);
                // Without a Landscape0 this assignment never happens.
                diverLevelState.LandscapeSystemState = landscapeSystemState;

                index++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + index.ToString());
            }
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
