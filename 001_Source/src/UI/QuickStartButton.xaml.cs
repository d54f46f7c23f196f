/*
 * An ellipse-shaped button that plays storyboards on hover, darkens its fill while pressed and
 * raises Click when the left button is released over it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace FarseerGames.DiverGame.UI
{
    public partial class QuickStartButton : UserControl
    {
        public event RoutedEventHandler Click;
        /// <summary>
        /// Both colours are black; alpha 186 versus 220 makes the circle more opaque while pressed.
        /// </summary>
        private Color inActiveColor = Color.FromArgb(186, 0, 0, 0);
        private Color activeColor = Color.FromArgb(220, 0, 0, 0);
        public QuickStartButton()
        {
            InitializeComponent();
        }

        void Ellipse_MouseEnter(object sender, MouseEventArgs e)
        {
            ButtonEnter.Begin();
        }

        void Ellipse_MouseLeave(object sender, MouseEventArgs e)
        {
            ButtonLeave.Begin();
            // The pressed colour is cleared only here, so the fill stays dark after release until
            // the pointer leaves.
            Circle.Fill = new SolidColorBrush(inActiveColor);
        }

        void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Circle.Fill = new SolidColorBrush(activeColor);
        }

        void Ellipse_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if(Click != null)
                Click(this, new RoutedEventArgs());
        }
    }
}
