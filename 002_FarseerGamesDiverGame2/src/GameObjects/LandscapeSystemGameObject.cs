/*
 * Groups any number of landscape objects behind one memento. SetState builds one
 * LandscapeGameObject for each stored LandscapeState, GetState collects a state from each object
 * in the same order, and Initialize passes initialisation on to every object. LandscapeSystemState
 * is the plain list that carries those per-landscape states.
 */
using System.Collections.Generic;

using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

using System.Windows.Controls;

using FarseerGames.FarseerGame;

using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame.DrawingSystem;

namespace FarseerGames.DiverGame2.GameObjects
{
	/// <summary>
	/// Contains multiple landscapes
	/// </summary>
	public class LandscapeSystemGameObject
    {
        List<LandscapeGameObject> landscapeGameObjectList;

        public LandscapeSystemGameObject()
        {
            landscapeGameObjectList = new List<LandscapeGameObject>();
        }

        /// <summary>
        /// Adds to the existing list and never clears it, so calling this twice leaves two objects
        /// for each stored state.
        /// </summary>
        public void SetState(LandscapeSystemState state)
        {
            foreach (LandscapeState landscapeState in state.LandscapeStateList)
            {
                var landscapeGameObject = new LandscapeGameObject();
                landscapeGameObject.SetState(landscapeState);
                landscapeGameObjectList.Add(landscapeGameObject);
            }
        }

        /// <summary>
        /// Returns an empty state when SetState has never been called.
        /// </summary>
        public LandscapeSystemState GetState()
        {
            var landscapeSystemState = new LandscapeSystemState();
            foreach (LandscapeGameObject landscapeGameObject in landscapeGameObjectList)
            {
                landscapeSystemState.Add(landscapeGameObject.GetState());
            }
            return landscapeSystemState;
        }

        /// <summary>
        /// Must come after SetState; objects added later are not initialised by an earlier call.
        /// </summary>
        public void Initialize()
        {
            foreach (var landscapeGameObject in landscapeGameObjectList)
            {
                landscapeGameObject.Initialize();
            }
        }
	}

    //Memento
    public class LandscapeSystemState
    {
        /// <summary>
        /// Created empty by the constructor; Add appends to it in call order.
        /// </summary>
        public List<LandscapeState> LandscapeStateList { get; set; }

        public LandscapeSystemState()
        {
            LandscapeStateList = new List<LandscapeState>();
        }

        public void Add(LandscapeState landscapeState)
        {
            LandscapeStateList.Add(landscapeState);
        }
    }
}
