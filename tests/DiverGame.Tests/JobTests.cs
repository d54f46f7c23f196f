/*
 * Plays DiverGame through HostRunner using scripted commands (wait, click, move, key, show) and
 * checks the text that comes back. The assertions match PluginHost.Show's format: visible
 * TextBlock texts, and named buttons or UserControl subclasses as "[Name]", with the texts inside
 * each one two spaces deeper. Screens cuts the output into pieces that the tests index in the
 * order of their show commands. Count matches whole lines regardless of indentation. Script
 * assembles a command list from single strings and shared sequences such as GoodDive.
 */
using System;
using System.Linq;
using FarseerGames.Tests;
using Xunit;

namespace FarseerGames.DiverGame.Tests
{
    /// <summary>
    /// Each job played through the host as the browser would: page coordinates are the viewport's times the default scale .87.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// 7000 ms, which is 420 frames at 1000/60 ms each, waited at the start of every script
        /// before the first click.
        /// </summary>
        private const string Start = "wait 7000";
        // Dive 1-6: a back-flip swing that enters the water straight between the buoys (a score of 7.5 or more).
        private static readonly string[] GoodDive = { "click Circle", "move 348 0", "wait 500", "move 696 0", "wait 4000" };

        /// <summary>
        /// Flattens its parts in order: a string[] is spliced in, and any other part must be a
        /// string, or the cast throws InvalidCastException; for example, Script(Start, GoodDive)
        /// gives 6 commands.
        /// </summary>
        private static string[] Script(params object[] parts)
        {
            return parts.SelectMany(p => p as string[] ?? new[] { (string)p }).ToArray();
        }

        private static string[] Screens(string output)
        {
            // Text after the last separator becomes one more piece, so indexes count from the
            // first show.
            return output.Split(new[] { "--\n" }, StringSplitOptions.None);
        }

        private static int Count(string text, string line)
        {
            // Trim drops the indentation, and the line must then equal the text exactly, so "
            // Locked" counts but a longer line containing Locked does not.
            return text.Split('\n').Count(l => l.Trim() == line);
        }

        [Fact]
        public void StartReachesTheMainMenuAndAsksOnTheFirstRun()
        {
            // On the first run, the first-run question appears over the main menu, and btnYes
            // closes it and leaves the menu in place.
            string[] screens = Screens(new HostRunner().Run("DiverGame", Start, "show", "click btnYes", "show"));
            Assert.Contains("Play\n", screens[0]);
            Assert.Contains("How To Play", screens[0]);
            Assert.Contains("Have you played this game before?", screens[0]);
            Assert.DoesNotContain("Have you played", screens[1]);
            Assert.Contains("How To Play", screens[1]);

            // A new HostRunner is expected to ask again; answering No twice should show a lead-in
            // line and then, 3 s later, the Control Basics tutorial.
            screens = Screens(new HostRunner().Run("DiverGame", Start, "click btnNo", "show", "click btnNo", "wait 3000", "show"));
            Assert.Contains("Ok, then let's learn how to jump off cliffs!", screens[0]);
            Assert.Contains("Control Basics", screens[1]);
            Assert.Contains("You are Diver.", screens[1]);
        }

        [Fact]
        public void PlayShowsTheDivesLockedUntilThresholdAndResetClearsThem()
        {
            // One script with four shows: the dive list before any dive, the list after GoodDive
            // on dive 1-6, the Reset confirmation, and the list after confirming with btnYes.
            string[] screens = Screens(new HostRunner().Run("DiverGame", Script(Start, "click btnYes", "click Play", "wait 2000", "show",
                "click GameLevel6", "wait 3000", "click btnYes", GoodDive, "click SelectADive", "wait 3000", "show",
                "click Reset", "show", "click btnYes", "wait 2000", "show")));
            Assert.Contains("Dive 1-1", screens[0]);
            Assert.Contains("Dive 1-30", screens[0]);
            Assert.Contains("Total Score: 0.0", screens[0]);
            Assert.Equal(24, Count(screens[0], "Locked"));

            Assert.DoesNotContain("Total Score: 0.0", screens[1]);
            // Completing dive 1-6 should mark exactly one dive Completed and leave one fewer
            // Locked line, 24 down to 23.
            Assert.Equal(1, Count(screens[1], "Completed"));
            Assert.Equal(23, Count(screens[1], "Locked"));

            Assert.Contains("This will clear all statistics", screens[2]);
            Assert.Contains("Total Score: 0.0", screens[3]);
            Assert.Equal(0, Count(screens[3], "Completed"));
            // Confirming Reset should bring back the counts of the first screen.
            Assert.Equal(24, Count(screens[3], "Locked"));
        }

        [Fact]
        public void HowToPlayRunsTheTutorials()
        {
            string[] screens = Screens(new HostRunner().Run("DiverGame", Start, "click btnYes", "click HowToPlay", "wait 2000", "show",
                "click TutorialControls", "wait 3000", "click ContinueButton", "wait 4000", "show",
                "click ContinueButton", "wait 500", "show", "click ContinueButton", "wait 3000", "show",
                "click ContinueButton", "click ContinueButton", "click ContinueButton", "click ContinueButton", "click ContinueButton", "wait 3000", "show"));
            Assert.Contains("Control Basics", screens[0]);
            Assert.Contains("Diving Basics", screens[0]);
            Assert.Contains("Scoring and Tips", screens[0]);
            // The first screen is the How To Play menu, which has no Reset link.
            Assert.DoesNotContain("Reset", screens[0]);
            Assert.Contains("Diver is controlled by the mouse.", screens[1]);
            Assert.Contains("d i v e   w e l l !", screens[2]);
            Assert.Contains("You begin each dive with a back-flip", screens[3]);
            Assert.Contains("You are scored on a scale of 0 to 10", screens[4]);
        }

        [Fact]
        public void ADiveIsScoredWhenTheTorsoEntersTheWaterAndPauses()
        {
            // Moves are page coordinates, so 348 and 696 are 400 and 800 viewport units times .87.
            // Key P is pressed 500 ms into the dive, before the second move, so no result appears
            // within 4 s; after P is pressed again, the dive completes.
            string[] screens = Screens(new HostRunner().Run("DiverGame", Script(Start, "click btnYes", "click Play", "wait 2000",
                "click GameLevel6", "wait 3000", "click btnYes", "click Circle", "move 348 0", "wait 500", "key P", "move 696 0",
                "wait 4000", "show", "key P", "wait 4000", "show")));
            Assert.Contains("d i v e   w e l l !", screens[0]);
            Assert.DoesNotContain("Dive Complete!", screens[0]);
            Assert.Contains("Dive Complete!", screens[1]);

            // Dive 1-13 has a springboard: used on the first dive, missed on the second.
            screens = Screens(new HostRunner().Run("DiverGame", Script(Start, "click btnYes", "click Play", "wait 2000",
                Enumerable.Repeat("click txtSelectLevel", 5).ToArray(), "click MainMenu", "wait 3000", "click Play", "wait 2000",
                "click GameLevelD1", "wait 3000", "click btnYes", "click Circle", "move 348 522", "wait 500", "move 696 522", "wait 4000", "show",
                "click btnDiveAgain", "wait 1000", "click Circle", "move 0 261", "wait 500", "move 696 0", "wait 4000", "show")));
            // The three labels print first and the three values follow at the same indent, so Yes,
            // Yes, No means the springboard was used, the dive landed between the buoys, and the
            // score was below 7.5.
            Assert.Contains("Used springboards\n  Between buoys\n  Score 7.5 or more\n  Yes\n  Yes\n  No", screens[0]);
            // The different opening move on the second dive should change only the first value, to
            // No.
            Assert.Contains("Used springboards\n  Between buoys\n  Score 7.5 or more\n  No\n  Yes\n  No", screens[1]);
        }

        [Fact]
        public void AfterADiveTheNextLevelUnlocksAndTheDiverCanBeReset()
        {
            // Next Level after GoodDive should open dive 1-7, which is dived once before going
            // back to the list.
            string[] screens = Screens(new HostRunner().Run("DiverGame", Script(Start, "click btnYes", "click Play", "wait 2000",
                "click GameLevel6", "wait 3000", "click btnYes", GoodDive, "click btnNextLevel", "wait 3000",
                "click Circle", "move 696 261", "wait 500", "move 696 0", "wait 4000", "click SelectADive", "wait 3000", "show")));
            Assert.Contains("[GameLevel6]\n  Dive 1-6\n  Completed\n", screens[0]);
            // Next led to dive 1-7, now open, whose score is stored.
            Assert.DoesNotContain("[GameLevel7]\n  Dive 1-7\n  Locked", screens[0]);
            // If the dive 1-7 title were followed directly by the next tile, the tile would have
            // printed no status line.
            Assert.DoesNotContain("[GameLevel7]\n  Dive 1-7\n[GameLevel8]", screens[0]);
            // Dive 1-8 should still be Locked after the single dive on 1-7.
            Assert.Contains("[GameLevel8]\n  Dive 1-8\n  Locked\n", screens[0]);

            // PluginHost.Click uses the mouse point of the last move. It hits the first visible
            // descendant of LayoutRoot that has mouse-button handlers or is a ButtonBase, or
            // LayoutRoot itself if there is none, so "move 87 87" and then "click LayoutRoot"
            // presses at 87,87.
            screens = Screens(new HostRunner().Run("DiverGame", Script(Start, "click btnYes", "click Play", "wait 2000",
                "click GameLevel6", "wait 3000", "click btnYes", GoodDive, "click btnDiveAgain", "wait 1000", "show",
                "click Circle", "move 348 0", "wait 500", "move 87 87", "click LayoutRoot", "wait 1000", "show",
                "click Circle", "move 348 0", "wait 500", "move 348 296", "click LayoutRoot", "wait 1000", "show")));
            // Dive Again should clear the result screen and its button within 1 s.
            Assert.DoesNotContain("Dive Complete!", screens[0]);
            Assert.DoesNotContain("Dive Again", screens[0]);
            // Releasing at 87,87 (100,100 in the viewport) should end with Next Level offered,
            // while releasing at 348,296 (about 400,340) should not.
            Assert.Contains("Next Level >>", screens[1]);
            Assert.Contains("d    i    v    e    r", screens[1]);
            Assert.Contains("d i v e   w e l l !", screens[2]);
            Assert.DoesNotContain("Next Level >>", screens[2]);
        }

        [Fact]
        public void HeaderLinksNavigate()
        {
            // SelectADive should lead back to the dive list and MainMenu back to the menu; the
            // final DiverTextBlock click should write a navigate line into the output.
            string output = new HostRunner().Run("DiverGame", Start, "click btnYes", "click Play", "wait 2000", "click GameLevel1", "wait 3000",
                "click btnYes", "click SelectADive", "wait 3000", "show", "click GameLevel1", "wait 3000", "click MainMenu", "wait 3000", "show",
                "click DiverTextBlock");
            string[] screens = Screens(output);
            Assert.Contains("Dive 1-30", screens[0]);
            Assert.Contains("How To Play", screens[1]);
            Assert.DoesNotContain("Main Menu", screens[1]);
            Assert.Contains("navigate: http://www.games.example/krashlander", output);
        }

        [Fact]
        public void HighScoresAndFirstRunFlagsComeBackAtTheNextStart()
        {
            // One runner is used for two runs; the test expects what the first run stored to be
            // present when the second run starts.
            var runner = new HostRunner();
            runner.Run("DiverGame", Script(Start, "click btnYes", "click Play", "wait 2000", "click GameLevel6", "wait 3000", "click btnYes",
                GoodDive));
            string[] screens = Screens(runner.Run("DiverGame", Start, "show", "click Play", "wait 2000", "show", "click GameLevel1", "wait 3000", "show"));
            // The second run should show no first-run question, keep dive 1-6 Completed, and show
            // no Quick Tip when dive 1-1 opens, even though the first run never opened dive 1-1.
            Assert.DoesNotContain("Have you played", screens[0]);
            Assert.Contains("[GameLevel6]\n  Dive 1-6\n  Completed\n", screens[1]);
            Assert.DoesNotContain("Quick Tip", screens[2]);
        }
    }
}
