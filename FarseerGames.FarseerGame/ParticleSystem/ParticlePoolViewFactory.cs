/*
 * Builds the view pool that matches a particle pool: hidden ellipses added to a canvas, one per
 * particle index. Each ellipse gets a random size and its own brush in the start colour, which
 * ParticleViewPool recolours as the particle ages.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace FarseerGames.FarseerGame.ParticleSystem
{
    public class ParticlePoolViewFactory
    {
        #region Singleton

        private static ParticlePoolViewFactory instance;
        public static ParticlePoolViewFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ParticlePoolViewFactory();
                }
                return instance;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// A fixed seed shared by every call, so sizes repeat across runs but depend on how many
        /// ellipses earlier calls created.
        /// </summary>
        private Random random = new Random(1);

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds <paramref name="count"/> hidden ellipses to the canvas, each sized at random within the given ranges (pixels).
        /// </summary>
        public ParticleViewPool CreateEllipseParticleViewPool(Canvas canvas, int count, float minWidth, float maxWidth,
                                                              float minHeight, float maxHeight, Color startColor,
                                                              Color endColor)
        {
            Ellipse[] ellipses = new Ellipse[count];
            for (int i = 0; i < count; i++)
            {
                ellipses[i] = new Ellipse();
                // Uniform in [min, max): minWidth 4 and maxWidth 8 with NextDouble 0.25 give 4 + 4
                // * 0.25 = 5 pixels.
                ellipses[i].Width = minWidth + (maxWidth - minWidth) * random.NextDouble();
                ellipses[i].Height = minHeight + (maxHeight - minHeight) * random.NextDouble();
                // Each ellipse gets its own brush, since ParticleViewPool.Show changes the brush
                // colour in place.
                ellipses[i].Fill = new SolidColorBrush(startColor);
                ellipses[i].IsHitTestVisible = false;
                ellipses[i].Visibility = Visibility.Collapsed;
                canvas.Children.Add(ellipses[i]);
            }
            return new ParticleViewPool(ellipses, startColor, endColor);
        }

        #endregion
    }
}
