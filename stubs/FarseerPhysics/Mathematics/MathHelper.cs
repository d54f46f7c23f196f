// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Mathematics.MathHelper (angle and interpolation helpers).
using System;

namespace FarseerGames.FarseerPhysics.Mathematics
{
    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float PiOver2 = (float)(Math.PI / 2);
        public const float TwoPi = (float)(Math.PI * 2);

        public static float ToRadians(float degrees)
        {
            return degrees * (Pi / 180f);
        }

        public static float Lerp(float value1, float value2, float amount)
        {
            return value1 + (value2 - value1) * amount;
        }

        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }
}
