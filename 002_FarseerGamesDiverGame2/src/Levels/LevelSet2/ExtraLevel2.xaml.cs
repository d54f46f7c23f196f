/*
 * An extra level layout; its code only builds the markup, with no logic.
 */
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class ExtraLevel2 : UserControl
    {
        public ExtraLevel2()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
