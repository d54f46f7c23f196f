// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Dynamics.Joints.AngleJoint and FixedAngleJoint (hold a relative or absolute angle).
namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    /// <summary>Drives the angle of body2 minus the angle of body1 towards TargetAngle.</summary>
    public class AngleJoint : Joint
    {
        private float massFactor, bias, accumulatedImpulse;

        public AngleJoint(Body body1, Body body2)
        {
            this.body1 = body1;
            this.body2 = body2;
        }

        public float TargetAngle { get; set; }

        private float JointError
        {
            get { return body2.totalRotation - body1.totalRotation - TargetAngle; }
        }

        internal override float JointImpulse
        {
            get { return System.Math.Abs(accumulatedImpulse); }
        }

        internal override void PreStep(float inverseDt)
        {
            float k = body1.invI + body2.invI + Softness;
            massFactor = k > 0 ? 1 / k : 0;
            bias = -BiasFactor * inverseDt * JointError;
            body1.angularVelocity -= body1.invI * accumulatedImpulse;
            body2.angularVelocity += body2.invI * accumulatedImpulse;
        }

        internal override void ResetImpulse()
        {
            accumulatedImpulse = 0;
        }

        internal override void Update()
        {
            float dw = body2.angularVelocity - body1.angularVelocity;
            float impulse = massFactor * (bias - dw - Softness * accumulatedImpulse);
            body1.angularVelocity -= body1.invI * impulse;
            body2.angularVelocity += body2.invI * impulse;
            accumulatedImpulse += impulse;
        }
    }

    /// <summary>Drives a body's absolute (unwrapped) angle towards TargetAngle.</summary>
    public class FixedAngleJoint : AngleJoint
    {
        public FixedAngleJoint(Body body) : base(Body.World, body)
        {
        }
    }
}
