// Stand-in for Farseer Physics 2.x: the names Diver (part 1) reaches through FarseerGames.FarseerPhysics.Dynamics (FixedRevoluteJoint, FixedAngleSpring, JointFactory).
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Dynamics
{
    /// <summary>Also a Joints.FixedRevoluteJoint, so the factory's result fits both games' fields.</summary>
    public class FixedRevoluteJoint : Joints.FixedRevoluteJoint
    {
        public FixedRevoluteJoint(Body body, Vector2 worldAnchor) : base(body, worldAnchor)
        {
        }
    }

    /// <summary>Also a Springs.FixedAngleSpring, so the factory's result fits both games' fields.</summary>
    public class FixedAngleSpring : Springs.FixedAngleSpring
    {
        public FixedAngleSpring(Body body, float springConstant, float dampingConstant) : base(body, springConstant, dampingConstant)
        {
        }
    }

    /// <summary>The Factories.JointFactory, reachable from FarseerGames.FarseerPhysics.Dynamics.</summary>
    public class JointFactory : Factories.JointFactory
    {
        private JointFactory()
        {
        }
    }
}
