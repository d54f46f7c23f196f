/*
 * Code-behind for a user control defined in XAML. Its constructor only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace FarseerGames.DiverGame2
{
    public partial class ScafoldSquare : UserControl
    {
        public ScafoldSquare()
        {
            InitializeComponent();
        }
    }
}
