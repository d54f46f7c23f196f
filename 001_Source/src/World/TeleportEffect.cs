/*
 * Plays a short burst of particles at a given position. Initialize builds pools of 300 circle-body
 * particles and matching ellipse views on the layout canvas, then creates one emitter bound to
 * them. Play repositions and retunes that same emitter and starts it. Update and Draw then advance
 * and render it each frame.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ParticleSystem;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.World
{
    public class TeleportEffect
    {
        private Canvas layoutRoot;
        public Canvas LayoutRoot
        {
            get { return layoutRoot; }
            set { layoutRoot = value; }
        }

        private ParticlePool particlePool;
        private ParticleViewPool particleViewPool;
        protected ParticleEmitter particleEmitter;

        /// <summary>
        /// LayoutRoot must be assigned first, because the view pool is created on that canvas.
        /// Play, Update and Draw use the emitter that exists only after this runs.
        /// </summary>
        public void Initialize()
        {
            InitializePools();
            InitializeParticleEmitters();
        }

        private void InitializePools()
        {
            particlePool = ParticlePoolFactory.Instance.
                CreateCircleBodyParticlePool(Game.Instance.PhysicsSimulator, 300, 1.0f, .075f, .04f,
                                             true);
            particleViewPool = ParticlePoolViewFactory.Instance.
                CreateEllipseParticleViewPool(layoutRoot, 300, 1.0f, 2.0f, 1.0f, 2.0f,
                                              Color.FromArgb(200, 0, 00, 0),Color.FromArgb(150, 0, 0, 0));
        }

        public void InitializeParticleEmitters()
        {
            particleEmitter = new ParticleEmitter();
            particleEmitter.Position = ConvertUnits.ToSimUnits(600, 500);
            particleEmitter.Direction = new Vector2(-1, -1.5f);
            particleEmitter.LifeTimeVariance = .10f;
            particleEmitter.Initialize(particlePool, particleViewPool, Game.Instance.PhysicsSimulator);
        }

        /// <summary>
        /// Each call rewrites the position and all burst settings on the single emitter. Direction
        /// and LifeTimeVariance from creation are kept.
        /// </summary>
        public void Play(Vector2 position)
        {
            particleEmitter.Position = position;
            particleEmitter.Power = 0.005f;
            particleEmitter.PowerVariance = 0.003f;
            particleEmitter.Rate = 400;
            particleEmitter.LifeTime = 0.75f;
            particleEmitter.Duration = 0.2f;
            particleEmitter.DirectionVariance = 3.14f;
            particleEmitter.PositionVariance = new Vector2(0.2f, 0.2f);
            particleEmitter.Start();
        }

        public void Update(TimeSpan elapsedTime)
        {
            particleEmitter.Update(elapsedTime);
        }

        /// <summary>
        /// The elapsed time is not passed on; the emitter draws its current state.
        /// </summary>
        public void Draw(TimeSpan elapsedTime)
        {
            particleEmitter.Draw();
        }
    }
}
