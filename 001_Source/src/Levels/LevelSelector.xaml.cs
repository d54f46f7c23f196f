/*
 * Builds the grid of level buttons for the current level set and handles the actions a player can
 * take from it. Initialize reads LevelManager.Instance.LevelSet once, creates one LevelButton per
 * level definition, and sets each button's enabled state, score badge and completed flag from the
 * stored high scores. Clicking a button loads that level through LevelManager. Reset wipes the
 * stored scores of level set 1 behind a Yes/No dialog, saves GameState, then swaps in a freshly
 * built selector, since the buttons are never rebuilt in place. Activate starts the looping wave
 * sound, which Dispose stops.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FarseerGames.DiverGame.IO;
using FarseerGames.DiverGame.UI;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;
using MessageBox = FarseerGames.DiverGame.UI.MessageBox;

namespace FarseerGames.DiverGame.Levels
{
    public partial class LevelSelector : DiverScreen
    {

        /// <summary>
        /// Counts clicks on the select-level text across the lifetime of this selector; it is never
        /// reset.
        /// </summary>
        private int cheatClickCount = 0;

        /// <summary>
        /// Only copied onto the replacement selector after a reset; Initialize takes its level set
        /// from LevelManager instead.
        /// </summary>
        public int CurrentLevelSetIndex { get; set; }

        public LevelSelector()
        {
            InitializeComponent();
            Loaded += LevelSelector_Loaded;
        }

        void LevelSelector_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public override void Initialize()
        {
            Game.Instance.FramerateVisibility = Visibility.Collapsed;
            Page.Instance.SelectADive.Visibility = Visibility.Collapsed;

            var currentLevelSet = LevelManager.Instance.LevelSet;
            // The reset button is only offered for level sets that keep scores.
            Reset.Visibility = currentLevelSet.ScoringEnabled ? Visibility.Visible : Visibility.Collapsed;
            int rowCount = 0;
            int colCount = 0;
            int colSize = 5;
            int rowSize = 6;
            foreach (var levelDef in currentLevelSet.LevelDefList)
            {
                // rowSize is the number of buttons per grid row: with six per row, the 7th
                // definition wraps to row 1, column 0 and the 8th goes to row 1, column 1.
                if (colCount == rowSize)
                {
                    colCount = 0;
                    rowCount++;
                }
                var levelButton = new LevelButton();
                // Buttons start disabled and are unlocked only by the rules below.
                levelButton.Enabled = false;
                levelButton.LevelName = levelDef.ClassName;
                levelButton.ImagePath = levelDef.ImagePath;
                levelButton.LevelSetIndex = currentLevelSet.Index;
                levelButton.LevelIndex = levelDef.Index;
                levelButton.Clicked += LevelButton_Clicked;
                levelButton.LevelNumber.Text = levelDef.Name;
                // Levels before ScoringStartIndex are always playable. From that index on, a level
                // unlocks only when the previous level's high score reaches
                // LevelManager.Instance.HighScoreThreshold.
                if (levelDef.Index < currentLevelSet.ScoringStartIndex)
                {
                    levelButton.Enabled = true;
                }
                else
                {
                    // A level with Index 0 at or after the scoring start stays disabled. The
                    // lookup at Index - 1 relies on each definition's Index matching its position
                    // in LevelDefList.
                    if (levelDef.Index > 0)
                        levelButton.Enabled = currentLevelSet.LevelDefList[levelDef.Index - 1].HighScore >= LevelManager.Instance.HighScoreThreshold;
                }
                if (currentLevelSet.ScoringEnabled)
                {
                    // A score of zero or less shows no badge and leaves IsCompleted at the
                    // button's own default.
                    if (levelDef.HighScore > 0)
                    {
                        levelButton.ScoreTextBorder.Visibility = Visibility.Visible;
                        levelButton.ScoreText.Text = levelDef.HighScore.ToString("0.0");
                        // 7.5 counts as completed; 7.4 does not.
                        if (levelDef.HighScore >= 7.5)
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
                    // In sets without scoring, every level is shown as completed.
                    levelButton.IsCompleted = true;
                }
                levelButton.SetValue(Grid.RowProperty, rowCount);
                levelButton.SetValue(Grid.ColumnProperty, colCount);

                this.Levels.Children.Add(levelButton);
                colCount++;
            }
            // One decimal place, so a total of 8.04 shows as "Total Score: 8.0".
            txtTotalScore.Text = string.Format("Total Score: {0}", currentLevelSet.GetTotalScore().ToString("0.0"));
        }

        public override void Activate()
        {
            // The loop plays at volume 0.2. It is stopped only in Dispose, so it keeps playing
            // through Deactivate.
            Game.Instance.SoundPlayer.PlayLoop((int)Sound.Waves, 0.2f);
            Page.Instance.MainMenu.Visibility = Visibility.Visible;
        }

        public override void Deactivate()
        {
            Page.Instance.MainMenu.Visibility = Visibility.Collapsed;
        }

        public override void Dispose()
        {
            Game.Instance.SoundPlayer.StopLoop((int)Sound.Waves);
        }

        public override void Update(TimeSpan elapsedTime)
        {
        }

        public override void Draw(TimeSpan elapsedTime)
        {
        }

        private void LevelBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            ((Border)sender).BorderBrush = new SolidColorBrush(Color.FromArgb(255, 0x33, 0x33, 0x33));
        }

        private void LevelBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            ((Border)sender).BorderBrush = new SolidColorBrush(Colors.DarkGray);
        }

        private void LevelButton_Clicked(object sender, EventArgs e)
        {
            // Only the level index is passed, so the level comes from whichever set LevelManager
            // currently holds.
            LevelManager.Instance.LoadLevel(((LevelButton)sender).LevelIndex);
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            var mb = new MessageBox();
            mb.Closed += reset_Closed;
            // The result is read in reset_Closed once the dialog closes.
            mb.Show("This will clear all statistics for the current set of dives. Are you sure this is what you want to do ?", "No", "Yes", DialogStyle.Modal);
        }

        void reset_Closed(object sender, EventArgs e)
        {
            var mb = sender as MessageBox;
            // Closing with No leaves all stored scores untouched.
            if (mb.DialogResult == MessageBox.YesNoDialogResult.Yes)
            {
                // Level set 1 is cleared regardless of CurrentLevelSetIndex. It is removed and
                // rebuilt, then handed back to LevelManager so its in-memory scores match.
                GameState.Instance.LevelSets.Remove(1);
                GameState.Instance.LevelSets.InitializeLevelSet(1);
                LevelManager.Instance.Initialize(GameState.Instance.LevelSets[1]);
                // Saving after reinitializing persists the emptied set.
                GameState.Save();
                // A new selector is activated because Initialize builds the buttons only once, and
                // this one still shows the old scores and unlocks.
                var ls = new LevelSelector();
                ls.CurrentLevelSetIndex = this.CurrentLevelSetIndex;
                Game.Instance.Activate(ls, Page.Instance.FadeTransition);
            }
        }

        private void txtSelectLevel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            cheatClickCount++;
            // Takes effect on the fifth click and every click after it.
            if (cheatClickCount > 4)
            {
                Game.Instance.SoundPlayer.Play((int)Sound.Pain2);
                // Initialize reads the threshold when it builds buttons, so any level whose
                // previous high score is zero or more becomes enabled in the next selector built.
                LevelManager.Instance.HighScoreThreshold = 0.0f;
            }
        }
    }
}
