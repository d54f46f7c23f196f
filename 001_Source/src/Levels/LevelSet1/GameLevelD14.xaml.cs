/*
 * Builds one diving level. The constructor loads the XAML layout, and Initialize has helper
 * methods fill one DiverLevelState with the buoys, landscape, springboard and diver. It then sets
 * the start position, message and wave values, hands the state to SetState and only then calls
 * base.Initialize. The helpers all write into the shared diverLevelState field, so they must run
 * before SetState. Positions are given in pixels and converted with ConvertUnits.ToSimUnits.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Shapes;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame.GameObjects;



namespace FarseerGames.DiverGame.Levels
{
    public partial class GameLevelD14 : DiverLevel
    {
				//Landscape
				Path landscapePath;
				/// <summary>
				/// The single object that every Set helper fills and that Initialize passes to
				/// SetState.
				/// </summary>
				DiverLevelState diverLevelState = new DiverLevelState();
        float landscapeFrictionCoeficient = .95f;

        public GameLevelD14()
        {
            InitializeComponent();
            layoutRoot = LayoutRoot;
        }

				public override void Initialize()
        {
					Game.Instance.FramerateVisibility = Visibility.Collapsed;
					SetBuoys();
					SetLandscape();
					SetDivingBoards();
					SetDiver();

					diverLevelState.Id = 7;
					diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene2";
					diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(108f, 285f);
					diverLevelState.IsBuoyEnabled = true;
					diverLevelState.IsNavigationEnabled = true;
					diverLevelState.ShowStartMessage = false;
					diverLevelState.Message = GetMessage();
					diverLevelState.MessageTitle = "First Dive";
					diverLevelState.WaveGeneratorMax = 6f;
					diverLevelState.WaveGeneratorMin = -6f;
					diverLevelState.WaveGeneratorStep = 2f;

					// Everything the helpers stored is already in diverLevelState at this point.
					SetState(diverLevelState);

          // The base initialization runs only after the state has been set.
          base.Initialize();
        }

				private void SetDiver()
				{
					DiverState diverState = new DiverState();
          diverState.IsFootAnchored = false;
          diverLevelState.DiverState = diverState;
				}

				private void SetBuoys()
				{
					BuoysState buoysState = new BuoysState();
					float buoyXStart = 575f;
					float buoyXOffset = 85f;

					// Buoys sit at y 539 and their anchors 50 pixels lower at 589. With start 575
					// and offset 85, the right buoy is at x 660 and its anchor at 670, while the
					// left anchor is at 575 and the left buoy at 585, so the buoys are 75 pixels
					// apart.
					buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(buoyXStart + buoyXOffset, 539f);
					buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(buoyXStart + buoyXOffset + 10f, 589f);
					buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(buoyXStart, 589f);
					buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(buoyXStart + 10f, 539f);

					diverLevelState.BuoysState = buoysState;
				}


				private void SetDivingBoards()
				{
          SpringboardSystemState springboardSystemState = new SpringboardSystemState();
          SpringboardState springboardState = new SpringboardState();
          springboardState.BoardSize = ConvertUnits.ToSimUnits(100f, 8f);
					springboardState.SpringConstant = 190f;
          springboardState.DampningConstant = 5f;
          springboardState.PowerFactor = 6f;
          springboardState.IsFacingRight = true;
          springboardState.TargetAngle = 0;
          springboardState.Position = ConvertUnits.ToSimUnits(95f, 453f);
          // This level's springboard system holds only this one board.
          springboardSystemState.Add(springboardState);
          diverLevelState.SpringboardSystemState = springboardSystemState;
				}

			
				private void SetLandscape()
				{
					LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
					int count = 0;
					// Paths are found by name, Landscape0, Landscape1 and so on. The loop stops at
					// the first number with no element, so a gap hides every later path. If
					// Landscape0 is absent, no LandscapeSystemState is assigned at all. A named
					// element that is not a Path makes the cast throw.
					landscapePath = (Path)this.LayoutRoot.FindName("Landscape" + count);
					while(landscapePath!=null)
					{
						LandscapeState landscapeState = new LandscapeState();
            landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
						// Only the first path, Landscape0, is flagged as the start platform.
						if (count == 0) landscapeState.IsStartPlatform = true;
						landscapeSystemState.Add(landscapeState);
						diverLevelState.LandscapeSystemState = landscapeSystemState;
						count++;
						landscapePath = (Path)this.LayoutRoot.FindName("Landscape" + count);
					}
				}


				private string GetMessage()
				{
					// AppendLine ends each part with a newline, and the empty calls leave blank
					// lines between paragraphs.
					StringBuilder s = new StringBuilder();

					s.AppendLine("Use the back-flip arrow to practice leaping off the platform into the water.  You will be scored by how smoothly you enter the water either head or feet first.");
					s.AppendLine("");
					s.AppendLine("To complete the levels beyond this simple dive you must: ");
					s.AppendLine("1. Use each diving board at least once. (If one exists)");
					s.AppendLine("2. Land in the water between the buoys.");
            s.AppendLine("3. Get dive-score greater than or equal to 7.5");
					s.AppendLine("");
					s.AppendLine("Dive Well !");

					return s.ToString();
				}
	
				/// <summary>
				/// Adds nothing to the base class, and Draw below does the same.
				/// </summary>
				public override void Update(TimeSpan elapsedTime)
        {
					base.Update(elapsedTime);
        }

				public override void Draw(TimeSpan elapsedTime)
				{
					base.Draw(elapsedTime);
				}

    }
}
