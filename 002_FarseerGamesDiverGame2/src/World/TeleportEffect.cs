/*
 * Drives a short particle burst. Initialize builds a physics particle pool in the game's simulator
 * and an ellipse view pool in LayoutRoot, then one emitter bound to both. LayoutRoot must be set
 * before Initialize. Play moves the emitter to the given position, applies its burst settings and
 * starts it; Update and Draw then have to be called each frame to advance and render the
 * particles.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ParticleSystem;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame2.World
{
    public class TeleportEffect
    {
        private Canvas layoutRoot;
        private ParticlePool particlePool;
        private ParticleViewPool particleViewPool;
        protected ParticleEmitter particleEmitter;

        #region Properties

        public Canvas LayoutRoot
        {
            get { return layoutRoot; }
            set { layoutRoot = value; }
        }

        #endregion

        public void Initialize()
        {
            // Pools come first because the emitter is initialized against them.
            InitializePools();
            InitializeParticleEmitters();
        }

        private void InitializePools()
        {
            particlePool = ParticlePoolFactory.Instance.CreateCircleBodyParticlePool(Game.Instance.PhysicsSimulator, 300, 1f, .075f, .04f, true);
            particleViewPool = ParticlePoolViewFactory.Instance.CreateEllipseParticleViewPool(layoutRoot, 300, 1f, 2f, 1f, 2f, Color.FromArgb(200, 0, 0, 0), Color.FromArgb(150, 0, 0, 0));
        }

        public void InitializeParticleEmitters()
        {
            particleEmitter = new ParticleEmitter();
            // Starting position from display coordinates (600, 500) converted to simulation units;
            // Play replaces it.
            particleEmitter.Position = ConvertUnits.ToSimUnits(600, 500);
            particleEmitter.Direction = new Vector2(-1, -1.5f);
            particleEmitter.LifeTimeVariance = .1f;
            particleEmitter.Initialize(particlePool, particleViewPool, Game.Instance.PhysicsSimulator);
        }

        public void Play(Vector2 position)
        {
            // All settings are applied again on every Play, so each call starts a burst with
            // Duration .2 and Rate 400 at the given position.
            particleEmitter.Position = position;
            particleEmitter.Power = .05f;
            particleEmitter.PowerVariance = .003f;
            particleEmitter.Rate = 400;
            particleEmitter.LifeTime = .75f;
            particleEmitter.Duration = .2f;
            particleEmitter.DirectionVariance = 3.14f;
            particleEmitter.PositionVariance = new Vector2(.2f, .2f);
            particleEmitter.Start();
        }

        public void Update(TimeSpan elapsedTime)
        {
            particleEmitter.Update(elapsedTime);
        }

        public void Draw(float interpolationFactor)
        {
            particleEmitter.Draw();
        }
    }
}
