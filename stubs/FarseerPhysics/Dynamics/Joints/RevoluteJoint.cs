// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Dynamics.Joints.RevoluteJoint and FixedRevoluteJoint (pin joints).
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    /// <summary>Pins a point of body2 to a point of body1, leaving rotation free.</summary>
    public class RevoluteJoint : Joint
    {
        private readonly Vector2 localAnchor1;
        private readonly Vector2 localAnchor2;
        private Vector2 r1, r2, bias, accumulatedImpulse;
        private float m11, m12, m22;

        public RevoluteJoint(Body body1, Body body2, Vector2 worldAnchor)
        {
            this.body1 = body1;
            this.body2 = body2;
            localAnchor1 = body1.GetLocalPosition(worldAnchor);
            localAnchor2 = body2.GetLocalPosition(worldAnchor);
        }

        internal override float JointImpulse
        {
            get { return accumulatedImpulse.Length(); }
        }

        internal override void PreStep(float inverseDt)
        {
            r1 = Vector2.Rotate(localAnchor1, body1.totalRotation);
            r2 = Vector2.Rotate(localAnchor2, body2.totalRotation);
            float m = body1.invMass + body2.invMass;
            float k11 = m + body1.invI * r1.Y * r1.Y + body2.invI * r2.Y * r2.Y + Softness;
            float k12 = -body1.invI * r1.X * r1.Y - body2.invI * r2.X * r2.Y;
            float k22 = m + body1.invI * r1.X * r1.X + body2.invI * r2.X * r2.X + Softness;
            float det = k11 * k22 - k12 * k12;
            det = det != 0 ? 1 / det : 0;
            m11 = det * k22;
            m12 = -det * k12;
            m22 = det * k11;
            Vector2 error = body2.position + r2 - body1.position - r1;
            bias = error * (-BiasFactor * inverseDt);
            body1.ApplyImpulseAt(-accumulatedImpulse, r1);
            body2.ApplyImpulseAt(accumulatedImpulse, r2);
        }

        internal override void Update()
        {
            Vector2 dv = body2.VelocityAt(r2) - body1.VelocityAt(r1);
            Vector2 b = bias - dv - accumulatedImpulse * Softness;
            Vector2 impulse = new Vector2(m11 * b.X + m12 * b.Y, m12 * b.X + m22 * b.Y);
            body1.ApplyImpulseAt(-impulse, r1);
            body2.ApplyImpulseAt(impulse, r2);
            accumulatedImpulse += impulse;
        }

        internal override void ResetImpulse()
        {
            accumulatedImpulse = Vector2.Zero;
        }
    }

    /// <summary>Pins a point of a body to a fixed world point.</summary>
    public class FixedRevoluteJoint : RevoluteJoint
    {
        public FixedRevoluteJoint(Body body, Vector2 worldAnchor) : base(Body.World, body, worldAnchor)
        {
        }
    }
}
