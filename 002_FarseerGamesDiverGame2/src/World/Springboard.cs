/*
 * Simulates a springboard. A static rectangular anchor holds a board rectangle on a fixed revolute
 * joint, and a fixed angle spring pulls the board back toward TargetAngle. Properties, with
 * defaults from the constructor, must be set before Initialize builds the bodies, the joint and
 * the spring. Update runs each frame. It reads the spring's error angle and raises Sprung the
 * first time the board leaves DeadZone. It starts the diving board sound once per excursion and
 * raises the spring torque by PowerFactor while the board moves in the push direction. Reset
 * clears the one-time trigger, the sound flag and the torque multiplier.
 */
using System;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics.Joints;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerGame.RenderSystem;
using FarseerGames.FarseerGame;

namespace FarseerGames.DiverGame2.World
{
    public class Springboard
    {
        PhysicsSimulator physicsSimulator;

        /// <summary>
        /// Public so other code can reach the joint and spring after Initialize.
        /// </summary>
        public FixedRevoluteJoint anchorRevoluteJoint;
        public FixedAngleSpring anchorAngleSpring;
        public AppendageEntity boardAppendage;
        public AppendageEntity anchorAppendage;
        private AABB collisionAABB;

        #region EventHandler Spring

        /// <summary>
        /// Raised from Update only once until Reset clears triggeredOnce.
        /// </summary>
        public event EventHandler<EventArgs> Sprung;

        #endregion

        #region Properties

        public Vector2 Position { get; set; }
        public Vector2 BoardSize { get; set; }
        public Vector2 AnchorSize { get; set; }
        public float BoardMass { get; set; }
        public float AnchorMass { get; set; }
        public float FrictionCoeficient { get; set; }
        public float RestitutionCoeficient { get; set; }
        public float RotationalDragCoeficient { get; set; }
        public bool IsFacingRight { get; set; }
        public float DeadZone { get; set; }
        public float PowerFactor { get; set; }
        public float SpringConstant { get; set; }
        public float DampningConstant { get; set; }
        public float TargetAngle { get; set; }

        #endregion

        #region Parameters used for logic in various functions

        /// <summary>
        /// previousAngle and currentAngle hold the spring error from the last and the current
        /// Update; comparing them gives the direction the board is moving.
        /// </summary>
        private float previousAngle = 0;
        private float currentAngle = 0;
        private bool triggeredOnce = false;
        private bool isSoundActive = false;
        #endregion

        public Springboard()
        {
            AnchorMass = 1.0f;
            BoardMass = 1.0f;
            IsFacingRight = true;
            DeadZone = .1f;
            PowerFactor = 4.0f;
            SpringConstant = 150f;
            DampningConstant = 5f;
            FrictionCoeficient = 1.05f;
            RestitutionCoeficient = 0f;
            RotationalDragCoeficient = 1.5f;
            TargetAngle = 0;
        }

        #region Physics Functions

        /// <summary>
        /// Appendages must exist before InitializeJoints, which pins the board body and attaches
        /// the spring to it.
        /// </summary>
        public void Initialize(PhysicsSimulator physicsSimulator) {
            this.physicsSimulator = physicsSimulator;
            InitializeAppendages();
            InitializeJoints();

            // Both angles start at TargetAngle, so the first Update compares against the board's
            // rest angle rather than zero.
            this.previousAngle =  this.TargetAngle;
            this.currentAngle = this.TargetAngle;
        }

        private void InitializeAppendages() {
            anchorAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, AnchorSize, AnchorMass, new Vector2(0, 0), FrictionCoeficient, RestitutionCoeficient, .001f, .001f, CollisionEnums.CollisionGroups.Springboard);
            // The anchor never moves; Update's use of SpringError as the board angle depends on
            // this.
            anchorAppendage.Body.IsStatic = true;

            // put the board to the left or the right of the anchor
            int directional = 1;
            if (IsFacingRight == true)
                directional = -1;

            // The first offset is half the board width on the negative X side when facing right
            // and on the positive side otherwise, which sets which end of the board sits at the
            // anchor.
            boardAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, BoardSize, BoardMass, new Vector2(directional * BoardSize.X / 2, 0), new Vector2(BoardSize.X / 2, 0), FrictionCoeficient, RestitutionCoeficient, RotationalDragCoeficient, .001f, CollisionEnums.CollisionGroups.Springboard);
            boardAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.Springboard, CollisionEnums.CollisionTagCategory.Springboard);

            anchorAppendage.Position = Position;
            // Subtracting Anchor1 from the anchor position puts the board's Anchor1 point exactly
            // on the anchor. With Anchor1 = (-2, 0), the board centre lands 2 units along +X from
            // the anchor.
            boardAppendage.Position = anchorAppendage.Position - boardAppendage.Anchor1;
        }

        private void InitializeJoints() {
            // The board pivots about a fixed world point at the anchor position rather than about
            // a joint shared with the anchor body.
            anchorRevoluteJoint = JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, boardAppendage.Body, anchorAppendage.Position);
            // The rotation is set after the joint is created, so the board starts at its rest
            // angle.
            this.boardAppendage.Body.Rotation = TargetAngle;

            anchorAngleSpring = ControllerFactory.Instance.CreateFixedAngleSpring(physicsSimulator, boardAppendage.Body, SpringConstant, DampningConstant);
        }

        private void InitializeCollisionAABB() {
            collisionAABB = new AABB();
        }

        #endregion

        /// <summary>
        /// Puts the board back in its untriggered state, so the next deflection past DeadZone
        /// raises Sprung again and restarts the sound.
        /// </summary>
        public void Reset()
        {
            isSoundActive = false;
            anchorAngleSpring.TorqueMultiplier = 1;
            triggeredOnce = false;
        }

        #region Update Functions

        public void Update(TimeSpan elapsedTime)
        {
            //Since The anchor is Static, the angle is the Error Angle of the spring
            currentAngle = this.anchorAngleSpring.SpringError;

            // With DeadZone 0.1, an error of 0.15 or -0.15 takes this branch, while 0.05 resets
            // the torque multiplier to 1.
            if (Math.Abs(currentAngle) > DeadZone)
            {
                if(!triggeredOnce)
                {
                    triggeredOnce = true;
                    Sprung(this, null);
                }

                // isSoundActive is cleared only when the board returns inside the dead zone, so
                // Play is called once per excursion, not every frame.
                if(!isSoundActive)
                {
                    isSoundActive = true;
                    if(!Game.Instance.SoundPlayer.IsPlaying(DiverSounds.Name.DivingBoard))
                    {
                    }
                    Game.Instance.SoundPlayer.Play(DiverSounds.Name.DivingBoard, DiverSounds.Volume.DivingBoard, true);
                }

                // facing right
                if (IsFacingRight)
                {
                    // pushing to the left - increasing angle
                    if (previousAngle < currentAngle)
                    {
                        // allow push sprinboard
                        anchorAngleSpring.TorqueMultiplier = PowerFactor;
                    }
                }
                // facing left
                else
                {
                    // pushing to the right - decreasing angle
                    if (previousAngle > currentAngle)
                    {
                        // allow push sprinboard
                        anchorAngleSpring.TorqueMultiplier = PowerFactor;
                    }
                }
            }
            else
            {
                // disallow push sprinboard
                anchorAngleSpring.TorqueMultiplier = 1;
                // Clearing the flag here lets the sound start again on the next excursion.
                if(isSoundActive)
                    isSoundActive = false;
            }

            // Stored after both branches, so the next frame compares against this frame's angle.
            previousAngle = currentAngle;
        }

        #endregion
    }
}
