/*
 * Code-behind for a XAML user control; the constructor only runs InitializeComponent, which loads
 * the markup, and the class adds no behavior of its own.
 */
using System.Windows.Controls;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.DrawingSystem;
using FarseerGames.FarseerGame.SoundSystem;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame
{
    public partial class Scene2 : UserControl
    {
        #region Constructors

        public Scene2()
        {
            InitializeComponent();
        }

        #endregion

        #region Methods
        #endregion
    }
}
