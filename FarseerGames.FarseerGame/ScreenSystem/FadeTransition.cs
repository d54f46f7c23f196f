using System;
using System.Windows;

namespace FarseerGames.FarseerGame.ScreenSystem
{
    /// <summary>
    /// Fades a screen's opacity out or in over the given duration; driven by the game's frame loop, reusable.
    /// </summary>
    public class FadeTransition
    {
        private readonly TimeSpan duration;
        private TimeSpan elapsed;
        private UIElement element;
        private bool fadeIn;

        public FadeTransition(TimeSpan duration)
        {
            this.duration = duration;
        }

        internal void Begin(UIElement element, bool fadeIn)
        {
            this.element = element;
            this.fadeIn = fadeIn;
            elapsed = TimeSpan.Zero;
            Apply();
        }

        /// <summary>Advances the fade, returns true once it is complete.</summary>
        internal bool Update(TimeSpan elapsedTime)
        {
            elapsed += elapsedTime;
            Apply();
            return elapsed >= duration;
        }

        private void Apply()
        {
            if (element == null) return;
            double progress = duration > TimeSpan.Zero ? Math.Min(1, elapsed.TotalMilliseconds / duration.TotalMilliseconds) : 1;
            element.Opacity = fadeIn ? progress : 1 - progress;
        }
    }
}
