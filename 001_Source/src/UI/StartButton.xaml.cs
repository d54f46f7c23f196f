/*
 * A user control that darkens its circle while pressed, plays enter and leave storyboards on
 * hover, and exposes its own Click event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FarseerGames.DiverGame.UI
{
    public partial class StartButton : UserControl
    {
        /// <summary>
        /// Raised from the left-button-up handler with this control as sender and new empty event
        /// args; it is skipped when no handler is attached.
        /// </summary>
        public event RoutedEventHandler Click;
        /// <summary>
        /// Alpha 186 is the resting fill and 220 the pressed fill, both over black.
        /// </summary>
        private Color inActiveColor = Color.FromArgb(186, 0, 0, 0);
        private Color activeColor=Color.FromArgb(220,0,0,0);

        public StartButton()
        {
            InitializeComponent();
        }

        private void Ellipse_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ButtonEnter.Begin();
        }

        private void Ellipse_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ButtonLeave.Begin();
            Circle.Fill = new SolidColorBrush(inActiveColor);
        }

        private void Ellipse_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Circle.Fill = new SolidColorBrush(activeColor);
        }

        private void Ellipse_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());

        }
    }
}
