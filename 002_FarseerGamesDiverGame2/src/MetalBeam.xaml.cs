/*
 * Code-behind for a user control whose content comes entirely from its XAML, loaded by
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace FarseerGames.DiverGame2
{
    public partial class MetalBeam : UserControl
    {
        public MetalBeam()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
