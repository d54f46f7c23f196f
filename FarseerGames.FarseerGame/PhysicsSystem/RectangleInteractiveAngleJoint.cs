using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// A mouse-driven joint between two bodies: a pin at Anchor, an angle joint whose target is blended from the
    /// four corner angles of the input rectangle Min..Max (Angle1 at Min.X,Min.Y; Angle2 at Max.X,Min.Y;
    /// Angle3 at Max.X,Max.Y; Angle4 at Min.X,Max.Y), and an angle limit joint (AngleMin..AngleMax, disabled at start).
    /// </summary>
    public class RectangleInteractiveAngleJoint
    {
        #region private members
        private RevoluteJoint revoluteJoint;
        private AngleJoint angleJoint;
        private AngleLimitJoint angleLimitJoint;
        #endregion

        #region public properties
        public Vector2 Min { get; set; }
        public Vector2 Max { get; set; }
        /// <summary>World position of the pin.</summary>
        public Vector2 Anchor { get; set; }
        public float Angle1 { get; set; }
        public float Angle2 { get; set; }
        public float Angle3 { get; set; }
        public float Angle4 { get; set; }
        public float AngleMin { get; set; }
        public float AngleMax { get; set; }
        public Body Body1 { get; set; }
        public Body Body2 { get; set; }

        public AngleJoint AngleJoint
        {
            get { return angleJoint; }
        }

        public AngleLimitJoint AngleLimitJoint
        {
            get { return angleLimitJoint; }
        }
        #endregion

        #region public methods
        public void LoadPhysics(PhysicsSimulator physicsSimulator)
        {
            revoluteJoint = new RevoluteJoint(Body1, Body2, Anchor);
            angleJoint = new AngleJoint(Body1, Body2);
            angleLimitJoint = new AngleLimitJoint(Body1, Body2, AngleMin, AngleMax);
            angleLimitJoint.Enabled = false;
            physicsSimulator.Add(revoluteJoint);
            physicsSimulator.Add(angleJoint);
            physicsSimulator.Add(angleLimitJoint);
        }

        /// <summary>Sets the angle joint's target from the input point (sim units), clamped to the rectangle.</summary>
        public void CalculateJoint(float mouseX, float mouseY)
        {
            float u = Max.X != Min.X ? MathHelper.Clamp((mouseX - Min.X) / (Max.X - Min.X), 0, 1) : 0;
            float v = Max.Y != Min.Y ? MathHelper.Clamp((mouseY - Min.Y) / (Max.Y - Min.Y), 0, 1) : 0;
            float top = MathHelper.Lerp(Angle1, Angle2, u);
            float bottom = MathHelper.Lerp(Angle4, Angle3, u);
            angleJoint.TargetAngle = MathHelper.Lerp(top, bottom, v);
        }
        #endregion
    }
}
