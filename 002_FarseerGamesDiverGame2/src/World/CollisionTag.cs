/*
 * Pairs a collision tag id with its category, both from CollisionEnums, so one object carries
 * both. The constructor sets the two values and either can be changed later.
 */
using FarseerGames.FarseerPhysics.Collisions;

namespace FarseerGames.DiverGame2.World
{
    public class CollisionTag
    {
        public CollisionTag(CollisionEnums.CollisionTagId collisionTagId, CollisionEnums.CollisionTagCategory collisionTagCategory)
        {
            CollisionTagId = collisionTagId;
            CollisionTagCategory = collisionTagCategory;
        }

        public CollisionEnums.CollisionTagId CollisionTagId { get; set; }

        public CollisionEnums.CollisionTagCategory CollisionTagCategory { get; set; }
    }
}
