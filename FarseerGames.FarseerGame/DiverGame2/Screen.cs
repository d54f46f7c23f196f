/*
 * Adapter that lets Game drive the second game's user controls, which implement IScreen, through
 * the same internal members as the first game's Screen class. Most calls pass straight through,
 * while Closing is set here.
 */
using System;
using System.Windows;

namespace FarseerGames.FarseerGame.ScreenSystem
{
    /// <summary>
    /// Wraps a user control implementing IScreen so that the game can show it.
    /// </summary>
    public class Screen
    {
        private readonly IScreen screen;

        public Screen(IScreen screen)
        {
            this.screen = screen;
        }

        #region members the game calls
        internal UIElement Element
        {
            // The cast requires the IScreen to be a UIElement; otherwise it throws
            // InvalidCastException.
            get { return (UIElement)screen; }
        }

        internal Viewport Viewport
        {
            get { return screen.Viewport; }
            set { screen.Viewport = value; }
        }

        internal void Initialize()
        {
            // Reset before the screen's own Initialize, so a reused screen does not start out
            // closing.
            screen.Closing = false;
            screen.Initialize();
        }

        internal void Activate()
        {
            screen.Activate();
        }

        internal void StartClosing()
        {
            screen.Closing = true;
        }

        internal void Deactivate()
        {
            screen.Deactivate();
        }

        internal void Dispose()
        {
            screen.Dispose();
        }

        internal void Update(TimeSpan elapsedTime)
        {
            screen.Update(elapsedTime);
        }

        internal void DrawFrame(TimeSpan elapsedTime, float interpolationFactor)
        {
            screen.Draw(interpolationFactor);
        }
        #endregion
    }
}
