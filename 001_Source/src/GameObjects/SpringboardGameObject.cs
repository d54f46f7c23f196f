/*
 * Pairs a springboard model with the view that renders it, so callers can configure, initialize,
 * step and draw it as one object. SpringboardState carries settings in and out. SetState copies
 * ten values onto the model, and GetState copies the same ten back into a fresh state. Initialize
 * connects the view to the canvas and to the model before the view initializes. Per-frame work is
 * split: Update only advances the model, and Draw only renders the view.
 */
using System.Windows;
using System.Windows.Controls;
using FarseerGames.DiverGame.World;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.GameObjects
{
    public class SpringboardGameObject
    {
        private Springboard springboard;
        public Springboard Springboard
        {
            get { return springboard; }
            private set { springboard = value; }
        }

        private SpringboardView springboardView;
        public SpringboardView SpringboardView
        {
            get { return springboardView; }
            private set { springboardView = value; }
        }

        /// <summary>
        /// Both parts exist from construction, so the properties are never null and SetState and
        /// GetState can be used before Initialize.
        /// </summary>
        public SpringboardGameObject()
        {
            Springboard = new Springboard();
            SpringboardView = new SpringboardView();
        }

        public void SetState(SpringboardState state)
        {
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
        /// Returns a new object on each call, so changes to the returned state do not reach the
        /// board unless it is passed back through SetState.
        /// </summary>
        public SpringboardState GetState()
        {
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
        /// The view gets its canvas and the physics-initialized model before its own Initialize
        /// call, so it starts with both in place.
        /// </summary>
        public void Initialize(Canvas layoutRoot)
        {
            SpringboardView.Canvas = layoutRoot;
            Springboard.Initialize(Game.Instance.PhysicsSimulator);
            SpringboardView.Springboard = Springboard;
            SpringboardView.Initialize();
        }

        public void Reset()
        {
            Springboard.Reset();
            SpringboardView.Reset();
        }
        
        public void Update(System.TimeSpan elapsedTime)
        {
            Springboard.Update(elapsedTime);
        }

        public void Draw(System.TimeSpan elapsedTime)
        {
            SpringboardView.Draw(elapsedTime);
        }

    }
}
