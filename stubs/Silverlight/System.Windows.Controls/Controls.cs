// Stand-in for Silverlight's System.Windows.Controls Control, UserControl, ContentControl, Border and TextBlock.
using System;
using System.Collections.Generic;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public abstract class Control : FrameworkElement
    {
        public Brush Foreground { get; set; } = new SolidColorBrush(Colors.Black);
        public bool IsEnabled { get; set; } = true;
    }

    [ContentProperty("Content")]
    public class UserControl : Control
    {
        private UIElement content;

        public UIElement Content
        {
            get { return content; }
            protected set
            {
                UIElement.ClearParent(content);
                content = value;
                UIElement.SetParent(value, this);
            }
        }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            if (content != null)
                yield return content;
        }
    }

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                UIElement.ClearParent(content as UIElement);
                content = value;
                UIElement.SetParent(value as UIElement, this);
            }
        }

        /// <summary>
        /// Content that is not a UIElement, such as a string, gives no visual child here;
        /// Silverlight shows it through a TextBlock generated in the control's template.
        /// </summary>
        internal override IEnumerable<UIElement> VisualChildren()
        {
            UIElement element = content as UIElement;
            if (element != null)
                yield return element;
        }
    }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        private UIElement child;

        public UIElement Child
        {
            get { return child; }
            set
            {
                UIElement.ClearParent(child);
                child = value;
                UIElement.SetParent(value, this);
            }
        }

        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public CornerRadius CornerRadius { get; set; }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            if (child != null)
                yield return child;
        }
    }

    [ContentProperty("Text")]
    public class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBlock), new PropertyMetadata(""));

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value ?? ""); }
        }

        public double FontSize { get; set; } = 11;
        public FontWeight FontWeight { get; set; } = FontWeights.Normal;
        public Brush Foreground { get; set; } = new SolidColorBrush(Colors.Black);
        public TextAlignment TextAlignment { get; set; } = TextAlignment.Left;
        public TextWrapping TextWrapping { get; set; } = TextWrapping.NoWrap;

        // No text layout headless: a rough size from the text length and font size.
        internal override double LayoutWidth
        {
            get { return double.IsNaN(Width) ? Text.Length * FontSize * 0.55 : Width; }
        }

        internal override double LayoutHeight
        {
            get { return double.IsNaN(Height) ? FontSize * 1.33 : Height; }
        }
    }

    /// <summary>
    /// Only Stretch is kept here; Silverlight's Image also has a Source and draws the picture.
    /// </summary>
    public class Image : FrameworkElement
    {
        public Stretch Stretch { get; set; } = Stretch.Uniform;
    }
}
