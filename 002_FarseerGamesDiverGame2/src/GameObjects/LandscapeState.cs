/*
 * Memento for one landscape piece: its friction, restitution, collision group, outline vertices
 * and a start-platform flag. The constructor sets friction to 0.95, restitution to 0.1, collision
 * group to 1001 and the flag to false.
 */
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

using System.Windows.Controls;

using FarseerGames.FarseerGame;

using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame.DrawingSystem;

namespace FarseerGames.DiverGame2.GameObjects
{
    //Memento
    public class LandscapeState
    {
        public float FrictionCoeficient { get; set; }
        public float RestitutionCoeficient { get; set; }
        public int CollisionGroup { get; set; }
        /// <summary>
        /// Not set by the constructor, so it stays null until a caller assigns an outline.
        /// </summary>
        public Vertices LandscapeVertices { get; set; }
        public bool IsStartPlatform { get; set; }

        public LandscapeState()
        {
            FrictionCoeficient = 0.95f;
            RestitutionCoeficient = 0.1f;
            CollisionGroup = 1001;
            IsStartPlatform = false;
        }
    }
}
