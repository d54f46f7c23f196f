/*
 * Constructs a user control whose content comes from its XAML markup.
 */
using System.Windows.Controls;

namespace FarseerGames.DiverGame.World
{
    public partial class DiverUserControl : UserControl
    {
        public DiverUserControl()
        {
            InitializeComponent();
        }
    }
}
