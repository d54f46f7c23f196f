/*
 * Code-behind for a springboard placement control: it holds spring constant 175, damping 6, power
 * factor 8 and target angle 0 as defaults, along with which way the board faces. Changing
 * IsFacingRight moves AnchorEllipse to the matching end, and Position reports that anchor point in
 * canvas coordinates.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame2.GameObjects
{
    public partial class SpringboardDef : UserControl
    {
        private bool _isFacingRight = true;

        public SpringboardDef()
        {
            // InitializeComponent has to run first, because UpdateUI below uses AnchorEllipse,
            // which is loaded from the XAML.
            InitializeComponent();
            SpringConstant = 175;
            DampningConstant = 6;
            PowerFactor = 8f;
            TargetAngle = 0;
            _isFacingRight = true;
            UpdateUI();
        }

        public double SpringConstant { get; set; }
        public double DampningConstant { get; set; }
        public double PowerFactor { get; set; }
        public double TargetAngle { get; set; }

        public bool IsFacingRight
        {
            get { return _isFacingRight; }
            set { _isFacingRight = value; UpdateUI(); }
        }

        /// <summary>
        /// The anchor is at the vertical middle of the end the board is attached at. With Left 100,
        /// Top 50, Width 80 and Height 20, facing right gives (100, 60) and facing left gives (180,
        /// 60).
        /// </summary>
        public Point Position
        {
            get
            {
                if (_isFacingRight)
                {
                    return new Point(Canvas.GetLeft(this), Canvas.GetTop(this) + Height / 2);
                }
                else //facing left
                {
                    return new Point(Canvas.GetLeft(this) + Width, Canvas.GetTop(this) + Height / 2);
                }
            }
        }

        /// <summary>
        /// Centres the ellipse on the left edge (x = 0) or on the right edge (x = Width), so that
        /// it marks the same point that Position returns.
        /// </summary>
        private void UpdateUI()
        {
            if (_isFacingRight)
            {
                Canvas.SetLeft(AnchorEllipse, -AnchorEllipse.Width / 2.0);
            }
            else
            {
                Canvas.SetLeft(AnchorEllipse, Width - AnchorEllipse.Width / 2.0);
            }
        }
    }
}
