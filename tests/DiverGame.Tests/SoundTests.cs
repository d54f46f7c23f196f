using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Interop;
using Xunit;

namespace FarseerGames.DiverGame.Tests
{
    /// <summary>
    /// The header's sound button, in this process (the host prints no sound state): the only test that starts the game here.
    /// </summary>
    [Collection("in-process")]
    public class SoundTests
    {
        [Fact]
        public void SoundButtonMutesAndUnmutes()
        {
            Environment.SetEnvironmentVariable("SILVERLIGHT_STORAGE", Path.Combine(Path.GetTempPath(), "diver-tests-" + Guid.NewGuid().ToString("N")));
            PluginHost.Start(new App(), new Dictionary<string, string>());
            PluginHost.Advance(7000);
            // Game is compiled into both games' assemblies, both loaded here: reach Diver's through its Page.
            dynamic game = typeof(Page).Assembly.GetType("FarseerGames.FarseerGame.Game").GetProperty("Instance").GetValue(null);
            var sound = new MediaElement();
            game.SoundPlayer.Add(100, sound);

            Assert.True(PluginHost.Click("SoundButton"));
            Assert.True(sound.IsMuted);
            Assert.True(PluginHost.Click("SoundButton"));
            Assert.False(sound.IsMuted);
        }
    }
}
