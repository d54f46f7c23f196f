// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Interfaces.IFluidContainer (a body of fluid with a surface).
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Interfaces
{
    public interface IFluidContainer
    {
        /// <summary>True when the point is inside the fluid (below its surface).</summary>
        bool IsInside(Vector2 point);

        /// <summary>The y of the fluid surface at x (sim units, y grows downward).</summary>
        float GetSurfaceHeight(float x);
    }
}
