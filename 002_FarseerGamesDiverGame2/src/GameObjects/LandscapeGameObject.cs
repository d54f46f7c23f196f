/*
 * Holds the friction, restitution, collision group, start-platform flag and outline of one piece
 * of static landscape, copies them to and from a LandscapeState snapshot, and turns the outline
 * into physics geometry. LandscapeVertices must be supplied, either through SetState or the
 * property setter, before Initialize runs. Initialize builds a polygon entity from those vertices
 * and hands it to the game's shared physics simulator. Each resulting geom then receives the
 * stored material values and a collision tag that marks it as either the start platform or rock.
 */
using System.Windows;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Collisions;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerGame;
using FarseerGames.DiverGame2.World;

namespace FarseerGames.DiverGame2.GameObjects
{
    public class LandscapeGameObject
    {
        /// <summary>
        /// Created by Initialize and null until then.
        /// </summary>
        private PolygonEntity landscapePolygonEntity;

        /// <summary>
        /// These defaults (friction 0.75, restitution 0.4) apply only until SetState or the
        /// property setters replace them.
        /// </summary>
        public LandscapeGameObject()
        {
            FrictionCoeficient = 0.75f;
            RestitutionCoeficient = 0.4f;
        }

        public float FrictionCoeficient { get; set; }
        public float RestitutionCoeficient { get; set; }
        public bool IsStartPlatform { get; set; }
        public int CollisionGroup { get; set; }
        public Vertices LandscapeVertices { get; set; }

        public void SetState(LandscapeState state)
        {
            FrictionCoeficient = state.FrictionCoeficient;
            RestitutionCoeficient = state.RestitutionCoeficient;
            CollisionGroup = state.CollisionGroup;
            IsStartPlatform = state.IsStartPlatform;
            // Wraps the saved vertices in a new Vertices instance instead of keeping the state's
            // own object; GetState does the same in the other direction.
            LandscapeVertices = new Vertices(state.LandscapeVertices);
        }

        public LandscapeState GetState()
        {
            LandscapeState state = new LandscapeState();

            state.FrictionCoeficient = this.FrictionCoeficient;
            state.RestitutionCoeficient=this.RestitutionCoeficient;
            state.CollisionGroup = CollisionGroup;
            state.LandscapeVertices = new Vertices(LandscapeVertices);
            state.IsStartPlatform = IsStartPlatform;

            return state;
        }

        public void Initialize()
        {
            landscapePolygonEntity = EntityFactory.CreatePolygonEntity(LandscapeVertices, 1.0f);
            // IsStatic is set before Initialize hands the entity to the shared simulator.
            landscapePolygonEntity.IsStatic = true;
            landscapePolygonEntity.Initialize(Game.Instance.PhysicsSimulator);

            // A polygon entity can expose several geoms, and each one gets the same material and
            // group values.
            foreach (Geom geom in landscapePolygonEntity.Geom)
            {
                geom.FrictionCoefficient = FrictionCoeficient;
                geom.RestitutionCoefficient = RestitutionCoeficient;
                geom.CollisionGroup = CollisionGroup;
            }


            foreach (Geom geom in landscapePolygonEntity.Geom)
            {
                // The flag is read for each geom, so every geom of one landscape gets the same
                // tag: StartPlatform when IsStartPlatform is set, otherwise Rock in the Rocks
                // category.
                if (IsStartPlatform)
                {
                    geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.StartPlatform, CollisionEnums.CollisionTagCategory.StartPlatform);
                }
                else
                {
                    geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.Rock, CollisionEnums.CollisionTagCategory.Rocks);
                }
            }
        }
    }
}
