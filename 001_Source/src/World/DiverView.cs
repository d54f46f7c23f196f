/*
 * Draws a ragdoll diver by placing seven body-part canvases and five joint ellipses at the
 * positions of the diver's physics bodies. The part canvases arrive through the internal fields.
 * LoadGraphics then gives each canvas a scale transform from diver.Scale and creates the joint
 * ellipses on the canvas it is passed. Draw is meant to run each frame and moves every element to
 * match the Diver's current bodies. LoadGraphics must run before Draw or the Visibility setter,
 * because both dereference the ellipse fields, which stay null until then.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerGame.RenderSystem;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.World
{
    public class DiverView
    {
        private Color fillColor = Colors.Black;
        private float jointRadiusLarge;
        private float jointRadiusMedium;
        private float jointRadiusSmall;
        private Color borderColor = Colors.Black;
        /// <summary>
        /// Joint ellipses are stroked and filled with these two colors. Both are black, so joints
        /// draw as solid black dots.
        /// </summary>
        private Color jointFillColor = Colors.Black;
        private Color jointStrokeColor = Colors.Black;

        /// <summary>
        /// Containers for the body parts. Each one must be assigned before LoadGraphics, SetScale
        /// or Draw uses it, or those calls throw on the null reference.
        /// </summary>
        internal Canvas headCanvas;
        internal Canvas forearmCanvas;
        internal Canvas upperArmCanvas;
        internal Canvas torsoCanvas;
        internal Canvas upperLegCanvas;
        internal Canvas lowerLegCanvas;
        internal Canvas footCanvas;

        /// <summary>
        /// Joint markers, created by LoadGraphics and null until then. Draw centers each one on a
        /// joint anchor of one of the diver's bodies.
        /// </summary>
        public Ellipse hipView;
        public Ellipse rightAnkleView;
        public Ellipse rightKneeView;
        public Ellipse rightElbowView;
        public Ellipse shoulderView;
        private Diver diver;

        public DiverView(Diver diver)
        {
            this.diver = diver;
        }

        /// <summary>
        /// Write-only. It shows or hides every body-part canvas and every joint marker together, so
        /// this property never leaves the diver partly visible.
        /// </summary>
        public Visibility Visibility
        {
            set
            {
                headCanvas.Visibility = value;
                forearmCanvas.Visibility = value;
                upperArmCanvas.Visibility = value;
                torsoCanvas.Visibility = value;
                upperLegCanvas.Visibility = value;
                lowerLegCanvas.Visibility = value;
                footCanvas.Visibility = value;

                hipView.Visibility = value;
                rightAnkleView.Visibility = value;
                rightKneeView.Visibility = value;
                rightElbowView.Visibility = value;
                shoulderView.Visibility = value;
            }
        }

        public void LoadGraphics(Canvas canvas)
        {
            SetScale(headCanvas);
            SetScale(torsoCanvas);
            SetScale(upperArmCanvas);
            SetScale(forearmCanvas);
            SetScale(upperLegCanvas);
            SetScale(lowerLegCanvas);
            SetScale(footCanvas);

            // Joint sizes scale with the diver. Each value is assigned as both Width and Height,
            // so it sets the full extent of the ellipse; at Scale 2 the three sizes are 6, 4 and
            // 3.
            jointRadiusLarge = 3f*diver.Scale;
            jointRadiusMedium = 2f*diver.Scale;
            jointRadiusSmall = 1.5f*diver.Scale;


            //construct the joints
            rightAnkleView = new Ellipse();
            // The ankle and hip use the medium size, the knee the large and the elbow and shoulder
            // the small. Every ellipse goes on the canvas passed in, not on a part canvas, so
            // SetScale does not scale the joints.
            rightAnkleView.Width = jointRadiusMedium;
            rightAnkleView.Height = jointRadiusMedium;
            rightAnkleView.Stroke = new SolidColorBrush(jointStrokeColor);
            rightAnkleView.Fill = new SolidColorBrush(jointFillColor);
            canvas.Children.Add(rightAnkleView);


            rightKneeView = new Ellipse();
            rightKneeView.Width = jointRadiusLarge;
            rightKneeView.Height = jointRadiusLarge;
            rightKneeView.Stroke = new SolidColorBrush(jointStrokeColor);
            rightKneeView.Fill = new SolidColorBrush(jointFillColor);
            canvas.Children.Add(rightKneeView);

            rightElbowView = new Ellipse();
            rightElbowView.Width = jointRadiusSmall;
            rightElbowView.Height = jointRadiusSmall;
            rightElbowView.Stroke = new SolidColorBrush(jointStrokeColor);
            rightElbowView.Fill = new SolidColorBrush(jointFillColor);
            canvas.Children.Add(rightElbowView);

            hipView = new Ellipse();
            hipView.Width = jointRadiusMedium;
            hipView.Height = jointRadiusMedium;
            hipView.Stroke = new SolidColorBrush(jointStrokeColor);
            hipView.Fill = new SolidColorBrush(jointFillColor);
            canvas.Children.Add(hipView);

            shoulderView = new Ellipse();
            shoulderView.Width = jointRadiusSmall;
            shoulderView.Height = jointRadiusSmall;
            shoulderView.Stroke = new SolidColorBrush(jointStrokeColor);
            shoulderView.Fill = new SolidColorBrush(jointFillColor);
            canvas.Children.Add(shoulderView);
        }

        /// <summary>
        /// Gives a part canvas a TransformGroup of scale, translate and rotate, applied in that
        /// order. With zero translation and rotation, the group only scales the canvas uniformly by
        /// diver.Scale.
        /// </summary>
        private void SetScale(Canvas canvas)
        {
            var scale = new ScaleTransform();
            scale.ScaleX = diver.Scale;
            scale.ScaleY = diver.Scale;

            var translate = new TranslateTransform();
            translate.X = 0;
            translate.Y = 0;

            var rotate = new RotateTransform();
            rotate.Angle = 0;
            rotate.Angle = 0;

            var transformGroup = new TransformGroup();

            transformGroup.Children.Add(scale);
            transformGroup.Children.Add(translate);
            transformGroup.Children.Add(rotate);

            canvas.RenderTransform = transformGroup;
        }

        /// <summary>
        /// Repositions every element from the current physics state and converts simulation
        /// positions to display units. Each body-part canvas takes its body's position and
        /// rotation.
        /// </summary>
        public void Draw()
        {
            RenderHelper.RenderFrameworkElement(headCanvas, ConvertUnits.ToDisplayUnits(diver.headAppendage.Body.Position), diver.headAppendage.Body.Rotation);
            RenderHelper.RenderFrameworkElement(torsoCanvas, ConvertUnits.ToDisplayUnits(diver.torsoAppendage.Body.Position), diver.torsoAppendage.Body.Rotation);
            RenderHelper.RenderFrameworkElement(upperArmCanvas, ConvertUnits.ToDisplayUnits(diver.upperArmAppendage.Body.Position), diver.upperArmAppendage.Body.Rotation);
            RenderHelper.RenderFrameworkElement(forearmCanvas, ConvertUnits.ToDisplayUnits(diver.forearmAppendage.Body.Position), diver.forearmAppendage.Body.Rotation);
            RenderHelper.RenderFrameworkElement(upperLegCanvas, ConvertUnits.ToDisplayUnits(diver.upperLegAppendage.Body.Position), diver.upperLegAppendage.Body.Rotation);
            RenderHelper.RenderFrameworkElement(lowerLegCanvas, ConvertUnits.ToDisplayUnits(diver.lowerLegAppendage.Body.Position), diver.lowerLegAppendage.Body.Rotation);
            RenderHelper.RenderFrameworkElement(footCanvas, ConvertUnits.ToDisplayUnits(diver.footAppendage.Body.Position), diver.footAppendage.Body.Rotation);

            // Each joint marker sits at a body's local anchor, mapped to world space by
            // GetWorldPosition. It uses rotation 0 because a circle looks the same at any angle.
            // The hip and shoulder both come from the torso's two anchors.
            RenderHelper.RenderFrameworkElement(rightAnkleView, ConvertUnits.ToDisplayUnits(diver.lowerLegAppendage.Body.GetWorldPosition(diver.lowerLegAppendage.Anchor1)), 0);
            RenderHelper.RenderFrameworkElement(rightKneeView, ConvertUnits.ToDisplayUnits(diver.upperLegAppendage.Body.GetWorldPosition(diver.upperLegAppendage.Anchor1)), 0);
            RenderHelper.RenderFrameworkElement(rightElbowView, ConvertUnits.ToDisplayUnits(diver.upperArmAppendage.Body.GetWorldPosition(diver.upperArmAppendage.Anchor2)), 0);
            RenderHelper.RenderFrameworkElement(hipView, ConvertUnits.ToDisplayUnits(diver.torsoAppendage.Body.GetWorldPosition(diver.torsoAppendage.Anchor1)), 0);
            RenderHelper.RenderFrameworkElement(shoulderView, ConvertUnits.ToDisplayUnits(diver.torsoAppendage.Body.GetWorldPosition(diver.torsoAppendage.Anchor2)), 0);
        }
    }
}
