/*
 * A canvas-placed control carrying a level's buoy, navigation, wave-generator and foot-anchor
 * settings. Its default wave range is -2 to 2 in steps of 1, and it reports the diver start point
 * as its own centre.
 */
using System.Windows;
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class LevelControl : UserControl
    {
        public LevelControl()
        {
            InitializeComponent();
            IsBuoyEnabled = true;
            IsNavigationEnabled = true;

            WaveGeneratorMax = 2.0f;
            WaveGeneratorMin = -2.0f;
            WaveGeneratorStep = 1.0f;
            IsFootAnchored = false;
        }

        public Point DiverStartPosition
        {
            get
            {
                // Canvas.Left and Canvas.Top give the top-left corner, and adding half the size
                // gives the centre; for example, left 100 and width 40 give x 120.
                double left = (double)GetValue(Canvas.LeftProperty);
                double top = (double)GetValue(Canvas.TopProperty);
                left = left + Width / 2;
                top = top + Height / 2;
                return new Point(left, top);
            }
        }

        public bool IsBuoyEnabled { get; set; }
        public bool IsNavigationEnabled { get; set; }
        public double WaveGeneratorMax { get; set; }
        public double WaveGeneratorMin { get; set; }
        public double WaveGeneratorStep { get; set; }
        public bool IsFootAnchored { get; set; }
    }
}
