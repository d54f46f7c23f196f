using System;
using System.Windows.Controls;
using FarseerGames.DiverGame2.World;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame2.GameObjects
{
    /// <summary>
    /// Stores the state of a springboard.
    /// </summary>
    public class SpringboardState
    {
        /// <summary>
        /// Position and BoardSize are left at their default values here and must be supplied by the
        /// caller. IsFacingRight defaults to false, so the board faces left.
        /// </summary>
        public SpringboardState()
        {
            // The anchor is 20 by 20 pixels, converted to simulation units.
            AnchorSize = ConvertUnits.ToSimUnits(20, 20);
            BoardMass = 1f;
            DeadZone = 0.1f;
            PowerFactor = 4.0f;
            SpringConstant = 150;
            DampningConstant = 5;
            TargetAngle = 0;
        }

        /// <summary>
        /// Position of the springboard in simulation units.
        /// </summary>
        public Vector2 Position { get; set; }

        /// <summary>
        /// Size of the springboards in simulation units.
        /// </summary>
        public Vector2 BoardSize { get; set; }

        /// <summary>
        /// Size of the springboard anchor in simmulation units.
        /// </summary>
        public Vector2 AnchorSize { get; set; }

        /// <summary>
        /// Mass of the springboard in kilograms.
        /// </summary>
        public float BoardMass { get; set; }

        /// <summary>
        /// True if the springboard is facing to the right.  False if facing left.
        /// </summary>
        public bool IsFacingRight { get; set; }

        /// <summary>
        /// Any torque below this value will not move the springboard.
        /// </summary>
        public float DeadZone { get; set; }

        /// <summary>
        /// The power of the torque applied to the springboard when it is flexed.  Higher values
        /// will lead to the board's flex animation responding quicker when the user hits a key.
        /// </summary>
        public float PowerFactor { get; set; }

        /// <summary>
        /// Higher values will result in the springboard flexing faster.
        /// </summary>
        public float SpringConstant { get; set; }

        /// <summary>
        /// Higher values will result in the springboard flex slowing faster once the springboard
        /// has begun to flex.  Lower values will result in the board exhibiting more elasticity.
        /// </summary>
        public float DampningConstant { get; set; }

        /// <summary>
        /// Target angle the springboard is moving towards.  Used only while the springboard is
        /// flexing, at other times this value is ignored.
        /// </summary>
        public float TargetAngle { get; set; }
    }

    /// <summary>
    /// This game object includes the springboard the diver jumps from.
    /// </summary>
    public class SpringboardGameObject
    {
        /// <summary>
        /// Gets the object that defines the springboard's physical model.
        /// </summary>
        public Springboard Springboard { get; private set; }

        /// <summary>
        /// Gets the object that draws the springboard.
        /// </summary>
        public SpringboardView SpringboardView { get; private set; }

        /// <summary>
        /// Initializes instance.
        /// </summary>
        public SpringboardGameObject()
        {
            // Both parts are created up front so that SetState and GetState work before
            // Initialize.
            Springboard = new Springboard();
            SpringboardView = new SpringboardView();
        }

        /// <summary>
        /// Sets the properties of the springboard.
        /// </summary>
        /// <param name="state">Springboard properties.</param>
        public void SetState(SpringboardState state)
        {
            // Call this before Initialize so that the physics model is built from these values.
            Springboard.BoardSize = state.BoardSize;
            Springboard.BoardMass = state.BoardMass;
            Springboard.AnchorSize = state.AnchorSize;
            Springboard.DeadZone = state.DeadZone;
            Springboard.PowerFactor = state.PowerFactor;
            Springboard.IsFacingRight = state.IsFacingRight;
            Springboard.SpringConstant = state.SpringConstant;
            Springboard.DampningConstant = state.DampningConstant;
            Springboard.Position = state.Position;
            Springboard.TargetAngle = state.TargetAngle;
        }

        /// <summary>
        /// Retrieves the properties of the springboard.
        /// </summary>
        /// <returns>Springboard properties.</returns>
        public SpringboardState GetState()
        {
            // The constructor's defaults are all overwritten below, so the result mirrors the
            // springboard and can be passed back to SetState.
            SpringboardState state = new SpringboardState();
            state.BoardSize = Springboard.BoardSize;
            state.BoardMass = Springboard.BoardMass;
            state.AnchorSize = Springboard.AnchorSize;
            state.DeadZone = Springboard.DeadZone;
            state.PowerFactor = Springboard.PowerFactor;
            state.IsFacingRight = Springboard.IsFacingRight;
            state.SpringConstant = Springboard.SpringConstant;
            state.DampningConstant = Springboard.DampningConstant;
            state.Position = Springboard.Position;
            state.TargetAngle = Springboard.TargetAngle;

            return state;
        }

        /// <summary>
        /// Initializes the springboard and its view.  In addition to being called once at the start
        /// of the level, this regular method should be called whenever the springboard is
        /// added back into the world after having been removed.
        /// </summary>
        /// <param name="layoutRoot">Root element of the layout.</param>
        public void Initialize(Canvas layoutRoot)
        {
            // The view needs its canvas and a springboard that has already been initialized before
            // its own Initialize runs; keep this order.
            SpringboardView.Canvas = layoutRoot;

            Springboard.Initialize(Game.Instance.PhysicsSimulator);
            SpringboardView.Springboard = Springboard;
            SpringboardView.Initialize();
        }

        /// <summary>
        /// Resets the springboard.
        /// </summary>
        public void Reset()
        {
            // The physics model is reset first, then the view that draws it.
            Springboard.Reset();
            SpringboardView.Reset();
        }

        /// <summary>
        /// Updates the springboards.
        /// </summary>
        /// <param name="elapsedTime">Time since the last update.</param>
        public void Update(TimeSpan elapsedTime)
        {
            Springboard.Update(elapsedTime);
        }

        /// <summary>
        /// Draws the springboard.
        /// </summary>
        /// <param name="interpolationFactor">
        /// Interpolation factor to use when interpolating the objects position.
        /// </param>
        public void Draw(float interpolationFactor)
        {
            // The factor goes only to the view; the physics is advanced in Update.
            SpringboardView.Draw(interpolationFactor);
        }
    }
}
