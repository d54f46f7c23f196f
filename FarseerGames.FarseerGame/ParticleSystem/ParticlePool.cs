using FarseerGames.FarseerPhysics.Dynamics;

namespace FarseerGames.FarseerGame.ParticleSystem
{
    /// <summary>
    /// A fixed set of particle bodies, disabled while free; shared by emitters.
    /// </summary>
    public class ParticlePool
    {
        #region Fields

        internal Body[] Bodies;
        private bool[] inUse;

        #endregion

        #region Constructors

        internal ParticlePool(Body[] bodies)
        {
            Bodies = bodies;
            inUse = new bool[bodies.Length];
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Index of a free particle, now in use; -1 when all are in use.
        /// </summary>
        internal int Take()
        {
            for (int i = 0; i < inUse.Length; i++)
            {
                if (!inUse[i])
                {
                    inUse[i] = true;
                    return i;
                }
            }
            return -1;
        }

        internal void Release(int index)
        {
            inUse[index] = false;
            Bodies[index].Enabled = false;
        }

        #endregion
    }
}
