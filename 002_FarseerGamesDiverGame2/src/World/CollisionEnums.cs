/*
 * Holds integer constants for collision groups, tag categories and tag ids. Each set starts in its
 * own band (0x3E8, 0x7D0, 0xBB8), and the values within a set rise by one, so no two sets share a
 * value.
 */
namespace FarseerGames.DiverGame2.World
{
    public static class CollisionEnums
    {
        /// <summary>
        /// Options are any positive integer not used in the enums below.
        /// </summary>
        public struct CollisionGroups
        {
            public const int Diver = 0x3E8;    
            public const int Springboard = 0x3E9;
            public const int Rocks = 0x3EA;
        }
        
        public enum CollisionTagCategory
        {
            /// <summary>
            /// There are more categories than groups: Buoy, Ignore and StartPlatform have no group
            /// constant.
            /// </summary>
            Diver = 0x7D0,
            Springboard = 0x7D1,
            Rocks = 0x7D2,
            Buoy = 0x7D3,
            Ignore = 0x7D4,
            StartPlatform = 0x7D5,
        }

        public enum CollisionTagId
        {
            /// <summary>
            /// Consecutive ids from 0xBB8 to 0xBC2 tell apart the body parts and the scenery
            /// pieces.
            /// </summary>
            Torso = 0xBB8,
            Head = 0xBB9,
            UpperArm = 0xBBA,
            ForeArm = 0xBBB,
            UpperLeg = 0xBBC,
            LowerLeg = 0xBBD,
            Foot = 0xBBE,
            Rock = 0xBBF,
            Bouy = 0xBC0,
            Springboard = 0xBC1,
            StartPlatform = 0xBC2,
        }
    }
}
