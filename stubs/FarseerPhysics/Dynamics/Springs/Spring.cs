// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Dynamics.Springs.Spring (base of the force springs).
namespace FarseerGames.FarseerPhysics.Dynamics.Springs
{
    public abstract class Spring
    {
        protected Spring()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        internal abstract void Update(float dt);
    }
}
