/*
 * Connects a Diver physics model to its on-screen parts. Initialize reads the size and placement
 * of each body-part canvas in a DiverUserControl and converts them to simulation units. It then
 * loads the Diver into the shared physics simulator, moves the canvases into the caller's canvas
 * and hands them to a DiverView. After that, Update passes mouse coordinates to the Diver and Draw
 * lets the view follow it. The saved state carries only foot anchoring, which Initialize and Reset
 * copy onto the foot body. Initialize must run before Draw or the Visibility setter, because the
 * view exists only afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using FarseerGames.DiverGame.World;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.GameObjects
{
    public class DiverGameObject
    {
        #region Fields
        protected DiverView diverView;
        DiverUserControl diverControl;

        Diver diver;
        public Diver Diver
        {
            get { return diver; }
            private set { diver = value; }
        }

        Vector2 startPosition;
        public Vector2 StartPosition
        {
            get { return startPosition; }
            set { startPosition = value; }
        }

        bool isFootAnchored;
        public bool IsFootAnchored
        {
            get { return isFootAnchored; }
            set { isFootAnchored = value; }
        }

        /// <summary>
        /// Write-only. Any value other than Visible also sets Diver.Enabled to false, and it needs
        /// Initialize first, since diverView is null until then.
        /// </summary>
        public Visibility Visibility
        {
            set
            {
                diverView.Visibility = value;
                //Diver is only enabled while it is visible
                Diver.Enabled = (value == Visibility.Visible);
            }
        }
       
        #endregion

        #region Constructors

        public DiverGameObject()
        {
            // Initialize replaces this Diver with a new one, so anything set on it before
            // Initialize is lost; StartPosition is what carries a position across.
            Diver = new Diver();
            IsFootAnchored = false;
        }

        #endregion

        #region Methods

        public void SetState(DiverState state)
        {
            IsFootAnchored = state.IsFootAnchored;
        }

        public DiverState GetState()
        {
            DiverState state = new DiverState();
            state.IsFootAnchored = IsFootAnchored;
            return state;
        }

        public void Initialize(Canvas layoutRoot)
        {
            diverControl = new DiverUserControl();

            Diver = new Diver();
            // The input range spans the whole viewport, from the origin to its width and height,
            // converted to simulation units.
            Diver.InputMin = ConvertUnits.ToSimUnits(Vector2.Zero);
            Diver.InputMax = ConvertUnits.ToSimUnits(new Vector2((float)Game.Instance.Viewport.Width,(float)Game.Instance.Viewport.Height));
  
            Diver.Position = startPosition;
            Canvas footCanvas = diverControl.FootCanvas;
            Diver.FootSize = ConvertUnits.ToSimUnits(footCanvas.Width, footCanvas.Height);
            Canvas lowerLegCanvas = diverControl.LowerLegCanvas;
            Diver.LowerLegSize = ConvertUnits.ToSimUnits(lowerLegCanvas.Width, lowerLegCanvas.Height);
            Canvas upperLegCanvas = diverControl.UpperLegCanvas;
            Diver.UpperLegSize = ConvertUnits.ToSimUnits(upperLegCanvas.Width, upperLegCanvas.Height);
            Canvas torsoCanvas = diverControl.TorsoCanvas;
            Diver.TorsoSize = ConvertUnits.ToSimUnits(torsoCanvas.Width, torsoCanvas.Height);
            Canvas upperArmCanvas = diverControl.UpperArmCanvas;
            Diver.UpperArmSize = ConvertUnits.ToSimUnits(upperArmCanvas.Width, upperArmCanvas.Height);
            Canvas forearmCanvas = diverControl.ForearmCanvas;
            Diver.ForearmSize = ConvertUnits.ToSimUnits(forearmCanvas.Width, forearmCanvas.Height);
            Canvas headCanvas = diverControl.HeadCanvas;
            Diver.HeadSize = ConvertUnits.ToSimUnits(headCanvas.Width, headCanvas.Height);

            double headY = (double)headCanvas.GetValue(Canvas.TopProperty);
            double torsoY = (double)torsoCanvas.GetValue(Canvas.TopProperty);
            // Gap between the head's bottom edge and the torso's top: with the head at Top 0 and
            // Height 40 and the torso at Top 45, the length is 5 display units before conversion.
            Diver.KneckLength = ConvertUnits.ToSimUnits(torsoY - headY - headCanvas.Height); //spacing hack

            double footX = (double)footCanvas.GetValue(Canvas.LeftProperty);
            double lowerLegX = (double)lowerLegCanvas.GetValue(Canvas.LeftProperty);
            // Horizontal distance between the centers of lower leg and foot: a lower leg at Left
            // 40 with Width 20 has its center at 50, and a foot at Left 30 with Width 30 has its
            // center at 45, so the offset is 5 before conversion.
            Diver.FootOffset = ConvertUnits.ToSimUnits((lowerLegX + lowerLegCanvas.Width / 2) - (footX + footCanvas.Width / 2));

            Diver.Scale = 1.18f;
            Diver.LoadPhysics(Game.Instance.PhysicsSimulator);

            // The canvases are removed from the control first because an element can have only one
            // parent; adding them to layoutRoot while still attached would throw.
            diverControl.LayoutRoot.Children.Remove(footCanvas);
            diverControl.LayoutRoot.Children.Remove(lowerLegCanvas);
            diverControl.LayoutRoot.Children.Remove(upperLegCanvas);
            diverControl.LayoutRoot.Children.Remove(torsoCanvas);
            diverControl.LayoutRoot.Children.Remove(upperArmCanvas);
            diverControl.LayoutRoot.Children.Remove(forearmCanvas);
            diverControl.LayoutRoot.Children.Remove(headCanvas);

            // Centering the origin makes any render transform on a part turn and scale it around
            // its middle.
            footCanvas.RenderTransformOrigin = new Point(.5, .5);
            lowerLegCanvas.RenderTransformOrigin = new Point(.5, .5);
            upperLegCanvas.RenderTransformOrigin = new Point(.5, .5);
            torsoCanvas.RenderTransformOrigin = new Point(.5, .5);
            upperArmCanvas.RenderTransformOrigin = new Point(.5, .5);
            forearmCanvas.RenderTransformOrigin = new Point(.5, .5);
            headCanvas.RenderTransformOrigin = new Point(.5, .5);

            // Add order sets drawing order: later children draw on top, so the torso lies beneath
            // the legs, head and arms, and the forearm is topmost.
            layoutRoot.Children.Add(torsoCanvas);
            layoutRoot.Children.Add(footCanvas);
            layoutRoot.Children.Add(lowerLegCanvas);
            layoutRoot.Children.Add(upperLegCanvas);
            layoutRoot.Children.Add(headCanvas);
            layoutRoot.Children.Add(upperArmCanvas);
            layoutRoot.Children.Add(forearmCanvas);

            diverView = new DiverView(Diver);
            diverView.footCanvas = footCanvas;
            diverView.lowerLegCanvas = lowerLegCanvas;
            diverView.upperLegCanvas = upperLegCanvas;
            diverView.torsoCanvas = torsoCanvas;
            diverView.upperArmCanvas = upperArmCanvas;
            diverView.forearmCanvas = forearmCanvas;
            diverView.headCanvas = headCanvas;
            diverView.LoadGraphics(layoutRoot);

            // Runs after LoadPhysics; when anchored, the foot body is static and stays put while
            // the rest of the diver moves.
            Diver.footAppendage.Body.IsStatic = IsFootAnchored;
        }

        public void Reset()
        {
            Diver.ResetPosition();
            Diver.footAppendage.Body.IsStatic = this.IsFootAnchored;
        }

        public void Update(System.TimeSpan elapsedTime, float mouseX, float mouseY)
        {
            Diver.Update(elapsedTime, mouseX, mouseY);
        }

        public void Draw(System.TimeSpan elapsedTime)
        {
            diverView.Draw();
        }

        #endregion
    }

    /// <summary>
    /// Snapshot of a diver's saved settings, holding only foot anchoring, which defaults to false.
    /// </summary>
    public class DiverState
    {
        bool isFootAnchored;
        public bool IsFootAnchored
        {
            get { return isFootAnchored; }
            set { isFootAnchored = value; }
        }

        public DiverState()
        {
            IsFootAnchored = false;
        }
    }
}
