/*
 * Builds and animates the on-screen shapes of a Springboard: an anchor block with four screws, a
 * board with tapered tips, and a round joint marker. Canvas and Springboard must be set before
 * Initialize, which subscribes to the board's Sprung event, builds the shapes and prepares a
 * storyboard. Each Draw moves the board and the joint marker to their bodies' current poses. When
 * the board is sprung, the marker's fill fades from the on color to the off color over half a
 * second. Reset restores the marker and blocks new fades for one second using a timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using FarseerGames.FarseerGame.RenderSystem;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Vector2=FarseerGames.FarseerPhysics.Mathematics.Vector2;
using ConvertUnits=FarseerGames.FarseerPhysics.Mathematics.ConvertUnits;

namespace FarseerGames.DiverGame2.World
{
    public class SpringboardView
    {
        /// <summary>
        /// Shared by all instances and pre-incremented, so the first NextId returns 0. The ids keep
        /// marker names distinct across springboards, so each storyboard targets its own marker.
        /// </summary>
        private static int nextId = -1;

        private Springboard springboard;
        private Canvas canvas;
        internal Canvas boardCanvas;
        internal Canvas anchorCanvas;
        private float anchorJointRadius;
        /// <summary>
        /// Random GUID string used as this view's key in the canvas resources, so several
        /// springboards can keep storyboards in the same canvas.
        /// </summary>
        private string uniqueName;
        private string anchorJointEllipseName;
        public Ellipse anchorJointEllipse;
        private Storyboard storyboard;
        private DispatcherTimer resetTimer;

        /// <summary>
        /// Each screw sits this fraction of the anchor's width and height in from its edges.
        /// </summary>
        private float anchorScrewOffset = .15f;
        /// <summary>
        /// The share of the board length given to a tip. The next field sets how far each tip
        /// narrows in from top and bottom, as a fraction of board height.
        /// </summary>
        private float tipFraction = .03f;
        private float tipInsetFraction = .2f;

        private Color springboardStroke = Colors.Black;
        private Color springboardFill = Colors.Black;
        private Color tipFill = Colors.Black;
        private Color tipStroke = Colors.Black;
        private float tipStrokeThickness = 0;
        private Color anchorJointOnFillColor = Color.FromArgb(255, 0, 255, 0);
        private Color anchorJointOffFillColor = Color.FromArgb(255, 100, 100, 100);
        private Color anchorJointStrokeColor = Colors.Black;

        /// <summary>
        /// True for one second after Reset; FadeAnchor does nothing while it is set.
        /// </summary>
        private bool resetting = false;

        public SpringboardView()
        {
            uniqueName = Guid.NewGuid().ToString();
        }

        #region Properties

        public Canvas Canvas
        {
            get { return canvas; }
            set { canvas = value; }
        }

        public Springboard Springboard
        {
            get { return springboard; }
            set { springboard = value; }
        }

        #endregion

        public static int NextId()
        {
            nextId++;
            return nextId;
        }

        /// <summary>
        /// The creation order sets the drawing order: anchor first, the board over it, then the
        /// joint marker on top. CreateAnchorJoint must run before CreateStoryboard because the
        /// animation finds the marker by the name generated there.
        /// </summary>
        public void Initialize()
        {
            resetTimer = new DispatcherTimer();
            // A one-second window during which a Sprung event after Reset starts no fade.
            resetTimer.Interval = new TimeSpan(0, 0, 0, 1);
            resetTimer.Tick += resetTimer_Tick;
            springboard.Sprung += springboard_Sprung;
            // Used as both the width and the height of the marker.
            anchorJointRadius = 15;

            CreateAnchorCanvas();
            CreateBoardCanvas();
            CreateAnchorJoint();
            CreateStoryboard();
        }

        private void CreateBoardCanvas()
        {
            boardCanvas = new Canvas();
            // A centered origin makes rotation turn the board about its middle.
            boardCanvas.RenderTransformOrigin = new System.Windows.Point(.5, .5);
            boardCanvas.Visibility = Visibility.Visible;
            boardCanvas.Width = ConvertUnits.ToDisplayUnits(springboard.BoardSize.X);
            boardCanvas.Height = ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y);

            //main board
            Rectangle rect1 = new Rectangle();
            // The main board takes 97% of the length and leaves 3% for a tip. With BoardSize.X of
            // 2, that is 1.94 for the body and .06 for the tip before conversion to display units.
            rect1.Width = ConvertUnits.ToDisplayUnits(springboard.BoardSize.X*(1 - tipFraction));
            rect1.Height = ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y);
            rect1.Stroke = new SolidColorBrush(springboardStroke);
            rect1.Fill = new SolidColorBrush(springboardFill);
            // Facing right puts the body flush left; otherwise it is shifted right by one tip
            // width.
            if (springboard.IsFacingRight)
            {
                rect1.SetValue(Canvas.LeftProperty, (double) 0);
            }
            else
            {
                rect1.SetValue(Canvas.LeftProperty, Convert.ToDouble(ConvertUnits.ToDisplayUnits(springboard.BoardSize.X*tipFraction)));
            }
            boardCanvas.Children.Add(rect1);

            //tip1
            PointCollection tipPoints1 = new PointCollection();
            Polygon tip1 = new Polygon();
            tip1.Fill = new SolidColorBrush(tipFill);
            tip1.Stroke = new SolidColorBrush(tipStroke);
            tip1.StrokeThickness = tipStrokeThickness;
            // This tip runs from full height at its left edge to a band inset 20% top and bottom
            // at its right edge. With a board height of 1, the right edge spans .2 to .8.
            tipPoints1.Add(new System.Windows.Point(0, 0));
            tipPoints1.Add(new System.Windows.Point(ConvertUnits.ToDisplayUnits(tipFraction*springboard.BoardSize.X), ConvertUnits.ToDisplayUnits(tipInsetFraction*springboard.BoardSize.Y)));
            tipPoints1.Add(new System.Windows.Point(ConvertUnits.ToDisplayUnits(tipFraction*springboard.BoardSize.X), ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y - tipInsetFraction*springboard.BoardSize.Y)));
            tipPoints1.Add(new System.Windows.Point(0, ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y)));
            tip1.Points = tipPoints1;
            // Placed at the main board's width, which is its right end when the board starts at 0.
            tip1.SetValue(Canvas.LeftProperty, rect1.Width);
            boardCanvas.Children.Add(tip1);

            //tip2
            Polygon tip2 = new Polygon();
            tip2.Fill = new SolidColorBrush(tipFill);
            tip2.Stroke = new SolidColorBrush(tipStroke);
            tip2.StrokeThickness = tipStrokeThickness;
            tipPoints1 = new PointCollection();
            // Mirror of the first tip, narrow on the left and full height on the right. It is
            // always placed at the canvas's left edge.
            tipPoints1.Add(new System.Windows.Point(0, ConvertUnits.ToDisplayUnits(tipInsetFraction*springboard.BoardSize.Y)));
            tipPoints1.Add(new System.Windows.Point(ConvertUnits.ToDisplayUnits(tipFraction*springboard.BoardSize.X), 0));
            tipPoints1.Add(new System.Windows.Point(ConvertUnits.ToDisplayUnits(tipFraction*springboard.BoardSize.X), ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y)));
            tipPoints1.Add(new System.Windows.Point(0, ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y - tipInsetFraction*springboard.BoardSize.Y)));
            tip2.Points = tipPoints1;
            tip2.SetValue(Canvas.LeftProperty, (double) 0);
            boardCanvas.Children.Add(tip2);

            //add to canvas
            canvas.Children.Add(boardCanvas);
        }


        private void CreateAnchorCanvas()
        {
            anchorCanvas = new Canvas();
            anchorCanvas.RenderTransformOrigin = new System.Windows.Point(.5, .5);
            anchorCanvas.Visibility = Visibility.Visible;
            anchorCanvas.Background = new SolidColorBrush(Colors.DarkGray);
            anchorCanvas.Width = ConvertUnits.ToDisplayUnits(springboard.AnchorSize.X);
            anchorCanvas.Height = ConvertUnits.ToDisplayUnits(springboard.AnchorSize.Y);
            // Added to the canvas before the board, so the board draws over it.
            canvas.Children.Add(anchorCanvas);

            //add screws
            Ellipse[] screws = new Ellipse[4];
            for (int i = 0; i < 4; i++)
            {
                screws[i] = new Ellipse();
                screws[i].Width = 3;
                screws[i].Height = 3;
                screws[i].Fill = new SolidColorBrush(Colors.Black);
            }

            // Subtracting half the 3-pixel screw size centers each screw on its offset point. With
            // an anchor 40 wide, the left screws sit at 6 - 1.5 = 4.5 and the right ones at 40 - 6
            // - 1.5 = 32.5.
            double halfSize = screws[0].Width/2;

            anchorCanvas.Children.Add(screws[0]);
            screws[0].SetValue(Canvas.LeftProperty, anchorCanvas.Width*anchorScrewOffset - halfSize);
            screws[0].SetValue(Canvas.TopProperty, anchorCanvas.Height*anchorScrewOffset - halfSize);

            anchorCanvas.Children.Add(screws[1]);
            screws[1].SetValue(Canvas.LeftProperty, anchorCanvas.Width - (anchorCanvas.Width*anchorScrewOffset) - halfSize);
            screws[1].SetValue(Canvas.TopProperty, anchorCanvas.Height*anchorScrewOffset - halfSize);

            anchorCanvas.Children.Add(screws[2]);
            screws[2].SetValue(Canvas.LeftProperty, anchorCanvas.Width*anchorScrewOffset - halfSize);
            screws[2].SetValue(Canvas.TopProperty, anchorCanvas.Height - (anchorCanvas.Height*anchorScrewOffset) - halfSize);

            anchorCanvas.Children.Add(screws[3]);
            screws[3].SetValue(Canvas.LeftProperty, anchorCanvas.Width - (anchorCanvas.Width*anchorScrewOffset) - halfSize);
            screws[3].SetValue(Canvas.TopProperty, anchorCanvas.Height - (anchorCanvas.Height*anchorScrewOffset) - halfSize);

            // Positioned once here from the anchor body's pose; Draw does not move it again.
            RenderHelper.RenderFrameworkElement(anchorCanvas, ConvertUnits.ToDisplayUnits(springboard.anchorAppendage.Body.Position), springboard.anchorAppendage.Body.Rotation);
        }


        private void CreateAnchorJoint()
        {
            // Each instance needs its own name because the storyboard finds the marker by name.
            anchorJointEllipseName = "AnchorJointEllipse" + NextId().ToString();
            anchorJointEllipse = new Ellipse();
            anchorJointEllipse.SetValue(FrameworkElement.NameProperty, anchorJointEllipseName);
            anchorJointEllipse.Width = anchorJointRadius;
            anchorJointEllipse.Height = anchorJointRadius;
            anchorJointEllipse.Stroke = new SolidColorBrush(anchorJointStrokeColor);
            anchorJointEllipse.StrokeThickness = 1.5;
            anchorJointEllipse.Fill = new SolidColorBrush(anchorJointOnFillColor);
            canvas.Children.Add(anchorJointEllipse);
        }

        /// <summary>
        /// Moves the board to its body's position and rotation. It places the marker, with no
        /// rotation, at the world position of the anchor appendage's Anchor1.
        /// </summary>
        public void Draw(float interpolationFactor)
        {
            RenderHelper.RenderFrameworkElement(boardCanvas, ConvertUnits.ToDisplayUnits(springboard.boardAppendage.Body.Position), springboard.boardAppendage.Body.Rotation);
            RenderHelper.RenderFrameworkElement(anchorJointEllipse, ConvertUnits.ToDisplayUnits(springboard.anchorAppendage.Body.GetWorldPosition(springboard.anchorAppendage.Anchor1)), 0);
        }


        private void springboard_Sprung(object sender, EventArgs e)
        {
            FadeAnchor();
        }

        private void FadeAnchor()
        {
            // Sprung events that arrive during the window after Reset start no fade.
            if (resetting) return;

            // Any earlier entry under this key is removed first, because adding a duplicate key to
            // a resource dictionary throws.
            if (canvas.Resources.Contains(uniqueName)) canvas.Resources.Remove(uniqueName);
            // Putting the storyboard in the canvas's resources lets its target name resolve
            // against the marker in that canvas.
            canvas.Resources.Add(uniqueName, storyboard);
            storyboard.Completed += storyboard_Completed;
            storyboard.Begin();
        }

        public void Reset()
        {
            // Blocks fades until resetTimer ticks and restores the marker's colors with new
            // brushes. It then swaps in a freshly built storyboard for the next fade.
            resetting = true;
            resetTimer.Start();
            anchorJointEllipse.Stroke = new SolidColorBrush(anchorJointStrokeColor);
            anchorJointEllipse.Fill = new SolidColorBrush(anchorJointOnFillColor);
            storyboard.Stop();
            CreateStoryboard();
        }

        /// <summary>
        /// Builds a one-pass animation with no auto-reverse. It changes the color of the marker's
        /// fill brush from the on color to the off color over 500 ms, finding the marker by the
        /// name set in CreateAnchorJoint.
        /// </summary>
        private void CreateStoryboard()
        {
            Color from = anchorJointOnFillColor;
            Color to = anchorJointOffFillColor;

            //create the storyboard and animation
            storyboard = new Storyboard();
            storyboard.AutoReverse = false;
            storyboard.RepeatBehavior = new RepeatBehavior(1);
            ColorAnimation animation = new ColorAnimation();
            animation.SetValue(Storyboard.TargetNameProperty, anchorJointEllipseName);
            PropertyPath propertyPath = new PropertyPath("(Shape.Fill).(SolidColorBrush.Color)");
            animation.SetValue(Storyboard.TargetPropertyProperty, propertyPath);
            animation.From = from;
            animation.To = to;
            animation.Duration = new Duration(new TimeSpan(0, 0, 0, 0, 500));
            storyboard.Children.Add(animation);
        }

        private void storyboard_Completed(object sender, EventArgs e)
        {
            // Stopping a storyboard drops the animated value, so the off color is set directly
            // first to keep it on the marker.
            anchorJointEllipse.Fill = new SolidColorBrush(anchorJointOffFillColor);
            (sender as Storyboard).Stop();
            // Frees the key so the next FadeAnchor can add a storyboard again.
            canvas.Resources.Remove(uniqueName);
        }


        private void resetTimer_Tick(object sender, EventArgs e)
        {
            // Stopped here so the timer fires once per Reset, ending the blocking window.
            resetTimer.Stop();
            resetting = false;
        }
    }
}
