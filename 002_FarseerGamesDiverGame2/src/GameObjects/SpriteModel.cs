/*
 * Builds a composed render transform from a position, an offset and an angle. Initialize creates
 * three transforms in the order origin translation, rotation, translation and groups them. Reading
 * Transform first copies the current Position, Angle and Offset into those transforms and then
 * returns the same group, so that a UI element holding the group picks up each update.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using FarseerGames.FarseerPhysics.Dynamics.Springs;

using FarseerGames.FarseerPhysics.Mathematics;

using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame.DrawingSystem;

namespace FarseerGames.DiverGame2.GameObjects
{
    public class SpriteModel
    {
        public Point Position { get; set; }
        public Point Offset { get; set; }
        /// <summary>
        /// Degrees, because the value goes straight to RotateTransform.Angle.
        /// </summary>
        public double Angle { get; set; }

        TranslateTransform _originTransform;
        RotateTransform _rotateTransform;
        TranslateTransform _translateTransform;
        TransformGroup _renderTransform;
        
        /// <summary>
        /// Initialize must come first, because the transforms are created there. Reading this
        /// property is what applies changes made to Position, Angle or Offset.
        /// </summary>
        public TransformGroup Transform
        {
            get 
            {
                SetTranslationMatrix();
                SetRotationMatrix();
                SetOriginMatrix();
                return _renderTransform;
            }
        }

        public SpriteModel()
        {
            Position = new Point(0,0);
            Offset = new Point(0,0);
            Angle = 0;
        }

        /// <summary>
        /// The group applies its children in order: the offset moves the chosen pivot to the
        /// origin, the rotation turns about that pivot, and the translation places it at Position.
        /// With Offset (-10,-5), Angle 90 and Position (100,50), the point (10,5) goes to (0,0),
        /// stays (0,0) when rotated, and ends at (100,50).
        /// </summary>
        public virtual void Initialize()
        {
            _originTransform = new TranslateTransform();
            _translateTransform = new TranslateTransform();
            _rotateTransform = new RotateTransform();

            SetOriginMatrix();
            
            _renderTransform = new TransformGroup();
            _renderTransform.Children.Add(_originTransform);
            _renderTransform.Children.Add(_rotateTransform);
            _renderTransform.Children.Add(_translateTransform);
        }

        /// <summary>
        /// Public so that an Offset change can be applied without reading Transform; the getter
        /// applies it again in any case.
        /// </summary>
        public void SetOriginMatrix()
        {
            _originTransform.X = Offset.X;
            _originTransform.Y = Offset.Y;
        }

        private void SetTranslationMatrix()
        {
            _translateTransform.X = Position.X;
            _translateTransform.Y = Position.Y;
        }

        private void SetRotationMatrix()
        {
            _rotateTransform.Angle = Angle;
        }
    }
}
