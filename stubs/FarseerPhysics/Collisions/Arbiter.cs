// Stand-in for Farseer Physics 2.x: the contact step between two touching geoms (SAT narrow phase with edge clipping, impulse solver).
using System;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    internal class Arbiter
    {
        internal const float Margin = .01f;
        private const float BounceThreshold = .5f;

        internal readonly Geom geom1;
        internal readonly Geom geom2;
        internal readonly ContactList contacts = new ContactList();
        private readonly float friction;
        private readonly float restitution;

        internal Arbiter(Geom geom1, Geom geom2)
        {
            this.geom1 = geom1;
            this.geom2 = geom2;
            friction = (geom1.FrictionCoefficient + geom2.FrictionCoefficient) / 2;
            restitution = Math.Max(geom1.RestitutionCoefficient, geom2.RestitutionCoefficient);
        }

        #region Narrow phase

        /// <summary>Fills the contacts of two convex hulls (world space); false when they are apart.</summary>
        internal bool Collide()
        {
            Vector2[] a = geom1.worldHull;
            Vector2[] b = geom2.worldHull;
            if (a.Length < 3 || b.Length < 3) return false;
            int edgeA, edgeB;
            float separationA = FindMaxSeparation(a, b, out edgeA);
            if (separationA > Margin) return false;
            float separationB = FindMaxSeparation(b, a, out edgeB);
            if (separationB > Margin) return false;

            bool flip = separationB > separationA + .001f;
            Vector2[] reference = flip ? b : a;
            Vector2[] incident = flip ? a : b;
            int edge = flip ? edgeB : edgeA;
            Vector2 normal = EdgeNormal(reference, edge);
            Vector2 v1 = reference[edge];
            Vector2 v2 = reference[(edge + 1) % reference.Length];

            int incidentEdge = 0;
            float minDot = float.MaxValue;
            for (int i = 0; i < incident.Length; i++)
            {
                float d = Vector2.Dot(normal, EdgeNormal(incident, i));
                if (d < minDot)
                {
                    minDot = d;
                    incidentEdge = i;
                }
            }
            Vector2[] points = { incident[incidentEdge], incident[(incidentEdge + 1) % incident.Length] };
            Vector2 tangent = v2 - v1;
            tangent.Normalize();
            points = Clip(points, -tangent, -Vector2.Dot(tangent, v1));
            if (points.Length < 2) return false;
            points = Clip(points, tangent, Vector2.Dot(tangent, v2));
            if (points.Length < 2) return false;

            foreach (Vector2 p in points)
            {
                float separation = Vector2.Dot(normal, p - v1);
                if (separation > Margin) continue;
                Contact contact = new Contact();
                contact.Position = p;
                contact.Normal = flip ? -normal : normal;
                contact.Separation = separation;
                contacts.Add(contact);
            }
            return contacts.Count > 0;
        }

        private static Vector2 EdgeNormal(Vector2[] polygon, int i)
        {
            Vector2 e = polygon[(i + 1) % polygon.Length] - polygon[i];
            Vector2 n = new Vector2(e.Y, -e.X);
            n.Normalize();
            return n;
        }

        private static float FindMaxSeparation(Vector2[] a, Vector2[] b, out int edge)
        {
            edge = 0;
            float max = float.MinValue;
            for (int i = 0; i < a.Length; i++)
            {
                Vector2 n = EdgeNormal(a, i);
                float min = float.MaxValue;
                for (int j = 0; j < b.Length; j++)
                {
                    min = Math.Min(min, Vector2.Dot(n, b[j] - a[i]));
                }
                if (min > max)
                {
                    max = min;
                    edge = i;
                }
            }
            return max;
        }

        /// <summary>Keeps the part of the segment where dot(normal, p) &lt;= offset.</summary>
        private static Vector2[] Clip(Vector2[] segment, Vector2 normal, float offset)
        {
            float d0 = Vector2.Dot(normal, segment[0]) - offset;
            float d1 = Vector2.Dot(normal, segment[1]) - offset;
            if (d0 > 0 && d1 > 0) return new Vector2[0];
            if (d0 <= 0 && d1 <= 0) return segment;
            Vector2 cut = segment[0] + (segment[1] - segment[0]) * (d0 / (d0 - d1));
            return d0 <= 0 ? new[] { segment[0], cut } : new[] { cut, segment[1] };
        }

        #endregion

        #region Solver

        internal void PreStep(float inverseDt, float biasFactor, float allowedPenetration)
        {
            Body body1 = geom1.Body;
            Body body2 = geom2.Body;
            foreach (Contact c in contacts)
            {
                c.r1 = c.Position - body1.position;
                c.r2 = c.Position - body2.position;
                Vector2 t = new Vector2(c.Normal.Y, -c.Normal.X);
                float m = body1.invMass + body2.invMass;
                float rn1 = Vector2.Cross(c.r1, c.Normal);
                float rn2 = Vector2.Cross(c.r2, c.Normal);
                float rt1 = Vector2.Cross(c.r1, t);
                float rt2 = Vector2.Cross(c.r2, t);
                float kNormal = m + body1.invI * rn1 * rn1 + body2.invI * rn2 * rn2;
                float kTangent = m + body1.invI * rt1 * rt1 + body2.invI * rt2 * rt2;
                c.massNormal = kNormal > 0 ? 1 / kNormal : 0;
                c.massTangent = kTangent > 0 ? 1 / kTangent : 0;
                c.bias = c.Separation > 0
                             ? -c.Separation * inverseDt
                             : biasFactor * inverseDt * Math.Max(0, -c.Separation - allowedPenetration);
                float vn = Vector2.Dot(body2.VelocityAt(c.r2) - body1.VelocityAt(c.r1), c.Normal);
                if (vn < -BounceThreshold) c.bias = Math.Max(c.bias, -restitution * vn);
                c.normalImpulse = 0;
                c.tangentImpulse = 0;
            }
        }

        internal void ApplyImpulse()
        {
            Body body1 = geom1.Body;
            Body body2 = geom2.Body;
            foreach (Contact c in contacts)
            {
                Vector2 dv = body2.VelocityAt(c.r2) - body1.VelocityAt(c.r1);
                float impulse = c.massNormal * (c.bias - Vector2.Dot(dv, c.Normal));
                float old = c.normalImpulse;
                c.normalImpulse = Math.Max(old + impulse, 0);
                Vector2 p = c.Normal * (c.normalImpulse - old);
                body1.ApplyImpulseAt(-p, c.r1);
                body2.ApplyImpulseAt(p, c.r2);

                dv = body2.VelocityAt(c.r2) - body1.VelocityAt(c.r1);
                Vector2 t = new Vector2(c.Normal.Y, -c.Normal.X);
                impulse = -c.massTangent * Vector2.Dot(dv, t);
                float maxFriction = friction * c.normalImpulse;
                old = c.tangentImpulse;
                c.tangentImpulse = MathHelper.Clamp(old + impulse, -maxFriction, maxFriction);
                p = t * (c.tangentImpulse - old);
                body1.ApplyImpulseAt(-p, c.r1);
                body2.ApplyImpulseAt(p, c.r2);
            }
        }

        #endregion
    }
}
