// Stand-in for Silverlight's System.Windows.Media brushes, collections, enums, CompositionTarget (RenderingEventArgs) and cache modes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Windows.Media
{
    public abstract class Brush : DependencyObject
    {
        public double Opacity { get; set; } = 1;
        public Transform Transform { get; set; }
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush()
        {
        }

        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public abstract class ImageSource : DependencyObject
    {
    }

    public abstract class CacheMode : DependencyObject
    {
    }

    public sealed class BitmapCache : CacheMode
    {
        public double RenderAtScale { get; set; } = 1;
    }

    public class FontFamily
    {
        public FontFamily(string familyName)
        {
            Source = familyName;
        }

        public string Source { get; private set; }
    }

    public enum Stretch
    {
        None = 0,
        Fill = 1,
        Uniform = 2,
        UniformToFill = 3
    }

    public enum FillRule
    {
        EvenOdd = 0,
        Nonzero = 1
    }

    public enum SweepDirection
    {
        Counterclockwise = 0,
        Clockwise = 1
    }

    public enum PenLineJoin
    {
        Miter = 0,
        Bevel = 1,
        Round = 2
    }

    public enum PenLineCap
    {
        Flat = 0,
        Square = 1,
        Round = 2,
        Triangle = 3
    }

    public enum MediaElementState
    {
        Closed = 0,
        Opening = 1,
        Buffering = 2,
        Playing = 3,
        Paused = 4,
        Stopped = 5,
        Individualizing = 6,
        AcquiringLicense = 7
    }

    public sealed class PointCollection : Collection<Point>
    {
    }

    public sealed class DoubleCollection : Collection<double>
    {
    }

    public static class CompositionTarget
    {
        public static event EventHandler Rendering;

        internal static void RaiseRendering()
        {
            if (Rendering != null)
                Rendering(null, new RenderingEventArgs { RenderingTime = System.Windows.Interop.PluginHost.Now });
        }
    }

    public sealed class RenderingEventArgs : EventArgs
    {
        public TimeSpan RenderingTime { get; internal set; }
    }
}
