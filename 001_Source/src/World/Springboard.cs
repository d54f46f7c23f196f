/*
 * Models a diving springboard as a physics rig: a static rectangular anchor and a board body
 * pinned to the anchor's position by a fixed revolute joint, with a fixed angle spring pulling the
 * board back toward its rest angle. Configure the properties first, then call Initialize with the
 * simulator, then call Update every frame. Update reads the spring's angular error and raises
 * Sprung once per Reset when the error passes the dead zone. It also starts the diving-board sound
 * and raises the spring's torque multiplier to PowerFactor while the board moves away from rest.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame.PhysicsSystem;
using System;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerPhysics.Collisions;

namespace FarseerGames.DiverGame.World
{
    public class Springboard
    {
        private PhysicsSimulator physicsSimulator;

        /// <summary>
        /// Raised from Update the first time the spring error leaves the dead zone, then not again
        /// until Reset clears triggeredOnce; the view subscribes to it to fade the anchor joint.
        /// </summary>
        public event EventHandler<EventArgs> Sprung;

        public FixedRevoluteJoint anchorRevoluteJoint;
        
        public FixedAngleSpring anchorAngleSpring;

        public AppendageEntity boardAppendage;
        public AppendageEntity anchorAppendage;

        private AABB collisionAABB;

        private Vector2 position;

        /// <summary>
        /// Holds the previous frame's spring error so Update can tell the direction the board is
        /// moving by comparing it with currentAngle.
        /// </summary>
        private float previousAngle = 0;
        private float currentAngle = 0;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        private Vector2 boardSize;

        public Vector2 BoardSize
        {
            get { return boardSize; }
            set { boardSize = value; }
        }

        private Vector2 anchorSize;

        public Vector2 AnchorSize
        {
            get { return anchorSize; }
            set { anchorSize = value; }
        }

        private float boardMass;

        public float BoardMass
        {
            get { return boardMass; }
            set { boardMass = value; }
        }

        private float anchorMass;

        public float AnchorMass
        {
            get { return anchorMass; }
            set { anchorMass = value; }
        }

        private float frictionCoeficient;

        public float FrictionCoeficient
        {
            get { return frictionCoeficient; }
            set { frictionCoeficient = value; }
        }

        private float restitutionCoeficient;

        public float RestitutionCoeficient
        {
            get { return restitutionCoeficient; }
            set { restitutionCoeficient = value; }
        }

        private float rotationalDragCoeficient;

        public float RotationalDragCoeficient
        {
            get { return rotationalDragCoeficient; }
            set { rotationalDragCoeficient = value; }
        }

        /// <summary>
        /// Latches after Sprung fires so the event is raised once per excursion series, not every
        /// frame spent outside the dead zone.
        /// </summary>
        private bool triggeredOnce = false;


        private bool isFacingRight;


        public bool IsFacingRight
        {
            get { return isFacingRight; }
            set { isFacingRight = value; }
        }
        /// <summary>
        /// Half-width, in spring-error units, of the band around rest in which the board counts as
        /// still.
        /// </summary>
        private float deadZone;
        /// <summary>
        /// Set when the sound starts so it is played once per excursion rather than every frame;
        /// cleared when the board returns inside the dead zone or on Reset.
        /// </summary>
        private bool isSoundActive = false;

        public float DeadZone
        {
            get { return deadZone; }
            set { deadZone = value; }
        }
        private float powerFactor;

        public float PowerFactor
        {
            get { return powerFactor; }
            set { powerFactor = value; }
        }
        private float springConstant;

        public float SpringConstant
        {
            get { return springConstant; }
            set { springConstant = value; }
        }
        private float dampningConstant;

        public float DampningConstant
        {
            get { return dampningConstant; }
            set { dampningConstant = value; }
        }
        private float targetAngle;

        /// <summary>
        /// BoardSize and AnchorSize are not set here and stay zero, so callers must assign them
        /// before Initialize builds the bodies.
        /// </summary>
        public Springboard()
        {
            AnchorMass = 1f;
            BoardMass = 1f;
            IsFacingRight = true;
            DeadZone = .1f;
            PowerFactor = 4f;
            SpringConstant = 150;
            DampningConstant = 5;
            FrictionCoeficient = .9f;
            RestitutionCoeficient = 0;
            RotationalDragCoeficient = 1.5f;
            TargetAngle = 0;
        }

        /// <summary>
        /// The simulator is stored first because both helper steps pass it to the factories, and
        /// the appendages must exist before the joints that attach to the board body.
        /// </summary>
        public void Initialize(PhysicsSimulator physicsSimulator)
        {
            this.physicsSimulator = physicsSimulator;
            
            InitializeAppendages();
            InitializeJoints();

            previousAngle = this.TargetAngle;
            currentAngle = this.TargetAngle;
        }

        private void InitializeAppendages()
        {
            // The anchor is made static, so the simulator never moves it and the view renders it
            // only once.
            anchorAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, anchorSize, anchorMass, new Vector2(0, 0), frictionCoeficient, restitutionCoeficient, .001f, .001f, CollisionEnums.CollisionGroups.Springboard);
            anchorAppendage.Body.IsStatic = true;
            // The board's offset sign follows the facing: with a board 4 units wide, facing right
            // gives a first offset of (-2, 0) and facing left gives (2, 0).
            int directional = 1;
            if (isFacingRight) directional = -1;
            boardAppendage = AppendageFactory.Instance.CreateRectangleAppendage(physicsSimulator, boardSize, boardMass, new Vector2(directional * boardSize.X / 2, 0), new Vector2(boardSize.X / 2, 0), frictionCoeficient, restitutionCoeficient, rotationalDragCoeficient, .001f, CollisionEnums.CollisionGroups.Springboard);
            boardAppendage.Geom.Tag = new CollisionTag(CollisionEnums.CollisionTagId.Springboard, CollisionEnums.CollisionTagCategory.Springboard);

            anchorAppendage.Position = this.Position;
            // Places the board relative to the anchor by subtracting the board's Anchor1 from the
            // anchor's position.
            boardAppendage.Position = anchorAppendage.Position - boardAppendage.Anchor1;
        }

        private void InitializeJoints()
        {
            // Pins the board body to the anchor's world position, so the board can only rotate
            // about that point.
            anchorRevoluteJoint = JointFactory.Instance.CreateFixedRevoluteJoint(physicsSimulator, boardAppendage.Body, anchorAppendage.Position);
            // The board's rotation is set before the angle spring is created, so the spring is
            // built on the board already at TargetAngle.
            boardAppendage.Body.Rotation = this.TargetAngle;
            anchorAngleSpring = ControllerFactory.Instance.CreateFixedAngleSpring(physicsSimulator, boardAppendage.Body, SpringConstant, DampningConstant);
        }

        private void InitializeCollisionAABB()
        {
            collisionAABB = new AABB();
            
        }

        /// <summary>
        /// Read only during Initialize; changing it afterwards does not move the existing spring or
        /// board.
        /// </summary>
        public float TargetAngle
        {
            get { return targetAngle; }
            set { targetAngle = value; }
        }

       
        /// <summary>
        /// Restores normal spring torque and re-arms both the Sprung event and the sound.
        /// </summary>
        public void Reset()
        {
            isSoundActive = false;
            anchorAngleSpring.TorqueMultiplier = 1;
            triggeredOnce = false;
        }

        public void Update(System.TimeSpan elapsedTime)
        {
            // SpringError is the board's angular deviation that the spring works against; its sign
            // gives the side of rest.
            currentAngle = anchorAngleSpring.SpringError;

            // Example with deadZone 0.1: errors 0.05 then 0.15 cross the threshold on the second
            // frame, raising Sprung, starting the sound and, when facing right, since 0.05 < 0.15,
            // setting the multiplier to 4.
            if (System.Math.Abs(currentAngle) > deadZone)
            {
                if (!triggeredOnce)
                {
                    triggeredOnce = true;
                    Sprung(this, null);
                }

                if (!isSoundActive)
                {
                    isSoundActive = true;

                    if (!Game.Instance.SoundPlayer.IsPlaying(DiverSounds.Name.DivingBoard))
                    {
                    }
                    Game.Instance.SoundPlayer.Play(DiverSounds.Name.DivingBoard, DiverSounds.Volume.DivingBoard, true);
                    
                }

                // Facing right, a growing error means the board is being pushed away from rest;
                // facing left, a shrinking one does. Once set, the boosted multiplier stays until
                // the error returns inside the dead zone.
                if (IsFacingRight)
                {
                    if (previousAngle < currentAngle)
                    {

                        anchorAngleSpring.TorqueMultiplier = this.PowerFactor;

                    }
                }
                else
                {
                    if (previousAngle > currentAngle)
                    {

                        anchorAngleSpring.TorqueMultiplier = this.PowerFactor;

                    }


                }

            }
            else
            {

                // Back inside the dead zone the spring returns to its normal strength.
                anchorAngleSpring.TorqueMultiplier = 1;
                if (isSoundActive) isSoundActive = false;
            }

            previousAngle = currentAngle;
        }
    }
}
