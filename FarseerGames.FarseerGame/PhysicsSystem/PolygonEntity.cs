using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// A body with a polygon geom, made from world-space vertices: the body sits at their centroid.
    /// The Geom member, which the two games call in different shapes, is in each game's own part.
    /// </summary>
    public partial class PolygonEntity
    {
        #region private members
        private readonly Vertices vertices;
        private readonly float mass;
        #endregion

        #region constructor
        public PolygonEntity(Vertices vertices, float mass)
        {
            this.vertices = vertices;
            this.mass = mass;
        }
        #endregion

        #region public properties
        public bool IsStatic { get; set; }
        public Body Body { get; private set; }
        #endregion

        #region public methods
        public void Initialize(PhysicsSimulator physicsSimulator)
        {
            Vector2 centroid = vertices.Count >= 3 ? vertices.GetCentroid() : Vector2.Zero;
            Vertices localVertices = new Vertices();
            foreach (Vector2 vertex in vertices)
            {
                localVertices.Add(vertex - centroid);
            }
            Body = BodyFactory.Instance.CreatePolygonBody(physicsSimulator, localVertices, mass);
            Body.Position = centroid;
            Body.IsStatic = IsStatic;
            AddGeom(GeomFactory.Instance.CreatePolygonGeom(physicsSimulator, Body, localVertices));
        }
        #endregion
    }
}
