// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Controllers.WaveController (a water area with a simulated wavy surface).
using System;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Controllers
{
    /// <summary>
    /// A row of NodeCount surface nodes joined by springs. A generator steps between WaveGeneratorMin and
    /// WaveGeneratorMax by WaveGeneratorStep every Frequency seconds and sets the first node (in display units).
    /// </summary>
    public class WaveController : IFluidContainer
    {
        private const float WaveSpeed = 8;
        private float[] velocity;
        private float generator;
        private float generatorDirection = 1;
        private float generatorTime;

        public WaveController()
        {
            NodeCount = 20;
            DampingCoefficient = .95f;
        }

        /// <summary>Top-left of the water area (sim units).</summary>
        public Vector2 Position { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int NodeCount { get; set; }
        /// <summary>Node velocity kept per update.</summary>
        public float DampingCoefficient { get; set; }
        public float DampningCoefficient
        {
            get { return DampingCoefficient; }
            set { DampingCoefficient = value; }
        }
        public float WaveGeneratorMax { get; set; }
        public float WaveGeneratorMin { get; set; }
        public float WaveGeneratorStep { get; set; }
        /// <summary>Seconds between generator steps.</summary>
        public float Frequency { get; set; }

        /// <summary>Node x positions (sim units).</summary>
        public float[] XPosition { get; private set; }
        /// <summary>Node surface offsets from Position.Y (sim units, positive is down).</summary>
        public float[] CurrentWave { get; private set; }

        public void Initialize()
        {
            int count = Math.Max(2, NodeCount);
            XPosition = new float[count];
            CurrentWave = new float[count];
            velocity = new float[count];
            for (int i = 0; i < count; i++)
            {
                XPosition[i] = Position.X + Width * i / (count - 1);
            }
            generator = 0;
            generatorTime = 0;
        }

        public void Update(float dt)
        {
            if (CurrentWave == null || dt <= 0) return;
            generatorTime += dt;
            if (Frequency > 0 && WaveGeneratorStep != 0 && generatorTime >= Frequency)
            {
                generatorTime = 0;
                generator += generatorDirection * Math.Abs(WaveGeneratorStep);
                if (generator >= WaveGeneratorMax) { generator = WaveGeneratorMax; generatorDirection = -1; }
                if (generator <= WaveGeneratorMin) { generator = WaveGeneratorMin; generatorDirection = 1; }
            }
            int n = CurrentWave.Length;
            float spacing = Width / (n - 1);
            float k = spacing > 0 ? WaveSpeed * WaveSpeed / (spacing * spacing) : 0;
            for (int i = 1; i < n; i++)
            {
                float right = i < n - 1 ? CurrentWave[i + 1] : CurrentWave[i];
                float force = k * (CurrentWave[i - 1] + right - 2 * CurrentWave[i]) - 4 * CurrentWave[i];
                velocity[i] = (velocity[i] + force * dt) * DampingCoefficient;
            }
            for (int i = 1; i < n; i++)
            {
                CurrentWave[i] += velocity[i] * Math.Min(dt, .05f);
            }
            CurrentWave[0] = ConvertUnits.ToSimUnits(generator);
        }

        public void Update(float dt, int unused)
        {
            Update(dt);
        }

        public bool IsInside(Vector2 point)
        {
            return point.X >= Position.X && point.X <= Position.X + Width && point.Y >= GetSurfaceHeight(point.X);
        }

        public float GetSurfaceHeight(float x)
        {
            if (CurrentWave == null || Width <= 0) return Position.Y;
            float t = MathHelper.Clamp((x - Position.X) / Width, 0, 1) * (CurrentWave.Length - 1);
            int i = Math.Min((int)t, CurrentWave.Length - 2);
            return Position.Y + MathHelper.Lerp(CurrentWave[i], CurrentWave[i + 1], t - i);
        }
    }
}
