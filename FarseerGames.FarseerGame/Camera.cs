using System.Windows;
using System.Windows.Media;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame
{
    /// <summary>
    /// Follows targetPosition (display units) by panning the current screen inside the viewport,
    /// kept within the screen's bounds: a screen no larger than the viewport stays in place.
    /// </summary>
    public class Camera
    {
        public Vector2 targetPosition;

        internal void Update(FrameworkElement screen, Viewport viewport)
        {
            if (screen == null || double.IsNaN(screen.Width) || double.IsNaN(screen.Height)) return;
            if (screen.Width <= viewport.Width && screen.Height <= viewport.Height) return;
            TranslateTransform translate = screen.RenderTransform as TranslateTransform;
            if (translate == null)
            {
                translate = new TranslateTransform();
                screen.RenderTransform = translate;
            }
            translate.X = Clamp(viewport.Width / 2 - targetPosition.X, viewport.Width - screen.Width);
            translate.Y = Clamp(viewport.Height / 2 - targetPosition.Y, viewport.Height - screen.Height);
        }

        private static double Clamp(double offset, double min)
        {
            if (min >= 0) return 0;
            return offset > 0 ? 0 : (offset < min ? min : offset);
        }
    }
}
