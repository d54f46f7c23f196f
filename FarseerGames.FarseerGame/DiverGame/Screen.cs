/*
 * Base screen for the first game, and itself the user control that goes into the viewport. Game
 * drives it through the internal members. DrawFrame forwards only the elapsed time to Draw and
 * drops the interpolation factor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace FarseerGames.FarseerGame.ScreenSystem
{
    /// <summary>
    /// Base class of Diver's screens: a user control the game shows in its viewport.
    /// </summary>
    public abstract class Screen : UserControl
    {
        public Viewport Viewport { get; set; }

        public virtual void Initialize()
        {
        }

        public virtual void Activate()
        {
        }

        public virtual void Deactivate()
        {
        }

        public virtual void Dispose()
        {
        }

        public virtual void Update(TimeSpan elapsedTime)
        {
        }

        public virtual void Draw(TimeSpan elapsedTime)
        {
        }

        #region members the game calls
        internal UIElement Element
        {
            get { return this; }
        }

        /// <summary>
        /// Does nothing here, since the first game's screens keep no closing state.
        /// </summary>
        internal void StartClosing()
        {
        }

        internal void DrawFrame(TimeSpan elapsedTime, float interpolationFactor)
        {
            Draw(elapsedTime);
        }
        #endregion
    }
}
