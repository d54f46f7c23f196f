/*
 * Keeps a list of springboard game objects and passes each lifecycle call on to every one of them
 * in list order. Boards are built from a saved system state by SetState and captured back by
 * GetState. Initialize then attaches the boards to the canvas, subscribes to their Sprung events
 * and records how many boards exist, so the sprung tally can be compared with the total.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System;
namespace FarseerGames.DiverGame.GameObjects
{
    /// <summary>
    /// This class maintains and holds the board. You can add boards to the list 
    /// and the class will maintain the movement of the springboard.
    /// </summary>
    public class SpringboardSystemGameObject
    {
        /// <summary>
        /// Filled only by SetState. This order is the order GetState writes states back in, and the
        /// order in which boards are initialized, updated and drawn.
        /// </summary>
        private List<SpringboardGameObject> springboardGameObjectList;

        private int springboardCount;
        public int SpringboardCount
        {
            get { return springboardCount; }
            private set { springboardCount = value; }
        }

        /// <summary>
        /// Incremented by Springboard_Sprung once per Sprung event raised. For example, with three
        /// boards of which two have sprung, it reads 2 against a SpringboardCount of 3.
        /// </summary>
        private int springboardSprungCount;
        public int SpringboardSprungCount
        {
            get { return springboardSprungCount; }
            private set { springboardSprungCount = value; }
        }

        public SpringboardSystemGameObject()
        {
            springboardGameObjectList = new List<SpringboardGameObject>();
        }

        public void SetState(SpringboardSystemState state)
        {
            // Appends to the existing list rather than replacing it, so boards should be added
            // before Initialize. Boards added afterwards are neither counted nor subscribed to.
            foreach (SpringboardState springboardState in state.SpringboardStateList)
            {
                SpringboardGameObject springboardGameObject = new SpringboardGameObject();
                springboardGameObject.SetState(springboardState);
                springboardGameObjectList.Add(springboardGameObject);
            }
        }

        public SpringboardSystemState GetState()
        {
            SpringboardSystemState state = new SpringboardSystemState();
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                state.Add(springboardGameObject.GetState());
            }
            return state;
        }

        public void Initialize(Canvas layoutRoot)
        {
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                springboardGameObject.Initialize(layoutRoot);
                springboardGameObject.Springboard.Sprung += Springboard_Sprung;
            }
            // Taken once here; later changes to the list do not update it.
            SpringboardCount = springboardGameObjectList.Count;
            SpringboardSprungCount = 0;
        }

        public void Springboard_Sprung(object sender, EventArgs e)
        {
            SpringboardSprungCount += 1;
        }

        public void Reset()
        {
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                springboardGameObject.Reset();
            }
            // Only the sprung tally is cleared. SpringboardCount and the event subscriptions stay
            // as Initialize left them.
            SpringboardSprungCount = 0;
        }

        public void Update(TimeSpan elapsedTime)
        {
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                springboardGameObject.Update(elapsedTime);
            }
        }

        public void Draw(TimeSpan elapsedTime)
        {
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                springboardGameObject.Draw(elapsedTime);
            }
        }
    }
}
