/*
 * Makes one movable rock: a non-static polygon body in the shared physics simulator plus a black
 * Polygon that a PolygonEntityView holds together with it. Settings come from the properties or a
 * RockState. Initialize builds the body from them, converts the outline to display units for the
 * shape, places the shape at the body's position and adds it to the caller's canvas. Draw forwards
 * to the view, so it needs Initialize first; Reset and Update do nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.DrawingSystem;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame.World;

namespace FarseerGames.DiverGame.GameObjects
{
    public class RockGameObject
    {
        #region Fields

        PolygonEntity rockPolygonEntity;
        PolygonEntityView polygonEntityView;

        float frictionCoeficient;
        float restitutionCoeficient;
        Vertices rockVertices;
        #endregion

        #region Constructors

        public RockGameObject()
        {
            FrictionCoeficient = .95f;
            RestitutionCoeficient = .3f; 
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

        public Vertices RockVertices
        {
            get { return rockVertices; }
            set { rockVertices = value; }
        }
        #endregion

        #region Methods

        public void SetState(RockState state)
        {
            FrictionCoeficient = state.FrictionCoeficient;
            RestitutionCoeficient = state.RestitutionCoeficient;
            // Copies into a new Vertices instance, as GetState does in return, so the rock and the
            // state do not share one Vertices object.
            RockVertices = new Vertices(state.RockVertices);
        }

        public RockState GetState()
        {
            RockState rockState = new RockState();
            rockState.FrictionCoeficient = this.FrictionCoeficient;
            rockState.RestitutionCoeficient = this.RestitutionCoeficient;
            rockState.RockVertices = new Vertices(this.RockVertices);

            return rockState;
        }

        public void Initialize(Canvas layoutRoot)
        {
            rockPolygonEntity = EntityFactory.CreatePolygonEntity(RockVertices, 1);
            // False makes the rock a moving body, unlike the static landscape pieces.
            rockPolygonEntity.IsStatic = false;
            rockPolygonEntity.Initialize(Game.Instance.PhysicsSimulator);
            rockPolygonEntity.Geom.FrictionCoefficient = FrictionCoeficient;
            rockPolygonEntity.Geom.RestitutionCoefficient = RestitutionCoeficient;

            polygonEntityView = new PolygonEntityView();
            Polygon polygon = new Polygon();
            polygon.Fill = new SolidColorBrush(Colors.Black);
            PointCollection polygonPoints = new PointCollection();

            // Points are in the polygon's own space, converted from simulation units; the shape's
            // placement on the canvas comes from Canvas.Left and Canvas.Top below.
            foreach (Vector2 vector in this.RockVertices)
            {
                polygonPoints.Add(new Point(ConvertUnits.ToDisplayUnits(vector.X), ConvertUnits.ToDisplayUnits(vector.Y)));
            }
            polygon.Points = polygonPoints;
            polygon.Width = 120;
            polygon.Height = 120;
            polygonEntityView.Polygon = polygon;
            // Placed once here at the body's position just after it joins the simulator.
            polygon.SetValue(Canvas.LeftProperty, ConvertUnits.ToDisplayUnits(rockPolygonEntity.Body.Position.X));
            polygon.SetValue(Canvas.TopProperty, ConvertUnits.ToDisplayUnits(rockPolygonEntity.Body.Position.Y));
            polygonEntityView.PolygonEntity = rockPolygonEntity;

            // Only the polygon is added to the canvas; the view holds references to both it and
            // the body.
            layoutRoot.Children.Add(polygon);
        }

        public void Reset()
        {
        }

        public void Update(TimeSpan elapsedTime)
        {
        }

        public void Draw(TimeSpan elapsedTime)
        {
            polygonEntityView.Draw(elapsedTime);
        }
        #endregion
    }
}
