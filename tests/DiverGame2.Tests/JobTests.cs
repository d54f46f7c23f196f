/*
 * Drives Diver 2 through the host process with scripts of wait, click, move, key and show
 * commands, one test for each job a player reaches from the main menu. Each show prints the
 * current screen into the host's output. Every test splits the output on "--" lines and asserts on
 * the screens in the order of its show commands. The shared Started and Dive prefixes are joined
 * with each test's own lines by Script. The last test reuses one HostRunner for two runs, so the
 * second start reads the storage directory the first one wrote.
 */
using System.Linq;
using FarseerGames.Tests;
using Xunit;

namespace FarseerGames.DiverGame2.Tests
{
    /// <summary>
    /// Each job of Diver 2 played through the host, from the main menu, as a player joins it.
    /// </summary>
    public class JobTests
    {
        // A first start: the splash, the landing menu, and "played before? Yes".
        private static readonly string[] Started = { "wait 8000", "click btnYes" };

        // A dive on Dive 1 that enters the water between its buoys.
        private static readonly string[] Dive = { "click Start", "wait 100", "move 844 610", "wait 284", "move 5 692", "wait 6000" };

        /// <summary>
        /// Flattens the parts in order into one script, so a shared prefix such as Started or Dive
        /// can sit between a test's own lines.
        /// </summary>
        private static string[] Script(params string[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        /// <summary>
        /// Returns its arguments unchanged. It only lets a literal list of lines be passed as one
        /// part of Script.
        /// </summary>
        private static string[] Lines(params string[] lines)
        {
            return lines;
        }

        [Fact]
        public void StartReachesTheLandingMenuAndTheFirstRunDialogAnswersBothWays()
        {
            // The first show comes after the 8000 ms splash, so screens[0] is the first-run
            // question. Answering yes and waiting 15000 ms makes screens[1] the landing menu.
            string yes = new HostRunner().Run("DiverGame2", "wait 8000", "show", "click btnYes", "wait 15000", "show");
            string[] screens = yes.Split("--\n");
            Assert.Contains("Have you played this game before?", screens[0]);
            // Each item is matched between newlines, so it must stand as a whole line of the
            // screen.
            foreach (string item in new[] { "Play", "How To Play", "Playground", "More Games" })
                Assert.Contains("\n" + item + "\n", screens[1]);
            Assert.DoesNotContain("played this game before", screens[1]);

            // The first no gives the tutorial invitation in screens[0]. The second no opens the
            // Control Basics tutorial in screens[1].
            string no = new HostRunner().Run("DiverGame2", "wait 8000", "click btnNo", "wait 500", "show", "click btnNo", "wait 3000", "show");
            screens = no.Split("--\n");
            Assert.Contains("let's learn how to jump off cliffs", screens[0]);
            Assert.Contains("Control Basics", screens[1]);
            Assert.Contains("You are Diver.", screens[1]);
        }

        [Fact]
        public void PlayShowsTheDiveSelectorWithLocksScoresAndAResetOfTheShownSet()
        {
            // Six shows in order: the selector, Dive 1 after a click on locked Dive7, the
            // Playground list, the selector again after the dive, the reset question, and the
            // selector after confirming.
            string output = new HostRunner().Run("DiverGame2", Script(Started,
                Lines("click Play", "wait 2000", "show", "click Dive7", "wait 3000", "click Dive1", "wait 4000", "show"), Dive,
                Lines("click MainMenu", "wait 2000", "click Playground", "wait 2000", "show", "click Dive1", "wait 4000",
                    "click SelectADive", "wait 2000", "show", "click Reset", "wait 200", "show", "click btnYes", "wait 2000", "show")));
            string[] screens = output.Split("--\n");
            Assert.Contains("Total Score: 0", screens[0]);
            // The text before the [Dive7] entry holds no "Locked", so the first six dives are open
            // at a total score of 0.
            Assert.DoesNotContain("Locked", screens[0].Substring(0, screens[0].IndexOf("[Dive7]")));
            Assert.Contains("[Dive7]\n  Dive 7\n  Locked", screens[0]);
            // The earlier click on Dive7 loads nothing, and the screen shows Dive 1 from the
            // second click.
            Assert.Contains("Dive #1", screens[1]);
            Assert.Contains("Extras 1", screens[2]);
            Assert.Contains("Extras 2\n  Completed", screens[2]);
            // After the dive, both the total and Dive 1's entry begin with a nonzero digit, so the
            // score was kept.
            Assert.Matches(@"Total Score: [1-9]", screens[3]);
            Assert.Matches(@"\[Dive1\]\n  Dive 1\n  [1-9]", screens[3]);
            Assert.Contains("This will clear all statistics", screens[4]);
            Assert.Contains("Total Score: 0", screens[5]);
            // After the reset the total is back to 0 and the set is still listed up to Dive30.
            Assert.Contains("[Dive30]", screens[5]);
        }

        [Fact]
        public void HowToPlayRunsTheTutorialsWithTheirMessagesAndDemonstrations()
        {
            string output = new HostRunner().Run("DiverGame2", Script(Started,
                Lines("click HowToPlay", "wait 2000", "show", "click Dive1", "wait 3000", "click ContinueButton", "wait 1000",
                    "click ContinueButton", "wait 3000", "click ReplayButton", "wait 1000", "show", "click ContinueButton", "wait 3000", "show",
                    "click ContinueButton", "wait 2000", "click ContinueButton", "wait 2000", "show")));
            // Screens in order: the tutorial list, Control Basics after a replay, Diving Basics,
            // and Scoring and Tips with its start button.
            string[] screens = output.Split("--\n");
            foreach (string name in new[] { "Control Basics", "Diving Basics", "Scoring and Tips" })
                Assert.Contains(name, screens[0]);
            Assert.Contains("Give it a try.  Pay attention to Diver's posture", screens[1]);
            Assert.Contains("d i v e   w e l l !", screens[1]);
            Assert.Contains("You begin each dive with a back-flip", screens[2]);
            Assert.Contains("This motion will take some practice", screens[3]);
            Assert.Contains("[Start]", screens[3]);
        }

        [Fact]
        public void ADiveWaitsForTheStartButtonPausesWithPAndIsScoredWithItsSpringboardInTheWater()
        {
            // Dive3 is given 12000 ms and still waits for Start. Pressing P mid-dive holds the
            // dive through 8000 ms, and a second P lets it finish. The dive-again run moves to
            // 400,400 in place of the usual exit.
            string output = new HostRunner().Run("DiverGame2", Script(Started,
                Lines("click Play", "wait 2000", "click Dive3", "wait 12000", "show", "click Start", "wait 100", "move 844 610", "wait 100",
                    "key P", "wait 8000", "show", "key P", "move 5 692", "wait 7000", "show",
                    "click btnDiveAgain", "wait 1500", "click Start", "wait 100", "move 844 610", "wait 150", "move 400 400", "wait 7000", "show")));
            string[] screens = output.Split("--\n");
            Assert.Contains("[Start]", screens[0]);
            // The threshold line "Score of 75 or more:" shows neither before the dive nor during
            // it.
            Assert.DoesNotContain("Score of 75 or more:", screens[0]);
            Assert.Contains("d i v e   w e l l !", screens[1]);
            Assert.DoesNotContain("[Start]", screens[1]);
            Assert.DoesNotContain("Score of 75 or more:", screens[1]);
            // The springboard answer sits two lines below its label. It reads No for the first
            // dive and Yes for the second.
            Assert.Matches(@"Dive (Failed|Complete!)\n  \d+\n  Used springboards:\n.*\n.*\n  No\n", screens[2]);
            Assert.Matches(@"Used springboards:\n.*\n.*\n  Yes\n", screens[3]);
        }

        [Fact]
        public void AfterADiveTheScoreIsKeptAndTheLevelCanBeLeftResetOrRestarted()
        {
            // After Dive 1 comes Next, then Previous and a fresh start. A click on the water at
            // 348,330 leaves the dive running. One at 100,100 brings the start button back on Dive
            // 1.
            string output = new HostRunner().Run("DiverGame2", Script(Started,
                Lines("click Play", "wait 2000", "click Dive1", "wait 4000"), Dive,
                Lines("show", "click btnNextLevel", "wait 4000", "show", "click btnPreviousLevel", "wait 4000", "click Start", "wait 500",
                    "move 348 330", "click Water", "wait 1000", "show", "move 100 100", "click Water", "wait 1000", "show")));
            string[] screens = output.Split("--\n");
            Assert.Contains("Between buoys:", screens[0]);
            Assert.Contains("[btnDiveAgain]", screens[0]);
            Assert.Contains("Dive #2", screens[1]);
            Assert.Contains("d i v e   w e l l !", screens[2]);
            Assert.DoesNotContain("[Start]", screens[2]);
            Assert.Contains("[Start]", screens[3]);
            Assert.Contains("Dive #1", screens[3]);
        }

        [Fact]
        public void TheHeaderAndMenuLinksNavigateAndEveryDiveOfTheSetLoads()
        {
            // The ten txtCreatedBy clicks come before Play, and the selector then shows no Locked
            // dive at all.
            string[] cheat = Enumerable.Repeat("click txtCreatedBy", 10).ToArray();
            // 29 steps of btnNextLevel from Dive 1 reach Dive 30, the last of the set.
            string[] next = Enumerable.Range(0, 29).SelectMany(i => new[] { "click btnNextLevel", "wait 3000" }).ToArray();
            // MoreGames and DiverTextBlock are clicked before the first show, so their navigate
            // lines land in screens[0].
            string output = new HostRunner().Run("DiverGame2", Script(Started,
                Lines("click MoreGames", "click DiverTextBlock"), cheat,
                Lines("click Play", "wait 2000", "show", "click Dive1", "wait 3000", "click Sound", "click Sound", "click QuickTips", "wait 100", "show",
                    "click btnYes"), next,
                Lines("show", "click MainMenu", "wait 2000", "show")));
            string[] screens = output.Split("--\n");
            Assert.Contains("navigate: http://www.studio.example", screens[0]);
            Assert.Contains("navigate: http://www.divergame.example/Krashlander", screens[0]);
            Assert.DoesNotContain("Locked", screens[0]);
            Assert.Contains("Use deliberate, controlled mouse movements", screens[1]);
            Assert.Contains("Dive #30", screens[2]);
            Assert.Contains("How To Play", screens[3]);
        }

        [Fact]
        public void HighScoresAndTheFirstRunFlagComeBackAtTheNextStart()
        {
            // One runner means one storage directory for both runs.
            HostRunner runner = new HostRunner();
            runner.Run("DiverGame2", Script(Started, Lines("click Play", "wait 2000", "click Dive1", "wait 4000"), Dive, Lines("click MainMenu", "wait 2000")));
            // The second run answers no first-run question, and the test checks that the question
            // is gone and the total is still nonzero.
            string output = runner.Run("DiverGame2", "wait 8000", "show", "click Play", "wait 2000", "show");
            string[] screens = output.Split("--\n");
            Assert.DoesNotContain("played this game before", screens[0]);
            Assert.Matches(@"Total Score: [1-9]", screens[1]);
        }
    }
}
