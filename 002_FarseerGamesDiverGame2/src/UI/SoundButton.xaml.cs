/*
 * Code-behind for a sound toggle drawn as a horn with three stroke lines. Each left-button release
 * flips IsOn, recolors the three lines to OnColor or OffColor and then raises Click, while
 * hovering fills the horn with HoverColor and leaving resets it to white. IsOn starts true and
 * changes only through a click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace FarseerGames.DiverGame2.UI
{
    public partial class SoundButton : UserControl
    {
        public SoundButton()
        {
            // Colors are read only on Loaded and on clicks, so later changes show only after the
            // next of these.
            IsOn = true;
            OnColor = Color.FromArgb(255, 102, 153, 0);
            HoverColor = Colors.Yellow;
            OffColor = Color.FromArgb(255, 255, 0, 0);
            InitializeComponent();
            Loaded += new RoutedEventHandler(SoundButton_Loaded);
        }

        public Color OnColor { get; set; }
        public Color HoverColor { get; set; }
        public Color OffColor { get; set; }
        public bool IsOn { get; private set; }
        public event RoutedEventHandler Click;

        private bool enabled = true;

        private void SoundButton_Loaded(object sender, RoutedEventArgs e)
        {
            Sound1.Stroke = new SolidColorBrush(IsOn ? OnColor : OffColor);
            Sound2.Stroke = new SolidColorBrush(IsOn ? OnColor : OffColor);
            Sound3.Stroke = new SolidColorBrush(IsOn ? OnColor : OffColor);

        }

        private void SoundButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            IsOn = !IsOn;
            if(IsOn)
            {
                Sound1.Stroke = new SolidColorBrush(OnColor);
                Sound2.Stroke = new SolidColorBrush(OnColor);
                Sound3.Stroke = new SolidColorBrush(OnColor);
            }
            else
            {
                Sound1.Stroke = new SolidColorBrush(OffColor);
                Sound2.Stroke = new SolidColorBrush(OffColor);
                Sound3.Stroke = new SolidColorBrush(OffColor);
                
            }
            // Raised after the toggle, so handlers read the new IsOn.
            if (Click != null) Click(this, new RoutedEventArgs());
        }

        private void LayoutRoot_MouseEnter(object sender, MouseEventArgs e)
        {
            Horn.Fill = new SolidColorBrush(HoverColor);
        }

        private void LayoutRoot_MouseLeave(object sender, MouseEventArgs e)
        {
            Horn.Fill = new SolidColorBrush(Colors.White);
        }



    }
}
