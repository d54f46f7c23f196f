namespace FarseerGames.DiverGame.World
{
    /// <summary>
    /// Contains all of the enums that relate to collisions
    /// </summary>
    public static class CollisionEnums
    {
        /// <summary>
        /// Group values start at 1000, category values at 2000 and id values at 3000, so no value
        /// is shared across the three sets.
        /// </summary>
        public struct CollisionGroups
        {
            public const int Diver = 1000;
            public const int Springboard = 1001;
            public const int Rocks = 1002;
        }

        /// <summary>
        /// This enum is used to identify a tag as either a Buoy or Terrain.
        /// </summary>
        public enum CollisionTagCategory
        {
            /// <summary>
            /// The first three categories equal their matching CollisionGroups value plus 1000.
            /// </summary>
            Diver = 2000,
            Springboard = 2001,
            Rocks = 2002,
            Buoy = 2003,
            Ignore = 2004,
            StartPlatform = 2005
        }

        /// <summary>
        /// This enum is used to identify a tag more specifically.
        /// </summary>
        public enum CollisionTagId
        {
            Torso = 3000,
            Head = 3001,
            UpperArm = 3002,
            ForeArm = 3003,
            UpperLeg = 3004,
            LowerLeg = 3005,
            Foot = 3006,
            Rock = 3007,
            Bouy = 3008,
            Springboard = 3009,
            StartPlatform = 3010
        }
    }
}
