// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Dynamics.Springs.LinearSpring (damped spring between two body-local anchors).
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    public class LinearSpring : Spring
    {
        private readonly Body body1;
        private readonly Body body2;
        private readonly Vector2 anchor1;
        private readonly Vector2 anchor2;
        private readonly float springConstant;
        private readonly float dampingConstant;
        private readonly float restLength;

        /// <summary>The rest length is the anchors' distance at creation.</summary>
        public LinearSpring(Body body1, Vector2 anchor1, Body body2, Vector2 anchor2, float springConstant, float dampingConstant)
        {
            this.body1 = body1;
            this.body2 = body2;
            this.anchor1 = anchor1;
            this.anchor2 = anchor2;
            this.springConstant = springConstant;
            this.dampingConstant = dampingConstant;
            restLength = (body2.GetWorldPosition(anchor2) - body1.GetWorldPosition(anchor1)).Length();
        }

        internal override void Update(float dt)
        {
            if (!Enabled || !body1.Enabled || !body2.Enabled) return;
            Vector2 r1 = Vector2.Rotate(anchor1, body1.totalRotation);
            Vector2 r2 = Vector2.Rotate(anchor2, body2.totalRotation);
            Vector2 d = body2.position + r2 - body1.position - r1;
            float length = d.Length();
            if (length < 1e-6f) return;
            d = d / length;
            float relativeVelocity = Vector2.Dot(body2.VelocityAt(r2) - body1.VelocityAt(r1), d);
            Vector2 force = d * (springConstant * (length - restLength) + dampingConstant * relativeVelocity);
            body1.ApplyForce(force);
            body1.ApplyTorque(Vector2.Cross(r1, force));
            body2.ApplyForce(-force);
            body2.ApplyTorque(-Vector2.Cross(r2, force));
        }
    }
}
