/*
 * Turns a level's XAML view into a DiverLevelState. Initialize reads the LevelDef settings, then
 * scans numbered elements for landscapes, springboards and spinners, reads the buoy marker, and
 * converts every position and size to sim units. It hides the marker elements it has read so that
 * they are not drawn. Finally it passes the state to SetState and then runs base.Initialize.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame2.GameObjects;

namespace FarseerGames.DiverGame2.Levels
{
    /// <summary>
    /// A dive level built from a plain level view: its LevelControl "LevelDef", the SpringboardDefs
    /// "Springboard0..n", the canvases "Spinner0..n", the paths "Landscape0..n" and the "BuoyMarker".
    /// </summary>
    public class GameLevel : DiverLevel
    {
        /// <summary>
        /// Kept for the FindName lookups in Initialize and the Set methods.
        /// </summary>
        private UserControl levelView;
        /// <summary>
        /// Filled in piece by piece by Initialize and the Set methods, and then passed to SetState.
        /// </summary>
        private DiverLevelState diverLevelState = new DiverLevelState();

        public GameLevel(UserControl levelView)
        {
            this.levelView = levelView;
            Content = levelView;
            Width = levelView.Width;
            Height = levelView.Height;
            // The view must contain a Canvas named LayoutRoot, or this cast throws.
            layoutRoot = (Canvas)levelView.FindName("LayoutRoot");
        }

        /// <summary>
        /// All the Set calls must finish before SetState, and SetState must come before
        /// base.Initialize, so the base sees a complete state.
        /// </summary>
        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;

            LevelControl levelDef = (LevelControl)levelView.FindName("LevelDef");
            // The definition control only carries settings, so it is hidden.
            levelDef.Visibility = Visibility.Collapsed;
            Point start = levelDef.DiverStartPosition;
            // Positions in the view are display units. Every one is converted before it goes into
            // the state.
            diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits((float)start.X, (float)start.Y);
            diverLevelState.IsBuoyEnabled = levelDef.IsBuoyEnabled;
            diverLevelState.IsNavigationEnabled = levelDef.IsNavigationEnabled;
            diverLevelState.WaveGeneratorMax = ConvertUnits.ToSimUnits((float)levelDef.WaveGeneratorMax);
            diverLevelState.WaveGeneratorMin = ConvertUnits.ToSimUnits((float)levelDef.WaveGeneratorMin);
            diverLevelState.WaveGeneratorStep = ConvertUnits.ToSimUnits((float)levelDef.WaveGeneratorStep);

            DiverState diverState = new DiverState();
            diverState.IsFootAnchored = levelDef.IsFootAnchored;
            diverLevelState.DiverState = diverState;

            SetLandscape();
            SetSpringboards();
            SetSpinners();
            SetBuoys();
            SetState(diverLevelState);
            base.Initialize();
        }

        private void SetLandscape()
        {
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            int index = 0;
            // The scan stops at the first missing index. With Landscape0, Landscape1 and
            // Landscape3, only two landscapes are read. A named element that is not a Path makes
            // the cast throw.
            Path landscapePath = (Path)levelView.FindName("Landscape" + index);
            while (landscapePath != null)
            {
                LandscapeState landscapeState = new LandscapeState();
                landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
                // Only the first landscape, index 0, is flagged as the start platform.
                if (index == 0) landscapeState.IsStartPlatform = true;
                landscapeSystemState.Add(landscapeState);
                index++;
                landscapePath = (Path)levelView.FindName("Landscape" + index);
            }
            diverLevelState.LandscapeSystemState = landscapeSystemState;
        }

        private void SetSpringboards()
        {
            SpringboardSystemState springboardSystemState = new SpringboardSystemState();
            int index = 0;
            SpringboardDef springboardDef = (SpringboardDef)levelView.FindName("Springboard" + index);
            while (springboardDef != null)
            {
                SpringboardState springboardState = new SpringboardState();
                springboardState.Position = ConvertUnits.ToSimUnits((float)springboardDef.Position.X, (float)springboardDef.Position.Y);
                // The board size comes from the def's Width and Height, converted like the
                // position.
                springboardState.BoardSize = ConvertUnits.ToSimUnits((float)springboardDef.Width, (float)springboardDef.Height);
                springboardState.IsFacingRight = springboardDef.IsFacingRight;
                springboardState.SpringConstant = (float)springboardDef.SpringConstant;
                springboardState.DampningConstant = (float)springboardDef.DampningConstant;
                springboardState.PowerFactor = (float)springboardDef.PowerFactor;
                springboardState.TargetAngle = (float)springboardDef.TargetAngle;
                // Hidden after its values are read, like the other markers.
                springboardDef.Visibility = Visibility.Collapsed;
                springboardSystemState.Add(springboardState);
                index++;
                springboardDef = (SpringboardDef)levelView.FindName("Springboard" + index);
            }
            diverLevelState.SpringboardSystemState = springboardSystemState;
        }

        private void SetSpinners()
        {
            SpinnerSystemState spinnerSystemState = new SpinnerSystemState();
            int index = 0;
            Canvas spinner = (Canvas)levelView.FindName("Spinner" + index);
            while (spinner != null)
            {
                double left = Canvas.GetLeft(spinner);
                double top = Canvas.GetTop(spinner);
                SpinnerState spinnerState = new SpinnerState();
                // The hub is the centre of the canvas. Left 100 and width 40 give a hub X of 120
                // before conversion.
                spinnerState.HubPosition = ConvertUnits.ToSimUnits((float)(left + spinner.Width / 2), (float)(top + spinner.Height / 2));
                foreach (UIElement element in spinner.Children)
                {
                    // Only named paths become shapes. Unnamed paths stay visible as decoration.
                    if (element is Path && ((Path)element).Name.Length > 0)
                    {
                        // Vertices are offset by the canvas position, so the shape is placed in
                        // level coordinates.
                        spinnerState.VerticesList.Add(EntityFactory.GetVerticesFromPath((Path)element, new Point(left, top)));
                        spinnerState.PathList.Add((Path)element);
                        element.Visibility = Visibility.Collapsed;
                    }
                    if (element is SpinnerDef)
                    {
                        SpinnerDef spinnerDef = (SpinnerDef)element;
                        // If a spinner holds several SpinnerDefs, the last one read wins.
                        spinnerState.FrictionCoeficient = (float)spinnerDef.FrictionCoeficient;
                        spinnerState.RestitutionCoeficient = (float)spinnerDef.RestitutionCoeficient;
                        spinnerState.RotationSpeed = (float)spinnerDef.RotationSpeed;
                        spinnerState.IsDamaging = spinnerDef.IsDamaging;
                        spinnerDef.Visibility = Visibility.Collapsed;
                    }
                }
                spinnerSystemState.Add(spinnerState);
                index++;
                spinner = (Canvas)levelView.FindName("Spinner" + index);
            }
            diverLevelState.SpinnerSystemState = spinnerSystemState;
        }

        private void SetBuoys()
        {
            //the buoy marker spans the water between the buoys
            FrameworkElement buoyMarker = (FrameworkElement)levelView.FindName("BuoyMarker");
            // The BuoyMarker element is required: without it, this call throws.
            float left = (float)Canvas.GetLeft(buoyMarker);
            float right = left + (float)buoyMarker.Width;
            float top = (float)Canvas.GetTop(buoyMarker);
            float bottom = top + (float)buoyMarker.Height;
            buoyMarker.Visibility = Visibility.Collapsed;

            BuoysState buoysState = new BuoysState();
            // Buoys float 10 units inside the top edges, and anchors sit at the bottom corners. A
            // marker at left 200, width 300, top 400 and height 50 gives buoys at (210, 400) and
            // (490, 400) and anchors at (200, 450) and (500, 450), before conversion.
            buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(left + 10, top);
            buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(left, bottom);
            buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(right - 10, top);
            buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(right, bottom);
            diverLevelState.BuoysState = buoysState;
        }
    }
}
