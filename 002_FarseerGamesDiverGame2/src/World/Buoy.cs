/*
 * Builds a moored buoy in one physics simulator: a rectangular anchor body and a circular buoy
 * body joined by a segmented spring rope. Callers set sizes, masses, positions, materials and
 * scale through the properties first, then call LoadPhysics once. LoadPhysics scales the sizes,
 * creates both appendages and places them, then builds the rope. The rope must come last because
 * it is attached to the bodies and Anchor1 points of both appendages. BuoyView reads the public
 * appendage and rope fields to draw the result.
 */
using System;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame2.World
{
    public class Buoy
    {
        PhysicsSimulator physicsSimulator;
        public SpringRope springRope;
        public AppendageEntity buoyAppendage;
        public AppendageEntity anchorAppendage;
        private Vector2 buoyPosition;
        private Vector2 anchorPosition;
        private Vector2 anchorSize;
        /// <summary>
        /// The default size is given as 30 display units and converted, so every size here is in
        /// simulation units.
        /// </summary>
        private float buoySize = ConvertUnits.ToSimUnits(30);

        private float buoyMass = 1f;
        private float anchorMass = 1f;

        private float ropeSpringConstant = 4f;
        private float ropeSpringDampningConstant = .9f;
        /// <summary>
        /// BuoyView draws one line per segment and one node ellipse per intermediate rope body, so
        /// 5 gives 5 lines and 4 nodes.
        /// </summary>
        private int ropeSegments = 5;

        private float frictionCoeficient = .8f;
        private float restitutionCoeficient = 0f;

        private float scale = 1f;

        /// <summary>
        /// Passed to both appendages, so the anchor and buoy geometries share this group.
        /// </summary>
        private int collisionGroup = 1001;

        #region Accessors

        public SpringRope SpringRope
        {
            get { return springRope; }
            set { springRope = value; }
        }

        public Vector2 BuoyPosition
        {
            get { return buoyPosition; }
            set { buoyPosition = value; }
        }

        public float BuoySize
        {
            get { return buoySize; }
            set { buoySize = value; }
        }

        public Vector2 AnchorPosition
        {
            get { return anchorPosition; }
            set { anchorPosition = value; }
        }

        public Vector2 AnchorSize
        {
            get { return anchorSize; }
            set { anchorSize = value; }
        }

        public float BuoyMass
        {
            get{return buoyMass;}
            set{buoyMass = value;}
        }

        public float AnchorMass
        {
            get{return anchorMass;}
            set { anchorMass = value; }
        }

        public float FrictionCoeficient
        {
            get { return frictionCoeficient; }
            set { frictionCoeficient = value; }
        }

        public float RestitutionCoeficent
        {
            get { return restitutionCoeficient; }
            set { restitutionCoeficient = value; }
        }

        public int CollisionGroup
        {
            get { return collisionGroup; }
            set { collisionGroup = value; }
        }

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        #endregion

        /// <summary>
        /// The simulator is stored first because InitializeAppendages and InitializeRope both pass
        /// it to the factories and to the rope.
        /// </summary>
        public void LoadPhysics(PhysicsSimulator physicsSimulator)
        {
            this.physicsSimulator = physicsSimulator;

            // Scaling must happen before the appendages are created, because their geometry is
            // built from buoySize and anchorSize.
            SetScale();
            InitializeAppendages();
            InitializeRope();
        }

        private void InitializeAppendages()
        {
            // The anchor's attach point sits half the anchor height from its centre along Y, on
            // the edge the rope leaves from.
            anchorAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, anchorSize,anchorMass, new Vector2(0, -anchorSize.Y / 2), frictionCoeficient, restitutionCoeficient, .001f, .001f, collisionGroup);
            // The circle is built with 20 as its extra shape argument, and its attach point is
            // offset by buoySize along Y from its centre.
            buoyAppendage = AppendageFactory.Instance.CreateCircleAppendage(physicsSimulator, buoySize, buoyMass, 20, new Vector2(0, buoySize),frictionCoeficient, restitutionCoeficient, .001f, .001f, collisionGroup);
            // The tag lets collision handling tell the buoy geometry apart from other geometries.
            buoyAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.Bouy,CollisionEnums.CollisionTagCategory.Rocks);

            // Positions are applied only after creation; the factories build both appendages
            // around the origin.
            anchorAppendage.Position = anchorPosition;
            buoyAppendage.Position = buoyPosition;
        }

        private void InitializeRope()
        {
            springRope = new SpringRope();
            springRope.SpringConstant = ropeSpringConstant;
            springRope.DampningConstant = ropeSpringDampningConstant;
            springRope.Segments = ropeSegments;
            // Each rope end takes a body plus that appendage's local Anchor1 offset, so the rope
            // meets the same points that BuoyView draws its end segments to.
            springRope.Body1 = anchorAppendage.Body;
            springRope.Anchor1 = anchorAppendage.Anchor1;
            springRope.Body2 = buoyAppendage.Body;
            springRope.Anchor2 = buoyAppendage.Anchor1;
            springRope.LoadPhyiscs(physicsSimulator);
        }

        /// <summary>
        /// Multiplies the stored sizes in place, so each call compounds: with scale 2, a 30 display
        /// unit buoy becomes 60 after one call and 120 after a second.
        /// </summary>
        private void SetScale()
        {
            buoySize *= scale;
            anchorSize *= scale;
        }

        public void Update(TimeSpan elapsedTime, float mouseX, float mouseY)
        {
            
        }
    }
}
