/*
 * Pairs a collision id with a category from CollisionEnums; both stay settable after construction,
 * so a tag can be relabeled in place.
 */
using static FarseerGames.DiverGame.World.CollisionEnums;

namespace FarseerGames.DiverGame.World
{
    public class CollisionTag
    {
        public CollisionTag(CollisionTagId collisionTagId, CollisionTagCategory collisionTagCategory)
        {
            CollisionTagId = collisionTagId;
            CollisionTagCategory = collisionTagCategory;
        }

        public CollisionTagId CollisionTagId { get; set; }
        public CollisionTagCategory CollisionTagCategory { get; set; }
    }
}
