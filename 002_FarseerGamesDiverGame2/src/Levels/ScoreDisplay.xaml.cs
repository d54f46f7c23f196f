/*
 * An overlay that reports the result of a dive. It adds itself to a canvas given at construction
 * and stays collapsed until asked to show. Show(score, delay) stores the score and restarts a
 * one-shot timer whose tick calls Show(score). Show(score) fills three yes/no rows and the result
 * line, centres the panel at the top of the viewport and fades it in. Hide starts the fade-out,
 * and the control collapses when that storyboard completes. The timer and the fade-out handler are
 * created in the Loaded handler, so the delayed Show must only be called after the control has
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using FarseerGames.FarseerGame;

namespace FarseerGames.DiverGame2.Levels
{
    public partial class ScoreDisplay : UserControl
    {
        SolidColorBrush yesBrush = new SolidColorBrush(Color.FromArgb(255, 102, 153, 0));
        SolidColorBrush noBrush = new SolidColorBrush(Color.FromArgb(255, 200, 0, 0));

        private Canvas parentCanvas;
        private DispatcherTimer delayTimer;
        private Score score;

        public ScoreDisplay(Canvas canvas)
        {
            InitializeComponent();
            parentCanvas = canvas;
            // Adds itself to the canvas right away; Deactivate and Dispose remove it again.
            parentCanvas.Children.Add(this);
            Loaded += new RoutedEventHandler(ScoreDisplay_Loaded);
        }

        void ScoreDisplay_Loaded(object sender, RoutedEventArgs e)
        {
            // Collapsed at load so nothing shows until the first Show.
            Visibility = Visibility.Collapsed;
            delayTimer = new DispatcherTimer();
            delayTimer.Tick += new EventHandler(delayTimer_Tick);
            FadeOutStoryboard.Completed += new EventHandler(FadeOutStoryboard_Completed);
        }

        public void Show(Score score, int delay)
        {
            this.score = score;
            // Stopping first restarts any pending countdown, so only the latest score and delay
            // take effect.
            delayTimer.Stop();
            delayTimer.Interval = TimeSpan.FromMilliseconds(delay);
            delayTimer.Start();
        }

        public void Show(Score score)
        {
            this.score = score;
            // A dive counts as complete only when the score reaches 75 and the diver is between
            // the buoys; the springboard row is shown but does not affect the result. For example,
            // a score of 80 outside the buoys gives "Dive Failed".
            bool showCompleted = true;
            if (score.TotalScore >= 75f)
            {
                ScoreGreaterThanValue.Text = "Yes";
                ScoreGreaterThanValue.Foreground = yesBrush;
            }
            else
            {
                showCompleted = false;
                ScoreGreaterThanValue.Text = "No";
                ScoreGreaterThanValue.Foreground = noBrush;
            }

            if (score.IsBetweenBuoys)
            {
                BetweenBuoysValue.Text = "Yes";
                BetweenBuoysValue.Foreground = yesBrush;
            }
            else
            {
                showCompleted = false;
                BetweenBuoysValue.Text = "No";
                BetweenBuoysValue.Foreground = noBrush;
            }

            // Yes when every springboard was sprung: 2 of 2 gives Yes and 1 of 2 gives No; a level
            // with none counts 0 of 0 and also shows Yes.
            bool usedSpringboards = score.SpringboardCount == score.SpringboardSprungCount;
            UsedSpringboardsValue.Text = usedSpringboards ? "Yes" : "No";
            UsedSpringboardsValue.Foreground = usedSpringboards ? yesBrush : noBrush;

            if (showCompleted)
            {
                if (score.TotalScore == 100f)
                {
                }
                DiveResultValue.Text = "Dive Complete!";
                DiveResultValue.Foreground = yesBrush;
            }
            else
            {
                DiveResultValue.Text = "Dive Failed";
                DiveResultValue.Foreground = noBrush;
            }
            DiveTotalScore.Text = score.TotalScore.ToString("0");
            // Centres the panel horizontally: a viewport 800 wide and a panel 300 wide give a left
            // of 250.
            SetValue(Canvas.LeftProperty, (Game.Instance.Viewport.Width - Width) / 2);
            SetValue(Canvas.TopProperty, 0.0);
            SetValue(Canvas.ZIndexProperty, 1000);
            // Opacity is reset to 0 before the fade-in so each show starts from invisible.
            Opacity = 0;
            Visibility = Visibility.Visible;
            FadeInStoryboard.Begin();
        }

        public void Hide()
        {
            Page.Instance.Title.Text = string.Empty;
            FadeOutStoryboard.Begin();
        }

        void FadeOutStoryboard_Completed(object sender, EventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }

        public void Deactivate()
        {
            // Stops any pending delayed show before the control leaves the canvas.
            delayTimer.Stop();
            parentCanvas.Children.Remove(this);
        }

        public void Dispose()
        {
            parentCanvas.Children.Remove(this);
        }

        void delayTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer stops itself before showing the stored score.
            delayTimer.Stop();
            Show(score);
        }
    }
}
