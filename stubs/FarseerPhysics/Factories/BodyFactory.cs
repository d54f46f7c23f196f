// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Factories.BodyFactory (bodies with the mass and inertia of a shape).
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerPhysics.Factories
{
    public class BodyFactory
    {
        private static readonly BodyFactory instance = new BodyFactory();

        private BodyFactory()
        {
        }

        public static BodyFactory Instance
        {
            get { return instance; }
        }

        public Body CreateRectangleBody(PhysicsSimulator physicsSimulator, float width, float height, float mass)
        {
            return Create(physicsSimulator, mass, mass * (width * width + height * height) / 12);
        }

        public Body CreateCircleBody(PhysicsSimulator physicsSimulator, float radius, float mass)
        {
            return Create(physicsSimulator, mass, mass * radius * radius / 2);
        }

        /// <summary>The inertia is taken about the vertices' origin, which becomes the body position.</summary>
        public Body CreatePolygonBody(PhysicsSimulator physicsSimulator, Vertices vertices, float mass)
        {
            return Create(physicsSimulator, mass, vertices.GetMomentOfInertia(mass));
        }

        private static Body Create(PhysicsSimulator physicsSimulator, float mass, float momentOfInertia)
        {
            Body body = new Body();
            body.Mass = mass;
            body.MomentOfInertia = momentOfInertia;
            // A null simulator just skips the Add here, unlike Farseer, whose simulator overloads
            // call Add on it directly and so throw on null.
            if (physicsSimulator != null) physicsSimulator.Add(body);
            return body;
        }
    }
}
