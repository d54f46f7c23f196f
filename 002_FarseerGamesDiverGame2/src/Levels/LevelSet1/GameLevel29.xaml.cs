/*
 * A level layout; its code only builds the markup, with no logic.
 */
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class GameLevel29 : UserControl
    {
        public GameLevel29()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
