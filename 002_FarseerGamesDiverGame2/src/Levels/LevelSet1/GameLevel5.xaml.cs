/*
 * A level layout; its code only builds the markup, with no logic.
 */
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class GameLevel5 : UserControl
    {
        public GameLevel5()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
