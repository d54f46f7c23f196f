/*
 * Holds the rocks of a level as a list of RockGameObject instances, rebuilt from and saved back to
 * a RockSystemState. SetState appends one rock per saved RockState, and GetState collects each
 * rock's state in list order. Initialize passes the hosting canvas to every rock, and Draw
 * forwards the interpolation factor to every rock. RockState starts with friction 0.95 and
 * restitution 0.3, which stay in effect until other values are assigned.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.DiverGame2.IO;

namespace FarseerGames.DiverGame2.GameObjects
{
    public class RockSystemGameObject
    {
        List<RockGameObject> rockGameObjectList;

        public RockSystemGameObject()
        {
            rockGameObjectList = new List<RockGameObject>();
        }

        /// <summary>
        /// Appends rather than replaces, so a second call adds the same rocks again.
        /// </summary>
        public void SetState(RockSystemState state)
        {
            foreach (RockState rockState in state.RockStateList)
            {
                RockGameObject rockGameObject = new RockGameObject();
                rockGameObject.SetState(rockState);
                rockGameObjectList.Add(rockGameObject);
            }
        }

        public RockSystemState GetState()
        {
            RockSystemState state = new RockSystemState();
            // An empty rock list yields a state with an empty RockStateList.
            foreach (RockGameObject rockGameObject in rockGameObjectList)
            {
                state.Add(rockGameObject.GetState());
            }

            return state;
        }

        public void Initialize(Canvas layoutRoot)
        {
            foreach (RockGameObject rockGameObject in rockGameObjectList)
            {
                rockGameObject.Initialize(layoutRoot);
            }
        }

        public void Draw(float interpolationFactor)
        {
            foreach (RockGameObject rockGameObject in rockGameObjectList)
            {
                rockGameObject.Draw(interpolationFactor);

            }
        }
    }

    //game object state file
    public class RockSystemState
    {
        /// <summary>
        /// One entry per rock, in the order the rocks were added.
        /// </summary>
        public List<RockState> RockStateList { get; set; }

        public RockSystemState()
        {
            RockStateList = new List<RockState>();
        }

        public void Add(RockState RockState)
        {
            RockStateList.Add(RockState);
        }
    }

    public class RockState
    {
        public RockState()
        {
            FrictionCoeficient = 0.95f;
            RestitutionCoeficient = 0.3f;
        }
        
        public float FrictionCoeficient {get;set;}
        public float RestitutionCoeficient { get; set; }
        public Vertices RockVertices { get; set; }
    }

    
}
