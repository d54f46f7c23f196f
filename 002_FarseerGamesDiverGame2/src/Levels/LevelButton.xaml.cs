/*
 * A level-select tile for the second game. It shows a locked or completed label, and it raises
 * Clicked from the border's mouse release while enabled. Setting LevelIndex names the control for
 * display numbering, and LevelName is stored without renaming anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class LevelButton : UserControl
    {
        private bool enabled;
        /// <summary>
        /// Backs LevelIndex so that the setter can also update Name.
        /// </summary>
        private int levelIndex;

        public LevelButton()
        {
            InitializeComponent();
        }

        public event EventHandler<EventArgs> Clicked;

        public string LevelName { get; set; }
        public string ImagePath { get; set; }
        public int LevelSetIndex { get; set; }
        public int LevelIndex
        {
            get { return levelIndex; }
            // Zero-based index, one-based name: index 0 gives "Dive1".
            set { levelIndex = value; Name = "Dive" + (value + 1); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                LockedText.Visibility = enabled ? Visibility.Collapsed : Visibility.Visible;
                // Only the border's cursor changes, not the cursor of the whole control.
                LevelBorder.Cursor = enabled ? Cursors.Hand : Cursors.Arrow;
            }
        }

        public bool IsCompleted
        {
            get { return CompletedText.Visibility == Visibility.Visible; }
            set { CompletedText.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        private void LevelBorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ignored while disabled or when Clicked has no subscribers.
            if (enabled && Clicked != null) Clicked(this, EventArgs.Empty);
        }
    }
}
