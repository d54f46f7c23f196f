// Stand-in for Silverlight's System.Windows value types and enums (Point, Thickness, Duration, ...).
using System;
using System.Globalization;

namespace System.Windows
{
    public enum Visibility
    {
        Visible = 0,
        Collapsed = 1
    }

    public enum TextAlignment
    {
        Center = 0,
        Left = 1,
        Right = 2,
        Justify = 3
    }

    public enum TextWrapping
    {
        Wrap = 2,
        NoWrap = 1
    }

    public enum HorizontalAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
        Stretch = 3
    }

    public enum VerticalAlignment
    {
        Top = 0,
        Center = 1,
        Bottom = 2,
        Stretch = 3
    }

    public enum GridUnitType
    {
        Auto = 0,
        Pixel = 1,
        Star = 2
    }

    public struct Point
    {
        public Point(double x, double y) : this()
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public static bool operator ==(Point a, Point b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        public static bool operator !=(Point a, Point b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Point && (Point)o == this;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode();
        }

        public override string ToString()
        {
            return X.ToString(CultureInfo.InvariantCulture) + "," + Y.ToString(CultureInfo.InvariantCulture);
        }
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom) : this()
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public struct CornerRadius
    {
        public CornerRadius(double uniformRadius) : this(uniformRadius, uniformRadius, uniformRadius, uniformRadius)
        {
        }

        public CornerRadius(double topLeft, double topRight, double bottomRight, double bottomLeft) : this()
        {
            TopLeft = topLeft;
            TopRight = topRight;
            BottomRight = bottomRight;
            BottomLeft = bottomLeft;
        }

        public double TopLeft { get; set; }
        public double TopRight { get; set; }
        public double BottomRight { get; set; }
        public double BottomLeft { get; set; }
    }

    /// <summary>
    /// Unlike Silverlight's GridLength, this one has no IsAuto, IsStar or IsAbsolute and no
    /// equality operators; callers read GridUnitType instead.
    /// </summary>
    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel)
        {
        }

        public GridLength(double value, GridUnitType type) : this()
        {
            Value = value;
            GridUnitType = type;
        }

        public static GridLength Auto
        {
            get { return new GridLength(1, GridUnitType.Auto); }
        }

        public double Value { get; private set; }
        public GridUnitType GridUnitType { get; private set; }
    }

    /// <summary>
    /// Silverlight's Duration also defines arithmetic and comparison operators; this one offers
    /// only construction, HasTimeSpan, TimeSpan and ToString.
    /// </summary>
    public struct Duration
    {
        private readonly TimeSpan? timeSpan;
        private readonly bool forever;

        public Duration(TimeSpan timeSpan)
        {
            this.timeSpan = timeSpan;
            forever = false;
        }

        private Duration(bool forever)
        {
            timeSpan = null;
            this.forever = forever;
        }

        public static Duration Automatic
        {
            get { return new Duration(false); }
        }

        public static Duration Forever
        {
            get { return new Duration(true); }
        }

        public bool HasTimeSpan
        {
            get { return timeSpan.HasValue; }
        }

        public TimeSpan TimeSpan
        {
            get
            {
                if (!timeSpan.HasValue)
                    throw new InvalidOperationException("Duration has no TimeSpan.");
                return timeSpan.Value;
            }
        }

        internal bool IsForever
        {
            get { return forever; }
        }

        public override string ToString()
        {
            return forever ? "Forever" : timeSpan.HasValue ? timeSpan.Value.ToString() : "Automatic";
        }
    }

    public class PropertyPath
    {
        public PropertyPath(string path, params object[] pathParameters)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    /// <summary>
    /// Silverlight's FontWeight also defines == and !=; this one compares only through Equals on
    /// the internal Weight.
    /// </summary>
    public struct FontWeight
    {
        internal int Weight;

        public override bool Equals(object o)
        {
            return o is FontWeight && ((FontWeight)o).Weight == Weight;
        }

        public override int GetHashCode()
        {
            return Weight;
        }
    }

    public static class FontWeights
    {
        /// <summary>
        /// Only Normal is defined here; Silverlight's FontWeights also provides Bold, Light,
        /// SemiBold and other weights.
        /// </summary>
        public static FontWeight Normal { get { return new FontWeight { Weight = 400 }; } }
    }
}
