/*
 * Draws a spinner by moving and rotating one whole canvas to follow a composite physics body,
 * instead of drawing each geometry. The constructor caches the canvas as a bitmap and sets its
 * rotation origin to the centre. When _enableDebugView is true it also creates a GeomView for
 * every geometry on the canvas's parent. Draw reads the body's previous and current position and
 * rotation and its angular velocity, and passes them to RenderHelper with the interpolation
 * factor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using System.Collections.Generic;

using FarseerGames.DiverGame2.World;

using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.DrawingSystem;
using FarseerGames.FarseerGame.RenderSystem;

using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame.PhysicsSystem;

namespace FarseerGames.DiverGame2.GameObjects
{
    public class SpinnerView
    {
        private List<GeomView> _geomViewList;
        private Canvas _canvas;
        private CompositePolygonEntity _compositePolygonEntity;
        /// <summary>
        /// While this stays false, no GeomView list is built and _geomViewList remains null.
        /// </summary>
        private bool _enableDebugView = false;

        private bool _spinCC = true;

        public SpinnerView(Canvas canvas,
            CompositePolygonEntity compositePolygonEntity,          
            bool spinCC)
        {
            _canvas = canvas;
            // Bitmap caching lets the canvas be moved and rotated as one stored image instead of
            // being redrawn each frame.
            _canvas.CacheMode = new BitmapCache();
            // Rotation is about the canvas centre, so the body's position has to line up with the
            // centre of the spinner artwork.
            _canvas.RenderTransformOrigin = new Point(0.5, 0.5);
            _compositePolygonEntity = compositePolygonEntity;

            _spinCC = spinCC;

            if (_enableDebugView)
            {
                _geomViewList = new List<GeomView>();
                for (int x = 0; x < compositePolygonEntity.GeomList.Count; x++)
                {
                    // Debug views are added to the parent canvas, so they are not moved by this
                    // canvas's own transforms.
                    GeomView geomView = new GeomView(compositePolygonEntity.GeomList[x], (Canvas)_canvas.Parent);
                    geomView.GridVisible = false;
                    geomView.Initialize();
                    _geomViewList.Add(geomView);
                }
            }
        }

        /// <summary>
        /// The previous position and rotation let RenderHelper place the canvas part way between
        /// two physics steps according to interpolationFactor.
        /// </summary>
        public void Draw(float interpolationFactor)
        {
            var angle = _compositePolygonEntity.Body.Rotation;
            var previousAngle = _compositePolygonEntity.Body._previousRotation;
            var angleChange = _compositePolygonEntity.Body.AngularVelocity;

            RenderHelper.RenderFrameworkElement(
                _canvas,
                ConvertUnits.ToDisplayUnits(_compositePolygonEntity.Body._previousPosition),
                ConvertUnits.ToDisplayUnits(_compositePolygonEntity.Body.Position),
                previousAngle,
                angle,
                angleChange,
                interpolationFactor);
        }
    }
}
