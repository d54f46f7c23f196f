/*
 * Runs a spinning obstacle: a composite polygon body pinned at HubPosition that is turned toward a
 * target angle which keeps growing. SpinnerState carries its settings; vertex lists are copied one
 * by one, but the Path list is handed over as the same list object. Initialize creates the body,
 * applies friction, collision group and a collision tag to each geometry, pins the body with a
 * fixed revolute joint and drives it with a fixed angle joint. Each Update advances the joint's
 * target angle by RotationSpeed times the elapsed milliseconds, and a SpinnerView draws the canvas
 * holding the first Path at the body's pose.
 */
using System;
using System.Collections.Generic;

using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Mathematics;

using System.Windows.Controls;
using System.Windows.Shapes;

using FarseerGames.DiverGame2.World;

using FarseerGames.FarseerGame;

using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame.DrawingSystem;

using FarseerGames.FarseerPhysics.Factories;

namespace FarseerGames.DiverGame2.GameObjects
{
    public class SpinnerGameObject
	{
        public Vector2 HubPosition { get; set; }
        public float FrictionCoeficient { get; set; }
        public float RestitutionCoeficient { get; set; }
        public float RotationSpeed { get; set; }
        public bool IsDamaging { get; set; }
        public int CollisionGroup { get; set; }

        /// <summary>
        /// Each entry becomes part of the composite body; SetState appends to this list and never
        /// clears it.
        /// </summary>
        public List<Vertices> VerticesList { get; set; }
        
        /// <summary>
        /// Used only to find the display canvas: the parent of the first Path must be a Canvas, and
        /// the list must not be empty when Initialize runs.
        /// </summary>
        public List<Path> PathList { get; set; }

        private CompositePolygonEntity spinnerCompositePolygonEntity;
        private FarseerGames.FarseerPhysics.Dynamics.Joints.FixedRevoluteJoint revoluteJoint;
		private FarseerGames.FarseerPhysics.Dynamics.Joints.FixedAngleJoint _angleJoint;

        private SpinnerView _spinnerView;
        private float _targetAngle = 0;

        public SpinnerGameObject()
        {
            FrictionCoeficient = 0.75f;
            RestitutionCoeficient = 0.4f;

            VerticesList = new List<Vertices>();
            PathList = new List<Path>();
        }

        public void SetState(SpinnerState state)
        {
            HubPosition = state.HubPosition;
            FrictionCoeficient = state.FrictionCoeficient;
            RestitutionCoeficient = state.RestitutionCoeficient;
            CollisionGroup = state.CollisionGroup;
            IsDamaging = state.IsDamaging;
            RotationSpeed = state.RotationSpeed;
            // Shared by reference with the state, unlike the vertex lists copied below.
            PathList = state.PathList;
            foreach (Vertices vertices in state.VerticesList)
            {
                VerticesList.Add(new Vertices(vertices));
            }
        }

        public SpinnerState GetState()
        {
            SpinnerState state = new SpinnerState();
            state.HubPosition = HubPosition;
            state.FrictionCoeficient = FrictionCoeficient;
            state.RestitutionCoeficient = RestitutionCoeficient;
            state.CollisionGroup = CollisionGroup;
            state.IsDamaging = IsDamaging;
            state.RotationSpeed = RotationSpeed;
            state.PathList = PathList;
            foreach (Vertices vertices in VerticesList)
            {
                state.VerticesList.Add(new Vertices(vertices));
            }
            return state;
        }

        /// <summary>
        /// SetState or the properties must be filled in before this call; the view is created last
        /// because it needs the finished entity.
        /// </summary>
        public void Initialize()
        {
            spinnerCompositePolygonEntity = EntityFactory.CreateCompositePolygonEntity(VerticesList, 1f);
            spinnerCompositePolygonEntity.Position = HubPosition;
            spinnerCompositePolygonEntity.IsStatic = false;
            spinnerCompositePolygonEntity.Mass = 1;
            spinnerCompositePolygonEntity.Initialize(Game.Instance.PhysicsSimulator);
            foreach (Geom geom in spinnerCompositePolygonEntity.GeomList)
            {
                geom.FrictionCoefficient = FrictionCoeficient;
                geom.RestitutionCoefficient = RestitutionCoeficient;
                geom.CollisionGroup = CollisionGroup;
                // The tag chooses how collisions with this spinner are classed: a damaging spinner
                // is tagged as a rock, otherwise it is tagged like the start platform.
                if (IsDamaging)
                {
                    geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.Rock, CollisionEnums.CollisionTagCategory.Rocks);
                }
                else
                {
                    geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.StartPlatform, CollisionEnums.CollisionTagCategory.StartPlatform);
                }
            }

            //revolute joint to hold spinner in position
            revoluteJoint = JointFactory.Instance.CreateFixedRevoluteJoint(Game.Instance.PhysicsSimulator, spinnerCompositePolygonEntity.Body, HubPosition);

            _angleJoint = JointFactory.Instance.CreateFixedAngleJoint(Game.Instance.PhysicsSimulator, spinnerCompositePolygonEntity.Body);
            // The angle joint turns the body toward _targetAngle; its 0.1 softness lets the body
            // lag the target a little instead of snapping to it.
            _angleJoint.Softness = 0.1f;

            InitializeView();
        }

        /// <summary>
        /// A negative RotationSpeed gives true for the view's third argument; zero and positive
        /// speeds give false.
        /// </summary>
        private void InitializeView()
        {
            _spinnerView = 
                new SpinnerView(
                    (Canvas)PathList[0].Parent, 
                    spinnerCompositePolygonEntity,
                    Math.Sign(RotationSpeed) == -1);
        }

        public void Update(TimeSpan elapsedTime)
        {
            // The target grows with the total time elapsed: with RotationSpeed 0.002 and a 16 ms
            // frame it rises by 0.032 each frame, so after 500 frames it is 16.
            _targetAngle += RotationSpeed * (float)elapsedTime.TotalMilliseconds;
            _angleJoint.TargetAngle = _targetAngle;
        }

        public void Draw(float interpolationFactor)
        {
            _spinnerView.Draw(interpolationFactor);
        }
	}
}
