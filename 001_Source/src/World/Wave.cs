/*
 * Sets up the water surface. A WaveController simulates the surface, a WaveView draws it on the
 * given canvas, and a FluidDragController tied to that wave is added to the physics simulator. The
 * three WaveGenerator properties are copied into the controller only during Initialize, so they
 * must be set before that call; later changes do not reach the controller. Initialize must run
 * before Reset, Update or Draw.
 */
using System;
using System.Windows.Controls;
using FarseerGames.FarseerGame.DrawingSystem;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame;

namespace FarseerGames.DiverGame.World
{
    public class Wave
    {
        private FluidDragController fluidDragController;
        private WaveController waveController;
        private WaveView waveView;

        #region WaveGeneratorMax
        float waveGeneratorMax;
        public float WaveGeneratorMax { get => waveGeneratorMax; set => waveGeneratorMax = value; }
        #endregion // WaveGeneratorMax

        #region WaveGeneratorMin
        float waveGeneratorMin;
        public float WaveGeneratorMin { get => waveGeneratorMin; set => waveGeneratorMin = value; }
        #endregion // WaveGeneratorMin

        #region WaveGeneratorStep
        float waveGeneratorStep;
        public float WaveGeneratorStep { get => waveGeneratorStep; set => waveGeneratorStep = value; }
        #endregion // WaveGeneratorStep

        public Wave()
        {
            WaveGeneratorMax = 0;
            WaveGeneratorMin = 0;
            WaveGeneratorStep = 0;
        }

        public FluidDragController FluidDragController
        {
            get { return fluidDragController; }
            set { fluidDragController = value; }
        }

        public void Initialize(Canvas layoutRoot)
        {
            waveController = new WaveController();

            //consistent with WPF units
            waveController.Position = ConvertUnits.ToSimUnits(0, 525);
            // Together with the position above, the wave spans display x 0 to 1050 starting at y
            // 525 and is 200 units high. All of these values are converted to simulation units,
            // and the surface has 20 nodes.
            waveController.Width = ConvertUnits.ToSimUnits(1050);
            waveController.Height = ConvertUnits.ToSimUnits(200);

            waveController.NodeCount = 20;
            waveController.DampningCoefficient = .95f;
            waveController.WaveGeneratorMax = WaveGeneratorMax;
            waveController.WaveGeneratorMin = WaveGeneratorMin;
            waveController.WaveGeneratorStep = WaveGeneratorStep;
            waveController.Frequency = .16f;
            waveController.Initialize();

            waveView = new WaveView(waveController, layoutRoot);
            waveView.LoadGraphics();

            fluidDragController = new FluidDragController();
            // The drag controller reads the surface from the wave controller and takes the
            // simulator's gravity as it is at this call.
            fluidDragController.Initialize(waveController,
                                           33,
                                           1.6f,
                                           .05f,
                                           Game.Instance.PhysicsSimulator.Gravity);

            Game.Instance.PhysicsSimulator.Add(fluidDragController);
        }

        public void Reset()
        {
            // Resets only the drag controller; the wave keeps its own state.
            fluidDragController.Reset();
        }

        public void Update(TimeSpan elapsedTime)
        {
            // The wave controller advances by the frame time in seconds.
            waveController.Update((float)elapsedTime.TotalSeconds);
        }

        public void Draw(TimeSpan elapsedTime)
        {
            waveView.Draw();
        }
    }
}
