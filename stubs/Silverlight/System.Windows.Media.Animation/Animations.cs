// Stand-in for Silverlight's System.Windows.Media.Animation animations and key frames (values computed on the virtual clock).
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Markup;

namespace System.Windows.Media.Animation
{
    public abstract class AnimationTimeline : Timeline
    {
        internal override TimeSpan NaturalDuration
        {
            get { return TimeSpan.FromSeconds(1); }
        }

        internal abstract object ValueAt(double progress, object baseValue);
    }

    public sealed class DoubleAnimation : AnimationTimeline
    {
        public double? From { get; set; }
        public double? To { get; set; }
        public double? By { get; set; }

        internal override object ValueAt(double progress, object baseValue)
        {
            double b = baseValue is double ? (double)baseValue : Convert.ToDouble(baseValue ?? 0.0);
            double from = From ?? b;
            double to = To ?? (By.HasValue ? from + By.Value : b);
            return from + (to - from) * progress;
        }
    }

    public sealed class ColorAnimation : AnimationTimeline
    {
        public Color? From { get; set; }
        public Color? To { get; set; }
        public Color? By { get; set; }

        internal override object ValueAt(double progress, object baseValue)
        {
            Color b = baseValue is Color ? (Color)baseValue : Colors.Transparent;
            Color from = From ?? b;
            Color to = To ?? (By.HasValue ? Color.FromArgb((byte)(from.A + By.Value.A), (byte)(from.R + By.Value.R), (byte)(from.G + By.Value.G), (byte)(from.B + By.Value.B)) : b);
            return Lerp(from, to, progress);
        }

        internal static Color Lerp(Color a, Color b, double p)
        {
            return Color.FromArgb((byte)(a.A + (b.A - a.A) * p), (byte)(a.R + (b.R - a.R) * p), (byte)(a.G + (b.G - a.G) * p), (byte)(a.B + (b.B - a.B) * p));
        }
    }

    #region key frames

    public abstract class DoubleKeyFrame : DependencyObject
    {
        public KeyTime KeyTime { get; set; }
        public double Value { get; set; }
    }

    public sealed class LinearDoubleKeyFrame : DoubleKeyFrame
    {
    }

    public sealed class DoubleKeyFrameCollection : Collection<DoubleKeyFrame>
    {
    }

    [ContentProperty("KeyFrames")]
    public sealed class DoubleAnimationUsingKeyFrames : AnimationTimeline
    {
        public DoubleAnimationUsingKeyFrames()
        {
            KeyFrames = new DoubleKeyFrameCollection();
        }

        public DoubleKeyFrameCollection KeyFrames { get; set; }

        internal override TimeSpan NaturalDuration
        {
            get { return KeyFrames.Count == 0 ? TimeSpan.Zero : KeyFrames.Max(k => k.KeyTime.TimeSpan); }
        }

        internal override object ValueAt(double progress, object baseValue)
        {
            double t = progress * SimpleDuration.TotalMilliseconds;
            double prevTime = 0, prevValue = baseValue is double ? (double)baseValue : 0;
            foreach (DoubleKeyFrame k in KeyFrames.OrderBy(k => k.KeyTime.TimeSpan))
            {
                double kt = k.KeyTime.TimeSpan.TotalMilliseconds;
                if (t < kt)
                {
                    if (kt <= prevTime)
                        return prevValue;
                    // Every key frame is blended in a straight line from the previous value,
                    // whatever its subclass is. Silverlight's discrete, spline and easing key
                    // frames do not interpolate this way.
                    return prevValue + (k.Value - prevValue) * (t - prevTime) / (kt - prevTime);
                }
                prevTime = kt;
                prevValue = k.Value;
            }
            return prevValue;
        }
    }

    #endregion
}
