// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Dynamics.Joints.AngleLimitJoint (keeps a relative angle within limits).
namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    public class AngleLimitJoint : Joint
    {
        private float massFactor, bias, accumulatedImpulse, direction;

        public AngleLimitJoint(Body body1, Body body2, float lowerLimit, float upperLimit)
        {
            this.body1 = body1;
            this.body2 = body2;
            LowerLimit = lowerLimit;
            UpperLimit = upperLimit;
        }

        public float LowerLimit { get; set; }
        public float UpperLimit { get; set; }

        private float JointError
        {
            get
            {
                float angle = body2.totalRotation - body1.totalRotation;
                return angle < LowerLimit ? angle - LowerLimit : (angle > UpperLimit ? angle - UpperLimit : 0);
            }
        }

        internal override float JointImpulse
        {
            get { return accumulatedImpulse; }
        }

        internal override void PreStep(float inverseDt)
        {
            float error = JointError;
            direction = error < 0 ? 1 : (error > 0 ? -1 : 0);
            float k = body1.invI + body2.invI + Softness;
            massFactor = k > 0 ? 1 / k : 0;
            bias = BiasFactor * inverseDt * System.Math.Abs(error);
            accumulatedImpulse = 0;
        }

        internal override void ResetImpulse()
        {
        }

        internal override void Update()
        {
            if (direction == 0) return;
            float dw = direction * (body2.angularVelocity - body1.angularVelocity);
            float impulse = massFactor * (bias - dw);
            float old = accumulatedImpulse;
            accumulatedImpulse = System.Math.Max(0, old + impulse);
            impulse = (accumulatedImpulse - old) * direction;
            body1.angularVelocity -= body1.invI * impulse;
            body2.angularVelocity += body2.invI * impulse;
        }
    }
}
