using System;

namespace FarseerGames.FarseerGame
{
    /// <summary>
    /// Fixed time step of the frame loop: how many physics steps a frame takes,
    /// the interpolation factor left for drawing, and the slow motion switch.
    /// </summary>
    public class RenderLoop
    {
        public const float Step = 1f / 60f;
        private const int maxStepsPerFrame = 5;
        private const double slowMoScale = .25;
        private double accumulator;

        public bool SlowMoEnabled { get; set; }

        /// <summary>Fraction of a step between the last two physics states.</summary>
        public float InterpolationFactor
        {
            get { return (float)(accumulator / Step); }
        }

        internal TimeSpan Scale(TimeSpan elapsedTime)
        {
            return SlowMoEnabled ? TimeSpan.FromTicks((long)(elapsedTime.Ticks * slowMoScale)) : elapsedTime;
        }

        internal int Advance(TimeSpan gameTime)
        {
            accumulator += gameTime.TotalSeconds;
            //A small tolerance so that frames of exactly one step take one step.
            int steps = (int)((accumulator + 1e-6) / Step);
            accumulator = steps > maxStepsPerFrame ? 0 : Math.Max(0, accumulator - steps * Step);
            return Math.Min(steps, maxStepsPerFrame);
        }
    }
}
