/*
 * Builds one body with several polygon geoms from vertex lists given in world coordinates. The
 * constructor only stores the lists, so Position and IsStatic must be set before Initialize.
 * Initialize turns each list into body-local vertices, sizes the moment of inertia from them,
 * creates the body and attaches one geom per list.
 */
using System.Collections.Generic;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// One body at Position with a polygon geom per world-space vertex list (e.g. the blades of a spinner).
    /// </summary>
    public class CompositePolygonEntity
    {
        #region private members
        private readonly List<Vertices> verticesList;
        private readonly List<Geom> geomList = new List<Geom>();
        #endregion

        #region constructor
        public CompositePolygonEntity(List<Vertices> verticesList, float mass)
        {
            this.verticesList = verticesList;
            Mass = mass;
        }
        #endregion

        #region public properties
        public Vector2 Position { get; set; }
        public bool IsStatic { get; set; }
        public float Mass { get; set; }
        public Body Body { get; private set; }

        public List<Geom> GeomList
        {
            get { return geomList; }
        }
        #endregion

        #region public methods
        public void Initialize(PhysicsSimulator physicsSimulator)
        {
            List<Vertices> localList = new List<Vertices>();
            float squaredDistances = 0;
            int count = 0;
            foreach (Vertices vertices in verticesList)
            {
                Vertices localVertices = new Vertices();
                foreach (Vector2 vertex in vertices)
                {
                    Vector2 local = vertex - Position;
                    localVertices.Add(local);
                    squaredDistances += local.X * local.X + local.Y * local.Y;
                    count++;
                }
                localList.Add(localVertices);
            }

            Body = BodyFactory.Instance.CreateCircleBody(physicsSimulator, 1, Mass);
            // Inertia is the mass times half the mean squared vertex distance from Position: mass
            // 2 with one vertex at distance 1 and one at distance 3 gives 2 * 10 / (2 * 2) = 5.
            // When there are no vertices, or all of them sit at Position, it falls back to Mass,
            // so it is never zero.
            Body.MomentOfInertia = count > 0 && squaredDistances > 0 ? Mass * squaredDistances / (2 * count) : Mass;
            Body.Position = Position;
            Body.IsStatic = IsStatic;
            // Cleared so that a repeated Initialize lists only the geoms of the new body.
            geomList.Clear();
            foreach (Vertices localVertices in localList)
            {
                geomList.Add(GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, Body, localVertices));
            }
        }
        #endregion
    }
}
