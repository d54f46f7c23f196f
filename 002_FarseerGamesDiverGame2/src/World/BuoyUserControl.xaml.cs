/*
 * Code-behind for a XAML control; its constructor builds the control's elements through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace FarseerGames.DiverGame2.World
{
    public partial class BuoyUserControl : UserControl
    {
        public BuoyUserControl()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
