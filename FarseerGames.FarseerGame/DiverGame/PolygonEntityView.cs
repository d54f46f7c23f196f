using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.DrawingSystem
{
    /// <summary>
    /// Moves and rotates a polygon (points relative to the body) with its entity's body.
    /// </summary>
    public class PolygonEntityView
    {
        #region Properties

        private Polygon polygon;
        public Polygon Polygon
        {
            set { polygon = value; }
        }

        private PolygonEntity polygonEntity;
        public PolygonEntity PolygonEntity
        {
            set { polygonEntity = value; }
        }

        #endregion

        #region Public Methods

        public void Draw(TimeSpan elapsedTime)
        {
            Vector2 position = ConvertUnits.ToDisplayUnits(polygonEntity.Body.Position);
            Canvas.SetLeft(polygon, position.X);
            Canvas.SetTop(polygon, position.Y);
            polygon.RenderTransform = new RotateTransform { Angle = polygonEntity.Body.Rotation * 180 / Math.PI };
        }

        #endregion
    }
}
