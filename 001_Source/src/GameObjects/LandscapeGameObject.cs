/*
 * Turns one landscape outline into a static polygon in the shared physics simulator; it has no
 * visual of its own. Friction, bounce, collision group, start-platform flag and vertices come from
 * the properties or are copied in from a LandscapeState. Initialize then builds the entity from
 * them, so they must be in place first. GetState copies the current values back into a new
 * LandscapeState.
 */
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Collisions;
using static FarseerGames.DiverGame.World.CollisionEnums;
using FarseerGames.DiverGame.World;

namespace FarseerGames.DiverGame.GameObjects
{
    public class LandscapeGameObject
    {
        #region Fields
        PolygonEntity landscapePolygonEntity;

        float frictionCoeficient;
        float restitutionCoeficient;
        bool isStartPlatform;
        int collisionGroup;
        Vertices landscapeVertices;
        #endregion

        #region Constructors
        
        /// <summary>
        /// These defaults differ from LandscapeState's .95 and .3; an object filled through
        /// SetState takes the state's values instead.
        /// </summary>
        public LandscapeGameObject()
        {
            FrictionCoeficient = .75f;
            RestitutionCoeficient = .4f; 
        }

        #endregion

        #region Properties

        public float FrictionCoeficient
        {
            get { return frictionCoeficient; }
            set { frictionCoeficient = value; }
        }

        public float RestitutionCoeficient
        {
            get { return restitutionCoeficient; }
            set { restitutionCoeficient = value; }
        }

        public bool IsStartPlatform
        {
            get { return isStartPlatform; }
            set { isStartPlatform = value; }
        }

        public int CollisionGroup
        {
            get { return collisionGroup; }
            set { collisionGroup = value; }
        }

        public Vertices LandscapeVertices
        {
            get { return landscapeVertices; }
            set { landscapeVertices = value; }
        }
        #endregion

        #region Methods

        public void SetState(LandscapeState state)
        {
            FrictionCoeficient = state.FrictionCoeficient;
            RestitutionCoeficient = state.RestitutionCoeficient;
            CollisionGroup = state.CollisionGroup;
            IsStartPlatform = state.IsStartPlatform;
            // Builds a new Vertices from the state's list, so the object and the state hold
            // separate Vertices instances; GetState does the same in the other direction.
            LandscapeVertices = new Vertices(state.LandscapeVertices);
        }

        public LandscapeState GetState()
        {
            LandscapeState landscapeState = new LandscapeState();
            landscapeState.FrictionCoeficient = FrictionCoeficient;
            landscapeState.RestitutionCoeficient = RestitutionCoeficient;
            landscapeState.CollisionGroup = CollisionGroup;
            landscapeState.LandscapeVertices = new Vertices(this.LandscapeVertices);
            landscapeState.IsStartPlatform = this.IsStartPlatform;

            return landscapeState;
        }

        public void Initialize()
        {
            landscapePolygonEntity = EntityFactory.CreatePolygonEntity(LandscapeVertices, 1);
            landscapePolygonEntity.IsStatic = true;
            landscapePolygonEntity.Initialize(Game.Instance.PhysicsSimulator);
            landscapePolygonEntity.Geom.FrictionCoefficient = FrictionCoeficient;
            landscapePolygonEntity.Geom.RestitutionCoefficient = RestitutionCoeficient;
            // In Farseer, geometries sharing a non-zero collision group do not collide with each
            // other; states default to 1001, so landscape pieces loaded from default states share
            // one group.
            landscapePolygonEntity.Geom.CollisionGroup = CollisionGroup;
            // The tag marks the geometry as either start platform or rock, each with its own id
            // and category.
            if (IsStartPlatform)
            {
                landscapePolygonEntity.Geom.Tag = new CollisionTag(CollisionTagId.StartPlatform, CollisionTagCategory.StartPlatform);
            }
            else
            {
                landscapePolygonEntity.Geom.Tag = new CollisionTag(CollisionTagId.Rock, CollisionTagCategory.Rocks);
            }

        }
        #endregion

    }
}
