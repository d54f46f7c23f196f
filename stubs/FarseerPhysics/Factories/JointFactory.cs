// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Factories.JointFactory (creates fixed joints and adds them to the simulator).
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Factories
{
    public class JointFactory
    {
        private static readonly JointFactory instance = new JointFactory();

        protected JointFactory()
        {
        }

        public static JointFactory Instance
        {
            get { return instance; }
        }

        public Dynamics.FixedRevoluteJoint CreateFixedRevoluteJoint(PhysicsSimulator physicsSimulator, Body body, Vector2 worldAnchor)
        {
            Dynamics.FixedRevoluteJoint joint = new Dynamics.FixedRevoluteJoint(body, worldAnchor);
            // A null simulator skips the Add here, unlike Farseer, which calls Add directly and
            // throws on null.
            if (physicsSimulator != null) physicsSimulator.Add(joint);
            return joint;
        }

        public Dynamics.Joints.FixedAngleJoint CreateFixedAngleJoint(PhysicsSimulator physicsSimulator, Body body)
        {
            Dynamics.Joints.FixedAngleJoint joint = new Dynamics.Joints.FixedAngleJoint(body);
            joint.TargetAngle = body.totalRotation;
            if (physicsSimulator != null) physicsSimulator.Add(joint);
            return joint;
        }
    }
}
