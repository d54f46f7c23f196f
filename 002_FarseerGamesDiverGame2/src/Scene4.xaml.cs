/*
 * Code-behind for a scene control whose visuals come entirely from its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace FarseerGames.DiverGame2
{
    public partial class Scene4 : UserControl
    {
        public Scene4()
        {
            this.InitializeComponent();
        }
    }
}
