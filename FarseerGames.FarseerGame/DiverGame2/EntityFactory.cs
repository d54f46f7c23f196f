/*
 * Creates a composite entity that has no body yet; the caller sets Position and IsStatic, then
 * calls Initialize to build the body and geoms.
 */
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Collisions;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// The entity factory's Diver 2 part.
    /// </summary>
    public static partial class EntityFactory
    {
        #region public methods
        public static CompositePolygonEntity CreateCompositePolygonEntity(List<Vertices> verticesList, float mass)
        {
            return new CompositePolygonEntity(verticesList, mass);
        }
        #endregion
    }
}
