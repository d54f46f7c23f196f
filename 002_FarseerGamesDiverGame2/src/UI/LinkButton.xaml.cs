/*
 * Code-behind for a text button drawn as a bordered text block, whose text and border colors
 * follow its state: normal, hover, pressed or disabled. Size, font, border and text properties
 * pass straight through to the named inner elements, and Click is raised on mouse-up only while
 * the button is enabled. The four colors are plain properties, read only when a state change
 * paints a new brush, so changing one repaints nothing until the next state change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FarseerGames.DiverGame2.UI
{
    public partial class LinkButton : UserControl
    {
        /// <summary>
        /// Colors are plain auto-properties and can be set before InitializeComponent, but
        /// ButtonFontSize writes to the text block that InitializeComponent creates and must come
        /// after it.
        /// </summary>
        public LinkButton()
        {
            NormalColor = Colors.White;
            HoverColor = Colors.Yellow;
            ActiveColor = Colors.Gray;
            DisabledColor = Color.FromArgb(255, 100, 100, 100);
            InitializeComponent();
            ButtonFontSize = 16;
            Loaded += new RoutedEventHandler(LinkButton_Loaded);
        }

        public Color NormalColor { get; set; }
        public Color HoverColor { get; set; }
        public Color ActiveColor { get; set; }
        public Color DisabledColor { get; set; }
        public event RoutedEventHandler Click;

        public Brush TextForeground
        {
            get { return LinkButtonTextBlock.Foreground; }
            set { LinkButtonTextBlock.Foreground = value; }
        }


        public double ButtonFontSize
        {
            get { return LinkButtonTextBlock.FontSize; }
            set { LinkButtonTextBlock.FontSize = value; }
        }


        public FontWeight ButtonFontWeight
        {
            get { return LinkButtonTextBlock.FontWeight; }
            set { LinkButtonTextBlock.FontWeight = value; }
        }


        public double ButtonWidth
        {
            get { return LinkButtonBorder.Width; }
            // Width goes to the border, the control and its layout root together so the clickable
            // area and the control match; the getter reads only the border.
            set { LinkButtonBorder.Width = this.Width = LayoutRoot.Width = value; }
        }

        public double ButtonHeight
        {
            get { return LinkButtonBorder.Height; }
            set { LinkButtonBorder.Height = this.Height = LayoutRoot.Height = value; }
        }

        public Thickness ButtonBorderThickness
        {
            get { return LinkButtonBorder.BorderThickness; }
            set { LinkButtonBorder.BorderThickness = value; }
        }

        public Brush ButtonBorderBrush
        {
            get { return LinkButtonBorder.BorderBrush; }
            set { LinkButtonBorder.BorderBrush = value; }
        }

        public string ButtonText
        {
            get { return LinkButtonTextBlock.Text; }
            set { LinkButtonTextBlock.Text = value; }
        }

        public HorizontalAlignment ButtonHorizontalAlignment
        {
            get { return LinkButtonTextBlock.HorizontalAlignment; }
            set { LinkButtonTextBlock.HorizontalAlignment = value; }
        }

        



        private bool enabled = true;
        /// <summary>
        /// Switching repaints text and border in DisabledColor or NormalColor and swaps the cursor;
        /// while false, every mouse handler returns early, so there are no hover colors and no
        /// Click.
        /// </summary>
        public bool Enabled
        {
            get { return this.enabled; }
            set
            {
                this.enabled = value;
                if (!this.enabled)
                {
                    this.LinkButtonTextBlock.Foreground = new SolidColorBrush(this.DisabledColor);
                    this.LinkButtonBorder.BorderBrush = new SolidColorBrush(this.DisabledColor);
                    this.LinkButtonBorder.Cursor = Cursors.Arrow;
                }
                else
                {
                    this.LinkButtonTextBlock.Foreground = new SolidColorBrush(this.NormalColor);
                    this.LinkButtonBorder.BorderBrush = new SolidColorBrush(this.NormalColor);
                    this.LinkButtonBorder.Cursor = Cursors.Hand;
                }
            }
        }

        private void LinkButton_Loaded(object sender, RoutedEventArgs e)
        {
            // A button disabled before loading keeps its disabled color, since only an enabled one
            // is repainted here.
            if (enabled) LinkButtonTextBlock.Foreground = new SolidColorBrush(NormalColor);
        }


        private void LinkButtonBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!this.enabled) return;
            LinkButtonTextBlock.Foreground = new SolidColorBrush(this.HoverColor);
            LinkButtonBorder.BorderBrush = new SolidColorBrush(this.HoverColor);
        }

        private void LinkButtonBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!this.enabled) return;
            LinkButtonTextBlock.Foreground = new SolidColorBrush(NormalColor);
            LinkButtonBorder.BorderBrush = new SolidColorBrush(NormalColor);
        }

        /// <summary>
        /// Pressed state; the matching mouse-up restores the hover color.
        /// </summary>
        private void LinkButtonBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!this.enabled) return;
            LinkButtonTextBlock.Foreground = new SolidColorBrush(this.ActiveColor);
            LinkButtonBorder.BorderBrush = new SolidColorBrush(this.ActiveColor);
        }

        private void LinkButtonBorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!this.enabled) return;
            // The pointer is still over the button, so hover colors return; Click then carries the
            // button as sender and a fresh RoutedEventArgs.
            LinkButtonTextBlock.Foreground = new SolidColorBrush(this.HoverColor);
            LinkButtonBorder.BorderBrush = new SolidColorBrush(this.HoverColor);
            if (Click != null) Click(this, new RoutedEventArgs());
        }

        
    }
}
