using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerGame.DrawingSystem
{
    /// <summary>
    /// Diver 2's part of PolygonEntityView: interpolated between the last two physics steps.
    /// </summary>
    public partial class PolygonEntityView
    {
        public void Draw(float interpolationFactor)
        {
            Body body = polygonEntity.Body;
            Place(body._previousPosition + (body.Position - body._previousPosition) * interpolationFactor, body.Rotation);
        }
    }
}
