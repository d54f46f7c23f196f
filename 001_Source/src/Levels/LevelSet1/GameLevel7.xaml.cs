/*
 * Sets up another diving level in the same way: the Set* helpers fill the shared diverLevelState
 * field with the terrain read from the XAML page, a pair of buoys, a springboard system with no
 * boards and a diver whose feet are not anchored. Initialize adds the start position, calmer wave
 * settings and the help message, passes the state to SetState and then calls base.Initialize.
 * Unlike the tip-showing level, it shows no first-visit message.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.Levels
{
	public partial class GameLevel7 : DiverLevel
	{
		private Path landscapePath;
		private DiverLevelState diverLevelState = new DiverLevelState();

		public GameLevel7()
		{
			InitializeComponent();
			// InitializeComponent has to run first, because that call is what sets LayoutRoot
			// before it is copied into the base's layoutRoot.
			layoutRoot = LayoutRoot;
		}

		public override void Initialize()
		{
			FarseerGames.FarseerGame.Game.Instance.FramerateVisibility = System.Windows.Visibility.Collapsed;

			SetBuoys();
			SetLandscape();
			SetDivingBoards();
			SetDiver();

			diverLevelState.Id = 1;
			diverLevelState.BackgroundScene = "FarseerGames.DiverGame.Scene1";
			diverLevelState.ForegroundScene = "";
			// The diver starts at pixel (425, 102), converted to simulation units like every other
			// position here.
			diverLevelState.DiverStartPosition = ConvertUnits.ToSimUnits(425, 102);
			diverLevelState.IsBuoyEnabled = true;
			diverLevelState.IsNavigationEnabled = true;
			diverLevelState.ShowStartMessage = false;
			diverLevelState.Message = GetMessage();
			diverLevelState.MessageTitle = "First Dive";

			// The waves stay within -2 to 2 and change by a step of 1.
			diverLevelState.WaveGeneratorMax = 2f;
			diverLevelState.WaveGeneratorMin = -2f;
			diverLevelState.WaveGeneratorStep = 1f;

			// This call receives the completed state, so all the helpers and assignments above
			// must come before it.
			SetState(diverLevelState);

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
			// With a left anchor at 510 and a spacing of 40, the anchors sit at x 510 and 560 and
			// the buoys at x 520 and 550. The buoys are at y 539 and the anchors at y 589.
			float leftAnchorX = 510;
			float buoySpace = 40;
			buoysState.BuoyRightPosition = ConvertUnits.ToSimUnits(leftAnchorX + buoySpace, 539);
			buoysState.AnchorRightPosition = ConvertUnits.ToSimUnits(leftAnchorX + buoySpace + 10, 589);
			buoysState.AnchorLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX, 589);
			buoysState.BuoyLeftPosition = ConvertUnits.ToSimUnits(leftAnchorX + 10, 539);

			diverLevelState.BuoysState = buoysState;
		}

		private void SetDivingBoards()
		{
			SpringboardSystemState springboardSystemState = new SpringboardSystemState();
			SpringboardState springboardState = new SpringboardState();

			// No board is added to springboardSystemState, so this level's springboard system is
			// empty.
			diverLevelState.SpringboardSystemState = springboardSystemState;
		}

		private void SetLandscape()
		{
			LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
			int i = 0;
			// Reads Landscape0, Landscape1 and onward until a lookup returns null, so terrain has
			// to be numbered with no gaps. If there is no Landscape0, LandscapeSystemState is left
			// unassigned.
			landscapePath = (Path)LayoutRoot.FindName("Landscape" + i.ToString());
			while (landscapePath != null)
			{
				LandscapeState landscapeState = new LandscapeState();
				landscapeState.LandscapeVertices = EntityFactory.GetVerticesFromPath(landscapePath);
				// Only index 0 is flagged as the start platform.
				if (i == 0)
					landscapeState.IsStartPlatform = true;
				landscapeSystemState.Add(landscapeState);
				diverLevelState.LandscapeSystemState = landscapeSystemState;
				i++;
				landscapePath = (Path)LayoutRoot.FindName("Landscape" + i.ToString());
			}
		}

		private string GetMessage()
		{
			StringBuilder message = new StringBuilder();
			message.AppendLine("Use the back-flip arrow to practice leaping off the platform into the water.  You will be scored by how smoothly you enter the water either head or feet first.");
			message.AppendLine("");
			message.AppendLine("To complete the levels beyond this simple dive you must: ");
			message.AppendLine("1. Use each diving board at least once. (If one exists)");
			message.AppendLine("2. Land in the water between the buoys.");
			message.AppendLine("3. Get dive-score greater than or equal to 7.5");
			message.AppendLine("");
			message.AppendLine("Dive Well !");
			return message.ToString();
		}

		/// <summary>
		/// Update and Draw only forward to the base class and add no behaviour of their own.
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
