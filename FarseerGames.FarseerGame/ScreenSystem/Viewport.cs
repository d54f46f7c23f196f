using System.Windows.Controls;

namespace FarseerGames.FarseerGame.ScreenSystem
{
    /// <summary>
    /// The canvas in which the current screen and the games' overlays live.
    /// </summary>
    public class Viewport : Canvas
    {
    }
}
