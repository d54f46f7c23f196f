/*
 * Renders a WaveController's water as a translucent filled polygon on a canvas. LoadGraphics
 * creates the polygon and fills in its points before adding it. Each later Draw rebuilds the whole
 * point list from the controller's current node positions.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.DrawingSystem
{
    /// <summary>
    /// Draws the water of a WaveController as a polygon whose top edge follows the wave nodes.
    /// </summary>
    public class WaveView
    {
        #region Fields

        private WaveController waveController;
        private Canvas canvas;
        private Polygon polygon;

        #endregion

        #region Constructors

        public WaveView(WaveController waveController, Canvas canvas)
        {
            this.waveController = waveController;
            this.canvas = canvas;
        }

        #endregion

        #region Public Methods

        public void LoadGraphics()
        {
            polygon = new Polygon();
            // An alpha of 100 out of 255 leaves what lies behind the water partly visible.
            polygon.Fill = new SolidColorBrush(Color.FromArgb(100, 0, 90, 200));
            polygon.IsHitTestVisible = false;
            Draw();
            canvas.Children.Add(polygon);
        }

        public void Draw()
        {
            float[] xPosition = waveController.XPosition;
            float[] currentWave = waveController.CurrentWave;
            float top = waveController.Position.Y;
            // Position, wave offsets and height are in simulation units; they are summed first and
            // converted to pixels last.
            float bottom = ConvertUnits.ToDisplayUnits(top + waveController.Height);

            PointCollection points = new PointCollection();
            for (int i = 0; i < xPosition.Length; i++)
            {
                points.Add(new Point(ConvertUnits.ToDisplayUnits(xPosition[i]), ConvertUnits.ToDisplayUnits(top + currentWave[i])));
            }
            // The last two points drop from the last and first nodes down to the bottom, which
            // closes the shape. This step needs at least one node in XPosition.
            points.Add(new Point(ConvertUnits.ToDisplayUnits(xPosition[xPosition.Length - 1]), bottom));
            points.Add(new Point(ConvertUnits.ToDisplayUnits(xPosition[0]), bottom));
            polygon.Points = points;
        }

        #endregion
    }
}
