// Stand-in for Farseer Physics 2.x: FarseerGames.FarseerPhysics.Collisions.ContactList and Contact (contact points of two touching geoms).
using System.Collections.Generic;
using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.FarseerPhysics.Collisions
{
    public class Contact
    {
        /// <summary>World contact point (sim units).</summary>
        public Vector2 Position;
        /// <summary>Unit normal pointing from the first geom to the second.</summary>
        public Vector2 Normal;
        /// <summary>Negative when the geoms overlap.</summary>
        public float Separation;

        internal Vector2 r1, r2;
        internal float massNormal, massTangent, bias, normalImpulse, tangentImpulse;
    }

    public class ContactList : List<Contact>
    {
    }
}
