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
        private Random random = new Random(7);
        private List<Particle> particles = new List<Particle>();
        private float emitTime;
        private float toEmit;

        private class Particle
        {
            public int Index;
            public float Age;
            public float LifeTime;
        }

        #endregion

        #region Properties

        private Vector2 position;
        public Vector2 Position { get { return position; } set { position = value; } }

        private Vector2 positionVariance;
        public Vector2 PositionVariance { get { return positionVariance; } set { positionVariance = value; } }

        private Vector2 direction;
        public Vector2 Direction { get { return direction; } set { direction = value; } }

        private float directionVariance;
        public float DirectionVariance { get { return directionVariance; } set { directionVariance = value; } }

        private float power;
        public float Power { get { return power; } set { power = value; } }

        private float powerVariance;
        public float PowerVariance { get { return powerVariance; } set { powerVariance = value; } }

        private float rate;
        public float Rate { get { return rate; } set { rate = value; } }

        private float lifeTime;
        public float LifeTime { get { return lifeTime; } set { lifeTime = value; } }

        private float lifeTimeVariance;
        public float LifeTimeVariance { get { return lifeTimeVariance; } set { lifeTimeVariance = value; } }

        private float duration;
        public float Duration { get { return duration; } set { duration = value; } }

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
            emitTime = duration;
            toEmit = 0;
        }

        public void Update(TimeSpan elapsedTime)
        {
            float seconds = (float)elapsedTime.TotalSeconds;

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
                toEmit += rate * Math.Min(seconds, emitTime);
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
            if (index < 0)
            {
                return;
            }

            Body body = particlePool.Bodies[index];
            body.ResetDynamics();
            body.Position = position + new Vector2(positionVariance.X * Variance(), positionVariance.Y * Variance());
            body.Rotation = 0;
            body.Enabled = true;

            double angle = Math.Atan2(direction.Y, direction.X) + directionVariance * Variance();
            float impulse = power + powerVariance * Variance();
            body.ApplyImpulse(new Vector2((float)Math.Cos(angle) * impulse, (float)Math.Sin(angle) * impulse));

            Particle particle = new Particle();
            particle.Index = index;
            particle.LifeTime = Math.Max(.01f, lifeTime + lifeTimeVariance * Variance());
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
