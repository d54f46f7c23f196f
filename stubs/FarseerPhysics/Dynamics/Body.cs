// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Dynamics.Body (a rigid body: mass, pose, velocities, forces, drag).
using System;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    public class Body
    {
        private float mass = 1;
        private float momentOfInertia = 1;
        internal float invMass = 1;
        internal float invI = 1;
        internal Vector2 position;
        internal float totalRotation;
        internal Vector2 linearVelocity;
        internal float angularVelocity;
        internal Vector2 force;
        internal float torque;

        /// <summary>Position at the start of the last step (for render interpolation).</summary>
        public Vector2 _previousPosition;
        /// <summary>Rotation (wrapped) at the start of the last step.</summary>
        public float _previousRotation;

        /// <summary>The immovable world, used as the other body of fixed joints.</summary>
        internal static readonly Body World = new Body { IsStatic = true };

        public Body()
        {
            Enabled = true;
        }

        public float Mass
        {
            get { return mass; }
            set
            {
                mass = value;
                UpdateInverses();
            }
        }

        public float MomentOfInertia
        {
            get { return momentOfInertia; }
            set
            {
                momentOfInertia = value;
                UpdateInverses();
            }
        }

        public bool IsStatic
        {
            get { return isStatic; }
            set
            {
                isStatic = value;
                if (value) ResetDynamics();
                UpdateInverses();
            }
        }
        private bool isStatic;

        public bool Enabled { get; set; }
        public bool IgnoreGravity { get; set; }
        public float LinearDragCoefficient { get; set; }
        public float RotationalDragCoefficient { get; set; }

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>Rotation in radians, wrapped into [0, 2pi).</summary>
        public float Rotation
        {
            get
            {
                float r = totalRotation % MathHelper.TwoPi;
                if (r < 0) r += MathHelper.TwoPi;
                return r >= MathHelper.TwoPi ? 0 : r;
            }
            set { totalRotation = value; }
        }

        public Vector2 LinearVelocity
        {
            get { return linearVelocity; }
            set { linearVelocity = value; }
        }

        public float AngularVelocity
        {
            get { return angularVelocity; }
            set { angularVelocity = value; }
        }

        public void ApplyForce(Vector2 amount)
        {
            force += amount;
        }

        public void ApplyImpulse(Vector2 amount)
        {
            linearVelocity += amount * invMass;
        }

        public void ApplyTorque(float amount)
        {
            torque += amount;
        }

        public Vector2 GetWorldPosition(Vector2 localPosition)
        {
            return position + Vector2.Rotate(localPosition, totalRotation);
        }

        /// <summary>Back to rest: no motion, no pending force, upright (the games re-place bodies after it by position only).</summary>
        public void ResetDynamics()
        {
            totalRotation = 0;
            linearVelocity = Vector2.Zero;
            angularVelocity = 0;
            force = Vector2.Zero;
            torque = 0;
        }

        #region Engine helpers

        internal bool IsMoving
        {
            get { return Enabled && !isStatic; }
        }

        internal Vector2 GetLocalPosition(Vector2 worldPosition)
        {
            return Vector2.Rotate(worldPosition - position, -totalRotation);
        }

        internal void ApplyImpulseAt(Vector2 impulse, Vector2 r)
        {
            linearVelocity += impulse * invMass;
            angularVelocity += invI * Vector2.Cross(r, impulse);
        }

        internal Vector2 VelocityAt(Vector2 r)
        {
            return linearVelocity + Vector2.Cross(angularVelocity, r);
        }

        private void UpdateInverses()
        {
            invMass = isStatic || mass <= 0 ? 0 : 1 / mass;
            invI = isStatic || momentOfInertia <= 0 ? 0 : 1 / momentOfInertia;
        }

        internal void IntegrateVelocity(Vector2 gravity, float dt)
        {
            if (!IsMoving)
            {
                force = Vector2.Zero;
                torque = 0;
                return;
            }
            Vector2 f = force - linearVelocity * LinearDragCoefficient;
            if (!IgnoreGravity) f += gravity * mass;
            linearVelocity += f * (invMass * dt);
            angularVelocity += (torque - angularVelocity * RotationalDragCoefficient) * invI * dt;
            force = Vector2.Zero;
            torque = 0;
        }

        internal void IntegratePosition(float dt)
        {
            if (!IsMoving) return;
            position += linearVelocity * dt;
            totalRotation += angularVelocity * dt;
        }

        #endregion
    }
}
