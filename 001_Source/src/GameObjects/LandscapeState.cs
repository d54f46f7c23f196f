/*
 * Holds the data side of the landscape. LandscapeState stores one piece's friction, bounce,
 * collision group, outline and start-platform flag, and LandscapeSystemState keeps an ordered list
 * of them. LandscapeSystemGameObject turns such a list into LandscapeGameObjects through SetState
 * and reads them back in the same order through GetState. Its Initialize creates their physics and
 * must follow SetState.
 */
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.DiverGame.World;
using System.Collections.Generic;

namespace FarseerGames.DiverGame.GameObjects
{
    public class LandscapeState
    {
        #region Properties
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

        int collisionGroup;
        public int CollisionGroup
        {
            get { return collisionGroup; }
            set { collisionGroup = value; }
        }

        Vertices landscapeVertices;
        public Vertices LandscapeVertices
        {
            get { return landscapeVertices; }
            set { landscapeVertices = value; }
        }

        bool isStartPlatform;
        public bool IsStartPlatform
        {
            get { return isStartPlatform; }
            set { isStartPlatform = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Vertices is not set here and stays null until assigned.
        /// </summary>
        public LandscapeState()
        {
            FrictionCoeficient = .95f;
            RestitutionCoeficient = .3f; 
            CollisionGroup = 1001;
            IsStartPlatform = false;
        }
        #endregion
    }

  public class LandscapeSystemGameObject
    {
        #region Fields
        List<LandscapeGameObject> landscapeGameObjectList;
        #endregion

        #region Constructors

        public LandscapeSystemGameObject()
        {
            landscapeGameObjectList = new List<LandscapeGameObject>();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Appends one new LandscapeGameObject per state and never clears the list, so calling it
        /// twice keeps the earlier pieces and adds the new ones after them.
        /// </summary>
        public void SetState(LandscapeSystemState state)
        {
            LandscapeGameObject landscape;
            foreach (LandscapeState landscapeState in state.LandscapeStateList)
            {
                landscape = new LandscapeGameObject();
                landscape.SetState(landscapeState);
                landscapeGameObjectList.Add(landscape);
            }
        }

        /// <summary>
        /// Gets the State of all Landscape game objects in the list.
        /// </summary>
        /// <returns></returns>
        public LandscapeSystemState GetState()
        {
            // Each piece's GetState returns a new state with its own Vertices instance, so
            // changing the returned list does not alter the live objects' settings.
            LandscapeSystemState landscapeSystemState = new LandscapeSystemState();
            foreach (LandscapeGameObject landscape in landscapeGameObjectList)
            {
                landscapeSystemState.Add(landscape.GetState());
            }

            return landscapeSystemState;
        }

        /// <summary>
        /// Creates the physics for every piece now in the list; pieces added by SetState after this
        /// call get no physics until Initialize runs again, which would also create new entities
        /// for the earlier ones.
        /// </summary>
        public void Initialize()
        {
            foreach (LandscapeGameObject landscape in landscapeGameObjectList)
            {
                landscape.Initialize();
            }
        }
        #endregion
    }

  public class LandscapeSystemState
  {
      #region Fields
      List<LandscapeState> landscapeStateList;

      public List<LandscapeState> LandscapeStateList
      {
          get { return landscapeStateList; }
          set { landscapeStateList = value; }
      }
      #endregion

      #region Constructors

      /// <summary>
      /// Starts with an empty list, so a system state with no pieces yields no landscape objects.
      /// </summary>
      public LandscapeSystemState()
      {
          LandscapeStateList = new List<LandscapeState>();
      }

      #endregion

      #region Methods
      public void Add(LandscapeState landscapeState)
      {
          LandscapeStateList.Add(landscapeState);
      }
      #endregion
  }
}
