/*
 * Builds the setup for one diving level from fixed positions and from the landscape shapes in its
 * XAML, then hands that setup to the DiverLevel base class. Initialize calls the Set helpers, and
 * each one writes one sub-state into the shared diverLevelState field. It then fills the remaining
 * level fields, passes the finished object to SetState, and only after that calls base.Initialize.
 * The first time this level is played, a modal tip appears; closing it records in GameState that
 * the tip was seen. Update and Draw only forward to the base class.
 */
using System;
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
using MessageBox = FarseerGames.DiverGame.UI.MessageBox;

namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevelD1 : DiverLevel
    {
        /// <summary>
        /// The single state object for this level. Every Set helper writes into it, and it goes to
        /// SetState once, after it is fully filled.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();
        /// <summary>
        /// Every landscape piece that SetLandscape finds gets this same friction value.
        /// </summary>
        private float landscapeFrictionCoeficient = .95f;
        /// <summary>
        /// Holds the most recent lookup result. Once SetLandscape returns, it is null, because the
        /// loop ends only when a lookup fails.
        /// </summary>
        private Path landscapePath;

        public GameLevelD1()
        {
            InitializeComponent();
            // InitializeComponent assigns LayoutRoot, so this line must come after it; it gives
            // the base class the level's root element.
            layoutRoot = LayoutRoot;            
        }

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;
            // These helpers only fill sub-states of diverLevelState, so their order among
            // themselves does not matter, but all of them must finish before SetState.
            SetBuoys();
            SetLandscape();
            SetDivingBoards();
            SetDiver();

            diverLevelState.Id = 7;
            diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
            // Like every position in this class, this is given in layout coordinates and converted
            // with ConvertUnits.ToSimUnits.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(205, 306);
            diverLevelState.IsBuoyEnabled = true;
            diverLevelState.IsNavigationEnabled = true;

            diverLevelState.ShowStartMessage = false;            
            diverLevelState.MessageTitle = "First Dive";

            diverLevelState.WaveGeneratorMax = 4;
            diverLevelState.WaveGeneratorMin = -4;
            diverLevelState.WaveGeneratorStep = 2;

            SetState(diverLevelState);

            // The tip check below runs after base initialization, so the box opens over a level
            // that is already built.
            base.Initialize();
            // The flag changes only when the box is closed, so if the game stops while the tip is
            // still open, the tip appears again next time.
            if (!GameState.Instance.HasUsedDivingBoardBefore)
            {
                MessageBox messageBox = new MessageBox();
                // The handler is attached before Show, so the close is caught whenever it happens.
                messageBox.Closed += new EventHandler(divingBoardMessageBox_Closed);
                messageBox.Show(
                    "Quick Tip" + Environment.NewLine + "Time now for the hard dives.  Hit the diving board on your feet, crouch, and extend in the direction of the buoys.  The closer to the tip you hit the diving board the further you will go.",
                    "Ok",
                    DialogStyle.Modal);                
            }                
        }

        void divingBoardMessageBox_Closed(object sender, EventArgs e)
        {
            // Saving straight away keeps the flag set in later sessions, so the tip is not shown
            // again.
            GameState.Instance.HasUsedDivingBoardBefore = true;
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
            float leftAnchorX = 393;
            float buoySpace = 100;
            // With leftAnchorX 393 and buoySpace 100, the buoys sit at x 403 and 493 and the
            // anchors at x 393 and 503. Each anchor is 10 outside its buoy and 50 lower (589
            // against 539).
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
            // A 100 by 8 board, converted like the positions. Only one springboard is added to the
            // system.
            springboardState.BoardSize = ConvertUnits.ToSimUnits(100, 8);
            springboardState.SpringConstant = 200;
            springboardState.DampningConstant = 5;
            springboardState.PowerFactor = 3;
            springboardState.IsFacingRight = true;
            springboardState.TargetAngle = 0;
            springboardState.Position = ConvertUnits.ToSimUnits(200, 447);
            springboardSystemState.Add(springboardState);
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }

        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int count = 0;
            // Scans Landscape0, Landscape1 and so on. The first missing name ends the scan, so any
            // piece after a gap in the numbering is ignored. An element with one of these names
            // that is not a Path throws on the cast.
            landscapePath = (Path)LayoutRoot.FindName("Landscape" + count.ToString());
            while(landscapePath!=null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.FrictionCoeficient = landscapeFrictionCoeficient;
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // Only the first piece, Landscape0, is marked as the start platform.
                if (count == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                // This is assigned inside the loop, so if Landscape0 does not exist, this method
                // never sets a landscape system on the level state.
                diverLevelState.LandscapeSystemState = landscapeSystemState;
                count++;
                landscapePath = (Path)LayoutRoot.FindName("Landscape" + count.ToString());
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
