// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Collisions.Vertices (a polygon's points, with area, centroid, inertia and hull).
using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Vertices : List<Vector2>
    {
        public Vertices()
        {
        }

        public Vertices(IEnumerable<Vector2> vertices) : base(vertices)
        {
        }

        /// <summary>The centroid of the polygon these vertices outline.</summary>
        public Vector2 GetCentroid()
        {
            float area = 0;
            Vector2 c = Vector2.Zero;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i];
                Vector2 b = this[(i + 1) % Count];
                float cross = Vector2.Cross(a, b);
                area += cross;
                c += (a + b) * cross;
            }
            if (Math.Abs(area) < 1e-9f)
            {
                c = Vector2.Zero;
                foreach (Vector2 v in this) c += v;
                return Count > 0 ? c / Count : c;
            }
            return c / (3 * area);
        }

        #region Engine helpers

        internal float GetArea()
        {
            float area = 0;
            for (int i = 0; i < Count; i++)
            {
                area += Vector2.Cross(this[i], this[(i + 1) % Count]);
            }
            return Math.Abs(area / 2);
        }

        /// <summary>Moment of inertia about the origin of these vertices, for a uniform polygon of the given mass.</summary>
        internal float GetMomentOfInertia(float mass)
        {
            float num = 0;
            float den = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i];
                Vector2 b = this[(i + 1) % Count];
                float cross = Math.Abs(Vector2.Cross(a, b));
                num += cross * (Vector2.Dot(a, a) + Vector2.Dot(a, b) + Vector2.Dot(b, b));
                den += cross;
            }
            return den < 1e-9f ? mass * 0.01f : mass * num / (6 * den);
        }

        /// <summary>Convex hull with counter-clockwise winding (monotone chain).</summary>
        internal static Vector2[] GetConvexHull(IList<Vector2> points)
        {
            List<Vector2> p = new List<Vector2>(points);
            p.Sort((a, b) => a.X != b.X ? a.X.CompareTo(b.X) : a.Y.CompareTo(b.Y));
            if (p.Count < 3) return p.ToArray();
            Vector2[] hull = new Vector2[2 * p.Count];
            int k = 0;
            for (int i = 0; i < p.Count; i++)
            {
                while (k >= 2 && Vector2.Cross(hull[k - 1] - hull[k - 2], p[i] - hull[k - 2]) <= 1e-9f) k--;
                hull[k++] = p[i];
            }
            for (int i = p.Count - 2, t = k + 1; i >= 0; i--)
            {
                while (k >= t && Vector2.Cross(hull[k - 1] - hull[k - 2], p[i] - hull[k - 2]) <= 1e-9f) k--;
                hull[k++] = p[i];
            }
            Array.Resize(ref hull, k - 1);
            return hull;
        }

        #endregion
    }
}
