/*
 * Code-behind for a XAML user control; its constructor only loads the markup through
 * InitializeComponent.
 */
namespace FarseerGames.DiverGame2.World
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Ink;
  using System.Windows.Media.Animation;

  public partial class DiverUserControl : UserControl
  {
    public DiverUserControl()
    {
      this.InitializeComponent();
    }
  }
}
