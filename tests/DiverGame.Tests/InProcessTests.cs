/*
 * Starts one Diver game inside the test process through PluginHost and checks a MediaElement's
 * IsMuted and the rotation of Diver's torso body. StartOnce starts the App at most once and caches
 * the Game singleton in a static field. Every test therefore shares one game and PluginHost's
 * static clock, popups and timers, and each test continues from whatever screen the previous one
 * left. Putting the class in the "in-process" xUnit collection keeps tests of that collection from
 * running in parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Interop;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.DiverGame.Levels;
using Xunit;

namespace FarseerGames.DiverGame.Tests
{
    /// <summary>
    /// What the host prints no trace of (sound state, Diver's posture), played in this process on one started game.
    /// </summary>
    [Collection("in-process")]
    public class InProcessTests
    {
        /// <summary>
        /// Null until StartOnce runs; after that it holds the Game instance found by reflection. It
        /// is dynamic so that SoundPlayer and CurrentScreen bind at run time.
        /// </summary>
        private static dynamic game;

        private static void StartOnce()
        {
            if (game != null)
                return;
            // Each test process gets a new path built from a fresh Guid, set before Start so that
            // code reading SILVERLIGHT_STORAGE during startup gets a path no earlier run has used.
            Environment.SetEnvironmentVariable("SILVERLIGHT_STORAGE", Path.Combine(Path.GetTempPath(), "diver-tests-" + Guid.NewGuid().ToString("N")));
            PluginHost.Start(new App(), new Dictionary<string, string>());
            // 7000 ms is 420 frames of 1000/60 ms, the same wait JobTests uses as its Start;
            // Advance carries any remainder over to the next call.
            PluginHost.Advance(7000);
            // Game is compiled into both games' assemblies, both loaded here: reach Diver's through its Page.
            game = typeof(Page).Assembly.GetType("FarseerGames.FarseerGame.Game").GetProperty("Instance").GetValue(null);
        }

        [Fact]
        public void SoundButtonMutesAndUnmutes()
        {
            StartOnce();
            var sound = new MediaElement();
            game.SoundPlayer.Add(100, sound);

            // Click returns false only when no visible SoundButton exists; each click is a full
            // press and release, so two clicks turn IsMuted on and then off again.
            Assert.True(PluginHost.Click("SoundButton"));
            Assert.True(sound.IsMuted);
            Assert.True(PluginHost.Click("SoundButton"));
            Assert.False(sound.IsMuted);
        }

        // The largest turn of Diver's torso from where it is now, over the next milliseconds.
        private static double Turn(int milliseconds)
        {
            // GetField gives null if DiverLevel has no such private instance field, and GetValue
            // then fails; CurrentScreen must be a DiverLevel when Turn is called.
            FieldInfo field = typeof(DiverLevel).GetField("diverGameObject", BindingFlags.NonPublic | BindingFlags.Instance);
            // The cast to object keeps GetValue statically bound even though game is dynamic, so
            // the result can be cast to DiverGameObject directly.
            Func<float> rotation = () => ((DiverGameObject)field.GetValue((object)game.CurrentScreen)).Diver.torsoAppendage.Body.Rotation;
            float start = rotation();
            double turn = 0;
            // Samples every 100 ms, so 1000 ms gives 10 samples; a span that is not a multiple of
            // 100 runs to the next multiple (150 gives 200 ms).
            for (int t = 0; t < milliseconds; t += 100)
            {
                PluginHost.Advance(100);
                // IEEERemainder by 2π maps the change into [-π, π], so a whole turn counts as 0
                // and Turn never exceeds π; a change of 6.0 rad gives 6.0 − 6.283 = −0.283, which
                // counts as 0.283.
                turn = Math.Max(turn, Math.Abs(Math.IEEERemainder(rotation() - start, 2 * Math.PI)));
            }
            return turn;
        }

        [Fact]
        public void TutorialDemonstrationMovesTheDiverAndReplayRepeatsIt()
        {
            StartOnce();
            // These click results are not checked; a click on a name with no visible element
            // returns false and raises nothing.
            PluginHost.Click("btnYes");
            PluginHost.Click("HowToPlay");
            PluginHost.Advance(2000);
            PluginHost.Click("TutorialControls");
            PluginHost.Advance(3000);
            // Before Continue, the torso should turn at most .3 rad in any second.
            Assert.InRange(Turn(1000), 0, .3);

            PluginHost.Click("ContinueButton");
            // After Continue, the demonstration should swing the torso by at least 1 rad within 7
            // s and then let it settle again.
            Assert.InRange(Turn(7000), 1, 4);
            PluginHost.Advance(2000);
            Assert.InRange(Turn(1000), 0, .3);

            // Replay should start the same movement again.
            PluginHost.Click("ReplayButton");
            Assert.InRange(Turn(6000), 1, 4);
        }
    }
}
