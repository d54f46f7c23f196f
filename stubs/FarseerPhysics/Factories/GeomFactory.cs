// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Factories.GeomFactory (rectangle, circle and polygon geoms on a body).
using System;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Factories
{
    public class GeomFactory
    {
        private static readonly GeomFactory instance = new GeomFactory();

        private GeomFactory()
        {
        }

        public static GeomFactory Instance
        {
            get { return instance; }
        }

        public Geom CreateRectangleGeom(PhysicsSimulator physicsSimulator, Body body, float width, float height)
        {
            Vertices vertices = new Vertices();
            vertices.Add(new Vector2(-width / 2, -height / 2));
            vertices.Add(new Vector2(width / 2, -height / 2));
            vertices.Add(new Vector2(width / 2, height / 2));
            vertices.Add(new Vector2(-width / 2, height / 2));
            return CreateGeom(physicsSimulator, body, vertices, Vector2.Zero);
        }

        public Geom CreateCircleGeom(PhysicsSimulator physicsSimulator, Body body, float radius, int edgeCount)
        {
            Vertices vertices = new Vertices();
            for (int i = 0; i < edgeCount; i++)
            {
                double angle = 2 * Math.PI * i / edgeCount;
                vertices.Add(new Vector2((float)(radius * Math.Cos(angle)), (float)(radius * Math.Sin(angle))));
            }
            return CreateGeom(physicsSimulator, body, vertices, Vector2.Zero);
        }

        /// <summary>The vertices are relative to the body position.</summary>
        public Geom CreatePolygonGeom(PhysicsSimulator physicsSimulator, Body body, Vertices localVertices)
        {
            return CreateGeom(physicsSimulator, body, localVertices, Vector2.Zero);
        }

        /// <summary>A geom whose vertices are relative to a point at the given offset from the body position.</summary>
        public Geom CreateGeom(PhysicsSimulator physicsSimulator, Body body, Vertices localVertices, Vector2 offset)
        {
            Geom geom = new Geom(body, localVertices, offset);
            // A null simulator just skips the Add here, unlike Farseer, whose simulator overloads
            // call Add on it directly and so throw on null.
            if (physicsSimulator != null) physicsSimulator.Add(geom);
            return geom;
        }
    }
}
