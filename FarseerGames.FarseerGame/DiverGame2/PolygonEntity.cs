using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Collisions;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// Diver 2's part of PolygonEntity: the geoms as a list (here one, the outline's convex hull).
    /// </summary>
    public partial class PolygonEntity
    {
        private readonly List<Geom> geoms = new List<Geom>();

        public List<Geom> Geom
        {
            get { return geoms; }
        }

        private void AddGeom(Geom geom)
        {
            geoms.Clear();
            geoms.Add(geom);
        }
    }
}
