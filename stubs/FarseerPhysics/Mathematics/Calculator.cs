// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Mathematics.Calculator (range test and axis projection).
namespace FarseerGames.FarseerPhysics.Mathematics
{
    public static class Calculator
    {
        public static bool IsBetweenNonInclusive(float value, float lowerBound, float upperBound)
        {
            return value > lowerBound && value < upperBound;
        }

        /// <summary>Minimum and maximum of the dot products of the points with the axis.</summary>
        public static void ProjectToAxis(ref Vector2[] points, ref Vector2 axis, out float min, out float max)
        {
            min = float.MaxValue;
            max = float.MinValue;
            for (int i = 0; i < points.Length; i++)
            {
                float d = points[i].X * axis.X + points[i].Y * axis.Y;
                if (d < min) min = d;
                if (d > max) max = d;
            }
        }
    }
}
