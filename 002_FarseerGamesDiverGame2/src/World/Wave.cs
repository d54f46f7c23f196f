/*
 * Sets up a water surface from three parts: a wave controller for the surface motion, a view that
 * draws it on a canvas, and a fluid drag controller registered with the game's physics simulator.
 * Initialize must run before Reset, Update or Draw. Update steps the surface by the frame time in
 * seconds, and Draw repaints it.
 */
using System;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.DrawingSystem;
using FarseerGames.FarseerPhysics.Controllers;
using FarseerGames.FarseerPhysics.Interfaces;
using FarseerGames.FarseerPhysics.Mathematics;
using System.Windows.Controls;

namespace FarseerGames.DiverGame2.World
{
  /// <summary>
  /// Wave.
  /// </summary>
  public class Wave
  {
    #region Wave Generator Variables

    /// <summary>
    /// These are copied into the wave controller only inside Initialize, so they must be set
    /// beforehand and later changes have no effect; the constructor sets all three to 0.
    /// </summary>
    public float WaveGeneratorMax { get; set; }
    public float WaveGeneratorMin { get; set; }
    public float WaveGeneratorStep { get; set; }

    #endregion

    public Wave()
    {
      WaveGeneratorMax = 0;
      WaveGeneratorMin = 0;
      WaveGeneratorStep = 0;
    }

    private FluidDragController fluidDragController;

    private WaveController waveController;

    private WaveView waveView;

    #region properties

    public FluidDragController FluidDragController
    {
      get { return fluidDragController; }
      set { fluidDragController = value; }
    }

    #endregion properties

    #region public methods

    public void Initialize(Canvas layoutRoot)
    {
      waveController = new WaveController();
      // The surface starts at display y 525, spans 1050 display units wide and 200 deep, and is
      // sampled by 20 nodes.
      waveController.Position = ConvertUnits.ToSimUnits(0f, 525f);
      waveController.Width = ConvertUnits.ToSimUnits(1050);
      waveController.Height = ConvertUnits.ToSimUnits(200);
      waveController.NodeCount = 20;
      waveController.DampingCoefficient = 0.95f;
      //Setup wave generators
      waveController.WaveGeneratorMax = WaveGeneratorMax;
      waveController.WaveGeneratorMin = WaveGeneratorMin;
      waveController.WaveGeneratorStep = WaveGeneratorStep;
      waveController.Frequency = 0.16f;
      waveController.Initialize();

      waveView = new WaveView(waveController, layoutRoot);
      waveView.LoadGraphics();

      fluidDragController = new FluidDragController();
      // Drag is built over the wave controller using the simulator's gravity as read here; adding
      // it to the simulator lets the physics step apply it.
      fluidDragController.Initialize(waveController, 33f, 1.6f, 0.05f, Game.Instance.PhysicsSimulator.Gravity);
      Game.Instance.PhysicsSimulator.Add(fluidDragController);
    }

    public void Reset()
    {
      // Only the drag controller is reset; the wave surface keeps its current motion.
      fluidDragController.Reset();
    }

    #endregion public methods

    #region game loop methods

    public void Update(TimeSpan elapsedTime)
    {
      waveController.Update((float)elapsedTime.TotalSeconds, 0);
    }

    public void Draw(float interpolationFactor)
    {
      waveView.Draw();
    }

    #endregion game loop methods
  }
}
