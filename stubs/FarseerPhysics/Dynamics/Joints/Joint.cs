// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Dynamics.Joints.Joint (base of the joints: softness, bias, breakpoint, Broke).
using System;

namespace FarseerGames.FarseerPhysics.Dynamics.Joints
{
    public abstract class Joint
    {
        protected Joint()
        {
            Enabled = true;
            BiasFactor = .2f;
            Breakpoint = float.MaxValue;
        }

        public bool Enabled { get; set; }
        public float Softness { get; set; }
        public float BiasFactor { get; set; }
        /// <summary>When the impulse the joint applied in a step exceeds this, the joint breaks: Broke is raised and the joint disabled.</summary>
        public float Breakpoint { get; set; }

        public event EventHandler<EventArgs> Broke;

        #region Engine helpers

        internal Body body1;
        internal Body body2;

        internal bool IsActive
        {
            get { return Enabled && body1.Enabled && body2.Enabled && (body1.IsMoving || body2.IsMoving); }
        }

        internal bool wasActive;

        /// <summary>Magnitude of the impulse applied in the last step.</summary>
        internal abstract float JointImpulse { get; }
        internal abstract void ResetImpulse();
        internal abstract void PreStep(float inverseDt);
        internal abstract void Update();

        internal void CheckBreak()
        {
            if (IsActive && JointImpulse > Breakpoint)
            {
                Enabled = false;
                if (Broke != null) Broke(this, EventArgs.Empty);
            }
        }

        #endregion
    }
}
