/*
 * Builds a seven-part ragdoll diver in the physics simulator and poses it from the mouse.
 * LoadPhysics first scales the configured part sizes. It then creates one rectangle appendage per
 * part, stacked upward from the spawn point, and links them with six mouse-driven angle joints
 * whose anchors are read from the freshly placed parts. For this reason sizes, Scale,
 * InputMin/InputMax and Position must be set before LoadPhysics runs. Each Update feeds the mouse
 * to every joint and makes the breakable joints unbreakable again, while a fast diver–rock contact
 * seen by DiverCollided lowers their breakpoints until that next Update. The break handlers record
 * each break and switch on an angle limit, and ResetPosition puts every part back at the spawn
 * point and repairs the joints.
 */
using System;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerGame.SoundSystem;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.World
{
    /// <summary>
    /// This is the animated diver
    /// </summary>
    public class Diver
    {
        #region Private Fields

        //constructor values

        private Vector2 inputMin = new Vector2(0, 0);
        /// <summary>
        /// Input bounds are copied into every joint when LoadPhysics runs, so changing InputMin or
        /// InputMax afterwards does not reach joints already built.
        /// </summary>
        private Vector2 inputMax = new Vector2(800, 600);
        /// <summary>
        /// Spawn point in simulation units, converted once from pixel coordinates. It marks the
        /// bottom of the foot: the foot's centre is placed half the foot's height toward smaller Y,
        /// and the lower leg is centred on its X.
        /// </summary>
        Vector2 position = ConvertUnits.ToSimUnits(512f, 400f);
        /// <summary>
        /// Total mass for the parts built with mass times a fraction; with these defaults the foot
        /// gets 2.75 * 0.1 = 0.275, the lower leg 2.75 * 0.12 = 0.33 and the upper leg 2.75 * 0.2 =
        /// 0.55.
        /// </summary>
        private float mass = 2.75f;
        /// <summary>
        /// One restitution value is passed to the factory for all seven parts.
        /// </summary>
        private float restitutionCoeficient = 0.2f;

        /// <summary>
        /// Like restitution, both drag values are the same for every part.
        /// </summary>
        private float rotationalDragCoeficent = .000075f;
        private float linearDragCoeficent = .0001f;

        /// <summary>
        /// Multiplier applied once, in SetScale, to all part sizes, footOffset and neckLength;
        /// changing it after LoadPhysics does not alter the built diver.
        /// </summary>
        private float scale = 1.0f;

        //The softness fo the body. The more squishy the softer and vice versa
        private float ankleSoftness = .1f;
        /// <summary>
        /// Each softness/bias pair is written onto the matching joint's AngleJoint right after that
        /// joint has been loaded into the simulator; the bias factor scales how much of the angle
        /// error the joint corrects per step.
        /// </summary>
        private float ankleBiasFactor = .05f;

        private float kneeSoftness = .0001f;
        private float kneeBiasFactor = .08f;

        private float hipSoftness = .0001f;
        private float hipBiasFactor = .08f;

        private float shoulderSoftness = .001f;
        private float shoulderBiasFactor = .06f;

        /// <summary>
        /// The elbow is by far the softest joint here, 0.3 against 0.0001 for the knee and hip.
        /// </summary>
        private float elbowSoftness = .3f;
        private float elbowBiasFactor = .04f;

        private float neckSoftness = .05f;
        private float neckBiasFactor = .04f;

        /// <summary>
        /// Gap left between the top of the torso and the bottom of the head at setup. The neck
        /// joint is anchored at the torso top, so this length separates the anchor from the head.
        /// It is scaled by SetScale.
        /// </summary>
        private float neckLength = 7f;

        /// <summary>
        /// Given to every appendage through the factory, so all parts share one group; change it
        /// through CollisionGroup before LoadPhysics.
        /// </summary>
        private int collisionGroup = CollisionEnums.CollisionGroups.Diver;

        /// <summary>
        /// Local X of the foot's anchor. The foot is also placed footOffset to the left of the
        /// spawn X, so the two offsets cancel and that anchor lands on the spawn X, under the lower
        /// leg, with the foot body to its left.
        /// </summary>
        private float footOffset = .07f;


        /// <summary>
        /// Used as mass * footMassFraction when the foot is created.
        /// </summary>
        private float footMassFraction = .1f;
        private float footFrictionCoeficent = .3f;

        private float lowerLegMassFraction = .12f;
        private float lowerLegFrictionCoeficent = .1f;

        private float upperLegMassFraction = .2f;
        private float upperLegFrictionCoeficent = .1f;

        private float torsoMassFraction = .24f;
        private float torsoFrictionCoeficent = .1f;

        private float forearmMassFraction = .14f;
        private float forearmFrictionCoeficent = .1f;

        private float upperArmMassFraction = .12f;
        private float upperArmFrictionCoeficent = .1f;

        private float headMassFraction = .08f;
        private float headFrictionCoeficent = .1f;

        //Whether a breakable joint has broken
        private bool isNeckBroke = false;
        /// <summary>
        /// These flags are set by the Broke handlers and keep SetWeakJoints from rewriting the
        /// breakpoint of a joint that already broke; only ResetJoints clears them.
        /// </summary>
        private bool isHipBroke = false;
        private bool isShoulderBroke = false;
        private bool isElbowBroke = false;
        private bool isKneeBroke = false;

        //The force that will break a joint
        private float neckBreakPoint = .04f;
        /// <summary>
        /// Breakpoints installed by SetWeakJoints after a fast rock impact. Update sets them back
        /// to float.MaxValue on every call, so these low values apply only between a qualifying
        /// collision and the next Update. The ankle has no entry and is never weakened.
        /// </summary>
        private float hipBreakPoint = .025f;
        private float kneeBreakPoint = .025f;
        private float shoulderBreakPoint = .12f;
        private float elbowBreakPoint = .1f;

        //The velocity threshold at which to play a collision sound.
        private float collisionSoundThreshold = 1;

        //the velocity threshold at which to break the diver. This is
        //usually lower than the collisionSoundThreshold so that sounds
        //will play before the diver collapses.
        private float weakJointVelocityThreshhold = 2f;

        /// <summary>
        /// Kept from LoadPhysics so the appendage factory and each joint's LoadPhysics add to the
        /// same simulator.
        /// </summary>
        private PhysicsSimulator physicsSimulator;

        /// <summary>
        /// Built by InitializeJoints and null until LoadPhysics has run, so Update, ResetPosition
        /// and anything that reads these joints need LoadPhysics first.
        /// </summary>
        public RectangleInteractiveAngleJoint ankleJoint;
        public RectangleInteractiveAngleJoint kneeJoint;
        public RectangleInteractiveAngleJoint hipJoint;
        public RectangleInteractiveAngleJoint shoulderJoint;
        public RectangleInteractiveAngleJoint elbowJoint;
        public RectangleInteractiveAngleJoint neckJoint;

        /// <summary>
        /// Each size is set by the caller, scaled in place by SetScale, then used both to build the
        /// rectangle and to stack the parts.
        /// </summary>
        private Vector2 footSize;
        /// <summary>
        /// Created by InitializeAppendages. Each part's Geom carries a CollisionTag naming the part
        /// and the Diver category, which DiverCollided reads.
        /// </summary>
        public AppendageEntity footAppendage;
        private Vector2 lowerLegSize;
        public AppendageEntity lowerLegAppendage;
        private Vector2 upperLegSize;
        public AppendageEntity upperLegAppendage;
        private Vector2 torsoSize;
        public AppendageEntity torsoAppendage;
        private Vector2 forearmSize;
        public AppendageEntity forearmAppendage;
        private Vector2 upperArmSize;
        public AppendageEntity upperArmAppendage;
        private Vector2 headSize;
        public AppendageEntity headAppendage;

        //collision positions used to determine if the diver should make a noise
        //a noise does not occure unless the diver has moved away from the point
        //where the collision initially occured. This is used to prevent noises
        //that always go off when the diver is touching something.
        private Vector2 previousCollisionPosition = Vector2.Zero;
        /// <summary>
        /// Hit point of the current diver–rock contact, compared against previousCollisionPosition
        /// in DiverCollided.
        /// </summary>
        private Vector2 currentCollisionPosition = Vector2.Zero;
        /// <summary>
        /// Holds previous minus current. It is a field so Vector2.Subtract can write to it by
        /// reference.
        /// </summary>
        private Vector2 collisionPositionDiff;

        #endregion

        #region Public Properties

        /// <summary>
        /// Read once, by SetScale inside LoadPhysics; set it before that call.
        /// </summary>
        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Read by InitializeJoints when each joint is created, and the same rectangle goes to all
        /// six joints.
        /// </summary>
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

        /// <summary>
        /// Offset of the foot from the center of the ankle. Use this
        /// to produce a heel profile for the foot.
        /// </summary>
        public float FootOffset
        {
            // Scaled in place by SetScale, so after LoadPhysics this returns the scaled value.
            get { return footOffset; }
            set { footOffset = value; }
        }

        /// <summary>
        /// Size of the foot.
        /// </summary>
        public Vector2 FootSize
        {
            // Like the other size properties, this returns the scaled value once LoadPhysics has
            // run, because SetScale multiplies the field itself.
            get { return footSize; }
            set { footSize = value; }
        }

        /// <summary>
        /// Size of the lower leg.
        /// </summary>
        public Vector2 LowerLegSize
        {
            get { return lowerLegSize; }
            set { lowerLegSize = value; }
        }

        /// <summary>
        /// Size of the upper leg.
        /// </summary>
        public Vector2 UpperLegSize
        {
            get { return upperLegSize; }
            set { upperLegSize = value; }
        }

        /// <summary>
        /// Size of the torso.
        /// </summary>
        public Vector2 TorsoSize
        {
            get { return torsoSize; }
            set { torsoSize = value; }
        }

        /// <summary>
        /// Size of the upper arm.
        /// </summary>
        public Vector2 UpperArmSize
        {
            get { return upperArmSize; }
            set { upperArmSize = value; }
        }

        /// <summary>
        /// Size of the forearm.
        /// </summary>
        public Vector2 ForearmSize
        {
            get { return forearmSize; }
            set { forearmSize = value; }
        }

        /// <summary>
        /// Size of the head.
        /// </summary>
        public Vector2 HeadSize
        {
            get { return headSize; }
            set { headSize = value; }
        }

        /// <summary>
        /// Length of the neck.
        /// </summary>
        public float KneckLength
        {
            get { return neckLength; }
            set { neckLength = value; }
        }

        /// <summary>
        /// Position of the diver.
        /// </summary>
        public Vector2 Position
        {
            // Reads the live torso centre rather than the stored spawn point. A value read back
            // therefore differs from one just set, and the getter needs LoadPhysics to have
            // created the torso.
            get { return torsoAppendage.Position; }
            // Stores the spawn point (bottom of the foot) used by LoadPhysics and ResetPosition; a
            // built diver does not move until ResetPosition runs.
            set { position = value; }
        }

        /// <summary>
        /// Collison group for the diver
        /// </summary>
        public int CollisionGroup
        {
            get { return collisionGroup; }
            set { collisionGroup = value; }
        }

        /// <summary>
        /// Write-only switch for the whole body: it turns each of the seven bodies and their
        /// collision geometry on or off together, and leaves the joints as they are.
        /// </summary>
        public bool Enabled
        {
            set
            {
                // Body and geom are switched together so a disabled part is off both in the
                // dynamics and in collision detection.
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

        #region Public Methods

        /// <summary>
        /// Loads the body, geoms and joints of the diver into the physics simulator.
        /// </summary>
        /// <param name="physicsSimulator">The physics simulator.</param>
        public void LoadPhysics(PhysicsSimulator physicsSimulator)
        {
            // Stored first because both initializers below add to this simulator.
            this.physicsSimulator = physicsSimulator;

            // Must run before the appendages are built, since they read the sizes. A second
            // LoadPhysics call scales again: with Scale 2, a footOffset of 0.07 becomes 0.14 and
            // then 0.28.
            SetScale();

            // Appendages come before joints, because each joint anchor is computed from a part's
            // position plus its anchor offset, and InitializeAppendages sets both.
            InitializeAppendages();
            InitializeJoints();
        }

        /// <summary>
        /// Multiplies the stored sizes and lengths in place, so each call compounds on the previous
        /// one.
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

        /// <summary>
        /// Creates the seven rectangle parts, tags them and hooks DiverCollided to each, then
        /// stacks them upward from the spawn point, with smaller Y being higher. For example, with
        /// position (10, 8), foot height 0.2 and lower leg height 1, the foot centre sits at Y 7.9.
        /// The lower leg centre is at 8 - 0.1 - 0.5 = 7.4, so its bottom end at 7.9 is level with
        /// the foot centre. Each later part is placed from the one below it, so the order of the
        /// placements matters.
        /// </summary>
        private void InitializeAppendages()
        {
            #region Create Foot

            // The foot's single local anchor, offset along X by footOffset from its centre.
            Vector2 entityAnchor1 = new Vector2(footOffset, 0f);

            // With default values the foot's mass is 0.275. Tag and handler are set straight after
            // creation, so every part reports collisions the same way.
            footAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator,
                                                                              footSize,
                                                                              mass*footMassFraction,
                                                                              entityAnchor1,
                                                                              footFrictionCoeficent,
                                                                              restitutionCoeficient,
                                                                              rotationalDragCoeficent,
                                                                              linearDragCoeficent,
                                                                              collisionGroup);
            // Category Diver marks this geom as part of the diver for DiverCollided. The id
            // chooses which sound plays, and for the foot it keeps a hit from weakening the
            // joints.
            footAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.Foot, CollisionEnums.CollisionTagCategory.Diver);
            footAppendage.Geom.Collision += DiverCollided;

            #endregion

            #region Create LowerLeg

            // Anchor1 is the lower leg's bottom end (+Y/2) and Anchor2 its top end (-Y/2); the
            // ankle joint is placed at Anchor1.
            entityAnchor1 = new Vector2(0f, lowerLegSize.Y/2f);
            Vector2 entityAnchor2 = new Vector2(0f, -lowerLegSize.Y/2f);

            lowerLegAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator,
                                                                                  lowerLegSize,
                                                                                  mass*lowerLegMassFraction,
                                                                                  entityAnchor1,
                                                                                  entityAnchor2,
                                                                                  lowerLegFrictionCoeficent, 
                                                                                  restitutionCoeficient,
                                                                                  rotationalDragCoeficent, 
                                                                                  linearDragCoeficent,
                                                                                  collisionGroup);
            lowerLegAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.LowerLeg, CollisionEnums.CollisionTagCategory.Diver);
            lowerLegAppendage.Geom.Collision += DiverCollided;

            #endregion

            #region Create UpperLeg

            // The upper leg's Anchor1, its bottom end, becomes the knee point in InitializeJoints.
            entityAnchor1 = new Vector2(0f, upperLegSize.Y/2f);
            entityAnchor2 = new Vector2(0f, -upperLegSize.Y/2f);

            upperLegAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator,
                                                                                  upperLegSize,
                                                                                  mass*upperLegMassFraction,
                                                                                  entityAnchor1,
                                                                                  entityAnchor2,
                                                                                  upperLegFrictionCoeficent, 
                                                                                  restitutionCoeficient,
                                                                                  rotationalDragCoeficent,
                                                                                  linearDragCoeficent,
                                                                                  collisionGroup);
            upperLegAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.UpperLeg, CollisionEnums.CollisionTagCategory.Diver);
            upperLegAppendage.Geom.Collision += DiverCollided;

            #endregion

            #region Create Torso

            // The torso has three anchors: its bottom end for the hip, a shoulder point half the
            // upper arm's width below the top, and its top end for the neck. For example, torso
            // height 2 and upper arm width 0.4 give Y offsets of 1, -0.8 and -1.
            entityAnchor1 = new Vector2(0f, torsoSize.Y/2f);
            entityAnchor2 = new Vector2(0f, -torsoSize.Y/2f + upperArmSize.X/2);
            Vector2 entityAnchor3 = new Vector2(0f, -torsoSize.Y/2);
            torsoAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator,
                                                                               torsoSize,
                                                                               torsoMassFraction,
                                                                               entityAnchor1,
                                                                               entityAnchor2,
                                                                               entityAnchor3,
                                                                               torsoFrictionCoeficent, 
                                                                               restitutionCoeficient,
                                                                               rotationalDragCoeficent,
                                                                               linearDragCoeficent,
                                                                               collisionGroup);
            torsoAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.Torso, CollisionEnums.CollisionTagCategory.Diver);
            torsoAppendage.Geom.Collision += DiverCollided;

            #endregion

            #region Create UpperArm

            // Anchor1 is the upper arm's top end and Anchor2 its bottom end, where the elbow joint
            // is placed.
            entityAnchor1 = new Vector2(0f, -upperArmSize.Y/2f);
            entityAnchor2 = new Vector2(0f, upperArmSize.Y/2f);

            upperArmAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator,
                                                                                  upperArmSize,
                                                                                  upperArmMassFraction,
                                                                                  entityAnchor1,
                                                                                  entityAnchor2,
                                                                                  upperArmFrictionCoeficent, 
                                                                                  restitutionCoeficient,
                                                                                  rotationalDragCoeficent,
                                                                                  linearDragCoeficent,
                                                                                  collisionGroup);
            upperArmAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.UpperArm, CollisionEnums.CollisionTagCategory.Diver);
            upperArmAppendage.Geom.Collision += DiverCollided;

            #endregion

            #region Create ForeArm

            // The forearm's single anchor is its top end, which meets the upper arm's bottom end
            // once the parts are placed.
            entityAnchor1 = new Vector2(0f, -forearmSize.Y/2f);

            forearmAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator,
                                                                                 forearmSize,
                                                                                 forearmMassFraction,
                                                                                 entityAnchor1,
                                                                                 upperArmFrictionCoeficent, 
                                                                                 restitutionCoeficient,
                                                                                 rotationalDragCoeficent,
                                                                                 linearDragCoeficent,
                                                                                 collisionGroup);
            forearmAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.ForeArm, CollisionEnums.CollisionTagCategory.Diver);
            forearmAppendage.Geom.Collision += DiverCollided;

            #endregion

            #region Create Head

            // The head's anchor is its bottom end (+Y/2); the neck joint itself sits at the torso
            // top, neckLength away.
            entityAnchor1 = new Vector2(0f, headSize.Y/2f);

            headAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator,
                                                                              headSize,
                                                                              headMassFraction,
                                                                              entityAnchor1,
                                                                              headFrictionCoeficent, 
                                                                              restitutionCoeficient,
                                                                              rotationalDragCoeficent,
                                                                              linearDragCoeficent,
                                                                              collisionGroup);
            headAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.Head, CollisionEnums.CollisionTagCategory.Diver);
            headAppendage.Geom.Collision += DiverCollided;


            #endregion

            #region Set Initial positions

            //Subtract by footsizeY instead of lowerLeg size because the leg rotates around the foot.
            //position the foot on the ground
            footAppendage.Position = new Vector2(position.X - footOffset,
                                                 position.Y - footSize.Y/2);

            //position the lower leg on the ground
            lowerLegAppendage.Position = new Vector2(position.X, position.Y - footSize.Y/2 - lowerLegSize.Y/2);

            //position the upper leg directly on top of the lower leg
            upperLegAppendage.Position = new Vector2(lowerLegAppendage.Position.X,
                                                     lowerLegAppendage.Position.Y - lowerLegSize.Y/2 -
                                                     upperLegSize.Y/2);

            //position the torso right on top of the upper leg
            torsoAppendage.Position = new Vector2(upperLegAppendage.Position.X,
                                                  upperLegAppendage.Position.Y - upperLegSize.Y/2 - torsoSize.Y/2);

            //position the upper arm right next to the torso ie. to the right of it
            upperArmAppendage.Position = new Vector2(torsoAppendage.Position.X,
                                                     torsoAppendage.Position.Y - torsoSize.Y/2 + upperArmSize.X/2 +
                                                     upperArmSize.Y/2);

            //position the forearm right next to the torso ie. to the right of it
            forearmAppendage.Position = new Vector2(upperArmAppendage.Position.X,
                                                    upperArmAppendage.Position.Y + upperArmSize.Y/2 +
                                                    forearmSize.Y/2);

            //position the head directly above
            headAppendage.Position = new Vector2(torsoAppendage.Position.X,
                                                 torsoAppendage.Position.Y - torsoSize.Y/2 -
                                                 neckLength - headSize.Y/2);

            #endregion
        }

        /// <summary>
        /// Builds six joints with the same sequence of steps: input bounds, four target angles, an
        /// angle range, the anchor from a placed part, the two bodies, LoadPhysics, and then the
        /// inner AngleJoint and AngleLimitJoint settings. Softness, bias, break handlers and the
        /// limit switch are written only after LoadPhysics has been called on each joint.
        /// </summary>
        private void InitializeJoints()
        {
            #region Create Ankle joint

            ankleJoint = new RectangleInteractiveAngleJoint();
            // Copies the current input rectangle, so later changes to InputMin/InputMax are not
            // seen here.
            ankleJoint.Min = inputMin;
            ankleJoint.Max = inputMax;

            //initialize angles associated with different mouse positions.
            ankleJoint.Angle1 = MathHelper.ToRadians(0f);
            // Every mouse position gives the ankle the same zero target.
            ankleJoint.Angle2 = MathHelper.ToRadians(0f);
            ankleJoint.Angle3 = MathHelper.ToRadians(0f);
            ankleJoint.Angle4 = MathHelper.ToRadians(0f);

            //initialize angle range constraints.
            ankleJoint.AngleMin = MathHelper.ToRadians(0f);
            // Zero-width range. The ankle's limit joint is disabled below, and nothing in this
            // class turns it back on.
            ankleJoint.AngleMax = MathHelper.ToRadians(0f);

            // World anchor is the bottom end of the lower leg: its position plus its Anchor1 of
            // (0, +height/2).
            ankleJoint.Anchor = lowerLegAppendage.Position + lowerLegAppendage.Anchor1;
            ankleJoint.Body1 = lowerLegAppendage.Body;
            ankleJoint.Body2 = footAppendage.Body;
            // Adds the joint to the simulator stored by LoadPhysics.
            ankleJoint.LoadPhysics(physicsSimulator);

            //set join properties
            ankleJoint.AngleJoint.Softness = ankleSoftness;
            ankleJoint.AngleJoint.BiasFactor = ankleBiasFactor;

            //dont use the angle limit joint. It causes the diver to fold into himself (bad bad!!)
            ankleJoint.AngleLimitJoint.Enabled = false;

            #endregion

            #region Create Knee joint

            kneeJoint = new RectangleInteractiveAngleJoint();
            kneeJoint.Min = inputMin;
            kneeJoint.Max = inputMax;

            //initialize angles associated with different mouse positions.
            kneeJoint.Angle1 = MathHelper.ToRadians(-10f);
            // Target angles are given in degrees and converted to radians; -205 degrees becomes
            // about -3.578 radians.
            kneeJoint.Angle2 = MathHelper.ToRadians(-205f);
            kneeJoint.Angle3 = MathHelper.ToRadians(-10f);
            kneeJoint.Angle4 = MathHelper.ToRadians(25f);

            //initialize angle range constraints.
            kneeJoint.AngleMin = MathHelper.ToRadians(-120f);
            kneeJoint.AngleMax = MathHelper.ToRadians(0f);

            // The knee point is the upper leg's bottom end, which sits at the lower leg's top end
            // after stacking.
            kneeJoint.Anchor = upperLegAppendage.Position + upperLegAppendage.Anchor1;
            kneeJoint.Body1 = lowerLegAppendage.Body;
            kneeJoint.Body2 = upperLegAppendage.Body;
            kneeJoint.LoadPhysics(physicsSimulator);

            //set join properties
            kneeJoint.AngleJoint.Softness = kneeSoftness;
            kneeJoint.AngleJoint.BiasFactor = kneeBiasFactor;
            // Only joints with a Broke handler (knee, hip, shoulder, elbow and neck) are tracked
            // by the broken flags; the ankle has none.
            kneeJoint.AngleJoint.Broke += KneeAngleJoint_Broke;
            // Kept off while the joint is intact. KneeAngleJoint_Broke switches it on, and
            // ResetJoints switches it off again.
            kneeJoint.AngleLimitJoint.Enabled = false;

            #endregion

            #region Create Hip joint

            hipJoint = new RectangleInteractiveAngleJoint();
            hipJoint.Min = inputMin;
            hipJoint.Max = inputMax;

            //initialize angles associated with different mouse positions.
            hipJoint.Angle1 = MathHelper.ToRadians(-135f);
            // Hip targets span -135 to 240 degrees, much wider than the 0 to 130 degree range set
            // below.
            hipJoint.Angle2 = MathHelper.ToRadians(155f);
            hipJoint.Angle3 = MathHelper.ToRadians(240f);
            hipJoint.Angle4 = MathHelper.ToRadians(0f);

            //initialize angle range constraints.
            hipJoint.AngleMin = MathHelper.ToRadians(0f);
            hipJoint.AngleMax = MathHelper.ToRadians(130f);

            // The hip point is the torso's bottom end, where the upper leg's top end was placed.
            hipJoint.Anchor = torsoAppendage.Position + torsoAppendage.Anchor1;
            hipJoint.Body1 = upperLegAppendage.Body;
            hipJoint.Body2 = torsoAppendage.Body;
            hipJoint.LoadPhysics(physicsSimulator);

            //set join properties
            hipJoint.AngleJoint.Softness = hipSoftness;
            hipJoint.AngleJoint.BiasFactor = hipBiasFactor;
            hipJoint.AngleJoint.Broke += HipAngleJoint_Broke;
            hipJoint.AngleLimitJoint.Enabled = false;

            #endregion

            #region Create Shoulder joint

            shoulderJoint = new RectangleInteractiveAngleJoint();
            shoulderJoint.Min = inputMin;
            shoulderJoint.Max = inputMax;

            //initialize angles associated with different mouse positions.

            shoulderJoint.Angle1 = MathHelper.ToRadians(-245f);
            shoulderJoint.Angle2 = MathHelper.ToRadians(-20f);
            shoulderJoint.Angle3 = MathHelper.ToRadians(-20f);
            shoulderJoint.Angle4 = MathHelper.ToRadians(-215f);

            //initialize angle range constraints.
            shoulderJoint.AngleMin = MathHelper.ToRadians(-180f);
            shoulderJoint.AngleMax = MathHelper.ToRadians(20f);

            // The shoulder point uses torso Anchor2, half the upper arm's width down from the
            // torso top, which is where the upper arm's top end was placed.
            shoulderJoint.Anchor = torsoAppendage.Position + torsoAppendage.Anchor2;
            shoulderJoint.Body1 = torsoAppendage.Body;
            shoulderJoint.Body2 = upperArmAppendage.Body;
            shoulderJoint.LoadPhysics(physicsSimulator);

            //set join properties
            shoulderJoint.AngleJoint.Softness = shoulderSoftness;
            shoulderJoint.AngleJoint.BiasFactor = shoulderBiasFactor;
            shoulderJoint.AngleJoint.Broke += ShoulderAngleJoint_Broke;
            shoulderJoint.AngleLimitJoint.Enabled = false;

            #endregion

            #region Create Elbow joint

            elbowJoint = new RectangleInteractiveAngleJoint();
            elbowJoint.Min = inputMin;
            elbowJoint.Max = inputMax;

            //initialize angles associated with different mouse positions.
            elbowJoint.Angle1 = MathHelper.ToRadians(0f);
            // The elbow bends to -105 degrees for two of its four targets and stays at zero for
            // the other two.
            elbowJoint.Angle2 = MathHelper.ToRadians(-105f);
            elbowJoint.Angle3 = MathHelper.ToRadians(-105f);
            elbowJoint.Angle4 = MathHelper.ToRadians(0f);

            //initialize angle range constraints.
            elbowJoint.AngleMin = MathHelper.ToRadians(-75f);
            elbowJoint.AngleMax = MathHelper.ToRadians(0f);

            // The elbow point is the upper arm's bottom end (Anchor2), which meets the forearm's
            // top end.
            elbowJoint.Anchor = upperArmAppendage.Position + upperArmAppendage.Anchor2;
            elbowJoint.Body1 = upperArmAppendage.Body;
            elbowJoint.Body2 = forearmAppendage.Body;
            elbowJoint.LoadPhysics(physicsSimulator);

            //set join properties
            elbowJoint.AngleJoint.Softness = elbowSoftness;
            elbowJoint.AngleJoint.BiasFactor = elbowBiasFactor;
            elbowJoint.AngleJoint.Broke += ElbowAngleJoint_Broke;
            elbowJoint.AngleLimitJoint.Enabled = false;

            #endregion

            #region Create Neck Joint

            neckJoint = new RectangleInteractiveAngleJoint();
            neckJoint.Min = inputMin;
            neckJoint.Max = inputMax;

            //initialize angles associated with different mouse positions.
            neckJoint.Angle1 = MathHelper.ToRadians(0f);
            // Every mouse position gives the neck the same zero target.
            neckJoint.Angle2 = MathHelper.ToRadians(0f);
            neckJoint.Angle3 = MathHelper.ToRadians(0f);
            neckJoint.Angle4 = MathHelper.ToRadians(0f);

            //initialize angle range constraints.
            neckJoint.AngleMin = MathHelper.ToRadians(-45f);
            // Unlike the other joints, the neck's range is symmetric about zero, -45 to 45
            // degrees.
            neckJoint.AngleMax = MathHelper.ToRadians(45f);

            // The neck point is the torso top (Anchor3); the head was placed neckLength further
            // up, so the joint acts across that gap.
            neckJoint.Anchor = torsoAppendage.Position + torsoAppendage.Anchor3;
            neckJoint.Body1 = torsoAppendage.Body;
            neckJoint.Body2 = headAppendage.Body;
            neckJoint.LoadPhysics(physicsSimulator);

            //set join properties
            neckJoint.AngleJoint.Softness = neckSoftness;
            neckJoint.AngleJoint.BiasFactor = neckBiasFactor;
            neckJoint.AngleJoint.Broke += NeckAngleJoint_Broke;
            neckJoint.AngleLimitJoint.Enabled = false;

            #endregion
        }

        /// <summary>
        /// The five break handlers all do the same three things when their AngleJoint raises Broke.
        /// Each marks its joint broken so SetWeakJoints skips it, switches on that joint's angle
        /// limit joint, and hands the player three pain sounds at the pain volume.
        /// </summary>
        private void NeckAngleJoint_Broke(object sender, EventArgs e)
        {
            isNeckBroke = true;
            neckJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new int[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        private void HipAngleJoint_Broke(object sender, EventArgs e)
        {
            isHipBroke = true;
            hipJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new int[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        private void ShoulderAngleJoint_Broke(object sender, EventArgs e)
        {
            isShoulderBroke = true;
            shoulderJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new int[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        private void ElbowAngleJoint_Broke(object sender, EventArgs e)
        {
            isElbowBroke = true;
            elbowJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new int[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        private void KneeAngleJoint_Broke(object sender, EventArgs e)
        {
            isKneeBroke = true;
            kneeJoint.AngleLimitJoint.Enabled = true;
            Game.Instance.SoundPlayer.Play(new int[] {DiverSounds.Name.Pain1, DiverSounds.Name.Pain2, DiverSounds.Name.Pain3}, DiverSounds.Volume.Pain);
        }

        /// <summary>
        /// Called at the end of every Update. It puts float.MaxValue on the breakpoints of the
        /// breakable joints, which undoes any weakening from a collision. The neck's breakpoint is
        /// also assigned before its flag check, whatever isNeckBroke holds.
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
        /// Lowers each unbroken joint's breakpoint to its configured value, for example the hip to
        /// 0.025 and the shoulder to 0.12. A joint already marked broken keeps whatever breakpoint
        /// it has. Called from DiverCollided, and the values hold until Update calls
        /// SetStrongJoints.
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
        /// Repairs every breakable joint by restoring an unbreakable breakpoint, re-enabling the
        /// angle joint and switching the limit joint off. It then clears all broken flags so
        /// SetWeakJoints treats the joints as intact again. The ankle is not touched.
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
        /// Collision handler attached to every diver part. It ignores untagged geoms and reacts
        /// only to a diver–rocks pair. The speed of geometry1's body decides two things: above 2
        /// the breakable joints are weakened, unless tag1 is the foot, and above 1 a sound may
        /// play. Every path returns true, which lets the simulator keep the contact.
        /// </summary>
        private bool DiverCollided(Geom geometry1, Geom geometry2, ContactList contactList)
        {
            // Untagged geoms cannot be classified, so the contact is kept without any effect.
            if (geometry1.Tag == null || geometry2.Tag == null) return true;

            // A non-null Tag of any other type makes these casts throw InvalidCastException.
            CollisionTag tag1 = (CollisionTag)geometry1.Tag;
            CollisionTag tag2 = (CollisionTag)geometry2.Tag;

            //collision between the diver and rocks only
            if ((tag1.CollisionTagCategory == CollisionEnums.CollisionTagCategory.Rocks &&
                tag2.CollisionTagCategory == CollisionEnums.CollisionTagCategory.Diver) ||
                (tag1.CollisionTagCategory == CollisionEnums.CollisionTagCategory.Diver &&
                tag2.CollisionTagCategory == CollisionEnums.CollisionTagCategory.Rocks))
            {
                // The first contact point is taken as the hit location.
                currentCollisionPosition = contactList[0].Position;

                // The distance is measured from the last point that produced a sound, or from zero
                // after ResetPosition.
                Vector2.Subtract(ref previousCollisionPosition, ref currentCollisionPosition, out collisionPositionDiff);

                // For example, a velocity of (1.5, 1.5) has length about 2.12, above both the
                // weak-joint threshold of 2 and the sound threshold of 1; a velocity of (0.9, 0)
                // passes neither.
                float bodyVelocity = geometry1.Body.LinearVelocity.Length();
                if(bodyVelocity > weakJointVelocityThreshhold)
                {
                    //break the joints
                    if (tag1.CollisionTagId != CollisionEnums.CollisionTagId.Foot)
                    {
                        // Only a foot tag1 is excluded, so standing on a rock never weakens the
                        // joints. Any other tag1 moving this fast leads here, including a rock
                        // that comes first in the pair.
                        SetWeakJoints();
                    }
                }

                //If the diver is away from the previousCollisionPosition
                //this prevents the rocks making sounds when the diver is in contact with them.
                //This detects actual collisions between the diver and a rock.
                if (collisionPositionDiff.Length() > .75f)
                {
                    // Reached only when the hit point is more than 0.75 from the last sounding
                    // point. From (0, 0), a hit at (0.5, 0.5) is about 0.71 away and stays silent,
                    // while one at (1, 0) can sound. Sounds play only when tag1 is the diver part.
                    if (tag1.CollisionTagCategory == CollisionEnums.CollisionTagCategory.Diver)
                    {
                        //If the diver is moving fast enough for a noise.
                        if (bodyVelocity > collisionSoundThreshold)
                        {
                            // The reference point moves only when a sound is due, so a diver
                            // resting on a rock keeps comparing against the same point and stays
                            // quiet until it moves more than 0.75 away.
                            previousCollisionPosition = currentCollisionPosition;
                            // The second geom's id chooses the sound family: a rock gives impact
                            // sounds by body part, a buoy gives its own sound, and other ids stay
                            // silent.
                            if (tag2.CollisionTagId == CollisionEnums.CollisionTagId.Rock)
                            {
                                // Torso, upper arm, upper leg and lower leg add a grunt to the
                                // impact; head and forearm play the impact alone; the foot uses
                                // only the second impact sound.
                                switch (tag1.CollisionTagId)
                                {
                                    case CollisionEnums.CollisionTagId.Torso:
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2 });
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.Grunt1, DiverSounds.Name.Grunt2 });
                                        break;
                                    case CollisionEnums.CollisionTagId.Head:
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2 });
                                        break;
                                    case CollisionEnums.CollisionTagId.UpperArm:
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2 });
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.Grunt1, DiverSounds.Name.Grunt2 });
                                        break;
                                    case CollisionEnums.CollisionTagId.ForeArm:
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2 });
                                        break;
                                    case CollisionEnums.CollisionTagId.UpperLeg:
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2 });
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.Grunt1, DiverSounds.Name.Grunt2 });
                                        break;
                                    case CollisionEnums.CollisionTagId.LowerLeg:
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2 });
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.Grunt1, DiverSounds.Name.Grunt2 });
                                        break;
                                    case CollisionEnums.CollisionTagId.Foot:
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.BodyImpact2 });
                                        break;
                                    default:
                                        Game.Instance.SoundPlayer.Play(new int[] { DiverSounds.Name.BodyImpact1, DiverSounds.Name.BodyImpact2 });
                                        break;
                                }
                            }
                            else if (tag2.CollisionTagId == CollisionEnums.CollisionTagId.Bouy)
                            {
                                // Plays the single buoy sound at its own volume.
                                Game.Instance.SoundPlayer.Play(DiverSounds.Name.Buoy, DiverSounds.Volume.Buoy);
                            }
                        }
                    }
                    else if (tag2.CollisionTagCategory == CollisionEnums.CollisionTagCategory.Diver)
                    {
                        System.Diagnostics.Debug.Assert(false, "Should not enter this condition");
                    }
                }    
            }

            return true;
        }

        /// <summary>
        /// Returns a built diver to the stored spawn point. It clears the collision reference
        /// points so the first hit is measured from zero, clears each body's motion, re-stacks the
        /// parts with the same arithmetic as InitializeAppendages, then repairs every joint. Sizes
        /// are not rescaled here, and LoadPhysics must have run first.
        /// </summary>
        public void ResetPosition()
        {
            previousCollisionPosition = Vector2.Zero;
            currentCollisionPosition = Vector2.Zero;

            // Each body's dynamics are reset before the parts are moved, so they are placed
            // without leftover motion.
            footAppendage.Body.ResetDynamics();
            lowerLegAppendage.Body.ResetDynamics();
            upperLegAppendage.Body.ResetDynamics();
            torsoAppendage.Body.ResetDynamics();
            upperArmAppendage.Body.ResetDynamics();
            forearmAppendage.Body.ResetDynamics();
            headAppendage.Body.ResetDynamics();
            #region Set Initial positions

            //Subtract by footsizeY instead of lowerLeg size because the leg rotates around the foot.
            //position the foot on the ground
            footAppendage.Position = new Vector2(position.X - footOffset,
                                                 position.Y - footSize.Y / 2);

            //position the lower leg on the ground
            lowerLegAppendage.Position = new Vector2(position.X, position.Y - footSize.Y / 2 - lowerLegSize.Y / 2);

            //position the upper leg directly on top of the lower leg
            upperLegAppendage.Position = new Vector2(lowerLegAppendage.Position.X,
                                                     lowerLegAppendage.Position.Y - lowerLegSize.Y / 2 -
                                                     upperLegSize.Y / 2);

            //position the torso right on top of the upper leg
            torsoAppendage.Position = new Vector2(upperLegAppendage.Position.X,
                                                  upperLegAppendage.Position.Y - upperLegSize.Y / 2 - torsoSize.Y / 2);

            //position the upper arm right next to the torso ie. to the right of it
            upperArmAppendage.Position = new Vector2(torsoAppendage.Position.X,
                                                     torsoAppendage.Position.Y - torsoSize.Y / 2 + upperArmSize.X / 2 +
                                                     upperArmSize.Y / 2);

            //position the forearm right next to the torso ie. to the right of it
            forearmAppendage.Position = new Vector2(upperArmAppendage.Position.X,
                                                    upperArmAppendage.Position.Y + upperArmSize.Y / 2 +
                                                    forearmSize.Y / 2);

            //position the head directly above
            headAppendage.Position = new Vector2(torsoAppendage.Position.X,
                                                 torsoAppendage.Position.Y - torsoSize.Y / 2 -
                                                 neckLength - headSize.Y / 2);

            #endregion

            // The joints are repaired last, after every part is back in place.
            ResetJoints();
        }

        /// <summary>
        /// Called once per frame with the mouse coordinates. Each joint computes its pose from the
        /// mouse, then SetStrongJoints makes the breakable joints unbreakable again, ending any
        /// weakening left by a collision since the previous call.
        /// </summary>
        public void Update(TimeSpan elapsedTime, float mouseX, float mouseY)
        {
            // The joints are updated in chain order from ankle to neck, and each receives the same
            // mouse point.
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

        #endregion
    }
}
