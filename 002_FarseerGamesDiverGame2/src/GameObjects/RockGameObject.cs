/*
 * Sets up a single loose rock as a polygon physics entity, together with a filled black Polygon on
 * a canvas that follows the entity. SetState and GetState exchange friction, restitution and
 * outline with a RockState memento, copying the Vertices in each direction so the memento and the
 * game object do not share one list. Initialize builds the physics entity from RockVertices,
 * applies the friction values, creates the display polygon and then binds it to a
 * PolygonEntityView. Draw goes through that view, so Initialize must come first.
 */
using System;
using System.Windows.Controls;

using FarseerGames.FarseerGame;

using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Collisions;

using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame.DrawingSystem;

using System.Windows.Media;
using System.Windows.Shapes;

namespace FarseerGames.DiverGame2.GameObjects
{
    public class RockGameObject
	{
        private PolygonEntity rockPolygonEntity;
        private PolygonEntityView polygonEntityView;

        public RockGameObject()
        {
            FrictionCoeficient = 0.95f;
            RestitutionCoeficient = 0.3f;
        }
		
		public float FrictionCoeficient { get; set; }
		public float RestitutionCoeficient { get; set; }
        public Vertices RockVertices { get; set; }

        /// <summary>
        /// RockVertices gets its own copy, so later changes to the memento's vertices do not reach
        /// this rock.
        /// </summary>
        public void SetState(RockState state)
        {
            FrictionCoeficient = state.FrictionCoeficient;
            RestitutionCoeficient = state.RestitutionCoeficient;
            RockVertices = new Vertices(state.RockVertices);
        }

        public RockState GetState()
        {
            var rockState = new RockState();
            rockState.FrictionCoeficient = FrictionCoeficient;
            rockState.RestitutionCoeficient = RestitutionCoeficient;
            rockState.RockVertices = new Vertices(RockVertices);    //Clone the rock vertices object
            return rockState;
        }

		/// <summary>
		/// RockVertices must already be set, from SetState or directly, because both the physics
		/// entity and the display polygon are built from it.
		/// </summary>
		public void Initialize(Canvas layoutRoot)
		{
            rockPolygonEntity = EntityFactory.CreatePolygonEntity(RockVertices, 1f);
            rockPolygonEntity.IsStatic = false;
            rockPolygonEntity.Initialize(Game.Instance.PhysicsSimulator);

            // Applies the coefficients to each geometry of the entity, since they are held per
            // geometry rather than by the entity.
            foreach (Geom g in rockPolygonEntity.Geom)
            {
                g.FrictionCoefficient = FrictionCoeficient;
                g.RestitutionCoefficient = RestitutionCoeficient;
            }

            // The vertices are in simulation units and are converted one by one into display
            // points for the Polygon.
            var pointCollection = new PointCollection();
            foreach (Vector2 v in RockVertices)
            {
                pointCollection.Add(new System.Windows.Point(ConvertUnits.ToDisplayUnits(v.X), ConvertUnits.ToDisplayUnits(v.Y)));
            }

            polygonEntityView = new PolygonEntityView();

            var polygon = new Polygon();
            polygon.Fill = new SolidColorBrush(Colors.Black);
            polygon.Points = pointCollection;
            // The display size is fixed at 120 by 120 and is not taken from the vertices.
            polygon.Width = 120;
            polygon.Height = 120;

            polygonEntityView.Polygon = polygon;
            // The polygon is placed at the body's position when it is created; later placement is
            // left to the view's Draw.
            polygon.SetValue(Canvas.LeftProperty, ConvertUnits.ToDisplayUnits(rockPolygonEntity.Body.Position.X));
            polygon.SetValue(Canvas.TopProperty, ConvertUnits.ToDisplayUnits(rockPolygonEntity.Body.Position.Y));
            polygonEntityView.PolygonEntity = rockPolygonEntity;
            layoutRoot.Children.Add(polygon);
            
		}

        public void Reset()
        {
        }

        public void Update(TimeSpan elapsedTime)
        {
        }

        /// <summary>
        /// polygonEntityView is created in Initialize, so calling this earlier throws a null
        /// reference.
        /// </summary>
        public void Draw(float interpolationFactor)
        {
            polygonEntityView.Draw(interpolationFactor);
        }
	}
}
