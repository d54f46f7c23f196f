/*
 * Scores a diver's entry from the pose of its physics bodies and tracks flight statistics between
 * resets. Calculate samples the torso velocity and measures how far four limb points spread along
 * and across the direction of travel. It also records head-first and position, then turns the two
 * spreads into a score from 0 to 10. CountFlips must be called repeatedly, since it compares each
 * torso rotation with the one from the previous call. UpdateMaxAltitude likewise keeps the
 * smallest Y seen, and Reset clears the per-dive counters.
 */
namespace FarseerGames.DiverGame
{
    using System;
    using FarseerGames.DiverGame.World;
    using FarseerGames.FarseerPhysics.Mathematics;

    public class Score
    {
        private Diver diver;
        /// <summary>
        /// Torso rotation from the previous CountFlips call; starts at 0.
        /// </summary>
        private float previousRotation;
        private float currentRotation;
        public float MaxAltitude { get; set; }
        public bool HeadFirst { get; private set; }
        public float VelocityPerpSpread { get; private set; }
        public float VelocitySpread { get; private set; }
        public float Speed { get; private set; }
        public Vector2 Position { get; private set; }
        public Vector2 Velocity { get; private set; }
        public Vector2 NormalizedVelocity { get; set; }
        public float FrontFlips { get; private set; }
        public float BackFlips { get; private set; }
        public float Hangtime { get; private set; }
        /// <summary>
        /// Selects which pair of quadrant crossings CountFlips looks for next; each counted
        /// half-flip toggles it.
        /// </summary>
        private bool isUp = true;
        public bool IsBetweenBuoys { get; set; }
        public int SpringboardCount { get; set; }
        public int SpringboardSprungCount { get; set; }
        public float EntryScore { get; set; }        
        public float TotalScore { get; private set; }        
        private float maxScore;
        private float minScore;
        private float scoreRange;
        private float maxSpread;
        private float minSpread;
        private float maxFrontFlips = 6f;
        private float maxBackFlips = 4f;
        private float fronFlipPointValue = .1f;
        private float backFlipPointValue = .1f;

        /// <summary>
        /// Scratch buffer for the head, forearm, upper leg and lower leg positions, reused on every
        /// Calculate call.
        /// </summary>
        Vector2[] diverPoints = new Vector2[4];

        /// <summary>
        /// Initializes a new instance of the <see cref="Score"/> class.
        /// </summary>
        /// <param name="diver">The diver.</param>
        public Score(Diver diver)
        {
            this.diver = diver;
            // Spreads are clamped to 0.02..0.38, so maxScore = 0.36, minScore = -0.36 and
            // scoreRange = 0.72.
            maxSpread = .38f;
            minSpread = .02f;
            maxScore = maxSpread - minSpread;
            minScore = minSpread - maxSpread;
            scoreRange = maxScore - minScore;
            // Starting at float.MaxValue means the first UpdateMaxAltitude call always replaces
            // it.
            MaxAltitude = float.MaxValue;
        }

        /// <summary>
        /// Calculates the specified is between buoys.
        /// </summary>
        /// <param name="isBetweenBuoys">if set to <c>true</c> [is between buoys].</param>
        /// <param name="springboardCount">The springboard count.</param>
        /// <param name="springboardSprungCount">The springboard sprung count.</param>
        public void Calculate(bool isBetweenBuoys, int springboardCount, int springboardSprungCount)
        {
            IsBetweenBuoys = isBetweenBuoys;
            SpringboardCount = springboardCount;
            SpringboardSprungCount = springboardSprungCount;
            // Only the torso's velocity is taken as the direction of travel.
            Velocity = diver.torsoAppendage.Body.LinearVelocity;
            Speed = Velocity.Length();
            Vector2 normalizedVelocity = new Vector2(Velocity.X, Velocity.Y);
            normalizedVelocity.Normalize();
            NormalizedVelocity = normalizedVelocity;
            Vector2 perpVelocity;
            // Rotating the unit velocity by 90 degrees, (x, y) to (-y, x), gives the axis across
            // the direction of travel.
            perpVelocity.X = -NormalizedVelocity.Y;
            perpVelocity.Y = NormalizedVelocity.X;
            Vector2 velocity;
            velocity.X = NormalizedVelocity.X;
            velocity.Y = NormalizedVelocity.Y;
            diverPoints[0] = diver.headAppendage.Body.Position;
            diverPoints[1] = diver.forearmAppendage.Body.Position;
            diverPoints[2] = diver.upperLegAppendage.Body.Position;
            diverPoints[3] = diver.lowerLegAppendage.Body.Position;
            float min, max;
            // VelocityPerpSpread is how far the four points reach across the motion and
            // VelocitySpread how far they reach along it. A body stretched in line with its motion
            // has a large along-spread and a small across-spread, which scores high.
            Calculator.ProjectToAxis(ref diverPoints, ref perpVelocity, out min, out max);
            VelocityPerpSpread = Math.Abs(max - min);
            Calculator.ProjectToAxis(ref diverPoints, ref velocity, out min, out max);
            VelocitySpread = Math.Abs(max - min);
            HeadFirst = diver.headAppendage.Body.Position.Y > diver.torsoAppendage.Body.Position.Y;
            Position = diver.torsoAppendage.Body.Position;
            CalculateTotalScore();
        }

        private void CalculateTotalScore()
        {
            // Clamping both spreads first keeps their difference within -0.36..0.36.
            VelocitySpread = MathHelper.Clamp(VelocitySpread, minSpread, maxSpread);
            VelocityPerpSpread = MathHelper.Clamp(VelocityPerpSpread, minSpread, maxSpread);

            // Subtracting minScore adds 0.36, mapping the difference onto 0..0.72, and dividing by
            // scoreRange gives 0..1. For example, along 0.30 and across 0.10 give 0.20 + 0.36 =
            // 0.56, and 0.56 / 0.72 ≈ 0.778 scores 7.8, while equal spreads score exactly 5.0.
            float scoreParameter = VelocitySpread - VelocityPerpSpread - minScore;
            scoreParameter = MathHelper.Clamp(scoreParameter, 0, scoreRange);            
            scoreParameter /= scoreRange;
            scoreParameter = MathHelper.Clamp(scoreParameter, 0f, 10f);
            TotalScore = MathHelper.Lerp(0f, 10f, scoreParameter);
            // Rounded to one decimal place.
            TotalScore = (float)Math.Round(TotalScore, 1);            
        }

        /// <summary>
        /// Counts the flips.
        /// </summary>
        public void CountFlips()
        {
            // Rotation is compared against quarter-turn bands between 0 and 2π. A half-flip counts
            // only when two consecutive samples fall in adjacent bands, and the bounds are open,
            // so a sample exactly on a band edge, or a jump across a whole band, is not counted.
            currentRotation = diver.torsoAppendage.Body.Rotation;

            if (isUp)
            {
                // While isUp, crossing π from the (π/2, π) band into (π, 3π/2) counts half a front
                // flip; for example, previous 3.0 and current 3.3.
                if (Calculator.IsBetweenNonInclusive(previousRotation, MathHelper.PiOver2, MathHelper.Pi) &&                   
                    Calculator.IsBetweenNonInclusive(currentRotation, MathHelper.Pi, 3 * MathHelper.PiOver2))
                {
                    FrontFlips += .5f;
                    isUp = false;
                }
                else if (Calculator.IsBetweenNonInclusive(previousRotation, MathHelper.Pi, 3 * MathHelper.PiOver2) &&
                    Calculator.IsBetweenNonInclusive(currentRotation, MathHelper.PiOver2, MathHelper.Pi))
                {
                    BackFlips += .5f;
                    isUp = false;
                }
            }
            else
            {
                // The other half of a front flip is the step from (3π/2, 2π) into (0, π/2), which
                // appears only if the rotation wraps back near zero after passing 2π.
                if (Calculator.IsBetweenNonInclusive(previousRotation, 3 * MathHelper.PiOver2, MathHelper.TwoPi) &&
                     Calculator.IsBetweenNonInclusive(currentRotation, 0f, MathHelper.PiOver2))
                {
                    FrontFlips += .5f;
                    isUp = true;
                }
                else if (Calculator.IsBetweenNonInclusive(previousRotation, 0, MathHelper.PiOver2) &&
                    Calculator.IsBetweenNonInclusive(currentRotation, 3 * MathHelper.PiOver2, MathHelper.TwoPi))
                {
                    BackFlips += .5f;
                    isUp = true;
                }
            }

            // Saved on every call so the next call compares against this sample.
            previousRotation = currentRotation;
        }

        public void UpdateMaxAltitude()
        {
            float currentAltitude = diver.Position.Y;
            // Keeps the smallest diver Y seen since the last reset.
            if (currentAltitude < MaxAltitude) MaxAltitude = currentAltitude;
        }

        /// <summary>
        /// Clears the per-dive counters. TotalScore, Speed, Position, VelocitySpread,
        /// SpringboardCount, isUp and previousRotation keep their last values.
        /// </summary>
        public void Reset()
        {
            FrontFlips = 0;
            BackFlips = 0;
            VelocityPerpSpread = 0;
            Velocity = Vector2.Zero;
            NormalizedVelocity = Vector2.Zero;
            VelocityPerpSpread = 0;
            HeadFirst = false;
            Hangtime = 0;
            IsBetweenBuoys = false;
            SpringboardSprungCount = 0;
            SpringboardSprungCount = 0;
            MaxAltitude = float.MaxValue;
        }

    }
}
