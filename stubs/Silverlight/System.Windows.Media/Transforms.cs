// Stand-in for Silverlight's System.Windows.Media Matrix and transforms (Transform, TransformGroup, ...).
using System;
using System.Collections.ObjectModel;
using System.Windows.Markup;

namespace System.Windows.Media
{
    public struct Matrix
    {
        public Matrix(double m11, double m12, double m21, double m22, double offsetX, double offsetY) : this()
        {
            M11 = m11;
            M12 = m12;
            M21 = m21;
            M22 = m22;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        public double M11 { get; set; }
        public double M12 { get; set; }
        public double M21 { get; set; }
        public double M22 { get; set; }
        public double OffsetX { get; set; }
        public double OffsetY { get; set; }

        public static Matrix Identity
        {
            get { return new Matrix(1, 0, 0, 1, 0, 0); }
        }

        public Point Transform(Point point)
        {
            return new Point(point.X * M11 + point.Y * M21 + OffsetX, point.X * M12 + point.Y * M22 + OffsetY);
        }

        // a then b.
        internal static Matrix Multiply(Matrix a, Matrix b)
        {
            return new Matrix(
                a.M11 * b.M11 + a.M12 * b.M21, a.M11 * b.M12 + a.M12 * b.M22,
                a.M21 * b.M11 + a.M22 * b.M21, a.M21 * b.M12 + a.M22 * b.M22,
                a.OffsetX * b.M11 + a.OffsetY * b.M21 + b.OffsetX, a.OffsetX * b.M12 + a.OffsetY * b.M22 + b.OffsetY);
        }

        internal Matrix Invert()
        {
            double det = M11 * M22 - M12 * M21;
            if (det == 0)
                return Identity;
            return new Matrix(M22 / det, -M12 / det, -M21 / det, M11 / det,
                (M21 * OffsetY - M22 * OffsetX) / det, (M12 * OffsetX - M11 * OffsetY) / det);
        }

        public static bool operator ==(Matrix a, Matrix b)
        {
            return a.M11 == b.M11 && a.M12 == b.M12 && a.M21 == b.M21 && a.M22 == b.M22 && a.OffsetX == b.OffsetX && a.OffsetY == b.OffsetY;
        }

        public static bool operator !=(Matrix a, Matrix b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Matrix && (Matrix)o == this;
        }

        public override int GetHashCode()
        {
            return M11.GetHashCode() ^ OffsetX.GetHashCode() ^ OffsetY.GetHashCode();
        }
    }

    /// <summary>
    /// Silverlight's Transform derives from GeneralTransform and can map points itself; this one
    /// derives straight from DependencyObject, and points are mapped through the Matrix that Value
    /// returns.
    /// </summary>
    public abstract class Transform : DependencyObject
    {
        internal abstract Matrix Value { get; }
    }

    public sealed class MatrixTransform : Transform
    {
        public static readonly DependencyProperty MatrixProperty = DependencyProperty.Register("Matrix", typeof(Matrix), typeof(MatrixTransform), new PropertyMetadata(Matrix.Identity));

        public MatrixTransform()
        {
        }

        internal MatrixTransform(Matrix matrix)
        {
            Matrix = matrix;
        }

        public Matrix Matrix
        {
            get { return (Matrix)GetValue(MatrixProperty); }
            set { SetValue(MatrixProperty, value); }
        }

        internal override Matrix Value
        {
            get { return Matrix; }
        }
    }

    public sealed class TranslateTransform : Transform
    {
        /// <summary>
        /// X and Y are plain properties, not dependency properties as in Silverlight, so
        /// storyboards and SetValue cannot target them; the same holds for the ScaleTransform and
        /// RotateTransform properties below.
        /// </summary>
        public double X { get; set; }
        public double Y { get; set; }

        internal override Matrix Value
        {
            get { return new Matrix(1, 0, 0, 1, X, Y); }
        }
    }

    public sealed class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double CenterX { get; set; }
        public double CenterY { get; set; }

        internal override Matrix Value
        {
            get { return new Matrix(ScaleX, 0, 0, ScaleY, CenterX - ScaleX * CenterX, CenterY - ScaleY * CenterY); }
        }
    }

    public sealed class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }

        internal override Matrix Value
        {
            get
            {
                double r = Angle * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
                return new Matrix(c, s, -s, c, CenterX - c * CenterX + s * CenterY, CenterY - s * CenterX - c * CenterY);
            }
        }
    }

    [ContentProperty("Children")]
    public sealed class TransformGroup : Transform
    {
        public TransformGroup()
        {
            Children = new TransformCollection();
        }

        public TransformCollection Children { get; set; }

        internal override Matrix Value
        {
            get
            {
                Matrix m = Matrix.Identity;
                foreach (Transform t in Children)
                    m = Matrix.Multiply(m, t.Value);
                return m;
            }
        }
    }

    public sealed class TransformCollection : Collection<Transform>
    {
    }
}
