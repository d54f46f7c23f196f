/*
 * Runs bursts of particles borrowed from a shared body pool and drawn by a matching view pool,
 * both addressed by the same index. Initialize hands over the pools, and Start arms a burst.
 * Update ages the particles, returns expired ones to both pools and emits new ones while the burst
 * lasts. Draw places each living particle's ellipse at its body's position and colours it by its
 * age ratio.
 */
using System;
using System.Collections.Generic;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.ParticleSystem
{
    /// <summary>
    /// Emits particles from a pool in bursts: Rate particles per second for Duration seconds after Start,
    /// each launched with an impulse of Power along Direction (only its angle counts) and living LifeTime seconds.
    /// Variances are +/- ranges (DirectionVariance in radians).
    /// </summary>
    public class ParticleEmitter
    {
        #region Fields

        private ParticlePool particlePool;
        private ParticleViewPool particleViewPool;
        /// <summary>
        /// A fixed seed makes the sequence of variances repeat from run to run.
        /// </summary>
        private Random random = new Random(7);
        private List<Particle> particles = new List<Particle>();
        /// <summary>
        /// Seconds left in the current burst; zero or less means no emitting.
        /// </summary>
        private float emitTime;
        /// <summary>
        /// Fractional particles owed: only whole ones are emitted, and the remainder carries over
        /// to the next frame.
        /// </summary>
        private float toEmit;

        private class Particle
        {
            /// <summary>
            /// The same index is used in the body pool and the view pool, so the view pool needs at
            /// least as many ellipses as the body pool has bodies.
            /// </summary>
            public int Index;
            public float Age;
            public float LifeTime;
        }

        #endregion

        #region Properties

        public Vector2 Position { get; set; }

        public Vector2 PositionVariance { get; set; }

        public Vector2 Direction { get; set; }

        public float DirectionVariance { get; set; }

        public float Power { get; set; }

        public float PowerVariance { get; set; }

        public float Rate { get; set; }

        public float LifeTime { get; set; }

        public float LifeTimeVariance { get; set; }

        public float Duration { get; set; }

        #endregion

        #region Public Methods

        public void Initialize(ParticlePool particlePool, ParticleViewPool particleViewPool, PhysicsSimulator physicsSimulator)
        {
            this.particlePool = particlePool;
            this.particleViewPool = particleViewPool;
        }

        /// <summary>
        /// Begins a burst lasting Duration seconds.
        /// </summary>
        public void Start()
        {
            emitTime = Duration;
            toEmit = 0;
        }

        public void Update(TimeSpan elapsedTime)
        {
            float seconds = (float)elapsedTime.TotalSeconds;

            // Runs backwards so that RemoveAt does not skip the element after a removed one.
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                particles[i].Age += seconds;
                if (particles[i].Age >= particles[i].LifeTime)
                {
                    particlePool.Release(particles[i].Index);
                    particleViewPool.Hide(particles[i].Index);
                    particles.RemoveAt(i);
                }
            }

            if (emitTime > 0)
            {
                // Only the part of the frame still inside the burst counts. For example, Rate 30
                // with 0.05 s of burst left but 0.1 s elapsed owes 1.5 particles, emits one and
                // keeps 0.5.
                toEmit += Rate * Math.Min(seconds, emitTime);
                emitTime -= seconds;
                for (; toEmit >= 1; toEmit--)
                {
                    Emit();
                }
            }
        }

        public void Draw()
        {
            foreach (Particle particle in particles)
            {
                particleViewPool.Show(particle.Index,
                                      ConvertUnits.ToDisplayUnits(particlePool.Bodies[particle.Index].Position),
                                      particle.Age / particle.LifeTime);
            }
        }

        #endregion

        #region Private Methods

        private void Emit()
        {
            int index = particlePool.Take();
            // When every pool body is taken, this particle is skipped and is not owed later.
            if (index < 0)
            {
                return;
            }

            Body body = particlePool.Bodies[index];
            body.ResetDynamics();
            body.Position = Position + new Vector2(PositionVariance.X * Variance(), PositionVariance.Y * Variance());
            body.Rotation = 0;
            body.Enabled = true;

            // Direction's length is ignored; only its angle is used, shifted by up to
            // DirectionVariance radians either way.
            double angle = Math.Atan2(Direction.Y, Direction.X) + DirectionVariance * Variance();
            float impulse = Power + PowerVariance * Variance();
            body.ApplyImpulse(new Vector2((float)Math.Cos(angle) * impulse, (float)Math.Sin(angle) * impulse));

            Particle particle = new Particle();
            particle.Index = index;
            // At least 0.01 s, so a large negative variance never gives a lifetime of zero or
            // less, and Draw's Age / LifeTime never divides by zero.
            particle.LifeTime = Math.Max(.01f, LifeTime + LifeTimeVariance * Variance());
            particles.Add(particle);
        }

        /// <summary>
        /// A random number in [-1, 1).
        /// </summary>
        private float Variance()
        {
            return (float)(random.NextDouble() * 2 - 1);
        }

        #endregion
    }
}
