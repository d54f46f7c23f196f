/*
 * A level layout; its code only builds the markup, with no logic.
 */
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class GameLevel28 : UserControl
    {
        public GameLevel28()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
