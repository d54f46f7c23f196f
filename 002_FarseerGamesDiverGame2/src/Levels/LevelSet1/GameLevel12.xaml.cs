/*
 * Level control whose content comes from its paired XAML markup; no logic here.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class GameLevel12 : UserControl
    {
        /// <summary>
        /// InitializeComponent loads that markup and connects its named elements to fields.
        /// </summary>
        public GameLevel12()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
