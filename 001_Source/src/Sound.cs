/*
 * Fixed ids from 1 to 17 for the game's sound effects, so a sound can be passed as a number and
 * cast back.
 */
namespace FarseerGames.DiverGame
{
    /// <summary>
    /// The registered sounds; the same numbers as DiverSounds.Name.
    /// </summary>
    public enum Sound
    {
        /// <summary>
        /// Numbering starts at 1, so a default Sound value of 0 matches no member.
        /// </summary>
        SplashSmall = 1,
        SplashMedium = 2,
        SplashLarge = 3,
        DivingBoard = 4,
        RespawnStart = 5,
        RespawnEnd = 6,
        BodyImpact1 = 7,
        BodyImpact2 = 8,
        Pain1 = 9,
        Pain2 = 10,
        Pain3 = 11,
        NeckBreak1 = 12,
        NeckBreak2 = 13,
        Grunt1 = 14,
        Grunt2 = 15,
        Waves = 16,
        Buoy = 17
    }
}
