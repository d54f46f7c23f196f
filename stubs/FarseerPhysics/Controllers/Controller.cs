// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Controllers.Controller (base of what the simulator runs each step).
namespace FarseerGames.FarseerPhysics.Controllers
{
    public abstract class Controller
    {
        protected Controller()
        {
            Enabled = true;
        }

        public bool Enabled { get; set; }

        internal abstract void Update(float dt);
    }
}
