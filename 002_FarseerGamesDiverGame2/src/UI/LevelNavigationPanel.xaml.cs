/*
 * Code-behind for a panel of three level buttons that relabels two of them once loaded and
 * forwards each button's click through its own public event, passing on the original sender and
 * arguments, so hosts react to level navigation without touching the inner buttons.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


namespace FarseerGames.DiverGame2.UI
{
    public partial class LevelNavigationPanel : UserControl
    {
        public event RoutedEventHandler PreviousLevelClick;
        public event RoutedEventHandler DiveAgainClick;
        public event RoutedEventHandler NextLevelClick;

        public LevelNavigationPanel()
        {
         
            InitializeComponent();
            Loaded += new RoutedEventHandler(LevelNavigationPanel_Loaded);
        }

        /// <summary>
        /// Text is set on Loaded rather than in the constructor; any ButtonText a host set before
        /// loading is overwritten here.
        /// </summary>
        void LevelNavigationPanel_Loaded(object sender, RoutedEventArgs e)
        {
            btnNextLevel.ButtonText = "Next Level >>";
            btnPreviousLevel.ButtonText = "<< Previous Level";
        }


        private void btnPreviousLevel_Click(object sender, RoutedEventArgs e)
        {
            if (PreviousLevelClick != null)
            {
                this.PreviousLevelClick(sender, e);
            }
        }

        private void btnDiveAgain_Click(object sender, RoutedEventArgs e)
        {
            if (DiveAgainClick != null)
            {
                this.DiveAgainClick(sender, e);
            }
        }

        private void btnNextLevel_Click(object sender, RoutedEventArgs e)
        {
            if (NextLevelClick != null)
            {
                this.NextLevelClick(sender, e);
            }
        }
    }

}
