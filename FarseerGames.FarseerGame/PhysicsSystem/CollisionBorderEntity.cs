/*
 * Encloses a rectangle with four static walls. The constructor only stores the size, thickness and
 * centre. Nothing exists in the simulator until Initialize builds the walls, and each call to
 * Initialize adds another set.
 */
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// Four static walls of the given thickness around the outside of a width x height rectangle around center (sim units):
    /// the levels start the diver as close as 26 px to the left edge.
    /// </summary>
    public class CollisionBorderEntity
    {
        #region private members
        private readonly float width;
        private readonly float height;
        private readonly float borderWidth;
        private readonly Vector2 center;
        #endregion

        #region constructor
        public CollisionBorderEntity(float width, float height, float borderWidth, Vector2 center)
        {
            this.width = width;
            this.height = height;
            this.borderWidth = borderWidth;
            this.center = center;
        }
        #endregion

        #region public methods
        public void Initialize(PhysicsSimulator physicsSimulator)
        {
            // The top and bottom walls are widened by 2 * borderWidth so they also cover the
            // corners, and the side walls fit between them. For example, with width 20, height 10,
            // border 1 and centre (0,0), the top wall is 22x1 at (0,-5.5). Its inner face lies at
            // y = -5, the top edge of the area. The side walls are 1x10 at x = ±10.5.
            CreateWall(physicsSimulator, width + 2 * borderWidth, borderWidth, new Vector2(0, -(height + borderWidth) / 2));
            CreateWall(physicsSimulator, width + 2 * borderWidth, borderWidth, new Vector2(0, (height + borderWidth) / 2));
            CreateWall(physicsSimulator, borderWidth, height, new Vector2(-(width + borderWidth) / 2, 0));
            CreateWall(physicsSimulator, borderWidth, height, new Vector2((width + borderWidth) / 2, 0));
        }
        #endregion

        #region private methods
        private void CreateWall(PhysicsSimulator physicsSimulator, float wallWidth, float wallHeight, Vector2 offset)
        {
            // The mass of 1 is only there to satisfy the factory, because the body is made static
            // on the next line.
            Body body = BodyFactory.Instance.CreateRectangleBody(physicsSimulator, wallWidth, wallHeight, 1);
            body.IsStatic = true;
            // Offsets are relative to the stored centre, so all four walls follow it.
            body.Position = center + offset;
            GeomFactory.Instance.CreateRectangleGeom(physicsSimulator, body, wallWidth, wallHeight);
        }
        #endregion
    }
}
