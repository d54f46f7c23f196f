/*
 * Builds a pair of tethered buoys, left and right, each a physics Buoy paired with a BuoyView.
 * Positions and masses are set first, either through the properties or through SetState.
 * Initialize then takes four canvases from a BuoyUserControl, creates both Buoy bodies in the
 * game's shared physics simulator, and wraps each body in a view given the layout root. Draw
 * forwards to both views, while SetState and GetState copy only the four positions through a
 * BuoysState.
 */
using FarseerGames.DiverGame.World;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.GameObjects
{
    using System;
    using System.Windows.Controls;    
    using FarseerGames.FarseerGame;    
    using FarseerGames.FarseerPhysics;
    
    public class BuoysGameObject        {
        private BuoyUserControl buoyUserControl;
        private Canvas buoyCanvas1;
        private Canvas anchorCanvas1;
        private Canvas buoyCanvas2;
        private Canvas anchorCanvas2;
        
        /// <summary>
        /// Physics side of the left buoy; it is only assigned in Initialize, so it stays null until
        /// then.
        /// </summary>
        private Buoy buoyLeft;
        public Buoy BuoyLeft
        {
            get { return buoyLeft; }
            set { buoyLeft = value; }
        }
        private BuoyView buoyLeftView;
        /// <summary>
        /// Copied into the Buoy in InitializeBuoys, so changing it after Initialize does not move
        /// the existing body.
        /// </summary>
        private Vector2 buoyLeftPosition;
        public Vector2 BuoyLeftPosition
        {
            get { return buoyLeftPosition; }
            set { buoyLeftPosition = value; }
        }
        private Vector2 anchorLeftPosition;
        public Vector2 AnchorLeftPosition
        {
            get { return anchorLeftPosition; }
            set { anchorLeftPosition = value; }
        }

        private Buoy buoyRight;
        public Buoy BuoyRight
        {
            get { return buoyRight; }
            set { buoyRight = value; }
        }
        private BuoyView buoyRightView;
        private Vector2 buoyRightPosition;
        public Vector2 BuoyRightPosition
        {
            get { return buoyRightPosition; }
            set { buoyRightPosition = value; }
        }
        private Vector2 anchorRightPosition;
        public Vector2 AnchorRightPosition
        {
            get { return anchorRightPosition; }
            set { anchorRightPosition = value; }
        }

        /// <summary>
        /// Defaults shared by both buoys; like the positions, they are read only when Initialize
        /// runs.
        /// </summary>
        float buoyMass = .5f;
        public float BuoyMass
        {
            get { return buoyMass; }
            set { buoyMass = value; }
        }
        float anchorMass = 12;
        public float AnchorMass
        {
            get { return anchorMass; }
            set { anchorMass = value; }
        }

        /// <summary>
        /// Restores only the four positions and leaves masses and any live bodies untouched, so it
        /// must come before Initialize to take effect.
        /// </summary>
        public void SetState(BuoysState state)
        {
            this.BuoyLeftPosition = state.BuoyLeftPosition;
            this.AnchorLeftPosition = state.AnchorLeftPosition;
            this.BuoyRightPosition = state.BuoyRightPosition;
            this.AnchorRightPosition = state.AnchorRightPosition;
        }

        public BuoysState GetState()
        {
            BuoysState state = new BuoysState();
            state.BuoyLeftPosition = this.BuoyLeftPosition;
            state.AnchorLeftPosition = this.AnchorLeftPosition;
            state.BuoyRightPosition = this.BuoyRightPosition;
            state.AnchorRightPosition = this.AnchorRightPosition;
            return state;
        }

        /// <summary>
        /// The steps run in a fixed order: fetch and detach the canvases, build the physics bodies
        /// from the current positions, then build the views, which need both.
        /// </summary>
        public void Initialize(Canvas layoutRoot)
        {
            buoyUserControl = new BuoyUserControl();
            buoyCanvas1 = buoyUserControl.BuoyCanvas1;            
            anchorCanvas1 = buoyUserControl.AnchorCanvas1;       
          
            buoyCanvas2 = buoyUserControl.BuoyCanvas2;            
            anchorCanvas2 = buoyUserControl.AnchorCanvas2;     

            // Each canvas is removed from the user control's own LayoutRoot because a Silverlight
            // element can have only one parent, which leaves it free to be placed elsewhere.
            buoyUserControl.LayoutRoot.Children.Remove(buoyCanvas1);
            // Centring the transform origin makes any rotation applied to the canvas turn it about
            // its middle rather than its top-left corner.
            buoyCanvas1.RenderTransformOrigin = new System.Windows.Point(.5, .5); 
            buoyUserControl.LayoutRoot.Children.Remove(buoyCanvas2);
            buoyCanvas2.RenderTransformOrigin = new System.Windows.Point(.5, .5);
            buoyUserControl.LayoutRoot.Children.Remove(anchorCanvas1);
            anchorCanvas1.RenderTransformOrigin = new System.Windows.Point(.5, .5);
            buoyUserControl.LayoutRoot.Children.Remove(anchorCanvas2);
            anchorCanvas2.RenderTransformOrigin = new System.Windows.Point(.5, .5);  
            
            InitializeBuoys();
            InitializeBuoyViews(layoutRoot);
        }

        private void InitializeBuoys()
        {
            buoyLeft = new Buoy();
            buoyLeft.AnchorPosition= anchorLeftPosition;
            buoyLeft.BuoyPosition = buoyLeftPosition;
            // The buoy is a circle, so half the canvas width serves as its size, converted from
            // display to simulation units; a canvas 60 wide gives ToSimUnits(30).
            buoyLeft.BuoySize = ConvertUnits.ToSimUnits((float)buoyCanvas1.Width * .5f);
            buoyLeft.BuoyMass = buoyMass;
            // The anchor is a rectangle matching the full canvas width and height.
            buoyLeft.AnchorSize = ConvertUnits.ToSimUnits((float)anchorCanvas1.Width, (float)anchorCanvas1.Height);
            buoyLeft.AnchorMass = anchorMass;
            // Game.Instance.PhysicsSimulator must already exist when Initialize is called.
            buoyLeft.LoadPhysics(Game.Instance.PhysicsSimulator);

            buoyRight = new Buoy();
            buoyRight.AnchorPosition = anchorRightPosition;
            buoyRight.BuoyPosition = buoyRightPosition;
            buoyRight.BuoySize = ConvertUnits.ToSimUnits((float)buoyCanvas2.Width * .5f);
            buoyRight.BuoyMass = buoyMass;
            buoyRight.AnchorSize = ConvertUnits.ToSimUnits((float)anchorCanvas2.Width, (float)anchorCanvas2.Height);
            buoyRight.AnchorMass = anchorMass;
            buoyRight.LoadPhysics(Game.Instance.PhysicsSimulator);
        }

        private void InitializeBuoyViews(Canvas layoutRoot)
        {
            // Each view is built from the body created above plus its own pair of canvases, so
            // InitializeBuoys must run first.
            buoyLeftView = new BuoyView(buoyLeft, buoyCanvas1, anchorCanvas1, layoutRoot);
            buoyLeftView.LoadGraphics();
            buoyRightView = new BuoyView(buoyRight, buoyCanvas2, anchorCanvas2, layoutRoot);
            buoyRightView.LoadGraphics();
        }

        /// <summary>
        /// Left empty; the only per-frame work is in Draw.
        /// </summary>
        public void Update(TimeSpan elapsedTime)
        {
        }

        /// <summary>
        /// Throws if called before Initialize, because the views are only created there.
        /// </summary>
        public void Draw(TimeSpan elapsedTime)
        {
            buoyLeftView.Draw();
            buoyRightView.Draw();
        }
    }
}
