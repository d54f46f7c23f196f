/*
 * Scores a dive from the diver's ragdoll bodies and tracks flips and peak height during the jump.
 * CountFlips and UpdateMaxAltitude compare each new sample with state kept from the previous call,
 * so they need calling every step while the diver is in the air. Calculate runs at entry: it reads
 * the torso velocity and projects four body positions onto axes along and across that velocity. It
 * then hands the two spreads to CalculateTotalScore, which turns them into a score. Reset clears
 * the flip counters and the altitude between dives.
 */
using System;
using FarseerGames.DiverGame2.World;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Math = System.Math;

namespace FarseerGames.DiverGame2
{
    public class Score
    {
        /// <summary>
        /// A quarter turn and a full turn in radians; CountFlips uses them to split one rotation
        /// into four quadrants.
        /// </summary>
        private const float PiOver2 = (float) Math.PI / 2;
        private const float TwoPi = (float) Math.PI * 2;

        private Diver diver;
        /// <summary>
        /// Torso rotation from the previous CountFlips call. It starts at 0, so the first call
        /// compares against 0.
        /// </summary>
        private float previousRotation;
        private float currentRotation;
        private readonly float maxFrontFlips = 6;
        private readonly float maxBackFlips = 4;
        private readonly float fronFlipPointValue = .1f;
        private readonly float backFlipPointValue = .1f;
        private Vector2[] diverPoints = new Vector2[4];
        /// <summary>
        /// Selects which boundary CountFlips watches: π while true, the wrap from 2π to 0 while
        /// false. Each counted half-flip toggles it, so a full flip needs both crossings in turn.
        /// </summary>
        private bool isUp = true;
        private float maxScore;
        private float minScore;
        private float scoreRange;

        private float maxSpread;
        private float minSpread;


        /// <summary>
        /// The spread limits give maxScore .34, minScore -.34 and scoreRange .68. That range is the
        /// full span of VelocitySpread minus VelocityPerpSpread once both are clamped to [.04,
        /// .38]. MaxAltitude starts at float.MaxValue so the first UpdateMaxAltitude reading always
        /// replaces it.
        /// </summary>
        public Score(Diver diver)
        {
            this.diver = diver;
            maxSpread = .38f;
            minSpread = .04f;
            maxScore = maxSpread - minSpread;
            minScore = minSpread - maxSpread;
            scoreRange = maxScore - minScore;
            MaxAltitude = float.MaxValue;
        }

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

        public bool IsBetweenBuoys { get; set; }

        public int SpringboardCount { get; set; }

        public int SpringboardSprungCount { get; set; }

        public float EntryScore { get; set; }

        public float TotalScore { get; private set; }

        public void Calculate(bool isBetweenBuoys, int springboardCount, int springboardSprungCount)
        {
            IsBetweenBuoys = isBetweenBuoys;
            SpringboardCount = springboardCount;
            SpringboardSprungCount = springboardSprungCount;
            Velocity = diver.torsoAppendage.Body.LinearVelocity;
            Speed = Velocity.Length();

            //calculate total spread
            var normalizedVelocity = new Vector2(Velocity.X, Velocity.Y);
            // A still diver keeps a zero vector here, because normalizing a zero-length vector
            // would divide by zero.
            if (Speed > 0) normalizedVelocity.Normalize();
            NormalizedVelocity = normalizedVelocity;

            //calculate the normal of velocity
            var perpendicularVector = new Vector2(-NormalizedVelocity.Y, NormalizedVelocity.X);
            var parallelVector = new Vector2(NormalizedVelocity.X, NormalizedVelocity.Y);

            //fill the array with the diver's points
            diverPoints[0] = diver.headAppendage.Body.Position;
            diverPoints[1] = diver.forearmAppendage.Body.Position;
            diverPoints[2] = diver.upperLegAppendage.Body.Position;
            diverPoints[3] = diver.lowerLegAppendage.Body.Position;

            float min, max;
            // The spread on each axis is the extent of the four body points projected onto it. A
            // body stretched out along its direction of travel has a large parallel spread and a
            // small perpendicular one.
            Calculator.ProjectToAxis(ref diverPoints, ref perpendicularVector, out min, out max);
            VelocityPerpSpread = Math.Abs(max - min); //the total perp spread

            Calculator.ProjectToAxis(ref diverPoints, ref parallelVector, out min, out max);
            VelocitySpread = Math.Abs(max - min); //the total parallel spread

            //get end position and check if dive is head-first
            HeadFirst = diver.headAppendage.Body.Position.Y > diver.torsoAppendage.Body.Position.Y;
            Position = diver.torsoAppendage.Body.Position;

            //finally, calculate total score
            CalculateTotalScore();
        }

        /// <summary>
        /// Maps parallel spread minus perpendicular spread onto 0 to 100 and writes the clamped
        /// spreads back to their properties. Example: spreads .38 and .04 give .38 - .04 + .34 =
        /// .68, then /.68 = 1, lerp to 10, ×10 = 100. Equal spreads give .34/.68 = .5, so the score
        /// is 50. Rounding to one decimal before multiplying by 10 makes the score a whole number,
        /// and Math.Round sends midpoints to the even digit.
        /// </summary>
        private void CalculateTotalScore()
        {
            VelocitySpread = MathHelper.Clamp(VelocitySpread, minSpread, maxSpread);
            VelocityPerpSpread = MathHelper.Clamp(VelocityPerpSpread, minSpread, maxSpread);

            float scoreValue = VelocitySpread - VelocityPerpSpread - minScore;
            scoreValue = MathHelper.Clamp(scoreValue, 0, scoreRange);
            scoreValue /= scoreRange;
            scoreValue = MathHelper.Clamp(scoreValue, 0, 10);

            TotalScore = MathHelper.Lerp(0, 10, scoreValue);
            TotalScore = (float) Math.Round(TotalScore, 1);
            TotalScore *= 10;
        }

        /// <summary>
        /// Counts a half-flip when the torso rotation moves between adjacent quadrants, across π
        /// while isUp and across the wrap from 2π to 0 otherwise. An increasing rotation counts as
        /// a front flip and a decreasing one as a back flip. Example: previous 3.0 and current 3.3
        /// while isUp adds 0.5 front flips. Bounds are exclusive and only 0 to 2π is checked, so
        /// some samples count nothing: one landing exactly on a boundary, a step that skips a
        /// quadrant, or a rotation outside that range.
        /// </summary>
        public void CountFlips()
        {
            currentRotation = diver.torsoAppendage.Body.Rotation;


            if (isUp)
            {
                if (Calculator.IsBetweenNonInclusive(previousRotation, PiOver2, (float) Math.PI) &&
                    Calculator.IsBetweenNonInclusive(currentRotation, (float) Math.PI, (float) Math.PI + PiOver2))
                {
                    FrontFlips += 0.5f;
                    isUp = false;
                }
                else if (Calculator.IsBetweenNonInclusive(previousRotation, (float) Math.PI, (float) Math.PI + PiOver2) &&
                         Calculator.IsBetweenNonInclusive(currentRotation, PiOver2, (float) Math.PI))
                {
                    BackFlips += 0.5f;
                    isUp = false;
                }
            }
            else
            {
                if (Calculator.IsBetweenNonInclusive(previousRotation, (float) Math.PI + PiOver2, TwoPi) &&
                    Calculator.IsBetweenNonInclusive(currentRotation, 0, PiOver2))
                {
                    FrontFlips += 0.5f;
                    isUp = true;
                }
                else if (Calculator.IsBetweenNonInclusive(previousRotation, 0, PiOver2) &&
                         Calculator.IsBetweenNonInclusive(currentRotation, (float) Math.PI + PiOver2, TwoPi))
                {
                    BackFlips += 0.5f;
                    isUp = true;
                }
            }

            // Stored after the checks so the next call compares against this sample.
            previousRotation = currentRotation;
        }

        /// <summary>
        /// Keeps the smallest Y of the diver's position, which this class records as the maximum
        /// altitude.
        /// </summary>
        public void UpdateMaxAltitude()
        {
            float currentAltitude = diver.Position.Y;
            if (currentAltitude < MaxAltitude) MaxAltitude = currentAltitude;
        }


        /// <summary>
        /// Clears the flip counts, velocity, head-first flag, hangtime and buoy flag. It also sets
        /// MaxAltitude back to float.MaxValue so the next dive's first reading is taken.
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
