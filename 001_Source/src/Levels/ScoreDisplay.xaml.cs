/*
 * Shows a dive result panel on a given canvas that grades three checks and fades in at the top
 * centre. Show can run at once or after a delay through a one-shot DispatcherTimer. Hide fades the
 * panel out and collapses it when the fade ends. Deactivate and Dispose take it off the canvas.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using FarseerGames.FarseerGame;

namespace FarseerGames.DiverGame.Levels
{
    public partial class ScoreDisplay 
    {
        private readonly Canvas parentCanvas;
        /// <summary>
        /// Created only in the Loaded handler, so the delayed Show and Deactivate depend on the
        /// control having loaded.
        /// </summary>
        private DispatcherTimer delayTimer;
        private readonly SolidColorBrush yesBrush = new SolidColorBrush(Color.FromArgb(255, 102, 153, 0));
        private readonly SolidColorBrush noBrush = new SolidColorBrush(Color.FromArgb(255, 200, 0, 0));
        private Score score;

        public ScoreDisplay(Canvas canvas)
        {
            InitializeComponent();
            parentCanvas = canvas;
            parentCanvas.Children.Add(this);
            Loaded += ScoreDisplay_Loaded;
        }

        void ScoreDisplay_Loaded(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Collapsed;
            delayTimer = new DispatcherTimer();
            delayTimer.Tick += delayTimer_Tick;
            FadeOutStoryboard.Completed += FadeOutStoryboard_Completed;

        }

        public void Show(Score score, int delay)
        {
            this.score = score;
            // Stopping first restarts the countdown, so a second call replaces the score and the
            // remaining wait begins again.
            delayTimer.Stop();
            delayTimer.Interval = TimeSpan.FromMilliseconds(delay);
            delayTimer.Start();
        }

        /// <summary>
        /// Each failed check turns passed false, and the dive counts as complete only when all
        /// three pass.
        /// </summary>
        public void Show(Score score)
        {
            this.score = score;
            bool passed = true;

            // The check uses the unrounded total: 7.5 passes, while 7.46 fails even though it
            // later displays as "7.5".
            if(score.TotalScore >= 7.5)
            {
                ScoreGreaterThanValue.Text = "Yes";
                ScoreGreaterThanValue.Foreground = yesBrush;  
            }
            else
            {
                passed = false;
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
                passed = false;
                BetweenBuoysValue.Text = "No";
                BetweenBuoysValue.Foreground = noBrush;  
            }
            // Equal counts pass, including a level with no springboards at all, where both counts
            // are 0.
            if (score.SpringboardCount == score.SpringboardSprungCount)
            {
                UsedSpringboardsValue.Text = "Yes";
                UsedSpringboardsValue.Foreground = yesBrush;
            }
            else
            {
                passed = false;
                UsedSpringboardsValue.Text = "No";
                UsedSpringboardsValue.Foreground = noBrush;  
            }

            if (passed)
            {
                DiveResultValue.Text = "Dive Complete!";
                DiveResultValue.Foreground = yesBrush;
            }
            else
            {
                DiveResultValue.Text = "Dive Failed";
                DiveResultValue.Foreground = noBrush;
            }
            // The "0.0" format shows one decimal place, so 8.04 appears as "8.0".
            DiveTotalScore.Text = score.TotalScore.ToString("0.0");
            // Centres the panel horizontally: with an 800-wide viewport and a 400-wide panel, Left
            // is (800 - 400) / 2 = 200.
            SetValue(Canvas.LeftProperty, (Game.Instance.Viewport.Width - Width) / 2);
            SetValue(Canvas.TopProperty, 0.0);
            SetValue(Canvas.ZIndexProperty, 1000);
            // Starting from opacity 0 lets FadeInStoryboard run from fully transparent once the
            // panel is made visible.
            Opacity = 0;
            Visibility = Visibility.Visible;
            FadeInStoryboard.Begin();
        }



        public void Hide()
        {
            FadeOutStoryboard.Begin();
            
        }

        /// <summary>
        /// Collapsing only after the fade completes keeps the panel visible while it fades out.
        /// </summary>
        private void FadeOutStoryboard_Completed(object sender, EventArgs e)
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Unlike Dispose, this also stops any pending delayed Show before removing the panel.
        /// </summary>
        public void Deactivate()
        {
            delayTimer.Stop();
            parentCanvas.Children.Remove(this);
        }

    

        public void Dispose()
        {
            parentCanvas.Children.Remove(this);
        }

        void delayTimer_Tick(object sender, EventArgs e)
        {
            // Stopping inside the tick makes the delayed Show fire just once.
            delayTimer.Stop();
            Show(score);
        }
    }
}
