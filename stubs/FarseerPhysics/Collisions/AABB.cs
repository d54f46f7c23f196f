// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Collisions.AABB (axis-aligned bounding box).
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class AABB
    {
        public Vector2 Min;
        public Vector2 Max;

        public AABB()
        {
        }
    }
}
