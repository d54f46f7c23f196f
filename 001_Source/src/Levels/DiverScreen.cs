/*
 * A screen whose only behaviour is a Closing flag: Initialize clears it and Deactivate sets it.
 * The activate, update, draw and dispose overrides do nothing.
 */
using System;
using FarseerGames.FarseerGame.ScreenSystem;
namespace FarseerGames.DiverGame.Levels
{
    public class DiverScreen : Screen
    {
        private bool closing;
        public bool Closing { get { return closing; } set { closing = value; } }

        public override void Initialize()
        {
            Closing = false;
        }

        public override void Activate()
        {
        }

        public override void Deactivate()
        {
            Closing = true;
        }

        public override void Dispose()
        {
        }

        public override void Update(TimeSpan elapsedTime)
        {
        }

        public override void Draw(TimeSpan elapsedTime)
        {
        }
    }
}
