/*
 * Builds a diver from the physics library's Diver model and the parts of a DiverUserControl, and
 * keeps a small memento of whether its foot is anchored. Initialize measures each part's canvas,
 * turns the sizes into simulation units and loads the physics. It then moves the part canvases
 * from the user control onto the given layout root and hands them to a DiverView for drawing.
 * After that, Update drives the physics from the mouse and Draw renders the parts. Reset and
 * Initialize both reapply the anchored flag to the foot body, so a change made through SetState
 * takes effect only at the next of these calls.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Mathematics;

using FarseerGames.DiverGame2.World;

using FarseerGames.FarseerGame;

using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame.DrawingSystem;

namespace FarseerGames.DiverGame2.GameObjects
{
	public class DiverGameObject
	{
		/// <summary>
		/// Replaced by a new instance in Initialize, so a reference taken before Initialize points
		/// to a Diver that is never loaded into the simulator.
		/// </summary>
		public Diver Diver { get; private set; }
		/// <summary>
		/// Read only in Initialize, so it must be set before that call; Reset goes through
		/// Diver.ResetPosition and does not read it again.
		/// </summary>
		public Vector2 StartPosition { get; set; }
		public bool IsFootAnchored { get; set; }

		/// <summary>
		/// Assigned only in Initialize; Draw and the Visibility setter use it without a null check,
		/// so both must come after Initialize.
		/// </summary>
		protected DiverView diverView;
		private DiverUserControl diverControl;
			
		public DiverGameObject()
		{
            Diver = new Diver();

            IsFootAnchored = false;
		}
		
        /// <summary>
        /// Copies only the flag; the foot body is left as it is until Initialize or Reset reapplies
        /// it.
        /// </summary>
        public void SetState(DiverState state)
        {
            IsFootAnchored = state.IsFootAnchored;
        }

        public DiverState GetState()
        {
            var diverState = new DiverState();
            diverState.IsFootAnchored = IsFootAnchored;
            return diverState;
        }

		/// <summary>
		/// Must run once, after StartPosition and any SetState, and before Update, Reset, Draw or
		/// setting Visibility.
		/// </summary>
		public void Initialize(Canvas layoutRoot)
		{
            diverControl = new DiverUserControl();

            Diver = new Diver();
			// The input range spans the whole viewport, from (0,0) to its width and height,
			// converted to simulation units.
			Diver.InputMin = ConvertUnits.ToSimUnits(0,0);
			Diver.InputMax = ConvertUnits.ToSimUnits(new Vector2((float)Game.Instance.Viewport.Width, (float)Game.Instance.Viewport.Height));
			Diver.Position = StartPosition;

            var footCanvas = diverControl.FootCanvas;
			// Each part's size is taken from its canvas in the user control, so resizing a part in
			// the control's layout resizes its physics body.
			Diver.FootSize = ConvertUnits.ToSimUnits(footCanvas.Width, footCanvas.Height);
			var lowerLegCanvas = diverControl.LowerLegCanvas;
			Diver.LowerLegSize = ConvertUnits.ToSimUnits(lowerLegCanvas.Width, lowerLegCanvas.Height);
			var upperLegCanvas = diverControl.UpperLegCanvas;
			Diver.UpperLegSize = ConvertUnits.ToSimUnits(upperLegCanvas.Width, upperLegCanvas.Height);
			var torsoCanvas = diverControl.TorsoCanvas;
			Diver.TorsoSize = ConvertUnits.ToSimUnits(torsoCanvas.Width, torsoCanvas.Height);
			var upperArmCanvas = diverControl.UpperArmCanvas;
			Diver.UpperArmSize = ConvertUnits.ToSimUnits(upperArmCanvas.Width, upperArmCanvas.Height);
			var forearmCanvas = diverControl.ForearmCanvas;
			Diver.ForearmSize = ConvertUnits.ToSimUnits(forearmCanvas.Width, forearmCanvas.Height);
            var headCanvas = diverControl.HeadCanvas;
            Diver.HeadSize = ConvertUnits.ToSimUnits(headCanvas.Width, headCanvas.Height);

			var headCanvasTop = (double)headCanvas.GetValue(Canvas.TopProperty);
			var torsoCanvasTop = (double)torsoCanvas.GetValue(Canvas.TopProperty);
			// Gap between the bottom of the head and the top of the torso: with the head at top 10
			// and height 40 and the torso at top 55, this is 55 - 10 - 40 = 5 display units before
			// conversion.
			Diver.KneckLength = ConvertUnits.ToSimUnits(torsoCanvasTop - headCanvasTop - headCanvas.Height);

			var footCanvasLeft = (double)footCanvas.GetValue(Canvas.LeftProperty);
			var lowerLegCanvasLeft = (double)lowerLegCanvas.GetValue(Canvas.LeftProperty);
			// Horizontal distance from the foot's centre to the lower leg's centre. With the lower
			// leg at left 20 and width 10 (centre 25) and the foot at left 15 and width 30 (centre
			// 30), the offset is 25 - 30 = -5 display units before conversion.
			Diver.FootOffset =  ConvertUnits.ToSimUnits(lowerLegCanvasLeft + lowerLegCanvas.Width / 2.0 - (footCanvasLeft + footCanvas.Width / 2.0));

			Diver.Scale = 1.18f;

			// Every size, offset and the scale must be set before this call, because the physics
			// bodies are built from them here.
			Diver.LoadPhysics(Game.Instance.PhysicsSimulator);

            //Remove diver physics objects from layout root
            diverControl.LayoutRoot.Children.Remove(footCanvas);
            // A UI element can have only one parent, so each part has to leave the user control's
            // root before it can be added to layoutRoot below.
            diverControl.LayoutRoot.Children.Remove(lowerLegCanvas);
            diverControl.LayoutRoot.Children.Remove(upperLegCanvas);
            diverControl.LayoutRoot.Children.Remove(torsoCanvas);
            diverControl.LayoutRoot.Children.Remove(upperArmCanvas);
            diverControl.LayoutRoot.Children.Remove(forearmCanvas);
            diverControl.LayoutRoot.Children.Remove(headCanvas);

			//Manually set the render transform origin on the newly created diver parts
			footCanvas.RenderTransformOrigin = new Point(0.5,0.5);
			lowerLegCanvas.RenderTransformOrigin = new Point(0.5,0.5);
			upperLegCanvas.RenderTransformOrigin = new Point(0.5,0.5);
			torsoCanvas.RenderTransformOrigin = new Point(0.5,0.5);
			upperArmCanvas.RenderTransformOrigin = new Point(0.5,0.5);
			forearmCanvas.RenderTransformOrigin = new Point(0.5,0.5);
            headCanvas.RenderTransformOrigin = new Point(0.5, 0.5);

            // Children added later are drawn on top of earlier ones, so the torso is at the back
            // and the forearm is at the front.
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
            // The seven canvas fields must be assigned before LoadGraphics is called.
            diverView.LoadGraphics(layoutRoot);

			// An anchored foot is made a static body, which pins the diver in place by the foot.
			Diver.footAppendage.Body.IsStatic = IsFootAnchored;
		}

		public void Update(TimeSpan elapsedTime,float mouseX, float mouseY)
		{
			Diver.Update(elapsedTime, mouseX, mouseY);
		}

		public void Reset()
		{
			Diver.ResetPosition();
			Diver.footAppendage.Body.IsStatic = IsFootAnchored;
		}

		public void Draw(float interpolationFactor)
		{
			diverView.Draw(interpolationFactor);
		}

        /// <summary>
        /// Write-only: hiding the diver also disables its physics model, and only
        /// Visibility.Visible enables it again.
        /// </summary>
        public Visibility Visibility { 
            set 
            { 
                diverView.Visibility = value; 
                Diver.Enabled = (value == Visibility.Visible); 
            } 
        }
	}

    //Memento
    public class DiverState
    {
        public bool IsFootAnchored { get; set; }

        public DiverState()
        {
            IsFootAnchored = false;
        }
    }
}
