using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;


namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevelD8 : DiverLevel
    {
        internal System.Windows.Media.Animation.Storyboard HackStoryboard;
        internal System.Windows.Controls.Canvas LayoutRoot;
        internal System.Windows.Controls.Canvas MidgroundCanvas;
        internal System.Windows.Controls.Canvas ForegroundCanvas;
        internal System.Windows.Shapes.Rectangle Water;
        internal System.Windows.Shapes.Path Floor;
        internal System.Windows.Shapes.Path Landscape0;
        internal System.Windows.Shapes.Path Landscape5;
        internal System.Windows.Shapes.Path Landscape2;
        internal System.Windows.Shapes.Path Landscape1;
        internal System.Windows.Shapes.Path Landscape4;
        internal System.Windows.Shapes.Path Landscape3;
        private bool _contentLoaded;

        /// <summary>
        /// Initializes the component.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/FarseerGames.DiverGame;component/Levels/LevelSet1/GameLevelD8.xaml", System.UriKind.Relative));
            this.HackStoryboard = ((System.Windows.Media.Animation.Storyboard)(this.FindName("HackStoryboard")));
            this.LayoutRoot = ((System.Windows.Controls.Canvas)(this.FindName("LayoutRoot")));
            this.MidgroundCanvas = ((System.Windows.Controls.Canvas)(this.FindName("MidgroundCanvas")));
            this.ForegroundCanvas = ((System.Windows.Controls.Canvas)(this.FindName("ForegroundCanvas")));
            this.Water = ((System.Windows.Shapes.Rectangle)(this.FindName("Water")));
            this.Floor = ((System.Windows.Shapes.Path)(this.FindName("Floor")));
            this.Landscape0 = ((System.Windows.Shapes.Path)(this.FindName("Landscape0")));
            this.Landscape5 = ((System.Windows.Shapes.Path)(this.FindName("Landscape5")));
            this.Landscape2 = ((System.Windows.Shapes.Path)(this.FindName("Landscape2")));
            this.Landscape1 = ((System.Windows.Shapes.Path)(this.FindName("Landscape1")));
            this.Landscape4 = ((System.Windows.Shapes.Path)(this.FindName("Landscape4")));
            this.Landscape3 = ((System.Windows.Shapes.Path)(this.FindName("Landscape3")));
        }
    }
}
