// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Mathematics.ConvertUnits (display px <-> sim units, 50 px per unit by default).
namespace FarseerGames.FarseerPhysics.Mathematics
{
    public static class ConvertUnits
    {
        private static float displayUnitsToSimUnitsRatio = 50f;
        private static float simUnitsToDisplayUnitsRatio = 1 / displayUnitsToSimUnitsRatio;

        public static void SetDisplayUnitToSimUnitRatio(float displayUnitsPerSimUnit)
        {
            displayUnitsToSimUnitsRatio = displayUnitsPerSimUnit;
            simUnitsToDisplayUnitsRatio = 1 / displayUnitsPerSimUnit;
        }

        public static float ToDisplayUnits(float simUnits)
        {
            return simUnits * displayUnitsToSimUnitsRatio;
        }

        public static Vector2 ToDisplayUnits(Vector2 simUnits)
        {
            return simUnits * displayUnitsToSimUnitsRatio;
        }

        public static float ToSimUnits(float displayUnits)
        {
            return displayUnits * simUnitsToDisplayUnitsRatio;
        }

        public static float ToSimUnits(double displayUnits)
        {
            return (float)displayUnits * simUnitsToDisplayUnitsRatio;
        }

        public static Vector2 ToSimUnits(Vector2 displayUnits)
        {
            return displayUnits * simUnitsToDisplayUnitsRatio;
        }

        public static Vector2 ToSimUnits(float x, float y)
        {
            return new Vector2(x, y) * simUnitsToDisplayUnitsRatio;
        }

        public static Vector2 ToSimUnits(double x, double y)
        {
            return new Vector2((float)x, (float)y) * simUnitsToDisplayUnitsRatio;
        }
    }
}
