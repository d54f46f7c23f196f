using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.ParticleSystem
{
    /// <summary>
    /// One hidden ellipse per particle of a pool, shown while its particle lives,
    /// fading from the start colour to the end colour.
    /// </summary>
    public class ParticleViewPool
    {
        #region Fields

        private Ellipse[] ellipses;
        private Color startColor;
        private Color endColor;

        #endregion

        #region Constructors

        internal ParticleViewPool(Ellipse[] ellipses, Color startColor, Color endColor)
        {
            this.ellipses = ellipses;
            this.startColor = startColor;
            this.endColor = endColor;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Shows particle <paramref name="index"/> centred on a display position; age runs from 0 (born) to 1 (dies).
        /// </summary>
        internal void Show(int index, Vector2 position, float age)
        {
            Ellipse ellipse = ellipses[index];
            Canvas.SetLeft(ellipse, position.X - ellipse.Width / 2);
            Canvas.SetTop(ellipse, position.Y - ellipse.Height / 2);
            ((SolidColorBrush)ellipse.Fill).Color = Color.FromArgb(Lerp(startColor.A, endColor.A, age),
                                                                   Lerp(startColor.R, endColor.R, age),
                                                                   Lerp(startColor.G, endColor.G, age),
                                                                   Lerp(startColor.B, endColor.B, age));
            ellipse.Visibility = Visibility.Visible;
        }

        internal void Hide(int index)
        {
            ellipses[index].Visibility = Visibility.Collapsed;
        }

        #endregion

        #region Private Methods

        private static byte Lerp(byte from, byte to, float amount)
        {
            return (byte)(from + (to - from) * Math.Min(1, amount));
        }

        #endregion
    }
}
