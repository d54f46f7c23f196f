/*
 * Produces the water splash for a dive. Two particle emitters, one spraying left and one right,
 * share a single particle pool and view pool. DoSplash sizes each side's spray and picks a splash
 * sound from a Score. LayoutRoot must be set before Initialize, because the view pool is created
 * on that canvas. Initialize must run before DoSplash, Update or Draw, since all three use the
 * emitters.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ParticleSystem;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.World
{
    public class Splash
    {
        private const float maxVelocityX = 5;
        private Canvas layoutRoot;
        private ParticlePool particlePool;
        private ParticleViewPool particleViewPool;
        protected ParticleEmitter particleEmitterLeft;
        protected ParticleEmitter particleEmitterRight;

        // Thresholds
        private float smallSplashThreshold = .2f;      // normalized to 0.0 to 1.0
        /// <summary>
        /// DoSplash compares scoreRatio with these two values: above 0.7 plays the large splash
        /// sound, above 0.2 the medium one, and anything lower the small one.
        /// </summary>
        private float mediumSplashThreshold = 0.7f;     // normalized to 0.0 to 1.0

        // Ranges around those thresholds
        private float minSplashLifeTime = .3f; // seconds
        /// <summary>
        /// Each min/max pair holds the value an emitter gets at splash strength 0 and at strength
        /// 1, with linear interpolation in between. Duration is 0.15 at both ends, so every splash
        /// lasts the same time.
        /// </summary>
        private float minSplashPower = .005f;
        private float minSplashPowerVariance = .001f;
        private float minSplashRate = 100;
        private float minSplashDuration = .15f;
        private float minSplashDirectionVariance = 0;
        private float minSplashXPositionVariance = 2;

        private float maxSplashLifeTime = 1.45f; // seconds
        private float maxSplashPower = .019f;
        private float maxSplashPowerVariance = .003f;
        private float maxSplashRate = 700;
        private float maxSplashDuration = .15f;
        private float maxSplashDirectionVariance = 0.1f;
        /// <summary>
        /// The X position variances are in display units. DoSplash converts them to simulation
        /// units and pairs them with a fixed vertical variance of 2.
        /// </summary>
        private float maxSplashXPositionVariance = 6;

        public Canvas LayoutRoot
        {
            get { return layoutRoot; }
            set { layoutRoot = value; }
        }

        public void Initialize()
        {
            InitializePools();
            InitializeParticleEmitters();
        }

        private void InitializePools()
        {
            // Both emitters take their particles from this one pool of 600, so a left and a right
            // splash share that budget.
            particlePool = ParticlePoolFactory.Instance.CreateCircleBodyParticlePool(Game.Instance.PhysicsSimulator,
                                                                                    600,
                                                                                    4,
                                                                                    .075f,
                                                                                    .04f,
                                                                                    false);


            // Particle views are ellipses created on LayoutRoot, which is why LayoutRoot has to be
            // set first. The two colors are white at alpha 150 and white at alpha 0.
            particleViewPool = ParticlePoolViewFactory.Instance.CreateEllipseParticleViewPool(LayoutRoot,
                                                                                              600,
                                                                                              3,
                                                                                              5,
                                                                                              3,
                                                                                              5,
                                                                                              Color.FromArgb(150, 255,
                                                                                                             255, 255),
                                                                                              Color.FromArgb(0, 255,
                                                                                                             255, 255));
        }

        /// <summary>
        /// Both emitters start at display point (600, 500), converted to simulation units, with
        /// mirrored horizontal directions. DoSplash moves them before each use. The pools must
        /// already exist, and Initialize ensures this by calling InitializePools first.
        /// </summary>
        public void InitializeParticleEmitters()
        {
            particleEmitterRight = new ParticleEmitter();
            particleEmitterRight.Position = ConvertUnits.ToSimUnits(600, 500);
            particleEmitterRight.Direction = new Vector2(1f, -1.5f);
            particleEmitterRight.LifeTimeVariance = .1f;
            particleEmitterRight.Initialize(particlePool, particleViewPool, Game.Instance.PhysicsSimulator);

            particleEmitterLeft = new ParticleEmitter();
            particleEmitterLeft.Position = ConvertUnits.ToSimUnits(600, 500);
            particleEmitterLeft.Direction = new Vector2(-1f, -1.5f);
            particleEmitterLeft.LifeTimeVariance = .1f;
            particleEmitterLeft.Initialize(particlePool, particleViewPool, Game.Instance.PhysicsSimulator);
        }

        public void DoSplash(Score score)
        {
            // The emitters sit either side of the entry point. Each is offset by half the
            // perpendicular velocity spread, capped at 0.5: a spread of 0.4 gives 0.2 each side,
            // and a spread of 3 gives 0.5.
            particleEmitterLeft.Position = score.Position - new Vector2(Math.Min(0.5f, score.VelocityPerpSpread / 2.0f), 0);
            particleEmitterRight.Position = score.Position + new Vector2(Math.Min(0.5f, score.VelocityPerpSpread / 2.0f), 0);

            //How much splash power will we have to the left and right splash generators
            // based on the perpendicular component of velocity
            float rightSplash, leftSplash;
            // The horizontal share of the entry velocity is split between the two sides, and the
            // side the diver moves toward gets more. For rawSplash 0.6, delta is 0.3, so right is
            // 0.8 and left is 0.2. A rawSplash of 0 takes the else branch and gives 0.5 each.
            float rawSplash = score.Velocity.X / score.Speed;   // -1.0 to +1.0
            if (rawSplash > 0)
            {
                float delta = MathHelper.Lerp(0.0f, 0.5f, rawSplash);
                rightSplash = 0.5f + delta;     // [0.5, 1.0]
                leftSplash = 0.5f - delta;      // [0.0, 0.5]
            }
            else
            {
                float   delta = MathHelper.Lerp(0.0f, 0.5f, -rawSplash);
                leftSplash = 0.5f + delta;
                rightSplash = 0.5f - delta;
            }

            // 10.0 undefined and represents a "bad" score
            const float scoreCeiling = 10;
            // A lower TotalScore gives a stronger splash. TotalScore 2 gives scoreRatio 0.8, and
            // TotalScore 10 gives 0, which drops both sides to the minimum settings. This method
            // does not clamp the ratio.
            float scoreRatio = (scoreCeiling - score.TotalScore) / scoreCeiling;
            leftSplash *= scoreRatio;
            rightSplash *= scoreRatio;

            // Each side's strength sets its emitter by interpolation. At strength 0.64, the right
            // power is 0.005 + 0.014 × 0.64 ≈ 0.01396 and the rate is 100 + 600 × 0.64 = 484.
            particleEmitterRight.Power = MathHelper.Lerp(minSplashPower, maxSplashPower, rightSplash);
            particleEmitterRight.PowerVariance = MathHelper.Lerp(minSplashPowerVariance, maxSplashPowerVariance, rightSplash);
            particleEmitterRight.Rate = MathHelper.Lerp(minSplashRate, maxSplashRate, rightSplash);
            particleEmitterRight.LifeTime = MathHelper.Lerp(minSplashLifeTime, maxSplashLifeTime, rightSplash);
            particleEmitterRight.Duration = MathHelper.Lerp(minSplashDuration, maxSplashDuration, rightSplash);
            particleEmitterRight.DirectionVariance = MathHelper.Lerp(minSplashDirectionVariance, maxSplashDirectionVariance, rightSplash);
            particleEmitterRight.PositionVariance = ConvertUnits.ToSimUnits(MathHelper.Lerp(minSplashXPositionVariance, maxSplashXPositionVariance, rightSplash), 2);

            particleEmitterLeft.Power = MathHelper.Lerp(minSplashPower, maxSplashPower, leftSplash);
            particleEmitterLeft.PowerVariance = MathHelper.Lerp(minSplashPowerVariance, maxSplashPowerVariance, leftSplash);
            particleEmitterLeft.Rate = MathHelper.Lerp(minSplashRate, maxSplashRate, leftSplash);
            particleEmitterLeft.LifeTime = MathHelper.Lerp(minSplashLifeTime, maxSplashLifeTime, leftSplash);
            particleEmitterLeft.Duration = MathHelper.Lerp(minSplashDuration, maxSplashDuration, leftSplash);
            particleEmitterLeft.DirectionVariance = MathHelper.Lerp(minSplashDirectionVariance, maxSplashDirectionVariance, leftSplash);
            particleEmitterLeft.PositionVariance = ConvertUnits.ToSimUnits(MathHelper.Lerp(minSplashXPositionVariance, maxSplashXPositionVariance, leftSplash), 2);

            particleEmitterLeft.Start();
            particleEmitterRight.Start();

            // The sound depends only on scoreRatio, not on the left/right split. The test is
            // strict, so TotalScore 3 gives exactly 0.7 and plays the medium splash.
            if (scoreRatio > mediumSplashThreshold)
            {
                Game.Instance.SoundPlayer.Play(DiverSounds.Name.LargeSplash, DiverSounds.Volume.SplashLarge);
            }
            else if (scoreRatio > smallSplashThreshold)
            {
                Game.Instance.SoundPlayer.Play(DiverSounds.Name.MediumSplash, DiverSounds.Volume.SplashMedium);
            }
            else
            {
                Game.Instance.SoundPlayer.Play(DiverSounds.Name.SmallSplash, DiverSounds.Volume.SplashSmall);
            }
        }

        public void Update(TimeSpan elapsedTime)
        {
            particleEmitterLeft.Update(elapsedTime);
            particleEmitterRight.Update(elapsedTime);
        }

        public void Draw(TimeSpan elapsedTime)
        {
            particleEmitterLeft.Draw();
            particleEmitterRight.Draw();
        }
    }
}
