// Stand-in for Silverlight's System.Windows.Media brushes, collections, enums, CompositionTarget (RenderingEventArgs) and cache modes.
using System;
using System.Collections.ObjectModel;

namespace System.Windows.Media
{
    public abstract class Brush : DependencyObject
    {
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

        /// <summary>
        /// Color is a plain property here, not a dependency property as in Silverlight, so
        /// storyboards and SetValue cannot target it.
        /// </summary>
        public Color Color { get; set; }
    }

    public abstract class CacheMode : DependencyObject
    {
    }

    public sealed class BitmapCache : CacheMode
    {
    }

    public enum Stretch
    {
        None = 0,
        Fill = 1,
        Uniform = 2,
        UniformToFill = 3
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
