/*
 * Turns a XAML Path's outline into physics vertices and wraps vertex lists in PolygonEntity
 * objects. GetVerticesFromPath walks each figure of a PathGeometry, taking the start point and
 * then the line and polyline points in order. Other segment kinds, such as Bezier curves or arcs,
 * are skipped, so only their neighbouring points remain. Every kept point is shifted, converted to
 * sim units and dropped if it equals the vertex before it. All figures end up in one Vertices
 * list.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// Builds physics entities and reads polygon outlines from XAML paths.
    /// </summary>
    public static partial class EntityFactory
    {
        #region public methods
        /// <summary>The points of the path's figures (start points, line and polyline segment points), moved by the path's Canvas.Left/Top, in sim units.</summary>
        public static Vertices GetVerticesFromPath(Path path)
        {
            return GetVerticesFromPath(path, new Point(0, 0));
        }

        /// <summary>As GetVerticesFromPath(Path), moved further by offset (display units).</summary>
        public static Vertices GetVerticesFromPath(Path path, Point offset)
        {
            Vertices vertices = new Vertices();
            // Any Data that is not a PathGeometry, including null, gives an empty list.
            PathGeometry geometry = path.Data as PathGeometry;
            if (geometry == null)
            {
                return vertices;
            }
            // A NaN Left or Top counts as 0. For example, with offset (10,0), Canvas.Left 100 and
            // Top unset, the point (5,5) becomes (115,5) in display units before conversion.
            double left = Canvas.GetLeft(path);
            double top = Canvas.GetTop(path);
            double x = offset.X + (double.IsNaN(left) ? 0 : left);
            double y = offset.Y + (double.IsNaN(top) ? 0 : top);
            foreach (PathFigure figure in geometry.Figures)
            {
                AddVertex(vertices, figure.StartPoint, x, y);
                foreach (PathSegment segment in figure.Segments)
                {
                    if (segment is LineSegment)
                    {
                        AddVertex(vertices, ((LineSegment)segment).Point, x, y);
                    }
                    else if (segment is PolyLineSegment)
                    {
                        foreach (Point point in ((PolyLineSegment)segment).Points)
                        {
                            AddVertex(vertices, point, x, y);
                        }
                    }
                }
            }
            return vertices;
        }

        public static PolygonEntity CreatePolygonEntity(Vertices vertices, float mass)
        {
            return new PolygonEntity(vertices, mass);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Only a point equal to the last added vertex is dropped, using exact float equality after
        /// conversion. A figure that closes on its own start point keeps that point, because other
        /// vertices lie between the two. If a figure starts exactly where the previous one ended,
        /// its start point is dropped.
        /// </summary>
        private static void AddVertex(Vertices vertices, Point point, double x, double y)
        {
            Vector2 vertex = ConvertUnits.ToSimUnits(point.X + x, point.Y + y);
            if (vertices.Count == 0 || vertices[vertices.Count - 1].X != vertex.X || vertices[vertices.Count - 1].Y != vertex.Y)
            {
                vertices.Add(vertex);
            }
        }
        #endregion
    }
}
