using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Interop;
using FarseerGames.DiverGame2.Levels;
using Xunit;

namespace FarseerGames.DiverGame2.Tests
{
    /// <summary>
    /// What the host prints no trace of (the level's Started event), played in this process on one started game.
    /// </summary>
    [Collection("in-process")]
    public class InProcessTests
    {
        [Fact]
        public void TheStartButtonStartsTheDiveOnceAfterAReset()
        {
            // A fresh storage folder for each run means no saved first-run flag, so the "played
            // before?" dialog appears and btnYes has something to answer.
            Environment.SetEnvironmentVariable("SILVERLIGHT_STORAGE", Path.Combine(Path.GetTempPath(), "diver-tests-" + Guid.NewGuid().ToString("N")));
            PluginHost.Start(new App(), new Dictionary<string, string>());
            PluginHost.Advance(8000);
            PluginHost.Click("btnYes");
            PluginHost.Click("Play");
            PluginHost.Advance(2000);
            PluginHost.Click("Dive1");
            PluginHost.Advance(4000);
            // Game is compiled into both games' assemblies: reach Diver 2's through its Page, and the level through its screen.
            Type gameType = typeof(Page).Assembly.GetType("FarseerGames.FarseerGame.Game");
            object screen = gameType.GetProperty("CurrentScreen").GetValue(gameType.GetProperty("Instance").GetValue(null));
            // The level is held in the screen's private "screen" field.
            DiverLevel level = (DiverLevel)screen.GetType().GetField("screen", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
            int started = 0;
            // Subscribing after Dive 1 has loaded and before the first Start means the count
            // covers exactly the two Start clicks below.
            level.Started += (sender, e) => started++;

            PluginHost.Click("Start");
            PluginHost.Advance(500);
            PluginHost.MouseMove(100, 100);
            PluginHost.Click("Water"); // off centre: the diver resets and the start button shows again
            PluginHost.Advance(1000);
            PluginHost.Click("Start");
            // One Started per Start click: the reset in between must not raise it itself.
            Assert.Equal(2, started);
        }
    }
}
