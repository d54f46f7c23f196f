using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.RenderSystem
{
    /// <summary>
    /// Places framework elements at a body's display position and rotation.
    /// </summary>
    public static class RenderHelper
    {
        #region Public Methods

        /// <summary>
        /// Centres the element on the display position and rotates it (radians) about its centre.
        /// </summary>
        public static void RenderFrameworkElement(FrameworkElement element, Vector2 position, float rotation)
        {
            // Width and Height must be set explicitly. Left unset they are NaN, and so is the
            // element's position.
            Canvas.SetLeft(element, position.X - element.Width / 2);
            Canvas.SetTop(element, position.Y - element.Height / 2);
            // Converts radians to degrees, so π/2 gives 90.
            GetRotateTransform(element).Angle = rotation * 180 / Math.PI;
        }

        /// <summary>
        /// Renders the element between the previous and the current physics step.
        /// </summary>
        public static void RenderFrameworkElement(FrameworkElement element, Vector2 previousPosition, Vector2 position,
                                                  float previousRotation, float rotation, float angularVelocity,
                                                  float interpolationFactor)
        {
            // A factor of 0 gives the previous step and 1 the current one.
            Vector2 interpolatedPosition = previousPosition + (position - previousPosition) * interpolationFactor;

            // rotations are wrapped to [0, 2pi): take the short way round
            float rotationChange = rotation - previousRotation;
            // For example, with previous 6.2 and current 0.1, the raw change of -6.1 becomes about
            // +0.18. The element then turns forward through 0 instead of back almost a full turn.
            // The result may leave [0, 2π), which the degree conversion accepts.
            if (rotationChange > Math.PI)
            {
                rotationChange -= (float)(2 * Math.PI);
            }
            else if (rotationChange < -Math.PI)
            {
                rotationChange += (float)(2 * Math.PI);
            }

            RenderFrameworkElement(element, interpolatedPosition, previousRotation + rotationChange * interpolationFactor);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The element's RotateTransform: its own, the one in its TransformGroup, or a new one about its centre.
        /// </summary>
        private static RotateTransform GetRotateTransform(UIElement element)
        {
            RotateTransform rotateTransform = element.RenderTransform as RotateTransform;
            if (rotateTransform != null)
            {
                return rotateTransform;
            }

            TransformGroup transformGroup = element.RenderTransform as TransformGroup;
            if (transformGroup != null)
            {
                foreach (Transform transform in transformGroup.Children)
                {
                    if (transform is RotateTransform)
                    {
                        return (RotateTransform)transform;
                    }
                }
                // Only the new standalone transform below gets a centred origin. One appended to a
                // group turns about the element's existing RenderTransformOrigin.
                rotateTransform = new RotateTransform();
                transformGroup.Children.Add(rotateTransform);
                return rotateTransform;
            }

            rotateTransform = new RotateTransform();
            element.RenderTransform = rotateTransform;
            element.RenderTransformOrigin = new Point(.5, .5);
            return rotateTransform;
        }

        #endregion
    }
}
