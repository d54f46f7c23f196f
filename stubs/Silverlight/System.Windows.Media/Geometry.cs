// Stand-in for Silverlight's System.Windows.Media geometries, with the path mini-language parser used by XAML.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Markup;

namespace System.Windows.Media
{
    public abstract class Geometry : DependencyObject
    {
        #region path mini-language

        private static readonly Regex Token = new Regex(@"[-+]?(?:\d+\.?\d*|\.\d+)(?:[eE][-+]?\d+)?|[A-Za-z]");

        // "M x,y L x,y H x V y C ... S ... Q ... T ... A ... Z", absolute and relative; curves and arcs are flattened into LineSegments.
        internal static PathGeometry Parse(string data)
        {
            PathGeometry geometry = new PathGeometry();
            List<string> tokens = new List<string>();
            foreach (Match m in Token.Matches(data))
                tokens.Add(m.Value);
            int i = 0;
            char cmd = ' ';
            PathFigure figure = null;
            Point current = new Point(), start = new Point(), lastControl = new Point();
            Func<double> num = () => double.Parse(tokens[i++], CultureInfo.InvariantCulture);
            while (i < tokens.Count)
            {
                if (char.IsLetter(tokens[i][0]))
                    cmd = tokens[i++][0];
                else if (cmd == 'M')
                    cmd = 'L';
                else if (cmd == 'm')
                    cmd = 'l';
                bool rel = char.IsLower(cmd);
                Func<Point> pt = () =>
                {
                    double x = num(), y = num();
                    return rel ? new Point(current.X + x, current.Y + y) : new Point(x, y);
                };
                Point prevControl = lastControl;
                lastControl = current;
                switch (char.ToUpperInvariant(cmd))
                {
                    case 'F':
                        // The fill-rule number is read and dropped, whereas Silverlight sets the
                        // geometry's FillRule from it (F0 even-odd, F1 nonzero).
                        num();
                        break;
                    case 'M':
                        current = start = pt();
                        figure = new PathFigure { StartPoint = current };
                        geometry.Figures.Add(figure);
                        break;
                    case 'L':
                        current = LineTo(geometry, ref figure, current, pt());
                        break;
                    case 'H':
                        current = LineTo(geometry, ref figure, current, new Point(num() + (rel ? current.X : 0), current.Y));
                        break;
                    case 'V':
                        current = LineTo(geometry, ref figure, current, new Point(current.X, num() + (rel ? current.Y : 0)));
                        break;
                    case 'C':
                    case 'S':
                    {
                        Point c1 = char.ToUpperInvariant(cmd) == 'C' ? pt() : new Point(2 * current.X - prevControl.X, 2 * current.Y - prevControl.Y);
                        Point c2 = pt(), end = pt();
                        Point p0 = current;
                        // Each cubic becomes eight straight pieces ending at t = 1/8, 2/8 … 1,
                        // where Silverlight keeps one BezierSegment. A curve from (0,0) to (8,0)
                        // therefore yields eight points whose x values lie near 1, 2 … 8 only when
                        // the control points are evenly spaced.
                        for (int k = 1; k <= 8; k++)
                        {
                            double t = k / 8.0, u = 1 - t;
                            current = LineTo(geometry, ref figure, current, new Point(
                                u * u * u * p0.X + 3 * u * u * t * c1.X + 3 * u * t * t * c2.X + t * t * t * end.X,
                                u * u * u * p0.Y + 3 * u * u * t * c1.Y + 3 * u * t * t * c2.Y + t * t * t * end.Y));
                        }
                        lastControl = c2;
                        break;
                    }
                    case 'Q':
                    case 'T':
                    {
                        Point c = char.ToUpperInvariant(cmd) == 'Q' ? pt() : new Point(2 * current.X - prevControl.X, 2 * current.Y - prevControl.Y);
                        Point end = pt(), p0 = current;
                        // Each quadratic also becomes eight straight pieces instead of
                        // Silverlight's QuadraticBezierSegment.
                        for (int k = 1; k <= 8; k++)
                        {
                            double t = k / 8.0, u = 1 - t;
                            current = LineTo(geometry, ref figure, current, new Point(
                                u * u * p0.X + 2 * u * t * c.X + t * t * end.X, u * u * p0.Y + 2 * u * t * c.Y + t * t * end.Y));
                        }
                        lastControl = c;
                        break;
                    }
                    case 'A':
                    {
                        double rx = num(), ry = num(), angle = num();
                        bool large = num() != 0, sweep = num() != 0;
                        Point end = pt();
                        foreach (Point p in FlattenArc(current, end, rx, ry, angle, large, sweep))
                            current = LineTo(geometry, ref figure, current, p);
                        break;
                    }
                    case 'Z':
                        // Closing only moves the pen back to the figure start. No closing segment
                        // is added and nothing marks the figure closed, whereas Silverlight sets
                        // IsClosed on the figure. A later drawing command starts a new figure at
                        // that start point through LineTo.
                        current = start;
                        figure = null;
                        break;
                    default:
                        throw new FormatException("Unsupported path command '" + cmd + "' in \"" + data + "\".");
                }
            }
            return geometry;
        }

        private static Point LineTo(PathGeometry geometry, ref PathFigure figure, Point current, Point p)
        {
            if (figure == null)
            {
                figure = new PathFigure { StartPoint = current };
                geometry.Figures.Add(figure);
            }
            figure.Segments.Add(new LineSegment { Point = p });
            return p;
        }

        private static IEnumerable<Point> FlattenArc(Point p1, Point p2, double rx, double ry, double angle, bool large, bool sweep)
        {
            rx = Math.Abs(rx);
            ry = Math.Abs(ry);
            if (rx == 0 || ry == 0 || p1 == p2)
            {
                yield return p2;
                yield break;
            }
            double phi = angle * Math.PI / 180, cos = Math.Cos(phi), sin = Math.Sin(phi);
            double dx = (p1.X - p2.X) / 2, dy = (p1.Y - p2.Y) / 2;
            double x1 = cos * dx + sin * dy, y1 = -sin * dx + cos * dy;
            double lambda = x1 * x1 / (rx * rx) + y1 * y1 / (ry * ry);
            if (lambda > 1)
            {
                rx *= Math.Sqrt(lambda);
                ry *= Math.Sqrt(lambda);
            }
            double num = rx * rx * ry * ry - rx * rx * y1 * y1 - ry * ry * x1 * x1;
            double den = rx * rx * y1 * y1 + ry * ry * x1 * x1;
            double coef = Math.Sqrt(Math.Max(0, num / den)) * (large == sweep ? -1 : 1);
            double cxp = coef * rx * y1 / ry, cyp = -coef * ry * x1 / rx;
            double cx = cos * cxp - sin * cyp + (p1.X + p2.X) / 2, cy = sin * cxp + cos * cyp + (p1.Y + p2.Y) / 2;
            double theta1 = Math.Atan2((y1 - cyp) / ry, (x1 - cxp) / rx);
            double delta = Math.Atan2((-y1 - cyp) / ry, (-x1 - cxp) / rx) - theta1;
            if (sweep && delta < 0)
                delta += 2 * Math.PI;
            if (!sweep && delta > 0)
                delta -= 2 * Math.PI;
            // Arcs are cut into steps of at most π/8 (22.5°) instead of Silverlight's single
            // ArcSegment. For example, a half turn (delta = π) gives n = 8: seven inner points
            // plus the end point, and even a tiny arc gives two pieces.
            int n = Math.Max(2, (int)Math.Ceiling(Math.Abs(delta) / (Math.PI / 8)));
            for (int k = 1; k < n; k++)
            {
                double t = theta1 + delta * k / n;
                yield return new Point(cx + rx * Math.Cos(t) * cos - ry * Math.Sin(t) * sin, cy + rx * Math.Cos(t) * sin + ry * Math.Sin(t) * cos);
            }
            yield return p2;
        }

        #endregion
    }

    [ContentProperty("Figures")]
    public sealed class PathGeometry : Geometry
    {
        public PathGeometry()
        {
            Figures = new PathFigureCollection();
        }

        public PathFigureCollection Figures { get; set; }
    }

    [ContentProperty("Segments")]
    public sealed class PathFigure : DependencyObject
    {
        public PathFigure()
        {
            Segments = new PathSegmentCollection();
        }

        public Point StartPoint { get; set; }
        public PathSegmentCollection Segments { get; set; }
    }

    public sealed class PathFigureCollection : Collection<PathFigure>
    {
    }

    public sealed class PathSegmentCollection : Collection<PathSegment>
    {
    }

    public abstract class PathSegment : DependencyObject
    {
    }

    public sealed class LineSegment : PathSegment
    {
        public Point Point { get; set; }
    }

    public sealed class PolyLineSegment : PathSegment
    {
        public PointCollection Points { get; set; } = new PointCollection();
    }
}
