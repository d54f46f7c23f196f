namespace FarseerGames.DiverGame.World
{
    public static class SoundEnums
    {
        /// <summary>
        /// Level sounds, mapped onto the registered DiverSounds.
        /// </summary>
        public struct SoundNames
        {
            public const int diveForever = DiverSounds.Name.Waves;
            public const int diveSplash3 = DiverSounds.Name.LargeSplash;
            public const int diveArcadeWoosh = DiverSounds.Name.RespawnStart;
            public const int diveArcadeMax = DiverSounds.Name.RespawnEnd;
        }
    }
}
