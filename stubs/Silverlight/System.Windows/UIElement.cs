// Stand-in for Silverlight's System.Windows.UIElement (headless: keeps the tree, values and input events).
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;

namespace System.Windows
{
    public abstract class UIElement : DependencyObject
    {
        public static readonly DependencyProperty OpacityProperty = DependencyProperty.Register("Opacity", typeof(double), typeof(UIElement), new PropertyMetadata(1.0));
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(UIElement), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty RenderTransformProperty = DependencyProperty.Register("RenderTransform", typeof(Transform), typeof(UIElement), null);
        public static readonly DependencyProperty RenderTransformOriginProperty = DependencyProperty.Register("RenderTransformOrigin", typeof(Point), typeof(UIElement), null);
        public static readonly DependencyProperty IsHitTestVisibleProperty = DependencyProperty.Register("IsHitTestVisible", typeof(bool), typeof(UIElement), new PropertyMetadata(true));

        internal UIElement VisualParent;
        internal bool IsLive;

        public double Opacity
        {
            get { return (double)GetValue(OpacityProperty); }
            set { SetValue(OpacityProperty, value); }
        }

        public Visibility Visibility
        {
            get { return (Visibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        public Transform RenderTransform
        {
            get { return (Transform)GetValue(RenderTransformProperty); }
            set { SetValue(RenderTransformProperty, value); }
        }

        public Point RenderTransformOrigin
        {
            get { return (Point)GetValue(RenderTransformOriginProperty); }
            set { SetValue(RenderTransformOriginProperty, value); }
        }

        public bool IsHitTestVisible
        {
            get { return (bool)GetValue(IsHitTestVisibleProperty); }
            set { SetValue(IsHitTestVisibleProperty, value); }
        }

        public CacheMode CacheMode { get; set; }

        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;

        /// <summary>
        /// Silverlight returns a GeneralTransform; this returns a MatrixTransform that maps this
        /// element's local coordinates into those of visual, or into page coordinates when visual
        /// is null.
        /// </summary>
        public Transform TransformToVisual(UIElement visual)
        {
            Matrix m = ToPageMatrix();
            if (visual != null)
                m = Matrix.Multiply(m, visual.ToPageMatrix().Invert());
            return new MatrixTransform(m);
        }

        #region tree (internal)

        internal virtual IEnumerable<UIElement> VisualChildren()
        {
            yield break;
        }

        internal virtual double LayoutWidth
        {
            get { return 0; }
        }

        internal virtual double LayoutHeight
        {
            get { return 0; }
        }

        // Local coordinates to page coordinates: render transform about its origin, Canvas.Left/Top, then the parent's.
        internal Matrix ToPageMatrix()
        {
            Matrix m = Matrix.Identity;
            Transform rt = RenderTransform;
            if (rt != null)
            {
                Point o = RenderTransformOrigin;
                double ox = o.X * LayoutWidth, oy = o.Y * LayoutHeight;
                m = Matrix.Multiply(Matrix.Multiply(new Matrix(1, 0, 0, 1, -ox, -oy), rt.Value), new Matrix(1, 0, 0, 1, ox, oy));
            }
            // Canvas.Left and Canvas.Top are added for every element whatever its parent, and
            // Margin, alignment and panel layout add no offset, whereas Silverlight applies the
            // Canvas offsets only to children of a Canvas and otherwise places elements by layout.
            m = Matrix.Multiply(m, new Matrix(1, 0, 0, 1, Canvas.GetLeft(this), Canvas.GetTop(this)));
            if (VisualParent != null)
                m = Matrix.Multiply(m, VisualParent.ToPageMatrix());
            return m;
        }

        internal static void SetParent(UIElement child, UIElement parent)
        {
            if (child == null)
                return;
            if (child.VisualParent != null)
                throw new InvalidOperationException("Element is already the child of another element.");
            child.VisualParent = parent;
            if (parent.IsLive)
                Attach(child);
        }

        internal static void ClearParent(UIElement child)
        {
            if (child == null)
                return;
            child.VisualParent = null;
            if (child.IsLive)
                Detach(child);
        }

        internal static void Attach(UIElement element)
        {
            element.IsLive = true;
            PluginHost.QueueLoaded(element);
            foreach (UIElement child in element.VisualChildren())
                Attach(child);
        }

        internal static void Detach(UIElement element)
        {
            element.IsLive = false;
            foreach (UIElement child in element.VisualChildren())
                Detach(child);
        }

        internal bool IsVisibleInTree
        {
            get
            {
                for (UIElement e = this; e != null; e = e.VisualParent)
                {
                    if (e.Visibility != Visibility.Visible)
                        return false;
                    if (e is Controls.Primitives.Popup)
                        return ((Controls.Primitives.Popup)e).IsOpen;
                    if (e.VisualParent == null)
                        return e.IsLive;
                }
                return true;
            }
        }

        internal bool HasMouseButtonHandlers
        {
            get { return MouseLeftButtonDown != null || MouseLeftButtonUp != null; }
        }

        internal bool HasMouseMoveHandlers
        {
            get { return MouseMove != null; }
        }

        internal bool HasKeyHandlers
        {
            get { return KeyDown != null || KeyUp != null; }
        }

        internal void RaiseMouseMove(MouseEventArgs e)
        {
            if (MouseMove != null)
                MouseMove(this, e);
        }

        internal void RaiseMouseEnterLeave(MouseEventArgs e, bool enter)
        {
            MouseEventHandler h = enter ? MouseEnter : MouseLeave;
            if (h != null)
                h(this, e);
        }

        internal virtual void RaiseMouseButton(MouseButtonEventArgs e, bool down)
        {
            MouseButtonEventHandler h = down ? MouseLeftButtonDown : MouseLeftButtonUp;
            if (h != null)
                h(this, e);
        }

        internal void RaiseKey(KeyEventArgs e, bool down)
        {
            KeyEventHandler h = down ? KeyDown : KeyUp;
            if (h != null)
                h(this, e);
        }

        #endregion
    }
}
