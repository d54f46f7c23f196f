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
    /// Draw, which the two games call in different shapes, is in each game's own part.
    /// </summary>
    public partial class PolygonEntityView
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

        #region Private Methods

        private void Place(Vector2 simPosition, float rotation)
        {
            Vector2 position = ConvertUnits.ToDisplayUnits(simPosition);
            Canvas.SetLeft(polygon, position.X);
            Canvas.SetTop(polygon, position.Y);
            polygon.RenderTransform = new RotateTransform { Angle = rotation * 180 / Math.PI };
        }

        #endregion
    }
}
