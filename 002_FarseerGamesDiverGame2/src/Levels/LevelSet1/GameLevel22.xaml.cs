/*
 * Code-behind for a XAML user control; constructing it only loads its markup.
 */
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class GameLevel22 : UserControl
    {
        public GameLevel22()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
