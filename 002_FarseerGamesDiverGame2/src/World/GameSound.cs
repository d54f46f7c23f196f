namespace FarseerGames.DiverGame2.World
{
    /// <summary>
    /// Splash sounds, mapped onto the sounds the page registers.
    /// </summary>
    public enum GameSound
    {
        SoftSplash = DiverSounds.Name.SmallSplash,
        SmallSplash = DiverSounds.Name.MediumSplash,
        MediumSplash = DiverSounds.Name.LargeSplash
    }

    /// <summary>
    /// Sound ids played without a cast.
    /// </summary>
    public static class SoundTag
    {
        public const int Spring = DiverSounds.Name.DivingBoard;
    }
}
