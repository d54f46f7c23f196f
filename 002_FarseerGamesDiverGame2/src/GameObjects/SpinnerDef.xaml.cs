/*
 * A user control that stores a spinner's friction, restitution and rotation speed as doubles. Its
 * IsDamaging setter also recolours the root, red when damaging and green when not.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace FarseerGames.DiverGame2.GameObjects
{
    public partial class SpinnerDef : UserControl
    {
        private bool _isDamaging;

        public SpinnerDef()
        {
            InitializeComponent();
            FrictionCoeficient = 0.95;
            RestitutionCoeficient = 0.3;
            RotationSpeed = -0.003;
            // Sets the field, not the property, so the constructor leaves the XAML background
            // untouched even though the spinner starts as damaging.
            _isDamaging = true;
        }

        public double FrictionCoeficient { get; set; }

        public double RestitutionCoeficient { get; set; }

        public double RotationSpeed { get; set; }

        public bool IsDamaging
        {
            get { return _isDamaging; }
            // Every assignment replaces the background brush, even when the value is unchanged.
            set
            {
                _isDamaging = value;
                if (_isDamaging)
                    LayoutRoot.Background = new SolidColorBrush(Colors.Red);
                else
                    LayoutRoot.Background = new SolidColorBrush(Colors.Green);
            }
        }
    }
}
