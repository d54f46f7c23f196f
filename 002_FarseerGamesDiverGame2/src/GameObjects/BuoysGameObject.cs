/*
 * Builds two anchored buoys, left and right, each from a physics model and a view, using four
 * canvases taken out of a XAML user control. Positions and masses held in fields are copied into
 * the Buoy objects once, when Initialize runs, so they must be set before that call. Initialize
 * must also run before Draw, because it creates the views that Draw uses. GetState and SetState
 * move only the four stored positions; Update does nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FarseerGames.DiverGame2.World;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame2.GameObjects
{
    /// <summary>
    /// The left buoy is built from buoyCanvas1 and anchorCanvas1, and the right buoy from
    /// buoyCanvas2 and anchorCanvas2.
    /// </summary>
    public class BuoysGameObject
    {
        #region Buoy parts and states

        /// <summary>
        /// The control is kept in a field so that the canvases taken from it stay referenced after
        /// Initialize.
        /// </summary>
        private BuoyUserControl buoyUserControl;

        /// <summary>
        /// The width and height of these canvases set the physical sizes of the buoys and anchors
        /// in InitializeBuoys.
        /// </summary>
        private Canvas buoyCanvas1;
        private Canvas anchorCanvas1;
        private Canvas buoyCanvas2;
        private Canvas anchorCanvas2;

        private Buoy buoyLeft;
        private BuoyView buoyLeftView;
        /// <summary>
        /// These positions are passed to Buoy without conversion, unlike the sizes, which go
        /// through ConvertUnits.ToSimUnits.
        /// </summary>
        private Vector2 buoyLeftPosition;
        private Vector2 anchorLeftPosition;

        private Buoy buoyRight;
        private BuoyView buoyRightView;
        private Vector2 buoyRightPosition;
        private Vector2 anchorRightPosition;

        /// <summary>
        /// Both buoys share these masses, and by default each anchor is 24 times heavier than its
        /// buoy. Changing them after Initialize does not reach the existing Buoy objects.
        /// </summary>
        private float buoyMass = 0.5f;
        private float anchorMass = 12.0f;

        public Buoy BuoyLeft
        {
            get { return buoyLeft; }
            set { buoyLeft = value; }
        }

        public Vector2 BuoyLeftPosition
        {
            get { return buoyLeftPosition; }
            set { buoyLeftPosition = value; }
        }

        public Vector2 AnchorLeftPosition
        {
            get { return anchorLeftPosition; }
            set { anchorLeftPosition = value; }
        }

        public Buoy BuoyRight
        {
            get { return buoyRight; }
            set { buoyRight = value; }
        }

        public Vector2 BuoyRightPosition
        {
            get { return buoyRightPosition; }
            set { buoyRightPosition = value; }
        }

        public Vector2 AnchorRightPosition
        {
            get { return anchorRightPosition; }
            set { anchorRightPosition = value; }
        }

        public float BuoyMass
        {
            get { return buoyMass; }
            set{ buoyMass = value; }
        }

        public float AnchorMass
        {
            get { return anchorMass; }
            set { anchorMass = value; }
        }

        #endregion

        #region Buoys

        /// <summary>
        /// Nothing can be drawn until Initialize has created the physics objects and views.
        /// </summary>
        public BuoysGameObject()
        {
        }

        #region Public methods

        /// <summary>
        /// Sets the states of the buoys.
        /// </summary>
        /// <param name="state"></param>
        public void SetState(BuoysState state)
        {
            // Only the four positions are state; the masses are left as they were. If this runs
            // after Initialize, it updates these fields only, and nothing here passes the new
            // values on to the existing buoys.
            BuoyLeftPosition = state.BuoyLeftPosition;
            AnchorLeftPosition = state.AnchorLeftPosition;
            BuoyRightPosition = state.BuoyRightPosition;
            AnchorRightPosition = state.AnchorRightPosition;
        }

        /// <summary>
        /// Gets the states of the buoys.
        /// </summary>
        /// <returns></returns>
        public BuoysState GetState()
        {
            // The returned values come from the fields, not from the live Buoy objects. After the
            // simulation has moved the buoys, this still reports the positions last set.
            BuoysState state = new BuoysState();
            state.BuoyLeftPosition = BuoyLeftPosition;
            state.AnchorLeftPosition = AnchorLeftPosition;
            state.BuoyRightPosition = BuoyRightPosition;
            state.AnchorRightPosition = AnchorRightPosition;

            return state;
        }

        /// <summary>
        /// Initializes the buoy parts in this game object (which
        /// are loaded off of the XAML resource
        /// </summary>
        /// <param name="layoutRoot">Root element of the layout.</param>
        public void Initialize(Canvas layoutRoot)
        {
            // load up the xaml file for the buoy and store the
            // parts for our game object's use
            buoyUserControl = new BuoyUserControl();
            // The canvases named 1 go to the left buoy and the canvases named 2 to the right buoy.
            buoyCanvas1 = buoyUserControl.BuoyCanvas1;
            anchorCanvas1 = buoyUserControl.AnchorCanvas1;
            buoyCanvas2 = buoyUserControl.BuoyCanvas2;
            anchorCanvas2 = buoyUserControl.AnchorCanvas2;

            // remove the UI objects from the layout
            buoyUserControl.LayoutRoot.Children.Remove(buoyCanvas1);
            // The origin is relative to the element, so (0.5, 0.5) makes render transforms pivot
            // about the canvas centre. The canvases are removed from the control's LayoutRoot
            // first because an element can have only one parent.
            buoyCanvas1.RenderTransformOrigin = new Point(0.5, 0.5);
            buoyUserControl.LayoutRoot.Children.Remove(buoyCanvas2);
            buoyCanvas2.RenderTransformOrigin = new Point(0.5, 0.5);
            buoyUserControl.LayoutRoot.Children.Remove(anchorCanvas1);
            anchorCanvas1.RenderTransformOrigin = new Point(0.5, 0.5);
            buoyUserControl.LayoutRoot.Children.Remove(anchorCanvas2);
            anchorCanvas2.RenderTransformOrigin = new Point(0.5, 0.5);

            // initialize physics objects
            InitializeBuoys();
            // This must follow InitializeBuoys, because the views receive buoyLeft and buoyRight;
            // with the calls reversed they would receive null.
            InitializeBuoyViews( layoutRoot);
        }

        private void InitializeBuoys()
        {
            buoyLeft = new Buoy();
            buoyLeft.AnchorPosition = anchorLeftPosition;
            buoyLeft.BuoyPosition = buoyLeftPosition;
            // The buoy size is half the canvas width; for example, a width of 40 gives 20 before
            // conversion to simulation units. The anchor, by contrast, uses the full width and
            // height.
            buoyLeft.BuoySize = ConvertUnits.ToSimUnits((float)buoyCanvas1.Width * 0.5f);
            buoyLeft.BuoyMass = buoyMass;
            buoyLeft.AnchorSize = ConvertUnits.ToSimUnits((float)anchorCanvas1.Width, (float)anchorCanvas1.Height);
            buoyLeft.AnchorMass = anchorMass;
            // Both buoys are loaded into the same simulator, Game.Instance.PhysicsSimulator.
            buoyLeft.LoadPhysics(Game.Instance.PhysicsSimulator);

            // The right buoy is set up the same way as the left one, but uses the second pair of
            // canvases.
            buoyRight = new Buoy();
            buoyRight.AnchorPosition = anchorRightPosition;
            buoyRight.BuoyPosition = buoyRightPosition;
            buoyRight.BuoySize = ConvertUnits.ToSimUnits((float)buoyCanvas2.Width * 0.5f);
            buoyRight.BuoyMass = buoyMass;
            buoyRight.AnchorSize = ConvertUnits.ToSimUnits((float)anchorCanvas2.Width, (float)anchorCanvas2.Height);
            buoyRight.AnchorMass = anchorMass;
            buoyRight.LoadPhysics(Game.Instance.PhysicsSimulator);
        }

        private void InitializeBuoyViews(Canvas layoutRoot)
        {
            // Each view pairs a buoy model with its two canvases and the layout root, and loads
            // its graphics right away.
            buoyLeftView = new BuoyView(buoyLeft, buoyCanvas1, anchorCanvas1, layoutRoot);
            buoyLeftView.LoadGraphics();
            buoyRightView = new BuoyView(buoyRight, buoyCanvas2, anchorCanvas2, layoutRoot);
            buoyRightView.LoadGraphics();
        }

        #endregion //Public methods

        #region Public Methods

         /// <summary>
        /// Updates this game object.
        /// </summary>
        /// <param name="elapsedTime">Time since the last update.</param>
        public void Update(TimeSpan elapsedTime)
        {
        }

        /// <summary>
        /// Draws the game object.
        /// </summary>
        /// <param name="interpolationFactor">Interpolation factor to use.</param>
        public void Draw(float interpolationFactor)
        {
            // Calling this before Initialize fails, because the views are still null. The
            // interpolationFactor argument is not used.
            buoyLeftView.Draw();
            buoyRightView.Draw();
        }

        #endregion

        #endregion
    }
}
