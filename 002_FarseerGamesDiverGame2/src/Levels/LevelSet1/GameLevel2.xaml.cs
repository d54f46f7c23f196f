/*
 * A level layout; its code only builds the markup, with no logic.
 */
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class GameLevel2 : UserControl
    {
        public GameLevel2()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
