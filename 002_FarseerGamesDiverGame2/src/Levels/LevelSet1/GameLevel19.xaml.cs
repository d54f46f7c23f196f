/*
 * Code-behind for a XAML user control; constructing it only loads its markup.
 */
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class GameLevel19 : UserControl
    {
        public GameLevel19()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
