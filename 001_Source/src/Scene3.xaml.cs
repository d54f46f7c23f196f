/*
 * Scene user control whose constructor only loads its XAML content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace FarseerGames.DiverGame
{
    public partial class Scene3 : UserControl
    {
        public Scene3()
        {
            InitializeComponent();
        }
    }
}
