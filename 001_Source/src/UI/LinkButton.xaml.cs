/*
 * A text link that raises Click on a left mouse release while enabled. When disabled it turns grey
 * and shows an arrow cursor instead of a hand, and releases are ignored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FarseerGames.DiverGame.UI
{
    public partial class LinkButton : UserControl
    {
        /// <summary>
        /// Starts true, so the link works before Enabled is ever set. The XAML text colour stays
        /// until the first set.
        /// </summary>
        private bool enabled = true;

        public event RoutedEventHandler Click;

        public LinkButton()
        {
            InitializeComponent();
            MouseLeftButtonUp += new MouseButtonEventHandler(LinkButton_MouseLeftButtonUp);
        }

        public string ButtonText
        {
            get { return LinkButtonTextBlock.Text; }
            set { LinkButtonTextBlock.Text = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                // Disabled text gets an opaque grey of 100,100,100. Each set makes a new brush.
                LinkButtonTextBlock.Foreground = new SolidColorBrush(enabled ? Colors.White : Color.FromArgb(255, 100, 100, 100));
                Cursor = enabled ? Cursors.Hand : Cursors.Arrow;
            }
        }

        private void LinkButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (enabled && Click != null)
                Click(this, new RoutedEventArgs());
        }
    }
}
