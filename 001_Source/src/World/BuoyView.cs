/*
 * Draws a buoy tied to an anchor by a rope of physics bodies, using canvas shapes. The constructor
 * only stores the model and three canvases. LoadGraphics must run once before Draw. It adds the
 * anchor canvas, the buoy canvas, one Line per rope segment and one Ellipse per inner rope joint
 * to the root canvas, and it fills the arrays that Draw indexes. Each Draw converts body positions
 * from physics units to display units. It then places the buoy and anchor canvases and rewrites
 * every segment's endpoints, so the rope runs from the anchor's attachment point, through the rope
 * bodies, to the buoy's attachment point.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerGame.RenderSystem;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.World
{
    public class BuoyView
    {
        #region Fields
        /// <summary>
        /// Model read on every Draw: the two appendage bodies, their Anchor1 points and the
        /// springRope bodies.
        /// </summary>
        Buoy buoy;

        internal Canvas buoyCanvas;
        internal Canvas anchorCanvas;
        Canvas rootCanvas;

        /// <summary>
        /// Sized in CreateLine. Draw relies on these arrays holding Segments lines and Segments - 1
        /// ellipses.
        /// </summary>
        Line[] ropeSegments;
        Ellipse[] ropeNodes;

        Color buoyStrokeColor = Colors.Black;
        Color buoyFillColor = Color.FromArgb(255, 249, 52, 7);
        float buoyStrokeThickness = 0.5f;

        Color anchorStrokeColor = Colors.Black;
        Color anchorFillColor = Colors.Black;

        Color ropeSegmentFillColor = Colors.Black;
        Color ropeSegmentStrokeColor = Colors.Black;
        float ropeSegmentStrokeThickness = 1.0f;

        Color ropeNodeFillColor = Colors.Black;
        Color ropeNodeStrokeColor = Colors.Black;
        float ropeNodeStrokeThickness = 1.0f;
        float ropeNodeWidth = 1.0f;
        #endregion

        public BuoyView(Buoy buoy, Canvas buoyCanvas, Canvas anchorCanvas, Canvas rootCanvas)
        {
            this.buoy = buoy;
            this.buoyCanvas = buoyCanvas;
            this.anchorCanvas = anchorCanvas;
            this.rootCanvas = rootCanvas;
        }


        #region Game loop functions

        public void LoadGraphics()
        {
            // Children with equal z-index stack in the order they are added, so the rope shapes
            // added last sit above both canvases.
            CreateAnchorCanvas();
            CreateBuoyCanvas();
            CreateLine();

            SetScale(buoyCanvas);
            SetScale(anchorCanvas);
        }

        private void CreateBuoyCanvas()
        {
            rootCanvas.Children.Add(buoyCanvas);
        }
        private void CreateAnchorCanvas()
        {
            // The anchor is placed here at load time, while the buoy canvas first gets its
            // position on the first Draw.
            rootCanvas.Children.Add(anchorCanvas);
            //Position Sprite
            RenderHelper.RenderFrameworkElement(anchorCanvas, ConvertUnits.ToDisplayUnits(buoy.anchorAppendage.Body.Position), buoy.anchorAppendage.Body.Rotation);
        }
        private void CreateLine()
        {
            ropeSegments = new Line[buoy.springRope.Segments];
            // N segments share N - 1 inner joints; for example, 5 segments give 5 lines and 4
            // ellipses.
            ropeNodes = new Ellipse[buoy.springRope.Segments - 1];

            for (int i = 0; i < ropeSegments.Length; i++)
            {
                ropeSegments[i] = new Line();
                ropeSegments[i].Fill = new SolidColorBrush(ropeSegmentFillColor);
                ropeSegments[i].Stroke = new SolidColorBrush(ropeSegmentStrokeColor);
                ropeSegments[i].StrokeThickness = ropeSegmentStrokeThickness;
                // Keeps the rope shapes from taking mouse input away from the elements beneath
                // them.
                ropeSegments[i].IsHitTestVisible = false;
                rootCanvas.Children.Add(ropeSegments[i]);
            }

            for (int i = 0; i < ropeNodes.Length; i++)
            {
                ropeNodes[i] = new Ellipse();
                // Centres the transform origin so any rotation or scale pivots on the node's
                // middle.
                ropeNodes[i].RenderTransformOrigin = new Point(0.5, 0.5);
                ropeNodes[i].Width = ropeNodeWidth;
                ropeNodes[i].Height = ropeNodeWidth;
                ropeNodes[i].Fill = new SolidColorBrush(ropeSegmentFillColor);
                ropeNodes[i].Stroke = new SolidColorBrush(ropeSegmentStrokeColor);
                ropeNodes[i].StrokeThickness = ropeSegmentStrokeThickness;
                ropeNodes[i].IsHitTestVisible = false;
                rootCanvas.Children.Add(ropeNodes[i]);
            }
        }

        /// <summary>
        /// Applies buoy.Scale to both axes. The translate and rotate parts are identity values, so
        /// only the scale changes the canvas.
        /// </summary>
        void SetScale(Canvas canvas)
        {
            ScaleTransform scaleTransform = new ScaleTransform();
            scaleTransform.ScaleX = buoy.Scale;
            scaleTransform.ScaleY = buoy.Scale;

            TranslateTransform translateTransform = new TranslateTransform();
            translateTransform.X = 0;
            translateTransform.Y = 0;

            RotateTransform rotateTransform = new RotateTransform();
            rotateTransform.Angle = 0;
            rotateTransform.Angle = 0;

            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children.Add(scaleTransform);
            transformGroup.Children.Add(translateTransform);
            transformGroup.Children.Add(rotateTransform);

            canvas.RenderTransform = transformGroup;
        }


        #endregion


        /// <summary>
        /// Call this only after LoadGraphics. It reads Bodies[Segments - 2], so the rope needs at
        /// least two segments.
        /// </summary>
        public void Draw()
        {
            RenderHelper.RenderFrameworkElement(buoyCanvas, ConvertUnits.ToDisplayUnits(buoy.buoyAppendage.Body.Position), buoy.buoyAppendage.Body.Rotation);
            RenderHelper.RenderFrameworkElement(anchorCanvas, ConvertUnits.ToDisplayUnits(buoy.anchorAppendage.Body.Position), buoy.anchorAppendage.Body.Rotation);

            // GetWorldPosition turns the attachment point into world coordinates, so each rope end
            // follows its body's rotation as well as its position.
            Vector2 anchorPosition = ConvertUnits.ToDisplayUnits(buoy.anchorAppendage.Body.GetWorldPosition(buoy.anchorAppendage.Anchor1));
            Vector2 buoyPosition = ConvertUnits.ToDisplayUnits(buoy.buoyAppendage.Body.GetWorldPosition(buoy.buoyAppendage.Anchor1));

            //position rope
            ropeSegments[0].X1 = anchorPosition.X;
            ropeSegments[0].Y1 = anchorPosition.Y;
            ropeSegments[0].X2 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[0].Position.X);
            ropeSegments[0].Y2 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[0].Position.Y);


            // Inner segment i joins Bodies[i - 1] to Bodies[i]; with 5 segments, i runs from 1 to
            // 3.
            for (int i = 1; i < ropeSegments.Length - 1; i++)
            {
                ropeSegments[i].X1 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i - 1].Position.X);
                ropeSegments[i].Y1 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i - 1].Position.Y);
                ropeSegments[i].X2 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i].Position.X);
                ropeSegments[i].Y2 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i].Position.Y);
            }

            // The last segment starts at the last rope body in use; with 5 segments that is
            // Bodies[3], and it ends at the buoy's attachment point.
            ropeSegments[ropeSegments.Length - 1].X1 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[ropeSegments.Length - 2].Position.X);
            ropeSegments[ropeSegments.Length - 1].Y1 = ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[ropeSegments.Length - 2].Position.Y);
            ropeSegments[ropeSegments.Length - 1].X2 = buoyPosition.X;
            ropeSegments[ropeSegments.Length - 1].Y2 = buoyPosition.Y;

            //position rope nodes
            for (int i = 0; i < ropeNodes.Length; i++)
            {
                // Ellipse i sits on Bodies[i] with no rotation, marking each joint between two
                // segments.
                RenderHelper.RenderFrameworkElement(ropeNodes[i], ConvertUnits.ToDisplayUnits(buoy.springRope.Bodies[i].Position), 0);
            }
        }
    }
}
