/*
 * Each member takes its value from DiverSounds.Name, so the numbers follow that enum. A cast
 * between the two keeps the same sound.
 */
using FarseerGames.DiverGame2.World;

namespace FarseerGames.DiverGame2
{
    /// <summary>
    /// Ids of the sounds the page registers; the same numbers as DiverSounds.Name.
    /// </summary>
    public enum SoundType
    {
        SplashSmall = DiverSounds.Name.SmallSplash,
        SplashMedium = DiverSounds.Name.MediumSplash,
        SplashLarge = DiverSounds.Name.LargeSplash,
        DivingBoard = DiverSounds.Name.DivingBoard,
        RespawnStart = DiverSounds.Name.RespawnStart,
        RespawnEnd = DiverSounds.Name.RespawnEnd,
        /// <summary>
        /// The names differ here: Impact1 and Impact2 stand for BodyImpact1 and BodyImpact2.
        /// </summary>
        Impact1 = DiverSounds.Name.BodyImpact1,
        Impact2 = DiverSounds.Name.BodyImpact2,
        Pain1 = DiverSounds.Name.Pain1,
        Pain2 = DiverSounds.Name.Pain2,
        Pain3 = DiverSounds.Name.Pain3,
        NeckBreak1 = DiverSounds.Name.NeckBreak1,
        NeckBreak2 = DiverSounds.Name.NeckBreak2,
        Grunt1 = DiverSounds.Name.Grunt1,
        Grunt2 = DiverSounds.Name.Grunt2,
        Waves = DiverSounds.Name.Waves,
        Buoy = DiverSounds.Name.Buoy
    }
}
