/*
 * Draws a red outline of a geom on a canvas, in display units, for debugging. Initialize reads the
 * geom's world vertices once, so the outline stays where the geom was at that moment and does not
 * follow it afterwards.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.DrawingSystem
{
    /// <summary>
    /// Debug view: outlines a geom's world vertices in a canvas.
    /// </summary>
    public class GeomView
    {
        #region Fields

        private Geom geom;
        private Canvas canvas;

        #endregion

        #region Properties

        private bool gridVisible;
        public bool GridVisible
        {
            get { return gridVisible; }
            set { gridVisible = value; }
        }

        #endregion

        #region Constructors

        public GeomView(Geom geom, Canvas canvas)
        {
            this.geom = geom;
            this.canvas = canvas;
        }

        #endregion

        #region Public Methods

        public void Initialize()
        {
            Polygon polygon = new Polygon();
            polygon.Stroke = new SolidColorBrush(Colors.Red);
            polygon.StrokeThickness = 1;
            // Hit testing is off, so the outline never takes mouse input from the elements beneath
            // it.
            polygon.IsHitTestVisible = false;
            PointCollection points = new PointCollection();
            foreach (Vector2 vertex in geom.WorldVertices)
            {
                // World vertices are in simulation units and are converted coordinate by
                // coordinate to canvas pixels.
                points.Add(new Point(ConvertUnits.ToDisplayUnits(vertex.X), ConvertUnits.ToDisplayUnits(vertex.Y)));
            }
            polygon.Points = points;
            canvas.Children.Add(polygon);
        }

        #endregion
    }
}
