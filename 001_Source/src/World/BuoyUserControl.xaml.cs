namespace FarseerGames.DiverGame.World
{
    using System.Windows.Controls;    

    public partial class BuoyUserControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BuoyUserControl"/> class.
        /// </summary>
        public BuoyUserControl()
        {
            // Loads the XAML and fills the named canvases read by BuoysGameObject.
            InitializeComponent();            
        }
    }
}
