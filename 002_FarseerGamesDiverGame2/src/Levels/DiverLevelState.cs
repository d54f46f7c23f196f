/*
 * A serializable description of one level. It holds the rock, landscape, spinner, springboard,
 * diver and buoy sections, the scene names, the diver start point, feature switches, a start
 * message and three wave-generator values. The constructor sets Id to -1, turns navigation, buoys
 * and scoring on, empties the text fields and zeroes the wave settings, so none of those text
 * fields is null. The section objects are left null, so readers must cope with a missing section,
 * as SpinnerSystemGameObject.SetState does by returning early.
 */
using System.IO.IsolatedStorage;
using FarseerGames.DiverGame2.GameObjects;
using System.Xml.Serialization;
using FarseerGames.FarseerPhysics.Mathematics;
using System.Windows;

namespace FarseerGames.DiverGame2.Levels
{
    public class DiverLevelState
    {
        public int Id { get; set; }
        public RockSystemState RockSystemState { get; set; }
        public LandscapeSystemState LandscapeSystemState { get; set; }
        public SpinnerSystemState SpinnerSystemState { get; set; }
        public SpringboardSystemState SpringboardSystemState { get; set; }
        public DiverState DiverState { get; set; }
        public BuoysState BuoysState { get; set; }
        public string ForegroundScene { get; set; }
        public string BackgroundScene { get; set; }
        public Vector2 DiverStartPosition { get; set; }

        public bool IsNavigationEnabled { get; set; }
        public bool IsBuoyEnabled { get; set; }
        public bool IsScoringEnabled { get; set; }
        public string Message { get; set; }
        public string MessageTitle { get; set; }
        public bool ShowStartMessage { get; set; }
        public float WaveGeneratorMax { get; set; }
        public float WaveGeneratorMin { get; set; }
        public float WaveGeneratorStep { get; set; }

        public DiverLevelState()
        {
            IsNavigationEnabled = true;
            IsBuoyEnabled = true;
            IsScoringEnabled = true;
            Message = "";
            MessageTitle = "";
            ShowStartMessage = false;
            WaveGeneratorMax = 0.0f;
            WaveGeneratorMin = 0.0f;
            WaveGeneratorStep = 0.0f;
            BackgroundScene = "";
            ForegroundScene = "";
            Id = -1;
        }
    }

}
