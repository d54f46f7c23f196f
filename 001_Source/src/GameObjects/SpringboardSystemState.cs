/*
 * Holds the saved states of a springboard system as an ordered list. SpringboardSystemGameObject
 * fills it through Add in GetState and reads it back in SetState.
 */
using System.Collections.Generic;
namespace FarseerGames.DiverGame.GameObjects
{
    public class SpringboardSystemState
    {
        private List<SpringboardState> springboardStateList;
        public List<SpringboardState> SpringboardStateList
        {
            get { return springboardStateList; }
            set { springboardStateList = value; }
        }

        public SpringboardSystemState()
        {
            // Starts with an empty list so Add works right after construction.
            SpringboardStateList = new List<SpringboardState>();
        }

        public void Add(SpringboardState springboardState)
        {
            SpringboardStateList.Add(springboardState);
        }
    }
}
