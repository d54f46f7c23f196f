/*
 * Holds the positions of the left and right buoys and of their anchors as four settable vectors
 * that a level fills in.
 */
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.GameObjects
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
