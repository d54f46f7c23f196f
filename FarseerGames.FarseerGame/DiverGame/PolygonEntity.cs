using FarseerGames.FarseerPhysics.Collisions;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// Diver's part of PolygonEntity: one Geom.
    /// </summary>
    public partial class PolygonEntity
    {
        public Geom Geom { get; private set; }

        private void AddGeom(Geom geom)
        {
            Geom = geom;
        }
    }
}
