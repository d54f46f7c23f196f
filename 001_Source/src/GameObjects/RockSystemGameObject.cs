/*
 * Groups rocks the same way the landscape system groups its pieces. RockSystemGameObject builds
 * one RockGameObject per RockState on SetState and returns their states in list order from
 * GetState. It gives them physics and shapes on Initialize and draws each one on Draw, so
 * Initialize must come before the first Draw. RockSystemState is the ordered list of RockState
 * values that passes between them.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.DiverGame.World;

namespace FarseerGames.DiverGame.GameObjects
{
    public class RockSystemGameObject
    {
        List<RockGameObject> rockGameObjectList;

        public RockSystemGameObject()
        {
            rockGameObjectList = new List<RockGameObject>();
        }

        /// <summary>
        /// Set the state of all the rock game objects.
        /// </summary>
        /// <param name="state"></param>
        public void SetState(RockSystemState state)
        {
            RockGameObject rock;
            // Appends to the existing list without clearing it, so a second call adds more rocks
            // rather than replacing the first set.
            foreach (RockState rockState in state.RockStateList)
            {
                rock = new RockGameObject();
                rock.SetState(rockState);
                rockGameObjectList.Add(rock);
            }
        }

        /// <summary>
        /// Gets the State of all rock game objects in the list.
        /// </summary>
        /// <returns></returns>
        public RockSystemState GetState()
        {
            RockSystemState rockSystemState = new RockSystemState();
            foreach (RockGameObject rock in rockGameObjectList)
            {
                rockSystemState.Add(rock.GetState());
            }

            return rockSystemState;
        }

        public void Initialize(Canvas layoutRoot)
        {
            // Each rock adds its shape to the same layoutRoot, so later rocks draw above earlier
            // ones.
            foreach (RockGameObject rock in rockGameObjectList)
            {
                rock.Initialize(layoutRoot);
            }
        }

        /// <summary>
        /// No Update or Reset pass is forwarded to the rocks; only Draw reaches them.
        /// </summary>
        public void Draw(System.TimeSpan elapsedTime)
        {
            foreach (RockGameObject rock in rockGameObjectList)
            {
                rock.Draw(elapsedTime);
            }
        }
    }

    public class RockSystemState
    {
        List<RockState> rockStateList;

        public List<RockState> RockStateList
        {
            get { return rockStateList; }
            set { rockStateList = value; }
        }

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
        float frictionCoeficient;
        public float FrictionCoeficient
        {
            get { return frictionCoeficient; }
            set { frictionCoeficient = value; }
        }

        float restitutionCoeficient;
        public float RestitutionCoeficient
        {
            get { return restitutionCoeficient; }
            set { restitutionCoeficient = value; }
        }

        Vertices rockVertices;
        public Vertices RockVertices
        {
            get { return rockVertices; }
            set { rockVertices = value; }
        }

        /// <summary>
        /// Same defaults as RockGameObject; RockVertices stays null until assigned, and an empty
        /// RockSystemState produces no rocks.
        /// </summary>
        public RockState()
        {
            FrictionCoeficient = .95f;
            RestitutionCoeficient = .3f; 
        }
    }
}
