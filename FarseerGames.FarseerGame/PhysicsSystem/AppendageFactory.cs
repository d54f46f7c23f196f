/*
 * Builds limbs in a given simulator. Each public overload makes a body and a matching geom through
 * the library factories. It then passes them to Create, which sets drag, friction, restitution and
 * collision group and wraps the pair in an AppendageEntity. The one- and two-anchor rectangle
 * overloads fill the remaining anchors with Vector2.Zero, and the circle overload takes only one
 * anchor. The private constructor means the static Instance is the only way in.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// Creates limbs: a rectangle or circle body with its geom, material, drag and collision group, added to the simulator.
    /// </summary>
    public class AppendageFactory
    {
        #region private members
        private static readonly AppendageFactory instance = new AppendageFactory();
        #endregion

        #region constructor
        private AppendageFactory()
        {
        }
        #endregion

        #region public properties
        public static AppendageFactory Instance
        {
            get { return instance; }
        }
        #endregion

        #region public methods
        /// <summary>
        /// One-anchor form. It forwards to the three-anchor form with Vector2.Zero for anchor2 and
        /// anchor3.
        /// </summary>
        public AppendageEntity CreateRectangleAppendage(PhysicsSimulator physicsSimulator, Vector2 size, float mass, Vector2 anchor1, float frictionCoefficient, float restitutionCoefficient, float rotationalDragCoefficient, float linearDragCoefficient, int collisionGroup)
        {
            return CreateRectangleAppendage(physicsSimulator, size, mass, anchor1, Vector2.Zero, Vector2.Zero, frictionCoefficient, restitutionCoefficient, rotationalDragCoefficient, linearDragCoefficient, collisionGroup);
        }

        /// <summary>
        /// Two-anchor form. It forwards with Vector2.Zero for anchor3.
        /// </summary>
        public AppendageEntity CreateRectangleAppendage(PhysicsSimulator physicsSimulator, Vector2 size, float mass, Vector2 anchor1, Vector2 anchor2, float frictionCoefficient, float restitutionCoefficient, float rotationalDragCoefficient, float linearDragCoefficient, int collisionGroup)
        {
            return CreateRectangleAppendage(physicsSimulator, size, mass, anchor1, anchor2, Vector2.Zero, frictionCoefficient, restitutionCoefficient, rotationalDragCoefficient, linearDragCoefficient, collisionGroup);
        }

        public AppendageEntity CreateRectangleAppendage(PhysicsSimulator physicsSimulator, Vector2 size, float mass, Vector2 anchor1, Vector2 anchor2, Vector2 anchor3, float frictionCoefficient, float restitutionCoefficient, float rotationalDragCoefficient, float linearDragCoefficient, int collisionGroup)
        {
            // size.X is the width and size.Y the height. The body is made first because the geom
            // is created on it.
            Body body = BodyFactory.Instance.CreateRectangleBody(physicsSimulator, size.X, size.Y, mass);
            Geom geom = GeomFactory.Instance.CreateRectangleGeom(physicsSimulator, body, size.X, size.Y);
            return Create(body, geom, anchor1, anchor2, anchor3, frictionCoefficient, restitutionCoefficient, rotationalDragCoefficient, linearDragCoefficient, collisionGroup);
        }

        public AppendageEntity CreateCircleAppendage(PhysicsSimulator physicsSimulator, float radius, float mass, int edgeCount, Vector2 anchor1, float frictionCoefficient, float restitutionCoefficient, float rotationalDragCoefficient, float linearDragCoefficient, int collisionGroup)
        {
            // The body uses only the radius. edgeCount is passed to the geom factory, which sets
            // how many edges the circle's outline has.
            Body body = BodyFactory.Instance.CreateCircleBody(physicsSimulator, radius, mass);
            Geom geom = GeomFactory.Instance.CreateCircleGeom(physicsSimulator, body, radius, edgeCount);
            return Create(body, geom, anchor1, Vector2.Zero, Vector2.Zero, frictionCoefficient, restitutionCoefficient, rotationalDragCoefficient, linearDragCoefficient, collisionGroup);
        }
        #endregion

        #region private methods
        /// <summary>
        /// All overloads end here, so any new shape needs only a body and a geom before calling
        /// Create.
        /// </summary>
        private static AppendageEntity Create(Body body, Geom geom, Vector2 anchor1, Vector2 anchor2, Vector2 anchor3, float frictionCoefficient, float restitutionCoefficient, float rotationalDragCoefficient, float linearDragCoefficient, int collisionGroup)
        {
            // Drag is set on the body, and friction, restitution and collision group are set on
            // the geom. These values are assigned after creation, so they replace whatever the
            // factories set.
            body.RotationalDragCoefficient = rotationalDragCoefficient;
            body.LinearDragCoefficient = linearDragCoefficient;
            geom.FrictionCoefficient = frictionCoefficient;
            geom.RestitutionCoefficient = restitutionCoefficient;
            // In Farseer, geoms that share a nonzero collision group do not collide with each
            // other. Giving every limb of one figure the same group therefore lets neighbouring
            // limbs overlap at their joints.
            geom.CollisionGroup = collisionGroup;
            return new AppendageEntity(body, geom, anchor1, anchor2, anchor3);
        }
        #endregion
    }
}
