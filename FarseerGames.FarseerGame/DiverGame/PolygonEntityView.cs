using System;

namespace FarseerGames.FarseerGame.DrawingSystem
{
    /// <summary>
    /// Diver's part of PolygonEntityView: drawn at the body's current position.
    /// </summary>
    public partial class PolygonEntityView
    {
        public void Draw(TimeSpan elapsedTime)
        {
            Place(polygonEntity.Body.Position, polygonEntity.Body.Rotation);
        }
    }
}
