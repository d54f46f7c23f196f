/*
 * Builds a rope between two existing bodies as a chain of linear springs. LoadPhyiscs places
 * Segments - 1 small circle bodies evenly along the straight line between the two world anchor
 * points. It then links Body1, each new body and Body2 in order with springs that use
 * SpringConstant and DampningConstant. All properties are read once, when LoadPhyiscs runs, so
 * they must be set before it.
 */
using System.Collections.Generic;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerGame.PhysicsSystem
{
    /// <summary>
    /// A rope from Body1 at Anchor1 to Body2 at Anchor2 (body-local): Segments linear springs joined by Segments - 1 small bodies.
    /// </summary>
    public class SpringRope
    {
        #region private members
        /// <summary>
        /// The mass and radius given to every interior body.
        /// </summary>
        private const float segmentMass = .05f;
        private const float segmentRadius = .05f;
        /// <summary>
        /// Filled by LoadPhyiscs in order from the Body1 end to the Body2 end.
        /// </summary>
        private readonly List<Body> bodies = new List<Body>();
        #endregion

        #region constructor
        public SpringRope()
        {
            Segments = 1;
        }
        #endregion

        #region public properties
        public float SpringConstant { get; set; }
        public float DampningConstant { get; set; }
        public int Segments { get; set; }
        public Body Body1 { get; set; }
        public Body Body2 { get; set; }
        public Vector2 Anchor1 { get; set; }
        public Vector2 Anchor2 { get; set; }

        /// <summary>The Segments - 1 bodies between the ends.</summary>
        public List<Body> Bodies
        {
            get { return bodies; }
        }
        #endregion

        #region public methods
        public void LoadPhyiscs(PhysicsSimulator physicsSimulator)
        {
            // Clearing the list only forgets the earlier bodies; nothing is removed from the
            // simulator, so a second call adds a second rope.
            bodies.Clear();
            // The anchors are turned into world points from the bodies' current positions, so both
            // ends must be placed before this call.
            Vector2 start = Body1.GetWorldPosition(Anchor1);
            Vector2 end = Body2.GetWorldPosition(Anchor2);
            // A Segments value below 1 counts as 1. That gives no bodies and a single spring from
            // Body1 to Body2.
            int segments = Segments < 1 ? 1 : Segments;
            Body previous = Body1;
            Vector2 previousAnchor = Anchor1;
            for (int i = 1; i < segments; i++)
            {
                Body body = BodyFactory.Instance.CreateCircleBody(physicsSimulator, segmentRadius, segmentMass);
                // The float cast keeps i / segments from being an integer division, which would be
                // 0 for every i. For example, with Segments 4, start (0,0) and end (8,0), the
                // bodies sit at (2,0), (4,0) and (6,0).
                body.Position = start + (end - start) * ((float)i / segments);
                bodies.Add(body);
                physicsSimulator.Add(new LinearSpring(previous, previousAnchor, body, Vector2.Zero, SpringConstant, DampningConstant));
                previous = body;
                // Interior bodies are joined at their own origin, so only the first spring uses
                // Anchor1.
                previousAnchor = Vector2.Zero;
            }
            // The last spring runs from the final interior body, or from Body1 when there are
            // none, to Body2 at Anchor2.
            physicsSimulator.Add(new LinearSpring(previous, previousAnchor, Body2, Anchor2, SpringConstant, DampningConstant));
        }
        #endregion
    }
}
