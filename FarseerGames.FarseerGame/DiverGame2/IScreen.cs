using System;

namespace FarseerGames.FarseerGame.ScreenSystem
{
    /// <summary>
    /// A user control that the game can show as a screen (wrapped in a Screen).
    /// </summary>
    public interface IScreen
    {
        bool Closing { get; set; }
        Viewport Viewport { get; set; }
        void Initialize();
        void Activate();
        void Deactivate();
        void Dispose();
        void Update(TimeSpan elapsedTime);
        void Draw(float interpolationFactor);
    }
}
