/*
 * Holds one limb's body and geom, which are built elsewhere and passed in, together with three
 * body-local joint anchors that are fixed once the entity is built. Only Position writes through,
 * and it writes to the body.
 */
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// A limb: one body with one geom, and up to three body-local anchors where joints attach.
    /// </summary>
    public class AppendageEntity
    {
        #region private members
        private readonly Body body;
        private readonly Geom geom;
        private readonly Vector2 anchor1;
        private readonly Vector2 anchor2;
        private readonly Vector2 anchor3;
        #endregion

        #region constructor
        /// <summary>
        /// There are no checks here, so Body and Geom are whatever the caller passes.
        /// AppendageFactory fills any anchor it does not use with Vector2.Zero, so a zero anchor
        /// can mean either an unused slot or the body's own origin.
        /// </summary>
        public AppendageEntity(Body body, Geom geom, Vector2 anchor1, Vector2 anchor2, Vector2 anchor3)
        {
            this.body = body;
            this.geom = geom;
            this.anchor1 = anchor1;
            this.anchor2 = anchor2;
            this.anchor3 = anchor3;
        }
        #endregion

        #region public properties
        public Body Body
        {
            get { return body; }
        }

        public Geom Geom
        {
            get { return geom; }
        }

        /// <summary>The body position; setting it moves the body (and its geom).</summary>
        public Vector2 Position
        {
            get { return body.Position; }
            set { body.Position = value; }
        }

        public Vector2 Anchor1
        {
            get { return anchor1; }
        }

        public Vector2 Anchor2
        {
            get { return anchor2; }
        }

        public Vector2 Anchor3
        {
            get { return anchor3; }
        }
        #endregion
    }
}
