using System.Windows.Resources;
using FarseerGames.FarseerGame;

namespace FarseerGames.DiverGame2.World
{
    /// <summary>
    /// Provides a static set of sound names for use with the sound manager.
    /// </summary>
    public static class DiverSounds
    {
        /// <summary>
        /// Sound enum, use these names to get sounds from the sound manager and to play them.
        /// </summary>
        public struct Name
        {
            /// <summary>
            /// These ids key sounds in the sound manager, so each must stay unique. They start at
            /// 1.
            /// </summary>
            public const int SmallSplash = 1;
            public const int MediumSplash = 2;
            public const int LargeSplash = 3;
            public const int DivingBoard = 4;
            public const int RespawnStart = 5;
            public const int RespawnEnd = 6;
            public const int BodyImpact1 = 7;
            public const int BodyImpact2 = 8;
            public const int Pain1 = 9;
            public const int Pain2 = 10;
            public const int Pain3 = 11;
            public const int NeckBreak1 = 12;
            public const int NeckBreak2 = 13;
            public const int Grunt1 = 14;
            public const int Grunt2 = 15;
            public const int Waves = 16;
            public const int Buoy = 17;
        }

        /// <summary>
        /// Default volume for the sounds.
        /// </summary>
        public struct Volume
        {
            /// <summary>
            /// Every default volume lies between 0 and 1. Sounds with numbered variants share one
            /// volume, such as Pain for Pain1 to Pain3.
            /// </summary>
            public const float Respawn = 0.9f;
            public const float Pain = 0.3f;
            public const float Grunt = 0.3f;
            public const float DivingBoard = 0.4f;
            public const float Buoy = 0.3f;

            public const float SplashSmall = 0.4f;
            public const float SplashMedium = 0.6f;
            public const float SplashLarge = 0.4f;
        }
    }
}
