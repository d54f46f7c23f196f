/*
 * Holds four positions, a buoy and an anchor for each of the left and right sides, as plain
 * settable vectors; the empty constructor leaves all four at their default value.
 */
using System.Windows;
using System.Windows.Controls;

using FarseerGames.FarseerPhysics.Mathematics;

using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;

using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerGame.DrawingSystem;


namespace FarseerGames.DiverGame2.GameObjects
{
	public class BuoysState
	{
		public BuoysState()
		{
		}
		
		public Vector2 BuoyLeftPosition { get; set; } 
		public Vector2 AnchorLeftPosition { get; set; } 
		
		public Vector2 BuoyRightPosition { get; set; } 
		public Vector2 AnchorRightPosition { get; set; } 
    }
}
