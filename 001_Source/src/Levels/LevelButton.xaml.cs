/*
 * A level-select tile that shows a locked label while disabled and a completed label when marked
 * done. It raises Clicked on a left mouse release, but only while Enabled is true. Setting
 * LevelName also renames the control after the level.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FarseerGames.DiverGame.Levels
{
    public partial class LevelButton : UserControl
    {
        /// <summary>
        /// Starts false, so clicks are ignored until Enabled is set to true.
        /// </summary>
        private bool enabled;
        public event EventHandler Clicked;

        private string levelName;

        public string LevelName
        {
            get { return levelName; }
            set
            {
                levelName = value;
                // The text after the last dot becomes the control name, so "Levels.Level3" gives
                // "Level3". With no dot, LastIndexOf returns -1 and the whole string is used. A
                // null value throws here.
                Name = value.Substring(value.LastIndexOf('.') + 1);
            }
        }

        public string ImagePath { get; set; }
        public int LevelSetIndex { get; set; }
        public int LevelIndex { get; set; }

        public LevelButton()
        {
            InitializeComponent();
            MouseLeftButtonUp += new MouseButtonEventHandler(LevelButton_MouseLeftButtonUp);
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                LockedText.Visibility = enabled ? Visibility.Collapsed : Visibility.Visible;
                Cursor = enabled ? Cursors.Hand : Cursors.Arrow;
            }
        }

        public bool IsCompleted
        {
            // There is no backing field: the visibility of CompletedText is the stored state.
            get { return CompletedText.Visibility == Visibility.Visible; }
            set { CompletedText.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        private void LevelButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (enabled && Clicked != null)
                Clicked(this, EventArgs.Empty);
        }
    }
}
