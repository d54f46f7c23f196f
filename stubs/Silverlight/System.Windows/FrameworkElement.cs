// Stand-in for Silverlight's System.Windows.FrameworkElement (headless: sizes are stored, not laid out).
using System;
using System.Windows.Input;

namespace System.Windows
{
    public abstract class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(FrameworkElement), new PropertyMetadata(""));

        private ResourceDictionary resources;

        public double Width
        {
            get { return (double)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        public double Height
        {
            get { return (double)GetValue(HeightProperty); }
            set { SetValue(HeightProperty, value); }
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// With no layout pass, an element without an explicit Width or Height counts as 0 wide and
        /// 0 high here, where Silverlight would use its measured ActualWidth and ActualHeight.
        /// </summary>
        internal override double LayoutWidth
        {
            get { return double.IsNaN(Width) ? 0 : Width; }
        }

        internal override double LayoutHeight
        {
            get { return double.IsNaN(Height) ? 0 : Height; }
        }

        /// <summary>
        /// Margin, the alignments and Cursor are plain properties here, not dependency properties
        /// as in Silverlight.
        /// </summary>
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Stretch;
        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Stretch;
        public Cursor Cursor { get; set; }

        public DependencyObject Parent
        {
            get { return VisualParent; }
        }

        public ResourceDictionary Resources
        {
            get
            {
                if (resources == null)
                    resources = new ResourceDictionary { Owner = this };
                return resources;
            }
            set
            {
                resources = value;
                if (value != null)
                    value.Owner = this;
            }
        }

        public event RoutedEventHandler Loaded;

        internal void RaiseLoaded()
        {
            if (Loaded != null)
                Loaded(this, new RoutedEventArgs());
        }

        public object FindName(string name)
        {
            for (UIElement e = this; e != null; e = e.VisualParent)
            {
                NameScope scope = e.OwnScope ?? e.CreatedInScope;
                if (scope == null)
                    continue;
                object found;
                if (scope.TryGetValue(name, out found))
                    return found;
                return scope.Root != null ? FindInSubtree(scope.Root, name, true) : null;
            }
            UIElement top = this;
            while (top.VisualParent != null)
                top = top.VisualParent;
            return FindInSubtree(top, name, true);
        }

        // Elements named at run time (SetValue(NameProperty)) are found by walking the tree of that namescope.
        internal static FrameworkElement FindInSubtree(UIElement root, string name, bool isScopeRoot)
        {
            FrameworkElement fe = root as FrameworkElement;
            if (fe != null && fe.Name == name)
                return fe;
            if (!isScopeRoot && root.OwnScope != null)
                return null;
            foreach (UIElement child in root.VisualChildren())
            {
                FrameworkElement found = FindInSubtree(child, name, false);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
