/*
 * Code-behind for a XAML user control; the explicit base() runs UserControl's default constructor,
 * then its markup loads.
 */
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class GameLevel24 : UserControl
    {
        public GameLevel24() : base()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
