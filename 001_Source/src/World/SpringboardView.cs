/*
 * Draws a Springboard on a System.Windows canvas and animates its anchor joint. Set Canvas and
 * Springboard, and initialize the Springboard, before calling Initialize. Initialize builds a
 * screwed anchor plate, rendered once at the static anchor body, then a board canvas with a
 * tapered tip and a joint ellipse, and subscribes to Sprung. On Sprung, a storyboard fades the
 * joint from green to grey over half a second. Draw, called per frame, moves the board canvas to
 * the board body's position and rotation and the ellipse to the anchor's joint point. Reset
 * restores the green joint and ignores Sprung for one second.
 */
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Dynamics;
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame.RenderSystem;
using FarseerGames.FarseerPhysics;
using System.Windows.Media.Animation;
using FarseerGames.DiverGame.World;
using System.Windows.Threading;

namespace FarseerGames.DiverGame.World
{
    public class SpringboardView
    {
        private Springboard springboard;
        /// <summary>
        /// Screws sit this fraction of the plate's width and height in from each corner.
        /// </summary>
        private float anchorScrewOffset = .15f;
        private Canvas canvas;
        internal Canvas boardCanvas;
        internal Canvas anchorCanvas;
        private float anchorJointRadius;
        /// <summary>
        /// Share of the board length taken by the tapered tip; the rectangle gets the remaining
        /// 97%.
        /// </summary>
        private float tipFraction = .03f;
        /// <summary>
        /// Share of the board height cut from the top and from the bottom at the narrow end of the
        /// tip.
        /// </summary>
        private float tipInsetFraction = .2f;

        private Color springboardStroke = Colors.Black;
        private Color springboardFill = Colors.Black;
        private Color tipFill = Colors.Black;
        private Color tipStroke = Colors.Black;
        private float tipStrokeThickness = 0;

        /// <summary>
        /// The joint is opaque green while armed and fades to mid grey once the board has sprung.
        /// </summary>
        private Color anchorJointOnFillColor = Color.FromArgb(255, 0, 255, 0);
        private Color anchorJointOffFillColor = Color.FromArgb(255, 100, 100, 100);
        private Color anchorJointStrokeColor = Colors.Black;

        /// <summary>
        /// Starts at -1 so the first NextId call returns 0; the counter is static, so every view
        /// gets a different ellipse name.
        /// </summary>
        private static int nextId = -1;
        /// <summary>
        /// A GUID per view, used as the key under which this view's storyboard is placed in the
        /// canvas resources, so several views on one canvas do not share a key.
        /// </summary>
        private string uniqueName;

        public static int NextId()
        {
            nextId++;
            return nextId;
        }

        public System.Windows.Shapes.Ellipse anchorJointEllipse;
        private Storyboard storyboard;

        /// <summary>
        /// Fires once, one second after Reset, to clear resetting.
        /// </summary>
        private DispatcherTimer resetTimer; 

        /// <summary>
        /// While true, Sprung does not start the fade, so board motion right after a Reset leaves
        /// the joint green.
        /// </summary>
        private bool resetting = false;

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

        private string anchorJointEllipseName;

        public SpringboardView()
        {
            uniqueName = System.Guid.NewGuid().ToString();
        }

        /// <summary>
        /// The order matters: CreateAnchorJoint assigns the ellipse name that CreateStoryboard
        /// targets, and CreateAnchorCanvas reads the anchor body, so the Springboard must already
        /// be initialized.
        /// </summary>
        public void Initialize()
        {
            resetTimer = new DispatcherTimer();
            resetTimer.Interval = new TimeSpan(0, 0, 0, 1);
            resetTimer.Tick += new EventHandler(resetTimer_Tick);
            springboard.Sprung += new System.EventHandler<System.EventArgs>(springboard_Sprung);
            
            anchorJointRadius = 15;

            CreateAnchorCanvas();
            CreateBoardCanvas();
            CreateAnchorJoint();
            CreateStoryboard();
        }

        /// <summary>
        /// Stops the timer so it runs once per Reset, then re-enables fading.
        /// </summary>
        void resetTimer_Tick(object sender, EventArgs e)
        {
            resetTimer.Stop();
            resetting = false;
        }

        void springboard_Sprung(object sender, System.EventArgs e)
        {
            FadeAnchor();
            
        }

        /// <summary>
        /// The animation finds the ellipse through its name, so the storyboard is placed in the
        /// resources of the canvas that holds the ellipse.
        /// </summary>
        private void FadeAnchor()
        {
            if (resetting) return;

            // An earlier storyboard can still be registered under this key, for instance one
            // stopped by Reset before it completed, so it is removed before the Add.
            if(canvas.Resources.Contains(uniqueName))
                canvas.Resources.Remove(uniqueName);

            canvas.Resources.Add(uniqueName, storyboard);

            storyboard.Completed += new EventHandler(storyboard_Completed);
            storyboard.Begin();
        }

        /// <summary>
        /// Restores the armed colours and replaces the storyboard with a fresh one; the timer keeps
        /// Sprung from starting the fade for the next second.
        /// </summary>
        public void Reset()
        {
            resetting = true;
            resetTimer.Start();
            anchorJointEllipse.Stroke = new SolidColorBrush(anchorJointStrokeColor);
            anchorJointEllipse.Fill = new SolidColorBrush(anchorJointOnFillColor);
            storyboard.Stop();
            CreateStoryboard();
        }

        /// <summary>
        /// Builds a one-shot, non-reversing 500 ms colour animation from the on colour to the off
        /// colour on the ellipse's brush colour.
        /// </summary>
        private void CreateStoryboard()
        {
            Color color1 = anchorJointOnFillColor;
            Color color2 = anchorJointOffFillColor;

            storyboard = new Storyboard();
            storyboard.AutoReverse = false;
            storyboard.RepeatBehavior = new RepeatBehavior(1);

            ColorAnimation myColorAnimation = new ColorAnimation();

            Storyboard.SetTargetName(myColorAnimation, anchorJointEllipseName);

            // Note: The path to the Fill property requires enclosing 
            // parantheses because it contains a period (.) character.
            PropertyPath pp = new PropertyPath("(Shape.Fill).(SolidColorBrush.Color)");
            Storyboard.SetTargetProperty(myColorAnimation, pp);
            
            myColorAnimation.From = color1;
            myColorAnimation.To = color2;
            myColorAnimation.Duration = new Duration(new System.TimeSpan(0, 0, 0, 0, 500));

            storyboard.Children.Add(myColorAnimation);
        }

        /// <summary>
        /// The grey brush is assigned before Stop so the ellipse stays grey once the animation
        /// ends, and the storyboard is then taken out of the resources until the next fade.
        /// </summary>
        void storyboard_Completed(object sender, EventArgs e)
        {
            anchorJointEllipse.Fill = new SolidColorBrush(anchorJointOffFillColor);
            (sender as Storyboard).Stop();
            canvas.Resources.Remove(uniqueName);
        }

        /// <summary>
        /// The board canvas spans the full board size, with a rectangle for the body plus two tip
        /// trapezoids, one at each end.
        /// </summary>
        private void CreateBoardCanvas()
        {
            boardCanvas = new Canvas();
            // Centring the transform origin makes any render transform rotate the board about its
            // centre.
            boardCanvas.RenderTransformOrigin = new Point(.5,.5);
            boardCanvas.Visibility = Visibility.Visible;
            boardCanvas.Width = ConvertUnits.ToDisplayUnits(springboard.BoardSize.X) ;
            boardCanvas.Height = ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y);
            
            Rectangle rectangle = new Rectangle();
            // Example: a board 4 units long gives a tip 0.12 units long and a rectangle 3.88 units
            // long, both in display units.
            rectangle.Width = ConvertUnits.ToDisplayUnits(springboard.BoardSize.X * (1 - tipFraction));
            rectangle.Height = ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y);
            rectangle.Stroke = new SolidColorBrush(springboardStroke);
            rectangle.Fill = new SolidColorBrush(springboardFill);

            // Facing left, the rectangle is shifted right by the tip length so the free end at the
            // left is left open for a tip.
            if (springboard.IsFacingRight)
            {
                rectangle.SetValue(Canvas.LeftProperty, 0.0);
            }
            else
            {
                rectangle.SetValue(Canvas.LeftProperty,Convert.ToDouble( ConvertUnits.ToDisplayUnits( springboard.BoardSize.X * tipFraction)));
            }

            boardCanvas.Children.Add(rectangle);

            // This trapezoid narrows from full height at its left edge to the middle 60% of the
            // height at its right edge and is placed where the rectangle ends; facing left, that
            // spot lies over the rectangle's right end.
            PointCollection points = new PointCollection();
            Polygon polygon = new Polygon();
            polygon.Fill = new SolidColorBrush(tipFill);
            polygon.Stroke = new SolidColorBrush(tipStroke);
            polygon.StrokeThickness = tipStrokeThickness;
            points.Add(new Point(0, 0));
            points.Add(new Point(ConvertUnits.ToDisplayUnits( tipFraction * springboard.BoardSize.X), ConvertUnits.ToDisplayUnits(tipInsetFraction * springboard.BoardSize.Y) ));
            points.Add(new Point(ConvertUnits.ToDisplayUnits( tipFraction * springboard.BoardSize.X),ConvertUnits.ToDisplayUnits( springboard.BoardSize.Y - tipInsetFraction * springboard.BoardSize.Y) ));
            points.Add(new Point(0, ConvertUnits.ToDisplayUnits( springboard.BoardSize.Y)));
            polygon.Points = points;
            polygon.SetValue(Canvas.LeftProperty, rectangle.Width);
            boardCanvas.Children.Add(polygon);

            // The mirror trapezoid, widening to the right, always sits at the far left; facing
            // right, it lies over the rectangle's left end, and the colours match, so only the
            // free end shows a tip.
            Polygon polygon2 = new Polygon();
            polygon2.Fill = new SolidColorBrush(tipFill);
            polygon2.Stroke = new SolidColorBrush(tipStroke);
            polygon2.StrokeThickness = tipStrokeThickness;
            points = new PointCollection();
            points.Add(new Point(0, ConvertUnits.ToDisplayUnits( tipInsetFraction * springboard.BoardSize.Y)));
            points.Add(new Point(ConvertUnits.ToDisplayUnits(tipFraction * springboard.BoardSize.X), 0));
            points.Add(new Point(ConvertUnits.ToDisplayUnits( tipFraction * springboard.BoardSize.X), ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y)));
            points.Add(new Point(0, ConvertUnits.ToDisplayUnits(springboard.BoardSize.Y - tipInsetFraction * springboard.BoardSize.Y)));
            polygon2.Points = points;
            polygon2.SetValue(Canvas.LeftProperty, 0.0);
            boardCanvas.Children.Add(polygon2);

            canvas.Children.Add(boardCanvas);
        }

        /// <summary>
        /// The anchor plate is drawn once here at the anchor body's position and rotation; Draw
        /// does not update it again.
        /// </summary>
        private void CreateAnchorCanvas()
        {
            anchorCanvas = new Canvas();
            anchorCanvas.RenderTransformOrigin = new Point(.5, .5);
            anchorCanvas.Visibility = Visibility.Visible;
            anchorCanvas.Background = new SolidColorBrush(Colors.DarkGray);
            anchorCanvas.Width = ConvertUnits.ToDisplayUnits(springboard.AnchorSize.X);
            anchorCanvas.Height = ConvertUnits.ToDisplayUnits(springboard.AnchorSize.Y);
            canvas.Children.Add(anchorCanvas);

            Ellipse[] ellipse = new Ellipse[4];
            for (int i = 0; i < 4; i++)
            {
                ellipse[i] = new Ellipse();
                ellipse[i].Width = 3;
                ellipse[i].Height = 3;
                ellipse[i].Fill = new SolidColorBrush(Colors.Black);
            }
            // Subtracting half the 3 px width centres each screw on its point: on a plate 100 px
            // wide, the left screws sit at 13.5 and the right ones at 83.5.
            double offset = ellipse[0].Width / 2;

            
            anchorCanvas.Children.Add(ellipse[0]);
            ellipse[0].SetValue(Canvas.LeftProperty, anchorCanvas.Width*anchorScrewOffset-offset);
            ellipse[0].SetValue(Canvas.TopProperty, anchorCanvas.Height*anchorScrewOffset - offset);

            anchorCanvas.Children.Add(ellipse[1]);
            ellipse[1].SetValue(Canvas.LeftProperty, anchorCanvas.Width - anchorCanvas.Width * anchorScrewOffset -offset);
            ellipse[1].SetValue(Canvas.TopProperty, anchorCanvas.Height * anchorScrewOffset - offset);

            anchorCanvas.Children.Add(ellipse[2]);
            ellipse[2].SetValue(Canvas.LeftProperty, anchorCanvas.Width * anchorScrewOffset - offset);
            ellipse[2].SetValue(Canvas.TopProperty, anchorCanvas.Height - anchorCanvas.Height * anchorScrewOffset - offset );

            anchorCanvas.Children.Add(ellipse[3]);
            ellipse[3].SetValue(Canvas.LeftProperty, anchorCanvas.Width - anchorCanvas.Width * anchorScrewOffset - offset);
            ellipse[3].SetValue(Canvas.TopProperty, anchorCanvas.Height - anchorCanvas.Height * anchorScrewOffset - offset);

            RenderHelper.RenderFrameworkElement(anchorCanvas, ConvertUnits.ToDisplayUnits(springboard.anchorAppendage.Body.Position), springboard.anchorAppendage.Body.Rotation);
        }

        /// <summary>
        /// The ellipse is given a name through NameProperty so the storyboard can target it by
        /// name.
        /// </summary>
        private void CreateAnchorJoint()
        {
            anchorJointEllipseName = "AnchorJointEllipse" + NextId();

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
        /// Only the board and the joint ellipse move each frame; the board canvas follows the board
        /// body's centre and rotation.
        /// </summary>
        public void Draw(System.TimeSpan elapsedTime)
        {
            RenderHelper.RenderFrameworkElement(boardCanvas, ConvertUnits.ToDisplayUnits(springboard.boardAppendage.Body.Position), springboard.boardAppendage.Body.Rotation);
            // The ellipse is placed at the world position of the anchor's Anchor1 point and is
            // never rotated.
            RenderHelper.RenderFrameworkElement(anchorJointEllipse, ConvertUnits.ToDisplayUnits(springboard.anchorAppendage.Body.GetWorldPosition(springboard.anchorAppendage.Anchor1)),0);
        }
    }
}
