/*
 * Code-behind for a UserControl whose constructor only loads its XAML-defined content through
 * InitializeComponent and adds no behavior of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.FarseerGame;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class GameLevel1 : UserControl
    {
        public GameLevel1()
        {
            InitializeComponent();
        }
    }
}
