/*
 * Builds a particle pool by creating the requested number of circle bodies in the simulator up
 * front, all configured alike and disabled. Emitters then enable and reuse these bodies instead of
 * creating new ones during play.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;

namespace FarseerGames.FarseerGame.ParticleSystem
{
    public class ParticlePoolFactory
    {
        #region Singleton

        private static ParticlePoolFactory instance;
        public static ParticlePoolFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ParticlePoolFactory();
                }
                return instance;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Creates <paramref name="count"/> disabled circle bodies (no geom, so they never collide) in the simulator.
        /// </summary>
        public ParticlePool CreateCircleBodyParticlePool(PhysicsSimulator physicsSimulator, int count,
                                                         float rotationalDragCoefficient, float radius, float mass,
                                                         bool ignoreGravity)
        {
            // A count of zero gives an empty pool, whose Take always returns -1.
            Body[] bodies = new Body[count];
            for (int i = 0; i < count; i++)
            {
                // Every body gets the same radius, mass, drag and gravity setting.
                bodies[i] = BodyFactory.Instance.CreateCircleBody(physicsSimulator, radius, mass);
                bodies[i].RotationalDragCoefficient = rotationalDragCoefficient;
                bodies[i].IgnoreGravity = ignoreGravity;
                // Stays disabled until ParticleEmitter takes the body and enables it;
                // ParticlePool.Release disables it again.
                bodies[i].Enabled = false;
            }
            return new ParticlePool(bodies);
        }

        #endregion
    }
}
