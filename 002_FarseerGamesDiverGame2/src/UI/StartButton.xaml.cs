/*
 * A round start button. On hover it plays the enter storyboard, on press it darkens the circle,
 * and on leave it plays the leave storyboard and restores the lighter fill. Click is raised on
 * release.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace FarseerGames.DiverGame2.UI
{
    public partial class StartButton : UserControl
    {
        public event RoutedEventHandler Click;

        /// <summary>
        /// The alpha values differ: 186 at rest and 220 while pressed.
        /// </summary>
        Color inActiveColor = Color.FromArgb(186, 0, 0, 0);
        Color activeColor = Color.FromArgb(220, 0, 0, 0);

        public StartButton()
        {
            InitializeComponent();
        }

        private void Ellipse_MouseEnter(object sender, MouseEventArgs e)
        {
            this.ButtonEnter.Begin();
        }

        private void Ellipse_MouseLeave(object sender, MouseEventArgs e)
        {
            this.ButtonLeave.Begin();
            // Leaving is the only place the rest colour is restored, so after a release the
            // pressed fill stays until the pointer leaves.
            this.Circle.Fill = new SolidColorBrush(inActiveColor);
        }

        private void Ellipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Circle.Fill = new SolidColorBrush(activeColor);
        }

        private void Ellipse_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Raised on any release over the ellipse, whether or not the press started there.
            if (Click != null) Click(this, new RoutedEventArgs());
        }
    }
}
