using FarseerGames.DiverGame2.World;

namespace FarseerGames.DiverGame2.Levels
{
    /// <summary>
    /// Sounds of a level, mapped onto the sounds the page registers.
    /// </summary>
    public enum Sounds
    {
        OceanWaves = DiverSounds.Name.Waves,
        Swoosh = DiverSounds.Name.RespawnEnd,
        BubbleDissipate = DiverSounds.Name.RespawnStart,
        Whoosh = DiverSounds.Name.RespawnEnd
    }
}
