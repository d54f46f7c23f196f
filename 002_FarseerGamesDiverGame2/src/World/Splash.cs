/*
 * Drives a two-sided water splash from two particle emitters that share one particle pool and one
 * view pool. LayoutRoot must be set and Initialize called before DoSplash, Update or Draw, because
 * Initialize builds the view pool on that canvas and then the emitters that draw from both pools.
 * DoSplash turns a Score into emitter settings: horizontal travel tilts the splash toward one
 * side, and a higher TotalScore makes it smaller. It then starts both emitters and plays a sound
 * sized to the splash.
 */
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ParticleSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace FarseerGames.DiverGame2.World
{
  /// <summary>
  /// Handles the simulation of splashes
  /// </summary>
  public class Splash
  {
    #region Properties

    private Canvas layoutRoot;
    public Canvas LayoutRoot
    {
      get { return layoutRoot; }
      set { layoutRoot = value; }
    }

    #endregion Properties

    #region public methods

    public void Initialize()
    {
      // The pools come first because each emitter's Initialize receives them.
      InitializePools();
      InitializeParticleEmitters();
    }

    #endregion public methods

    #region private methods

    private void InitializePools()
    {
      // Up to 600 particles, created against the game's physics simulator and shared by both
      // emitters; the view pool of the same size draws them as ellipses on LayoutRoot.
      particlePool = ParticlePoolFactory.Instance.CreateCircleBodyParticlePool(Game.Instance.PhysicsSimulator, 600, 4f, .075f, 0.04f, false);
      particleViewPool = ParticlePoolViewFactory.Instance.CreateEllipseParticleViewPool(LayoutRoot, 600, 3f, 7f, 3f, 7f, Color.FromArgb(150, 255, 255, 255), Color.FromArgb(0, 255, 255, 255));
    }

    public void InitializeParticleEmitters()
    {
      // Both emitters start at the same point and fire mirrored in x, at (1, -1.5) and (-1, -1.5);
      // DoSplash moves them apart before each splash.
      particleEmitterRight = new ParticleEmitter();
      particleEmitterRight.Position = ConvertUnits.ToSimUnits(600, 500);
      particleEmitterRight.Direction = new Vector2(1f, -1.5f);
      particleEmitterRight.LifeTimeVariance = 0.1f;
      particleEmitterRight.Initialize(particlePool, particleViewPool, Game.Instance.PhysicsSimulator);

      particleEmitterLeft = new ParticleEmitter();
      particleEmitterLeft.Position = ConvertUnits.ToSimUnits(600, 500);
      particleEmitterLeft.Direction = new Vector2(-1f, -1.5f);
      particleEmitterLeft.LifeTimeVariance = 0.1f;
      particleEmitterLeft.Initialize(particlePool, particleViewPool, Game.Instance.PhysicsSimulator);
    }

    /// <summary>
    /// Compared with splashPower in DoSplash to pick the sound: above 0.7 plays the large splash,
    /// above 0.2 the medium, otherwise the small.
    /// </summary>
    private float smallSplashThreshold = 0.2f;

    private float mediumSplashThreshold = 0.7f;
    protected ParticleEmitter particleEmitterLeft;
    protected ParticleEmitter particleEmitterRight;

    /// <summary>
    /// Each min/max pair is the range DoSplash lerps across for one emitter setting; duration is
    /// 0.2 at both ends, so it does not vary.
    /// </summary>
    private float minSplashLifeTime = 0.3f;

    private float minSplashPower = 0.07f;

    private float minSplashPowerVariance = 0.001f;

    private float minSplashRate = 100;

    private float minSplashDuration = 0.2f;

    private float minSplashDirectionVariance = 0f;

    private float minSplashXPositionVariance = 2f;

    private float maxSplashLifeTime = 1.45f;

    private float maxSplashPower = 0.25f;

    private float maxSplashPowerVariance = 0.003f;

    private float maxSplashRate = 700f;

    private float maxSplashDuration = 0.2f;

    private float maxSplashDirectionVariance = 0.4f;

    private float maxSplashXPositionVariance = 6f;

    private ParticlePool particlePool;

    private ParticleViewPool particleViewPool;

    private const float maxVelocityX = 5;

    public void DoSplash(Score score)
    {
      // Each emitter sits half of VelocityPerpSpread from the impact point, capped at 0.5, so the
      // two are at most 1 unit apart; a spread of 0.4 puts them 0.2 to either side.
      particleEmitterLeft.Position = score.Position - new Vector2(Math.Min(.5f, score.VelocityPerpSpread / 2f), 0);
      particleEmitterRight.Position = score.Position + new Vector2(Math.Min(.5f, score.VelocityPerpSpread / 2f), 0);

      float positionOffsetLeft;
      float positionOffsetRight;

      // Horizontal share of the speed: a positive value raises the right emitter's offset and a
      // negative value raises the left's, while 0 leaves both at 0.5. For example, 0.6 gives a
      // variance of 0.3, so right 0.8 and left 0.2. A Speed of 0 makes the float division yield
      // infinity or NaN instead of throwing.
      float positionMultiplier = score.Velocity.X / score.Speed;
      float positionVariance;
      if (positionMultiplier > 0)
      {
        positionVariance = MathHelper.Lerp(0, 0.5f, positionMultiplier);
        positionOffsetRight = 0.5f + positionVariance;
        positionOffsetLeft = 0.5f - positionVariance;
      }
      else
      {
        positionVariance = MathHelper.Lerp(0, 0.5f, -positionMultiplier);
        positionOffsetRight = 0.5f - positionVariance;
        positionOffsetLeft = 0.5f + positionVariance;
      }

      // TotalScore 0 gives power 1 and TotalScore 100 gives 0; in the example, TotalScore 50
      // scales the offsets to right 0.4 and left 0.1.
      float splashPower = (100f - score.TotalScore) / (100f);
      positionOffsetLeft *= splashPower;
      positionOffsetRight *= splashPower;

      // Each setting lerps from its minimum to its maximum by that side's offset; at 0.4 the right
      // emitter gets power 0.07 + 0.18 × 0.4 = 0.142 and rate 100 + 600 × 0.4 = 340, while the
      // left at 0.1 gets rate 160.
      particleEmitterRight.Power = MathHelper.Lerp(minSplashPower, maxSplashPower, positionOffsetRight);
      particleEmitterRight.PowerVariance = MathHelper.Lerp(minSplashPowerVariance, maxSplashPowerVariance, positionOffsetRight);
      particleEmitterRight.Rate = MathHelper.Lerp(minSplashRate, maxSplashRate, positionOffsetRight);
      particleEmitterRight.LifeTime = MathHelper.Lerp(minSplashLifeTime, maxSplashLifeTime, positionOffsetRight);
      particleEmitterRight.Duration = MathHelper.Lerp(minSplashDuration, maxSplashDuration, positionOffsetRight);
      particleEmitterRight.DirectionVariance = MathHelper.Lerp(minSplashDirectionVariance, maxSplashDirectionVariance, positionOffsetRight);
      // The horizontal spawn spread lerps from 2 to 6 display units while the vertical stays 2,
      // and both are converted to sim units.
      particleEmitterRight.PositionVariance = ConvertUnits.ToSimUnits(MathHelper.Lerp(minSplashXPositionVariance, maxSplashXPositionVariance, positionOffsetRight), 2);

      particleEmitterLeft.Power = MathHelper.Lerp(minSplashPower, maxSplashPower, positionOffsetLeft);
      particleEmitterLeft.PowerVariance = MathHelper.Lerp(minSplashPowerVariance, maxSplashPowerVariance, positionOffsetLeft);
      particleEmitterLeft.Rate = MathHelper.Lerp(minSplashRate, maxSplashRate, positionOffsetLeft);
      particleEmitterLeft.LifeTime = MathHelper.Lerp(minSplashLifeTime, maxSplashLifeTime, positionOffsetLeft);
      particleEmitterLeft.Duration = MathHelper.Lerp(minSplashDuration, maxSplashDuration, positionOffsetLeft);
      particleEmitterLeft.DirectionVariance = MathHelper.Lerp(minSplashDirectionVariance, maxSplashDirectionVariance, positionOffsetLeft);
      particleEmitterLeft.PositionVariance = ConvertUnits.ToSimUnits(MathHelper.Lerp(minSplashXPositionVariance, maxSplashXPositionVariance, positionOffsetLeft), 2);

      particleEmitterLeft.Start();
      particleEmitterRight.Start();

      // The sound follows the overall splashPower, not either side's offset; the example's 0.5
      // plays the medium splash.
      if (splashPower > mediumSplashThreshold)
        Game.Instance.SoundPlayer.Play(DiverSounds.Name.LargeSplash, DiverSounds.Volume.SplashLarge);
      else if (splashPower > smallSplashThreshold)
        Game.Instance.SoundPlayer.Play(DiverSounds.Name.MediumSplash, DiverSounds.Volume.SplashMedium);
      else
        Game.Instance.SoundPlayer.Play(DiverSounds.Name.SmallSplash, DiverSounds.Volume.SplashSmall);
    }

    #endregion private methods

    #region game loop methods

    public void Update(TimeSpan elapsedTime)
    {
      particleEmitterLeft.Update(elapsedTime);
      particleEmitterRight.Update(elapsedTime);
    }

    public void Draw(float interpolationFactor)
    {
      particleEmitterLeft.Draw();
      particleEmitterRight.Draw();
    }

    #endregion game loop methods
  }
}
