/*
 * Holds a springboard's settings, with every property freely readable and writable and no checks
 * on the values. The constructor fills in defaults for the tuning values and converts a 20 by 20
 * anchor from display units to simulation units with ConvertUnits.
 */
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame.GameObjects
{
    public class SpringboardState
    {
        /// <summary>
        /// Position, BoardSize and IsFacingRight are not set here, so they keep their zero vector
        /// and false defaults until a caller assigns them.
        /// </summary>
        public SpringboardState()
        {
            AnchorSize = ConvertUnits.ToSimUnits(20, 20);
            BoardMass = 1;
            DeadZone = .1f;
            PowerFactor = 4.0f;
            SpringConstant = 150;
            DampningConstant = 5;
            TargetAngle = 0;
        }

        private Vector2 position;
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

        private bool isFacingRight;
        public bool IsFacingRight
        {
            get { return isFacingRight; }
            set { isFacingRight = value; }
        }

        private float deadZone;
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

        /// <summary>
        /// SpringboardGameObject copies this to and from the board together with the other nine
        /// settings.
        /// </summary>
        private float targetAngle;
        public float TargetAngle
        {
            get { return targetAngle; }
            set { targetAngle = value; }
        }
    }
}
