/*
 * A screen that shows the dives of LevelManager's current level set as a grid of buttons, unlocks
 * them by score, and lets the player open a dive or clear the set's statistics. Initialize hides
 * the page's dive overlays and builds the grid. Activate starts the looping wave sound and shows
 * the main menu, Deactivate hides the menu, and Dispose stops the sound. Clicking a button loads
 * that level. Reset asks for confirmation, then rebuilds and saves the set's data and activates a
 * new LevelSelector that carries the same set index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using FarseerGames.DiverGame2.IO;
using FarseerGames.DiverGame2.UI;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;
using MessageBox = FarseerGames.DiverGame2.UI.MessageBox;
using System.Windows.Controls.Primitives;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class LevelSelector : UserControl, IScreen
    {
        /// <summary>
        /// Used only by the reset path to choose which level set to clear; the creator of the
        /// screen must set it, since nothing in this class derives it.
        /// </summary>
        public int CurrentLevelSetIndex { get; set; }
        public LevelSelector()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(LevelSelector_Loaded);
        }

        void LevelSelector_Loaded(object sender, RoutedEventArgs e)
        {

        }

        public bool Closing
        {
            get;
            set;
        }

        public FarseerGames.FarseerGame.ScreenSystem.Viewport Viewport
        {
            get;
            set;
        }

        public void Initialize()
        {
            // Hides the framerate and the page's in-dive overlays while the selector is shown.
            Game.Instance.FramerateVisibility = Visibility.Collapsed;
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;
            Page.Instance.QuickTips.Visibility = Visibility.Collapsed;
            Page.Instance.CurrentDiveTextBlock.Visibility = Visibility.Collapsed;


            LevelSet levelSet = LevelManager.Instance.LevelSet;
            Reset.Visibility = levelSet.ScoringEnabled ? Visibility.Visible : Visibility.Collapsed;
            int rowCount = 0;
            int colCount = 0;
            // Buttons fill six columns and then wrap: the seventh level finds colCount at 6,
            // resets it to 0 and moves to row 1.
            int levelsPerRow = 6;
            foreach (LevelDef levelDef in levelSet.LevelDefList)
            {
                if (colCount == levelsPerRow)
                {
                    colCount = 0;
                    rowCount++;
                }

                LevelButton levelButton = new LevelButton();
                // Starts disabled, and the checks below decide whether it unlocks.
                levelButton.Enabled = false;
                levelButton.LevelName = levelDef.ClassName;
                levelButton.ImagePath = levelDef.ImagePath;
                levelButton.LevelSetIndex = levelSet.Index;
                levelButton.LevelIndex = levelDef.Index;
                levelButton.Clicked += new EventHandler<EventArgs>(LevelButton_Clicked);
                levelButton.LevelNumber.Text = levelDef.Name;

                // Dives before ScoringStartIndex are always playable. From there on, a dive
                // unlocks only when the previous dive's high score reaches LevelManager's
                // threshold. Index - 1 is used as a list position, so each def's Index must match
                // its place in LevelDefList. A dive at index 0 that is not before
                // ScoringStartIndex stays disabled.
                if (levelDef.Index < levelSet.ScoringStartIndex)
                {
                    levelButton.Enabled = true;
                }
                else
                {
                    if (levelDef.Index > 0)
                        levelButton.Enabled = levelSet.LevelDefList[levelDef.Index - 1].HighScore >= LevelManager.Instance.HighScoreThreshold;
                }

                if (levelSet.ScoringEnabled)
                {
                    // A high score of 0 counts as unplayed, so the score badge stays hidden and
                    // IsCompleted is left untouched.
                    if (levelDef.HighScore > 0)
                    {
                        levelButton.ScoreTextBorder.Visibility = Visibility.Visible;
                        levelButton.ScoreText.Text = levelDef.HighScore.ToString("0");

                        // 75 is the pass mark, the same one ScoreDisplay uses. The "0" format
                        // rounds for display, so a score of 74.6 shows as 75 but still leaves the
                        // dive not completed.
                        if (levelDef.HighScore >= 75f)
                        {
                            levelButton.IsCompleted = true;
                        }
                        else
                        {
                            levelButton.IsCompleted = false;
                        }
                    }
                }
                else
                {
                    // Sets without scoring mark every button completed, whatever its score.
                    levelButton.IsCompleted = true;
                }

                levelButton.SetValue(Grid.RowProperty, rowCount);
                levelButton.SetValue(Grid.ColumnProperty, colCount);
                Levels.Children.Add(levelButton);
                colCount++;
            }
            // The total is rounded to a whole number for display.
            txtTotalScore.Text = string.Format("Total Score: {0}", levelSet.GetTotalScore().ToString("0"));
        }

        public void Activate()
        {
            Game.Instance.SoundPlayer.PlayLoop((int)SoundType.Waves, .2f);
            Page.Instance.MainMenu.Visibility = Visibility.Visible;
        }
        public void Deactivate()
        {
            Page.Instance.MainMenu.Visibility = Visibility.Collapsed;
        }

        public void Dispose()
        {
            Game.Instance.SoundPlayer.StopLoop((int)SoundType.Waves);
        }

        public void Update(TimeSpan elapsedTime)
        {
        }

        public void Draw(float interpolationFactor)
        {
        }

        /// <summary>
        /// Hover highlight for level borders: dark grey while the pointer is over them, DarkGray
        /// again when it leaves.
        /// </summary>
        private void LevelBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Border)sender).BorderBrush = new SolidColorBrush(Color.FromArgb(255, 51, 51, 51));
        }

        private void LevelBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Border)sender).BorderBrush = new SolidColorBrush(Colors.DarkGray);
        }

        void LevelButton_Clicked(object sender, EventArgs e)
        {
            // LevelIndex is zero-based while the page shows dives one-based, so index 0 appears as
            // dive 1.
            int levelIndex = ((LevelButton)sender).LevelIndex;
            LevelManager.Instance.LoadLevel(levelIndex);
            Page.Instance.CurrentDive = (levelIndex + 1).ToString();
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            MessageBox messageBox = new MessageBox();
            messageBox.Closed += new EventHandler(reset_Closed);
            // The labels are passed as "No" then "Yes", and reset_Closed acts only when the result
            // is Yes.
            messageBox.Show("This will clear all statistics for the current set of dives. Are you sure this is what you want to do ?", "No", "Yes", DialogStyle.Modal);
        }

        void reset_Closed(object sender, EventArgs e)
        {
            MessageBox messageBox = sender as MessageBox;
            if (messageBox.DialogResult == MessageBox.YesNoDialogResult.Yes)
            {

                // Removes the set's saved progress, creates it afresh, points LevelManager at the
                // new set, and saves, all before the screen is replaced.
                GameState.Instance.LevelSets.Remove(CurrentLevelSetIndex);
                GameState.Instance.LevelSets.InitializeLevelSet(CurrentLevelSetIndex);
                LevelManager.Instance.Initialize(GameState.Instance.LevelSets[CurrentLevelSetIndex]);
                GameState.Save();


                //reinstantiate ourselves
                LevelSelector levelSelector = new LevelSelector();
                // The new screen inherits the index so that a further reset targets the same set.
                levelSelector.CurrentLevelSetIndex = this.CurrentLevelSetIndex;

                Game.Instance.Activate(new Screen(levelSelector), Page.Instance.FadeTransition);
            }

        }
    }
}
