using FarseerGames.DiverGame2.World;

namespace FarseerGames.DiverGame2.Levels
{
    public static class SoundFactory
    {
        /// <summary>
        /// Sounds of the menus, mapped onto the sounds the page registers.
        /// </summary>
        public enum SoundId
        {
            EquipmentPower = DiverSounds.Name.Waves
        }
    }
}
