/*
 * Draws a Buoy using canvases and shapes. The constructor only stores the Buoy and three canvases.
 * LoadGraphics must run after Buoy.LoadPhysics, because it reads the anchor appendage and the
 * spring rope. It adds the anchor canvas, the buoy canvas and the rope shapes to the root canvas,
 * then scales both canvases. Draw runs each frame: it moves both canvases to their bodies' display
 * positions and rotations, and stretches the rope lines between the attach points and the rope's
 * intermediate bodies.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerGame.RenderSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using System.Windows;

namespace FarseerGames.DiverGame2.World
{
    public class BuoyView
    {
        private Buoy buoy;

        //Canvases that are used on the screen
        private Canvas rootCanvas;
        /// <summary>
        /// Supplied by the caller and added to rootCanvas in LoadGraphics; internal so other
        /// classes in the assembly can reach them.
        /// </summary>
        internal Canvas buoyCanvas;
        internal Canvas anchorCanvas;

        /// <summary>
        /// Buoy Canvases and shape colors 
        /// </summary>
        private Line[] ropeSegments;
        /// <summary>
        /// One node per intermediate rope body, so this array is always one shorter than
        /// ropeSegments.
        /// </summary>
        private Ellipse[] ropeNodes;

        private Color buoyStrokeColor = Colors.Black;
        private Color buoyFillColor = Color.FromArgb(255, 249, 52, 7);
        private float buoyStrokeThickness = .5f; //displayUnits

        private Color anchorStrokeColor = Colors.Black;
        private Color anchorFillColor = Colors.Black;

        private Color ropeSegmentFillColor = Colors.Black;
        private Color ropeSegmentStrokeColor = Colors.Black;
        private float ropeSegmentStrokeThickness = 1;

        private Color ropeNodeFillColor = Colors.Black;
        private Color ropeNodeStrokeColor = Colors.Black;
        private float ropeNodeStrokeThickness = 1;
        private float ropeNodeWidth = 1;


        /// <summary>
        /// Only stores references; nothing is added to rootCanvas until LoadGraphics is called.
        /// </summary>
        public BuoyView(Buoy buoy, Canvas buoyCanvas, Canvas anchorCanvas, Canvas rootCanvas)
        {
            this.buoy = buoy;
            this.buoyCanvas = buoyCanvas;
            this.anchorCanvas = anchorCanvas;
            this.rootCanvas = rootCanvas;
        }

        /// <summary>
        /// The anchor canvas is added before the buoy canvas, and the rope shapes after both. Later
        /// Canvas children draw on top, so the rope appears over the anchor and the buoy.
        /// </summary>
        public void LoadGraphics()
        {
            CreateAnchorCanvas();
            CreateBuoyCanvas();
            CreateLine();
            //scales the buoy and anchor graphics
            SetScale(buoyCanvas);
            // Uses the same Buoy.Scale that resized the physics bodies, so the graphics match the
            // scaled sizes.
            SetScale(anchorCanvas);
        }

        /// <summary>
        /// Adds the buoy Canvas to the root Canvas
        /// </summary>
        private void CreateBuoyCanvas()
        {
            rootCanvas.Children.Add(buoyCanvas);
        }

        /// <summary>
        /// Adds the anchor Canvas to the root Canvas and places it at the anchor
        /// </summary>
        private void CreateAnchorCanvas()
        {
            rootCanvas.Children.Add(anchorCanvas);

            // Places the anchor once at load, so it is in position even before the first Draw.
            RenderHelper.RenderFrameworkElement(anchorCanvas,
              ConvertUnits.ToDisplayUnits(buoy.anchorAppendage.Body.Position),
              buoy.anchorAppendage.Body.Rotation);
        }

        private void CreateLine()
        {
            // Array sizes come from the rope's segment count; Draw relies on this count when it
            // indexes springRope.Bodies.
            ropeSegments = new Line[buoy.springRope.Segments];
            ropeNodes = new Ellipse[buoy.springRope.Segments - 1];

            for (int i = 0; i < ropeSegments.Length; i++)
            {
                ropeSegments[i] = new Line();
                ropeSegments[i].Fill = new SolidColorBrush(this.ropeSegmentFillColor);
                ropeSegments[i].Stroke = new SolidColorBrush(this.ropeSegmentStrokeColor);
                ropeSegments[i].StrokeThickness = this.ropeSegmentStrokeThickness;
                // Rope lines and nodes are decoration and take no mouse input.
                ropeSegments[i].IsHitTestVisible = false;
                rootCanvas.Children.Add(ropeSegments[i]);
            }

            for (int i = 0; i < ropeNodes.Length; i++)
            {
                ropeNodes[i] = new Ellipse();
                ropeNodes[i].RenderTransformOrigin = new Point(.5, .5);
                ropeNodes[i].Width = this.ropeNodeWidth;
                ropeNodes[i].Height = this.ropeNodeWidth;
                ropeNodes[i].Fill = new SolidColorBrush(this.ropeSegmentFillColor);
                ropeNodes[i].Stroke = new SolidColorBrush(this.ropeSegmentStrokeColor);
                ropeNodes[i].StrokeThickness = this.ropeSegmentStrokeThickness;
                ropeNodes[i].IsHitTestVisible = false;
                rootCanvas.Children.Add(ropeNodes[i]);
            }
        }

        /// <summary>
        /// The group applies the buoy scale first; the zero translate and zero rotate after it
        /// leave the scaled canvas unchanged.
        /// </summary>
        private void SetScale(Canvas canvas)
        {
            ScaleTransform scale = new ScaleTransform();
            scale.ScaleX = buoy.Scale;
            scale.ScaleY = buoy.Scale;

            TranslateTransform translate = new TranslateTransform();
            translate.X = 0;
            translate.Y = 0;

            RotateTransform rotate = new RotateTransform();
            rotate.Angle = 0;
            rotate.Angle = 0;

            TransformGroup group = new TransformGroup();
            group.Children.Add(scale);
            group.Children.Add(translate);
            group.Children.Add(rotate);

            // The group replaces any RenderTransform the canvas already had.
            canvas.RenderTransform = group;
        }

        public void Draw()
        {
            RenderHelper.RenderFrameworkElement(buoyCanvas,
              ConvertUnits.ToDisplayUnits(buoy.buoyAppendage.Body.Position),
              buoy.buoyAppendage.Body.Rotation);

            RenderHelper.RenderFrameworkElement(anchorCanvas,
              ConvertUnits.ToDisplayUnits(buoy.anchorAppendage.Body.Position),
              buoy.anchorAppendage.Body.Rotation);

            // The rope ends use the world position of each appendage's Anchor1 point, not the body
            // centre, so the rope meets the same points the physics rope is attached to.
            Vector2 buoyPosition = ConvertUnits.ToDisplayUnits(buoy.buoyAppendage.Body.GetWorldPosition(buoy.buoyAppendage.Anchor1));
            Vector2 anchorPosition = ConvertUnits.ToDisplayUnits(buoy.anchorAppendage.Body.GetWorldPosition(buoy.anchorAppendage.Anchor1));

            // The first segment runs from the anchor's attach point to the first rope body.
            ropeSegments[0].X1 = anchorPosition.X;
            ropeSegments[0].Y1 = anchorPosition.Y;
            ropeSegments[0].X2 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[0].Position.X);
            ropeSegments[0].Y2 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[0].Position.Y);

            // With 5 segments this loop covers i = 1 to 3, joining Bodies[0]–[1], [1]–[2] and
            // [2]–[3].
            for (int i = 1; i < ropeSegments.Length - 1; i++)
            {
                ropeSegments[i].X1 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i - 1].Position.X);
                ropeSegments[i].Y1 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i - 1].Position.Y);
                ropeSegments[i].X2 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i].Position.X);
                ropeSegments[i].Y2 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i].Position.Y);
            }

            // The last segment runs from the last rope body (Bodies[3] when there are 5 segments)
            // to the buoy's attach point.
            ropeSegments[ropeSegments.Length - 1].X1 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[ropeSegments.Length - 2].Position.X);
            ropeSegments[ropeSegments.Length - 1].Y1 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[ropeSegments.Length - 2].Position.Y);
            ropeSegments[ropeSegments.Length - 1].X2 = buoyPosition.X;
            ropeSegments[ropeSegments.Length - 1].Y2 = buoyPosition.Y;

            for (int i = 0; i < ropeNodes.Length; i++)
            {
                // Nodes are drawn with rotation 0, since only their position matters.
                RenderHelper.RenderFrameworkElement(ropeNodes[i], ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i].Position), 0);
            }
        }
    }
}
