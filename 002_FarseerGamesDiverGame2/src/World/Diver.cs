/*
 * Builds and drives a jointed diver ragdoll of seven rectangular body parts in a physics
 * simulator. Once the size and tuning properties are set, LoadPhysics scales the sizes, creates
 * the parts stacked from foot to head around a spawn point, and links neighbouring parts with six
 * mouse-driven angle joints. Each Update feeds the mouse coordinates to every joint and then makes
 * the unbroken joints unbreakable again. A collision callback on every part lowers those
 * breakpoints after fast contact with rocks and plays impact sounds. A broken joint is flagged,
 * switches on its angle limit and plays a pain sound; ResetPosition puts the parts back and
 * restores all joints.
 */
namespace FarseerGames.DiverGame2.World
{
    using System;
    using static CollisionEnums;
    using FarseerGame;
    using FarseerGame.PhysicsSystem;
    using FarseerPhysics;
    using FarseerPhysics.Collisions;
    using FarseerPhysics.Dynamics;
    using FarseerPhysics.Mathematics;

    /// <summary>
    /// Holds the body parts, joints and break state of one diver. The public joint and appendage
    /// fields stay null until LoadPhysics runs.
    /// </summary>
    public class Diver
    {
        #region Setup variables

        /// <summary>
        /// Input bounds copied into every joint's Min and Max at load; the joints read the mouse
        /// coordinates given to Update against them. Changing InputMin or InputMax after
        /// LoadPhysics does not reach joints already built.
        /// </summary>
        private Vector2 inputMin = new Vector2(0, 0);
        private Vector2 inputMax = new Vector2(800, 600);
        /// <summary>
        /// Spawn point in simulator units. The foot and lower leg are placed relative to it, and
        /// every other part is stacked from them, both at load and in ResetPosition.
        /// </summary>
        private Vector2 position = ConvertUnits.ToSimUnits(512f, 400f);
        /// <summary>
        /// Total mass that the foot, lower leg and upper leg fractions are multiplied by. The seven
        /// mass fractions below add up to 1.
        /// </summary>
        private float mass = 2.75f;
        private float restitutionCoeficient = .2f;
        /// <summary>
        /// Both drag coefficients are written as products of two factors and are passed unchanged
        /// to every body part.
        /// </summary>
        private float rotationalDragCoeficent = .00075f * .1f;
        private float linearDragCoeficent = .05f * .002f;
        private float scale = 1f;
        /// <summary>
        /// Each joint's softness and bias factor are applied to its angle joint right after that
        /// joint is loaded.
        /// </summary>
        private float ankleSoftness = .1f;
        private float ankleBiasFactor = .05f;
        private float kneeSoftness = .0001f;
        private float kneeBiasFactor = .08f;
        private float hipSoftness = .0001f;
        private float hipBiasFactor = .08f;
        private float shoulderSoftness = .001f;
        private float shoulderBiasFactor = .06f;
        private float elbowSoftness = .3f;
        private float elbowBiasFactor = .04f;
        private float neckSoftness = .05f;
        private float neckBiasFactor = .04f;
        /// <summary>
        /// Gap between the top of the torso and the bottom of the head. It is scaled with the
        /// sizes, and it stays open because the neck joint anchors at the torso top.
        /// </summary>
        private float neckLength = 7f;
        /// <summary>
        /// Passed to every body part, so all seven parts share one collision group.
        /// </summary>
        private int collisionGroup = CollisionGroups.Diver;
        #endregion

        #region Mass constants

        /// <summary>
        /// Horizontal shift of the foot. The foot center is placed this far left of the spawn X,
        /// and its anchor points the same distance back to the right.
        /// </summary>
        private float footOffset = .07f;
        private float footMassFraction = .1f;
        private float footFrictionCoeficent = 0f;
        private float lowerLegMassFraction = .12f;
        private float lowerLegFrictionCoeficent = .5f;
        private float upperLegMassFraction = .2f;
        private float upperLegFrictionCoeficent = .5f;
        private float torsoMassFraction = .24f;
        private float torsoFrictionCoeficent = .5f;
        private float forearmMassFraction = .14f;
        private float forearmFrictionCoeficent = .5f;
        private float upperArmMassFraction = .12f;
        private float upperArmFrictionCoeficent = .5f;
        private float headMassFraction = .08f;
        private float headFrictionCoeficent = .5f;

        #endregion

        #region Joint constants

        /// <summary>
        /// Break flags, set by the Broke handlers and cleared only by ResetJoints. While a flag is
        /// set, SetStrongJoints and SetWeakJoints leave that joint's breakpoint alone. The ankle
        /// has no flag and is never weakened.
        /// </summary>
        private bool isNeckBroke = false;
        private bool isHipBroke = false;
        private bool isShoulderBroke = false;
        private bool isElbowBroke = false;
        private bool isKneeBroke = false;
        /// <summary>
        /// Breakpoints applied by SetWeakJoints during a fast rock contact. At any other time
        /// Update raises them to float.MaxValue.
        /// </summary>
        private float neckBreakPoint = .04f;
        private float hipBreakPoint = .025f;
        private float kneeBreakPoint = .025f;
        private float shoulderBreakPoint = .12f;
        private float elbowBreakPoint = .1f;

        #endregion

        /// <summary>
        /// Stored by LoadPhysics and handed to every appendage and joint it creates.
        /// </summary>
        private PhysicsSimulator physicsSimulator;

        #region Joints

        /// <summary>
        /// Ankle through neck joints; each links two neighbouring parts and is created by
        /// InitializeJoints.
        /// </summary>
        public RectangleInteractiveAngleJoint ankleJoint;
        public RectangleInteractiveAngleJoint kneeJoint;
        public RectangleInteractiveAngleJoint hipJoint;
        public RectangleInteractiveAngleJoint shoulderJoint;
        public RectangleInteractiveAngleJoint elbowJoint;
        public RectangleInteractiveAngleJoint neckJoint;

        #endregion

        #region Dimension variables

        /// <summary>
        /// Part sizes default to zero. They must be set through the properties before LoadPhysics,
        /// which multiplies them by Scale.
        /// </summary>
        private Vector2 footSize;
        private Vector2 lowerLegSize;
        private Vector2 upperLegSize;
        private Vector2 torsoSize;
        private Vector2 forearmSize;
        private Vector2 upperArmSize;
        private Vector2 headSize;

        #endregion

        #region Appendages

        /// <summary>
        /// Created by InitializeAppendages. Each carries a Body, a Geom tagged with its part, and
        /// the anchor offsets that the joints read.
        /// </summary>
        public AppendageEntity footAppendage;
        public AppendageEntity lowerLegAppendage;
        public AppendageEntity upperLegAppendage;
        public AppendageEntity torsoAppendage;
        public AppendageEntity forearmAppendage;
        public AppendageEntity upperArmAppendage;
        public AppendageEntity headAppendage;

        #endregion

        #region TuneUp Properties

        /// <summary>
        /// Read only by SetScale, so a change after LoadPhysics has no effect on a body that is
        /// already built.
        /// </summary>
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector2 InputMin
        {
            get { return inputMin; }
            set { inputMin = value; }
        }

        public Vector2 InputMax
        {
            get { return inputMax; }
            set { inputMax = value; }
        }

        public float FootOffset
        {
            get { return footOffset; }
            set { footOffset = value; }
        }

        public Vector2 FootSize
        {
            get { return footSize; }
            set { footSize = value; }
        }

        public Vector2 LowerLegSize
        {
            get { return lowerLegSize; }
            set { lowerLegSize = value; }
        }

        public Vector2 UpperLegSize
        {
            get { return upperLegSize; }
            set { upperLegSize = value; }
        }

        public Vector2 TorsoSize
        {
            get { return torsoSize; }
            set { torsoSize = value; }
        }

        public Vector2 UpperArmSize
        {
            get { return upperArmSize; }
            set { upperArmSize = value; }
        }

        public Vector2 ForearmSize
        {
            get { return forearmSize; }
            set { forearmSize = value; }
        }

        public Vector2 HeadSize
        {
            get { return headSize; }
            set { headSize = value; }
        }

        /// <summary>
        /// Gets or sets the neck gap. It is read once in SetScale and then used to place the head.
        /// </summary>
        public float KneckLength
        {
            get { return neckLength; }
            set { neckLength = value; }
        }

        /// <summary>
        /// The getter reads the live torso position, so it throws NullReferenceException before
        /// LoadPhysics. The setter only stores the spawn point, which takes effect at the next
        /// LoadPhysics or ResetPosition.
        /// </summary>
        public Vector2 Position
        {
            get { return torsoAppendage.Position; }
            set { position = value; }
        }

        /// <summary>
        /// Read when the parts are created; a later change does not move existing parts to another
        /// group.
        /// </summary>
        public int CollisionGroup
        {
            get { return collisionGroup; }
            set { collisionGroup = value; }
        }

        /// <summary>
        /// Write-only switch for the bodies and collision of all seven parts. It dereferences the
        /// appendages, so it can only be set after LoadPhysics.
        /// </summary>
        public bool Enabled
        {
            set
            {
                footAppendage.Body.Enabled = value;
                footAppendage.Geom.CollisionEnabled = value;
                lowerLegAppendage.Body.Enabled = value;
                lowerLegAppendage.Geom.CollisionEnabled = value;
                upperLegAppendage.Body.Enabled = value;
                upperLegAppendage.Geom.CollisionEnabled = value;
                torsoAppendage.Body.Enabled = value;
                torsoAppendage.Geom.CollisionEnabled = value;
                upperArmAppendage.Body.Enabled = value;
                upperArmAppendage.Geom.CollisionEnabled = value;
                forearmAppendage.Body.Enabled = value;
                forearmAppendage.Geom.CollisionEnabled = value;
                headAppendage.Body.Enabled = value;
                headAppendage.Geom.CollisionEnabled = value;
            }
        }

        #endregion

        /// <summary>
        /// Must run once, after all sizes and tuning are set. Scaling comes first because both
        /// placement and anchors read the scaled sizes. Appendages must exist before joints because
        /// the joints read their positions, anchors and bodies.
        /// </summary>
        public void LoadPhysics(PhysicsSimulator physicsSimulator)
        {
            this.physicsSimulator = physicsSimulator;
            SetScale();
            InitializeAppendages();
            InitializeJoints();
        }

        /// <summary>
        /// Multiplies in place, so each extra call compounds the scale. Example: footSize (4, 2)
        /// with Scale 1.5 becomes (6, 3), and footOffset .07 becomes .105.
        /// </summary>
        private void SetScale()
        {
            footSize *= scale;
            lowerLegSize *= scale;
            upperLegSize *= scale;
            torsoSize *= scale;
            upperArmSize *= scale;
            forearmSize *= scale;
            headSize *= scale;
            footOffset *= scale;
            neckLength *= scale;
        }

        private void InitializeAppendages()
        {
            #region Foot

            // The foot anchor points back toward the leg's column. With footOffset .07 the foot
            // center sits at X - .07, and this anchor lands on X.
            Vector2 anchor1 = new Vector2(footOffset, 0);
            // The foot is created with a single anchor, and 0 in the position where the other
            // parts pass restitutionCoeficient.
            footAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, footSize,
                                                                               mass*footMassFraction, anchor1,
                                                                               footFrictionCoeficent, 0,
                                                                               rotationalDragCoeficent,
                                                                               linearDragCoeficent, collisionGroup);
            footAppendage.Geom.Tag = new CollisionTag(CollisionTagId.Foot, CollisionTagCategory.Diver);
            footAppendage.Geom.OnCollision += DiverCollided;

            #endregion

            #region Lower Leg

            // Anchors at the bottom (+Y/2) and top (-Y/2) of the part. Smaller Y is higher here,
            // as the stacking in Set Positions shows.
            anchor1 = new Vector2(0, lowerLegSize.Y/2);
            Vector2 anchor2 = new Vector2(0, -lowerLegSize.Y/2);
            lowerLegAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, lowerLegSize,
                                                                                   mass*lowerLegMassFraction, anchor1,
                                                                                   anchor2,
                                                                                   lowerLegFrictionCoeficent,
                                                                                   restitutionCoeficient,
                                                                                   rotationalDragCoeficent,
                                                                                   linearDragCoeficent, collisionGroup);
            lowerLegAppendage.Geom.Tag = new CollisionTag(CollisionTagId.LowerLeg, CollisionTagCategory.Diver);
            lowerLegAppendage.Geom.OnCollision += DiverCollided;

            #endregion

            #region Upper Leg

            anchor1 = new Vector2(0, upperLegSize.Y/2);
            anchor2 = new Vector2(0, -upperLegSize.Y/2);
            upperLegAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, upperLegSize,
                                                                                   mass*upperLegMassFraction, anchor1,
                                                                                   anchor2,
                                                                                   upperLegFrictionCoeficent,
                                                                                   restitutionCoeficient,
                                                                                   rotationalDragCoeficent,
                                                                                   linearDragCoeficent, collisionGroup);
            upperLegAppendage.Geom.Tag = new CollisionTag(CollisionTagId.UpperLeg, CollisionTagCategory.Diver);
            upperLegAppendage.Geom.OnCollision += DiverCollided;

            #endregion

            #region Torso

            // Torso anchors: anchor1 at the bottom for the hip, anchor2 half an arm width below
            // the top for the shoulder, anchor3 at the top for the neck. Example: torso height 40
            // and arm width 6 give anchor2 Y = -20 + 3 = -17.
            anchor1 = new Vector2(0, torsoSize.Y/2);
            anchor2 = new Vector2(0, -torsoSize.Y/2 + upperArmSize.X/2 /*Offset due to upper rounded edges*/);
            Vector2 anchor3 = new Vector2(0, -torsoSize.Y/2);
            torsoAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, torsoSize,
                                                                                torsoMassFraction, anchor1, anchor2,
                                                                                anchor3, torsoFrictionCoeficent,
                                                                                restitutionCoeficient,
                                                                                rotationalDragCoeficent,
                                                                                linearDragCoeficent, collisionGroup);
            torsoAppendage.Geom.Tag = new CollisionTag(CollisionTagId.Torso, CollisionTagCategory.Diver);
            torsoAppendage.Geom.OnCollision += DiverCollided;

            #endregion

            #region Upper Arm

            // Anchor1 is the top of the upper arm and anchor2 is its bottom, which the elbow joint
            // uses.
            anchor1 = new Vector2(0, -upperArmSize.Y/2);
            anchor2 = new Vector2(0, upperArmSize.Y/2);
            upperArmAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, upperArmSize,
                                                                                   upperArmMassFraction, anchor1, anchor2,
                                                                                   upperArmFrictionCoeficent,
                                                                                   restitutionCoeficient,
                                                                                   rotationalDragCoeficent,
                                                                                   linearDragCoeficent, collisionGroup);
            upperArmAppendage.Geom.Tag = new CollisionTag(CollisionTagId.UpperArm, CollisionTagCategory.Diver);
            upperArmAppendage.Geom.OnCollision += DiverCollided;

            #endregion

            #region Forearm

            // The forearm and the head each get a single anchor at one end.
            anchor1 = new Vector2(0, -forearmSize.Y/2);
            forearmAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, forearmSize,
                                                                                  forearmMassFraction, anchor1,
                                                                                  upperArmFrictionCoeficent,
                                                                                  restitutionCoeficient,
                                                                                  rotationalDragCoeficent,
                                                                                  linearDragCoeficent, collisionGroup);
            forearmAppendage.Geom.Tag = new CollisionTag(CollisionTagId.ForeArm, CollisionTagCategory.Diver);
            forearmAppendage.Geom.OnCollision += DiverCollided;

            #endregion

            #region Head

            anchor1 = new Vector2(0, headSize.Y/2);
            headAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, headSize,
                                                                               headMassFraction, anchor1,
                                                                               headFrictionCoeficent,
                                                                               restitutionCoeficient,
                                                                               rotationalDragCoeficent,
                                                                               linearDragCoeficent, collisionGroup);
            headAppendage.Geom.Tag = new CollisionTag(CollisionTagId.Head, CollisionTagCategory.Diver);
            headAppendage.Geom.OnCollision += DiverCollided;

            #endregion

            #region Set Positions

            // Parts are placed from the bottom up, each center half its own height beyond the
            // previous part's edge. Example with foot height 2, lower leg height 10 and spawn Y
            // 100: the foot center is at 99 and the lower leg center at 94, and the upper leg
            // stacks from 89.
            footAppendage.Position = new Vector2(position.X - footOffset, position.Y - footSize.Y/2);
            lowerLegAppendage.Position = new Vector2(position.X,
                                                     position.Y - footSize.Y/2 - lowerLegSize.Y/2);
            upperLegAppendage.Position = new Vector2(lowerLegAppendage.Position.X,
                                                     lowerLegAppendage.Position.Y - lowerLegSize.Y/2 -
                                                     upperLegSize.Y/2);
            torsoAppendage.Position = new Vector2(upperLegAppendage.Position.X,
                                                  upperLegAppendage.Position.Y - upperLegSize.Y/2 - torsoSize.Y/2);
            // The upper arm hangs down from the shoulder point, with its center half its length
            // below it. The forearm hangs below the upper arm, and the head sits neckLength above
            // the torso top.
            upperArmAppendage.Position = new Vector2(torsoAppendage.Position.X,
                                                     torsoAppendage.Position.Y - torsoSize.Y/2 + upperArmSize.X/2 +
                                                     upperArmSize.Y/2);
            forearmAppendage.Position = new Vector2(upperArmAppendage.Position.X,
                                                    upperArmAppendage.Position.Y + upperArmSize.Y/2 +
                                                    forearmSize.Y/2);
            headAppendage.Position = new Vector2(torsoAppendage.Position.X,
                                                 torsoAppendage.Position.Y - torsoSize.Y/2 - neckLength - headSize.Y/2);

            #endregion
        }

        /// <summary>
        /// Every joint is built in the same order: input bounds, four angles and the angle range,
        /// the world anchor (a part's position plus one of its anchors), the two bodies, then
        /// LoadPhysics. Only after that are its angle joint and angle limit joint tuned. The limit
        /// joint starts off and is switched on only when that joint breaks.
        /// </summary>
        private void InitializeJoints()
        {
            #region Ankle

            // The ankle has all its angles and its range at zero and no Broke handler, so it never
            // takes the break path.
            ankleJoint = new RectangleInteractiveAngleJoint();
            ankleJoint.Min = inputMin;
            ankleJoint.Max = inputMax;
            ankleJoint.Angle1 = MathHelper.ToRadians(0f);
            ankleJoint.Angle2 = MathHelper.ToRadians(0f);
            ankleJoint.Angle3 = MathHelper.ToRadians(0f);
            ankleJoint.Angle4 = MathHelper.ToRadians(0f);
            ankleJoint.AngleMin = MathHelper.ToRadians(0);
            ankleJoint.AngleMax = MathHelper.ToRadians(0);
            // Bottom of the lower leg, where it meets the foot.
            ankleJoint.Anchor = lowerLegAppendage.Position + lowerLegAppendage.Anchor1;
            ankleJoint.Body1 = lowerLegAppendage.Body;
            ankleJoint.Body2 = footAppendage.Body;
            ankleJoint.LoadPhysics(physicsSimulator);
            ankleJoint.AngleJoint.Softness = ankleSoftness;
            ankleJoint.AngleJoint.BiasFactor = ankleBiasFactor;
            ankleJoint.AngleLimitJoint.Enabled = false;

            #endregion

            #region Knee

            kneeJoint = new RectangleInteractiveAngleJoint();
            kneeJoint.Min = inputMin;
            kneeJoint.Max = inputMax;
            kneeJoint.Angle1 = MathHelper.ToRadians(-10f);
            kneeJoint.Angle2 = MathHelper.ToRadians(-205f);
            kneeJoint.Angle3 = MathHelper.ToRadians(-10f);
            kneeJoint.Angle4 = MathHelper.ToRadians(25f);
            kneeJoint.AngleMin = MathHelper.ToRadians(-120);
            kneeJoint.AngleMax = MathHelper.ToRadians(0);
            // The knee anchor is the bottom of the upper leg. Body1 is the lower leg and Body2 the
            // upper leg; the hip uses upper leg then torso, and the shoulder uses torso then upper
            // arm.
            kneeJoint.Anchor = upperLegAppendage.Position + upperLegAppendage.Anchor1;
            kneeJoint.Body1 = lowerLegAppendage.Body;
            kneeJoint.Body2 = upperLegAppendage.Body;
            kneeJoint.LoadPhysics(physicsSimulator);
            kneeJoint.AngleJoint.Softness = kneeSoftness;
            kneeJoint.AngleJoint.BiasFactor = kneeBiasFactor;
            kneeJoint.AngleLimitJoint.Enabled = false;
            // Breaking is routed to a handler that sets the knee flag, so SetStrongJoints and
            // SetWeakJoints skip this joint from then on.
            kneeJoint.AngleJoint.Broke += KneeAngleJoint_Broke;

            #endregion

            #region Hip

            hipJoint = new RectangleInteractiveAngleJoint();
            hipJoint.Min = inputMin;
            hipJoint.Max = inputMax;
            hipJoint.Angle1 = MathHelper.ToRadians(-135f);
            hipJoint.Angle2 = MathHelper.ToRadians(155f);
            hipJoint.Angle3 = MathHelper.ToRadians(240f);
            hipJoint.Angle4 = MathHelper.ToRadians(0f);
            hipJoint.AngleMin = MathHelper.ToRadians(0);
            hipJoint.AngleMax = MathHelper.ToRadians(130);
            hipJoint.Anchor = torsoAppendage.Position + torsoAppendage.Anchor1;
            hipJoint.Body1 = upperLegAppendage.Body;
            hipJoint.Body2 = torsoAppendage.Body;
            hipJoint.LoadPhysics(physicsSimulator);
            hipJoint.AngleJoint.Softness = hipSoftness;
            hipJoint.AngleJoint.BiasFactor = hipBiasFactor;
            hipJoint.AngleLimitJoint.Enabled = false;
            hipJoint.AngleJoint.Broke += HipAngleJoint_Broke;

            #endregion

            #region Shoulder

            shoulderJoint = new RectangleInteractiveAngleJoint();
            shoulderJoint.Min = inputMin;
            shoulderJoint.Max = inputMax;
            shoulderJoint.Angle1 = MathHelper.ToRadians(-245f);
            shoulderJoint.Angle2 = MathHelper.ToRadians(-20f);
            shoulderJoint.Angle3 = MathHelper.ToRadians(-20f);
            shoulderJoint.Angle4 = MathHelper.ToRadians(-215f);
            shoulderJoint.AngleMin = MathHelper.ToRadians(-180);
            shoulderJoint.AngleMax = MathHelper.ToRadians(20);
            // The shoulder anchor uses torso anchor2, the point half an arm width below the torso
            // top.
            shoulderJoint.Anchor = torsoAppendage.Position + torsoAppendage.Anchor2;
            shoulderJoint.Body1 = torsoAppendage.Body;
            shoulderJoint.Body2 = upperArmAppendage.Body;
            shoulderJoint.LoadPhysics(physicsSimulator);
            shoulderJoint.AngleJoint.Softness = shoulderSoftness;
            shoulderJoint.AngleJoint.BiasFactor = shoulderBiasFactor;
            shoulderJoint.AngleLimitJoint.Enabled = false;
            shoulderJoint.AngleJoint.Broke += ShoulderAngleJoint_Broke;

            #endregion

            #region Elbow

            elbowJoint = new RectangleInteractiveAngleJoint();
            elbowJoint.Min = inputMin;
            elbowJoint.Max = inputMax;
            elbowJoint.Angle1 = MathHelper.ToRadians(0f);
            elbowJoint.Angle2 = MathHelper.ToRadians(-105f);
            elbowJoint.Angle3 = MathHelper.ToRadians(-105f);
            elbowJoint.Angle4 = MathHelper.ToRadians(0f);
            elbowJoint.AngleMin = MathHelper.ToRadians(-75);
            elbowJoint.AngleMax = MathHelper.ToRadians(0);
            // The elbow anchor is the bottom of the upper arm, through its anchor2.
            elbowJoint.Anchor = upperArmAppendage.Position + upperArmAppendage.Anchor2;
            elbowJoint.Body1 = upperArmAppendage.Body;
            elbowJoint.Body2 = forearmAppendage.Body;
            elbowJoint.LoadPhysics(physicsSimulator);
            elbowJoint.AngleJoint.Softness = elbowSoftness;
            elbowJoint.AngleJoint.BiasFactor = elbowBiasFactor;
            elbowJoint.AngleLimitJoint.Enabled = false;
            elbowJoint.AngleJoint.Broke += ElbowAngleJoint_Broke;

            #endregion

            #region Neck

            neckJoint = new RectangleInteractiveAngleJoint();
            neckJoint.Min = inputMin;
            neckJoint.Max = inputMax;
            neckJoint.Angle1 = MathHelper.ToRadians(0f);
            neckJoint.Angle2 = MathHelper.ToRadians(0f);
            neckJoint.Angle3 = MathHelper.ToRadians(0f);
            neckJoint.Angle4 = MathHelper.ToRadians(0f);
            neckJoint.AngleMin = MathHelper.ToRadians(-45);
            neckJoint.AngleMax = MathHelper.ToRadians(45);
            // The neck anchor is the torso top, so the neck gap lies between this anchor and the
            // head.
            neckJoint.Anchor = torsoAppendage.Position + torsoAppendage.Anchor3;
            neckJoint.Body1 = torsoAppendage.Body;
            neckJoint.Body2 = headAppendage.Body;
            neckJoint.LoadPhysics(physicsSimulator);
            neckJoint.AngleJoint.Softness = neckSoftness;
            neckJoint.AngleJoint.BiasFactor = neckBiasFactor;
            neckJoint.AngleLimitJoint.Enabled = false;
            neckJoint.AngleJoint.Broke += NeckAngleJoint_Broke;

            #endregion
        }

        /// <summary>
        /// Each Broke handler runs the same three steps for its own joint: set the flag, switch on
        /// the angle limit joint, and play one of the pain sounds at pain volume.
        /// </summary>
        private void NeckAngleJoint_Broke(object sender, EventArgs e)
        {
            isNeckBroke = true;
            neckJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        private void HipAngleJoint_Broke(object sender, EventArgs e)
        {
            isHipBroke = true;
            hipJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        private void ShoulderAngleJoint_Broke(object sender, EventArgs e)
        {
            isShoulderBroke = true;
            shoulderJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        private void ElbowAngleJoint_Broke(object sender, EventArgs e)
        {
            isElbowBroke = true;
            elbowJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        private void KneeAngleJoint_Broke(object sender, EventArgs e)
        {
            isKneeBroke = true;
            kneeJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        /// <summary>
        /// Called at the end of every Update. It raises the breakpoint of each unbroken joint back
        /// to float.MaxValue, undoing any SetWeakJoints from a contact. Broken joints keep their
        /// current value.
        /// </summary>
        private void SetStrongJoints()
        {
            neckJoint.AngleJoint.Breakpoint = float.MaxValue;

            if (!isNeckBroke)
            {
                neckJoint.AngleJoint.Breakpoint = float.MaxValue;
            }
            if (!isHipBroke)
            {
                hipJoint.AngleJoint.Breakpoint = float.MaxValue;
            }
            if (!isKneeBroke)
            {
                kneeJoint.AngleJoint.Breakpoint = float.MaxValue;
            }
            if (!isShoulderBroke)
            {
                shoulderJoint.AngleJoint.Breakpoint = float.MaxValue;
            }
            if (!isElbowBroke)
            {
                elbowJoint.AngleJoint.Breakpoint = float.MaxValue;
            }
        }

        /// <summary>
        /// Lowers the breakpoints of unbroken joints to their break values so that a hard impact
        /// can snap them. The change lasts only until the next Update raises them again.
        /// </summary>
        private void SetWeakJoints()
        {
            if (!isNeckBroke)
            {
                neckJoint.AngleJoint.Breakpoint = neckBreakPoint;
            }
            if (!isHipBroke)
            {
                hipJoint.AngleJoint.Breakpoint = hipBreakPoint;
            }
            if (!isKneeBroke)
            {
                kneeJoint.AngleJoint.Breakpoint = kneeBreakPoint;
            }
            if (!isShoulderBroke)
            {
                shoulderJoint.AngleJoint.Breakpoint = shoulderBreakPoint;
            }
            if (!isElbowBroke)
            {
                elbowJoint.AngleJoint.Breakpoint = elbowBreakPoint;
            }
        }

        /// <summary>
        /// Restores every joint except the ankle to unbreakable, re-enables its angle joint and
        /// turns off its angle limit. It then clears all five flags so that weakening applies
        /// again.
        /// </summary>
        private void ResetJoints()
        {
            neckJoint.AngleJoint.Breakpoint = float.MaxValue;
            neckJoint.AngleJoint.Enabled = true;
            neckJoint.AngleLimitJoint.Enabled = false;

            hipJoint.AngleJoint.Breakpoint = float.MaxValue;
            hipJoint.AngleJoint.Enabled = true;
            hipJoint.AngleLimitJoint.Enabled = false;

            kneeJoint.AngleJoint.Breakpoint = float.MaxValue;
            kneeJoint.AngleJoint.Enabled = true;
            kneeJoint.AngleLimitJoint.Enabled = false;

            shoulderJoint.AngleJoint.Breakpoint = float.MaxValue;
            shoulderJoint.AngleJoint.Enabled = true;
            shoulderJoint.AngleLimitJoint.Enabled = false;

            elbowJoint.AngleJoint.Breakpoint = float.MaxValue;
            elbowJoint.AngleJoint.Enabled = true;
            elbowJoint.AngleLimitJoint.Enabled = false;

            isNeckBroke = false;
            isHipBroke = false;
            isShoulderBroke = false;
            isElbowBroke = false;
            isKneeBroke = false;
        }

        /// <summary>
        /// Speed limits compared with the speed of geometry1's body. Above 1 an impact may play a
        /// sound; above 2 the joints are weakened.
        /// </summary>
        private float collisionSoundThreshold = 1f;
        private float weakJointVelocityThreshhold = 2f;

        /// <summary>
        /// The last contact position that played a sound is kept in previousCollisionPosition. A
        /// new sound needs the contact to be more than .75 away from it.
        /// </summary>
        private Vector2 currentCollisionPosition = Vector2.Zero;

        private Vector2 previousCollisionPosition;
        private Vector2 collisionPositionDiff;

        /// <summary>
        /// Collision callback for every diver part. It acts only on contacts between the rocks and
        /// diver categories, in either order; other pairs, and geoms without tags, pass through. It
        /// returns true on every path.
        /// </summary>
        private bool DiverCollided(Geom geometry1, Geom geometry2, ContactList contactList)

        {
            if (geometry1.Tag == null || geometry2.Tag == null) return true;
            // Any non-null tag is cast to CollisionTag, so a tag of another type throws
            // InvalidCastException.
            CollisionTag collisionTag1 = (CollisionTag) geometry1.Tag;
            CollisionTag collisionTag2 = (CollisionTag) geometry2.Tag;
            if ((collisionTag1.CollisionTagCategory == CollisionTagCategory.Rocks &&
                 collisionTag2.CollisionTagCategory == CollisionTagCategory.Diver)
                ||
                (collisionTag1.CollisionTagCategory == CollisionTagCategory.Diver &&
                 collisionTag2.CollisionTagCategory == CollisionTagCategory.Rocks))
            {
                // Only the first contact point is used, so the contact list needs at least one
                // entry.
                currentCollisionPosition = contactList[0].Position;
                Vector2.Subtract(ref previousCollisionPosition, ref currentCollisionPosition, out collisionPositionDiff);

                // This is the speed of geometry1's body alone, not a difference between the two
                // bodies.
                float relativeVelocity = geometry1.Body.LinearVelocity.Length();
                if (relativeVelocity > weakJointVelocityThreshhold)
                {
                    // Fast contacts weaken the joints unless geometry1 is the foot, so a fast
                    // feet-first contact does not weaken them.
                    if (collisionTag1.CollisionTagId != CollisionTagId.Foot)
                    {
                        SetWeakJoints();
                    }
                }
                // Distance gate for sounds, checked whether or not the joints were weakened.
                // Example: previous (0, 0) and current (0.5, 0.5) are about 0.71 apart, so no
                // sound plays. With current (1, 0) the distance is 1, a sound plays and (1, 0)
                // becomes the new previous point.
                if (collisionPositionDiff.Length()>.75f)
                {
                    if (collisionTag1.CollisionTagCategory == CollisionTagCategory.Diver)
                    {
                        if (relativeVelocity > collisionSoundThreshold)
                        {
                            // The previous position moves only when a sound is about to play, so
                            // repeated contacts near the same spot stay silent.
                            previousCollisionPosition = currentCollisionPosition;
                            if (collisionTag2.CollisionTagId == CollisionTagId.Rock)
                            {
                                // Torso, upper arm, upper leg and lower leg play an impact and a
                                // grunt. Head and forearm play only an impact, and the foot plays
                                // only the second impact sound.
                                switch (collisionTag1.CollisionTagId)
                                {
                                    case CollisionTagId.Torso:
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2});
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.Grunt1, DiverSounds.Name.Grunt2});
                                        break;
                                    case CollisionTagId.Head:
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2});
                                        break;
                                    case CollisionTagId.UpperArm:
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2});
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.Grunt1, DiverSounds.Name.Grunt2});
                                        break;
                                    case CollisionTagId.ForeArm:
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2});
                                        break;
                                    case CollisionTagId.UpperLeg:
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2});
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.Grunt1, DiverSounds.Name.Grunt2});
                                        break;
                                    case CollisionTagId.LowerLeg:
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2});
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.Grunt1, DiverSounds.Name.Grunt2});
                                        break;
                                    case CollisionTagId.Foot:
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.BodyImpact2});
                                        break;
                                    default:
                                        Game.Instance.SoundPlayer.Play(new[] {DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2});
                                        break;
                                }
                            }
                            else if (collisionTag2.CollisionTagId == CollisionTagId.Bouy)
                            {
                                Game.Instance.SoundPlayer.Play(DiverSounds.Name.Buoy, DiverSounds.Volume.Buoy);
                            }
                        }
                    }
                    else if (collisionTag2.CollisionTagCategory == CollisionTagCategory.Diver)
                    {
                        // Reached only when geometry1 is in the rocks category and geometry2 in
                        // the diver category, with the distance gate passed; debug builds stop
                        // here.
                        System.Diagnostics.Debug.Assert(false, "Should not enter this condition");
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Clears both collision positions so the next sound is measured from the origin, and
        /// zeroes each part's motion. It then rebuilds the same bottom-up layout as
        /// InitializeAppendages from the current spawn point and finally restores all joints.
        /// </summary>
        public void ResetPosition()
        {
            previousCollisionPosition = Vector2.Zero;
            currentCollisionPosition = Vector2.Zero;
            footAppendage.Body.ResetDynamics();
            lowerLegAppendage.Body.ResetDynamics();
            upperLegAppendage.Body.ResetDynamics();
            torsoAppendage.Body.ResetDynamics();
            upperArmAppendage.Body.ResetDynamics();
            forearmAppendage.Body.ResetDynamics();
            headAppendage.Body.ResetDynamics();

            footAppendage.Position = new Vector2(position.X - footOffset, position.Y - footSize.Y/2);
            lowerLegAppendage.Position = new Vector2(position.X,
                                                     position.Y - footSize.Y/2 - lowerLegSize.Y/2);
            upperLegAppendage.Position = new Vector2(lowerLegAppendage.Position.X,
                                                     lowerLegAppendage.Position.Y - lowerLegSize.Y/2 -
                                                     upperLegSize.Y/2);
            torsoAppendage.Position = new Vector2(upperLegAppendage.Position.X,
                                                  upperLegAppendage.Position.Y - upperLegSize.Y/2 - torsoSize.Y/2);
            upperArmAppendage.Position = new Vector2(torsoAppendage.Position.X,
                                                     torsoAppendage.Position.Y - torsoSize.Y/2 + upperArmSize.X/2 +
                                                     upperArmSize.Y/2);
            forearmAppendage.Position = new Vector2(upperArmAppendage.Position.X,
                                                    upperArmAppendage.Position.Y + upperArmSize.Y/2 +
                                                    forearmSize.Y/2);
            headAppendage.Position = new Vector2(torsoAppendage.Position.X,
                                                 torsoAppendage.Position.Y - torsoSize.Y/2 - neckLength - headSize.Y/2);
            ResetJoints();
        }

        /// <summary>
        /// Runs each frame. Each joint is driven from the mouse coordinates, then SetStrongJoints
        /// makes the unbroken joints unbreakable, so weakening from a contact lasts only until this
        /// call.
        /// </summary>
        public void Update(TimeSpan elapsedTime, float mouseX, float mouseY)
        {
            ankleJoint.CalculateJoint(mouseX, mouseY);
            kneeJoint.CalculateJoint(mouseX, mouseY);
            hipJoint.CalculateJoint(mouseX, mouseY);
            shoulderJoint.CalculateJoint(mouseX, mouseY);
            elbowJoint.CalculateJoint(mouseX, mouseY);
            neckJoint.CalculateJoint(mouseX, mouseY);
            SetStrongJoints();
        }

        public void Dispose()
        {
        }
    }
}
