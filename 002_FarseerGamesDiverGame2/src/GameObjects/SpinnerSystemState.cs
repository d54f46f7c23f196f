/*
 * Describes the spinners of a level as serializable state and runs them as game objects. SetState
 * builds one SpinnerGameObject per SpinnerState, and GetState walks those objects back into a
 * fresh SpinnerSystemState in the same order. Initialize, Update and Draw forward to every spinner
 * in list order, so SetState has to come first for them to act on anything. SpinnerState supplies
 * defaults of collision group 1001, rotation speed 0 and damaging on. It also starts with empty
 * path and vertex lists.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.DiverGame2.World;

namespace FarseerGames.DiverGame2.GameObjects
{
    //state of all the spinners
    public class SpinnerSystemState
    {
        public List<SpinnerState> SpinnerStateList { get; set; }

        public SpinnerSystemState()
        {
            SpinnerStateList = new List<SpinnerState>();
        }

        public void Add(SpinnerState spinnerState)
        {
            SpinnerStateList.Add(spinnerState);
        }
    }
    
    //game object for the spinner system in a level
    public class SpinnerSystemGameObject
    {
        private List<SpinnerGameObject> spinnerGameObjectList;

        public SpinnerSystemGameObject()
        {
            spinnerGameObjectList = new List<SpinnerGameObject>();
        }

        public void SetState(SpinnerSystemState state)
        {
            // A level with no spinner section keeps an empty list, so Initialize, Update and Draw
            // then do nothing.
            if (state == null)
                return;
            
            // Appends to any existing list, so calling SetState twice duplicates the spinners.
            foreach (SpinnerState spinnerState in state.SpinnerStateList)
            {
                SpinnerGameObject spinnerGameObject = new SpinnerGameObject();
                spinnerGameObject.SetState(spinnerState);
                spinnerGameObjectList.Add(spinnerGameObject);
            }
        }


        public SpinnerSystemState GetState()
        {
            SpinnerSystemState state = new SpinnerSystemState();
            // Order matches the order the spinners were added, so a save and reload keeps each
            // spinner at the same position.
            foreach (SpinnerGameObject spinnerGameObject in spinnerGameObjectList)
            {
                state.Add(spinnerGameObject.GetState());
            }
            return state;
        }

        public void Initialize()
        {
            foreach (SpinnerGameObject spinnerGameObject in spinnerGameObjectList)
            {
                spinnerGameObject.Initialize();
            }
        }

        public void Update(TimeSpan elapsedTime)
        {
            // The elapsed time is passed unchanged to every spinner.
            foreach (SpinnerGameObject spinnerGameObject in spinnerGameObjectList)
            {
                spinnerGameObject.Update(elapsedTime);
            }
        }

        public void Draw(float interpolationFactor)
        {
            foreach (SpinnerGameObject spinnerGameObject in spinnerGameObjectList)
            {
                spinnerGameObject.Draw(interpolationFactor);
            }
        }

    }

    //state of a simple spinner for the screen:
    public class SpinnerState
    {
        public Vector2 HubPosition { get; set; }

        public float FrictionCoeficient { get; set; }

        public float RestitutionCoeficient { get; set; }

        public float DragCoeficient { get; set; }
        
        public int CollisionGroup { get; set; }

        public float RotationSpeed { get; set; }

        //list of spinner vertices
        //each vertices is made up of vector2 objects representing coordinates for a spinner
        public List<Vertices> VerticesList { get; set; }

        public bool IsDamaging { get; set; }
        public List<Path> PathList { get; set; }

        public SpinnerState()
        {
            FrictionCoeficient = 0.95f;
            RestitutionCoeficient = 0.3f;
            // Every spinner gets group 1001 unless its saved state gives another value.
            CollisionGroup = 1001;
            RotationSpeed = 0f;
            IsDamaging = true;
            // Both lists start empty rather than null, so callers can iterate or add without a
            // null check.
            PathList = new List<Path>();
            VerticesList = new List<Vertices>();
        }
    }


}
