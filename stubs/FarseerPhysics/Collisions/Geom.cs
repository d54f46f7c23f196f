// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Collisions.Geom (a polygon shape fixed to a body, with material, group and collision event).
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    /// <summary>Called every step while two geoms touch; the first argument is the geom that owns the handler. Return false to ignore the contact.</summary>
    public delegate bool CollisionEventHandler(Geom geometry1, Geom geometry2, ContactList contactList);

    public class Geom
    {
        private readonly Body body;
        private readonly Vertices localVertices;
        private readonly Vector2 offset;
        private CollisionEventHandler collisionHandler;

        internal readonly Vector2[] hull;
        internal Vector2[] worldHull;
        internal readonly AABB aabb = new AABB();
        internal int index;

        internal Geom(Body body, Vertices localVertices, Vector2 offset)
        {
            this.body = body;
            this.localVertices = localVertices;
            this.offset = offset;
            Vertices shifted = new Vertices();
            foreach (Vector2 v in localVertices) shifted.Add(v + offset);
            hull = Vertices.GetConvexHull(shifted);
            worldHull = new Vector2[hull.Length];
            CollisionEnabled = true;
            FrictionCoefficient = .2f;
        }

        public Body Body
        {
            get { return body; }
        }

        /// <summary>The vertices in world space, as the body is now.</summary>
        public Vertices WorldVertices
        {
            get
            {
                Vertices world = new Vertices();
                foreach (Vector2 v in localVertices) world.Add(body.GetWorldPosition(v + offset));
                return world;
            }
        }

        public float FrictionCoefficient { get; set; }
        public float RestitutionCoefficient { get; set; }
        public int CollisionGroup { get; set; }
        public bool CollisionEnabled { get; set; }
        public object Tag { get; set; }

        public event CollisionEventHandler Collision
        {
            add { collisionHandler += value; }
            remove { collisionHandler -= value; }
        }

        public event CollisionEventHandler OnCollision
        {
            add { collisionHandler += value; }
            remove { collisionHandler -= value; }
        }

        #region Engine helpers

        internal void UpdateWorldHull()
        {
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 max = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < hull.Length; i++)
            {
                Vector2 w = body.GetWorldPosition(hull[i]);
                worldHull[i] = w;
                if (w.X < min.X) min.X = w.X;
                if (w.Y < min.Y) min.Y = w.Y;
                if (w.X > max.X) max.X = w.X;
                if (w.Y > max.Y) max.Y = w.Y;
            }
            aabb.Min = min;
            aabb.Max = max;
        }

        internal bool RaiseCollision(Geom other, ContactList contacts)
        {
            return collisionHandler == null || collisionHandler(this, other, contacts);
        }

        #endregion
    }
}
