// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.ControllerFactory (creates the fixed angle spring and adds it to the simulator).
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics
{
    public class ControllerFactory
    {
        private static readonly ControllerFactory instance = new ControllerFactory();

        private ControllerFactory()
        {
        }

        public static ControllerFactory Instance
        {
            get { return instance; }
        }

        public FixedAngleSpring CreateFixedAngleSpring(PhysicsSimulator physicsSimulator, Body body, float springConstant, float dampingConstant)
        {
            FixedAngleSpring spring = new FixedAngleSpring(body, springConstant, dampingConstant);
            if (physicsSimulator != null) physicsSimulator.Add(spring);
            return spring;
        }
    }
}
