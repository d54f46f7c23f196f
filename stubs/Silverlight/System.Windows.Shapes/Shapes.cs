// Stand-in for Silverlight's System.Windows.Shapes (Shape, Ellipse, Rectangle, Line, Polygon, Path): values only.
using System;
using System.Windows.Media;

namespace System.Windows.Shapes
{
    public abstract class Shape : FrameworkElement
    {
        /// <summary>
        /// Fill, Stroke and StrokeThickness are plain properties here, not dependency properties as
        /// in Silverlight.
        /// </summary>
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; } = 1;
    }

    public sealed class Ellipse : Shape
    {
    }

    public sealed class Rectangle : Shape
    {
    }

    public sealed class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }

    public sealed class Polygon : Shape
    {
        public PointCollection Points { get; set; } = new PointCollection();
    }

    public sealed class Path : Shape
    {
        public Geometry Data { get; set; }
    }
}
