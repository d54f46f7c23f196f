/*
 * Runs every springboard in a level as one unit and counts how many have sprung. SetState builds
 * one SpringboardGameObject for each stored state, and GetState collects their states back in list
 * order. Initialize sets up each board on the layout root, subscribes to its Sprung event and
 * resets both counts. After that, Update, Draw and Reset are passed on to each board, and Reset
 * also sets the sprung count back to zero.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

using FarseerGames.FarseerPhysics.Mathematics;

namespace FarseerGames.DiverGame2.GameObjects
{
    public class SpringboardSystemGameObject
    {
        /// <summary>
        /// Fixed in Initialize from the list size; boards added after that call are not counted.
        /// </summary>
        public int SpringboardCount { get; private set; }
        /// <summary>
        /// Raised by one each time any board raises Sprung, so a board that springs twice counts
        /// twice.
        /// </summary>
        public int SpringboardSprungCount { get; private set; }

        List<SpringboardGameObject> springboardGameObjectList;

        public SpringboardSystemGameObject()
        {
            springboardGameObjectList = new List<SpringboardGameObject>();
        }

        /// <summary>
        /// Adds to the existing list without clearing it, so the boards must be initialised after
        /// this call.
        /// </summary>
        public void SetState(SpringboardSystemState state)
        {
            foreach (SpringboardState springboardState in state.SpringboardStateList)
            {
                var springboardGameObject = new SpringboardGameObject();
                springboardGameObject.SetState(springboardState);
                springboardGameObjectList.Add(springboardGameObject);
            }
        }

        public SpringboardSystemState GetState()
        {
            var springboardSystemState = new SpringboardSystemState();
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                springboardSystemState.Add(springboardGameObject.GetState());
            }
            return springboardSystemState;
        }

        public void Initialize(Canvas layoutRoot)
        {
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                // The board has to be initialised before its Springboard exists, so the event can
                // only be subscribed after this line.
                springboardGameObject.Initialize(layoutRoot);
                springboardGameObject.Springboard.Sprung += Springboard_Sprung;
            }
            SpringboardCount = springboardGameObjectList.Count;
            SpringboardSprungCount = 0;
        }

        public void Springboard_Sprung(object sender, EventArgs e)
        {
            SpringboardSprungCount += 1;
        }

        /// <summary>
        /// Each board is reset before the counter is cleared.
        /// </summary>
        public void Reset()
        {
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                springboardGameObject.Reset();
            }
            SpringboardSprungCount = 0;
        }

        public void Update(TimeSpan elapsedTime)
        {
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                springboardGameObject.Update(elapsedTime);
            }
        }

        public void Draw(float interpolationFactor)
        {
            foreach (SpringboardGameObject springboardGameObject in springboardGameObjectList)
            {
                springboardGameObject.Draw(interpolationFactor);
            }
        }
    }

    //Memento
    public class SpringboardSystemState
    {
        public List<SpringboardState> SpringboardStateList { get; set; }

        public SpringboardSystemState()
        {
            SpringboardStateList = new List<SpringboardState>();
        }

        public void Add(SpringboardState springboardState)
        {
            SpringboardStateList.Add(springboardState);
        }
    }
}
