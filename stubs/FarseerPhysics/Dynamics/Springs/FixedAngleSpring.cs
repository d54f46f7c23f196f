// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Dynamics.Springs.FixedAngleSpring (rotational spring-damper to a fixed angle).
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    /// <summary>Pulls a body's unwrapped rotation back to its rotation at creation.</summary>
    public class FixedAngleSpring : Spring
    {
        private readonly Body body;
        private readonly float springConstant;
        private readonly float dampingConstant;
        private readonly float targetAngle;

        public FixedAngleSpring(Body body, float springConstant, float dampingConstant)
        {
            this.body = body;
            this.springConstant = springConstant;
            this.dampingConstant = dampingConstant;
            targetAngle = body.totalRotation;
            TorqueMultiplier = 1;
        }

        /// <summary>Scales the restoring torque.</summary>
        public float TorqueMultiplier { get; set; }

        /// <summary>Signed angle error: target angle minus the body's angle.</summary>
        public float SpringError
        {
            get { return targetAngle - body.totalRotation; }
        }

        internal override void Update(float dt)
        {
            if (!Enabled || !body.IsMoving || body.invI == 0) return;
            float k = springConstant * TorqueMultiplier * body.invI * dt;
            float d = dampingConstant * TorqueMultiplier * body.invI * dt;
            // implicit damping keeps the stiff spring stable at large multipliers
            float w = (body.angularVelocity + k * SpringError) / (1 + d);
            body.ApplyTorque((w - body.angularVelocity) / (body.invI * dt));
        }
    }
}
