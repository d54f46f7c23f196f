// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.PhysicsSimulator (the world: bodies, geoms, joints, springs, controllers, and the step).
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics
{
    /// <summary>
    /// Each step: springs and controllers apply forces; gravity, forces and drag change the velocities; touching
    /// geoms are found (AABB sweep, then SAT) and their collision handlers called; joints and contacts are solved
    /// by Iterations rounds of impulses; positions move; joints whose error exceeds their Breakpoint break.
    /// </summary>
    public class PhysicsSimulator
    {
        private readonly List<Body> bodies = new List<Body>();
        private readonly List<Geom> geoms = new List<Geom>();
        private readonly List<Joint> joints = new List<Joint>();
        private readonly List<Spring> springs = new List<Spring>();
        private readonly List<Controller> controllers = new List<Controller>();
        private readonly List<Geom> active = new List<Geom>();
        private readonly List<Arbiter> arbiters = new List<Arbiter>();
        private int geomCount;

        public PhysicsSimulator(Vector2 gravity)
        {
            Gravity = gravity;
            BiasFactor = .2f;
            AllowedPenetration = .01f;
            Iterations = 10;
            Enabled = true;
        }

        /// <summary>Only SAT exists here.</summary>
        public static NarrowPhaseCollider NarrowPhaseCollider { get; set; }

        public Vector2 Gravity { get; set; }
        /// <summary>Fraction of contact overlap corrected per step.</summary>
        public float BiasFactor { get; set; }
        public float AllowedPenetration { get; set; }
        public int Iterations { get; set; }
        public bool Enabled { get; set; }

        #region Add, Remove, Clear

        public void Add(Body body)
        {
            if (!bodies.Contains(body)) bodies.Add(body);
        }

        public void Add(Geom geom)
        {
            if (geoms.Contains(geom)) return;
            geom.index = geomCount++;
            geoms.Add(geom);
        }

        public void Add(Joint joint)
        {
            if (!joints.Contains(joint)) joints.Add(joint);
        }

        public void Add(Spring spring)
        {
            if (!springs.Contains(spring)) springs.Add(spring);
        }

        public void Add(Controller controller)
        {
            if (!controllers.Contains(controller)) controllers.Add(controller);
        }

        public void Clear()
        {
            bodies.Clear();
            geoms.Clear();
            joints.Clear();
            springs.Clear();
            controllers.Clear();
            arbiters.Clear();
        }

        #endregion

        /// <summary>Advances the world by dt seconds; nothing happens while Enabled is false.</summary>
        public void Update(float dt)
        {
            if (!Enabled || dt <= 0) return;
            float inverseDt = 1 / dt;

            for (int i = 0; i < bodies.Count; i++)
            {
                bodies[i]._previousPosition = bodies[i].position;
                bodies[i]._previousRotation = bodies[i].Rotation;
            }
            for (int i = 0; i < springs.Count; i++)
            {
                if (springs[i].Enabled) springs[i].Update(dt);
            }
            for (int i = 0; i < controllers.Count; i++)
            {
                if (controllers[i].Enabled) controllers[i].Update(dt);
            }
            for (int i = 0; i < bodies.Count; i++)
            {
                bodies[i].IntegrateVelocity(Gravity, dt);
            }

            DetectCollisions();
            for (int i = arbiters.Count - 1; i >= 0; i--)
            {
                Arbiter arbiter = arbiters[i];
                bool keep1 = arbiter.geom1.RaiseCollision(arbiter.geom2, arbiter.contacts);
                bool keep2 = arbiter.geom2.RaiseCollision(arbiter.geom1, arbiter.contacts);
                if (!keep1 || !keep2) arbiters.RemoveAt(i);
            }

            List<Joint> activeJoints = new List<Joint>();
            foreach (Joint joint in joints)
            {
                if (!joint.IsActive)
                {
                    joint.wasActive = false;
                    continue;
                }
                if (!joint.wasActive) joint.ResetImpulse();
                joint.wasActive = true;
                joint.PreStep(inverseDt);
                activeJoints.Add(joint);
            }
            foreach (Arbiter arbiter in arbiters)
            {
                arbiter.PreStep(inverseDt, BiasFactor, AllowedPenetration);
            }
            for (int n = 0; n < Iterations; n++)
            {
                foreach (Joint joint in activeJoints) joint.Update();
                foreach (Arbiter arbiter in arbiters) arbiter.ApplyImpulse();
            }

            for (int i = 0; i < bodies.Count; i++)
            {
                bodies[i].IntegratePosition(dt);
            }
            for (int i = 0; i < joints.Count; i++)
            {
                joints[i].CheckBreak();
            }
        }

        /// <summary>Sweep over x of the enabled geoms' bounds, then SAT for each overlapping pair that may collide.</summary>
        private void DetectCollisions()
        {
            arbiters.Clear();
            active.Clear();
            foreach (Geom geom in geoms)
            {
                if (!geom.CollisionEnabled || !geom.Body.Enabled) continue;
                geom.UpdateWorldHull();
                active.Add(geom);
            }
            active.Sort((a, b) => a.aabb.Min.X != b.aabb.Min.X ? a.aabb.Min.X.CompareTo(b.aabb.Min.X) : a.index.CompareTo(b.index));
            for (int i = 0; i < active.Count; i++)
            {
                Geom a = active[i];
                for (int j = i + 1; j < active.Count && active[j].aabb.Min.X <= a.aabb.Max.X + Arbiter.Margin; j++)
                {
                    Geom b = active[j];
                    if (a.Body == b.Body || (!a.Body.IsMoving && !b.Body.IsMoving)) continue;
                    if (a.CollisionGroup != 0 && a.CollisionGroup == b.CollisionGroup) continue;
                    if (a.aabb.Min.Y > b.aabb.Max.Y + Arbiter.Margin || b.aabb.Min.Y > a.aabb.Max.Y + Arbiter.Margin) continue;
                    Arbiter arbiter = a.index < b.index ? new Arbiter(a, b) : new Arbiter(b, a);
                    if (arbiter.Collide()) arbiters.Add(arbiter);
                }
            }
            arbiters.Sort((x, y) => x.geom1.index != y.geom1.index ? x.geom1.index.CompareTo(y.geom1.index) : x.geom2.index.CompareTo(y.geom2.index));
        }
    }
}
