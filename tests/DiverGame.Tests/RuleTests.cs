/*
 * Plays the first game's rules against its own classes, with no host process. One test checks that
 * a level unlocks from a high score. Others check knee placement on a diver built from fixed
 * segment sizes, entry scoring from the torso's velocity, and flip counting from a series of torso
 * rotations. The level test re-initializes the shared LevelManager singleton for each case. The
 * class sits in the "in-process" collection, so xunit runs it one test at a time with the other
 * classes of that collection.
 */
using System;
using FarseerGames.DiverGame;
using FarseerGames.DiverGame.Levels;
using FarseerGames.DiverGame.World;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using Xunit;

namespace FarseerGames.DiverGame.Tests
{
    /// <summary>
    /// The rules the jobs rest on, played against the game's own classes without the page.
    /// </summary>
    [Collection("in-process")]
    public class RuleTests
    {
        /// <summary>
        /// Scoring starts at index 0, so level 1 is gated by level 0's high score. That is why only
        /// the first definition gets one.
        /// </summary>
        private static LevelSet TwoScoredLevels(float firstHighScore)
        {
            var levelSet = new LevelSet { ScoringStartIndex = 0, ScoringEnabled = true };
            levelSet.LevelDefList.Add(new LevelDef { Index = 0, HighScore = firstHighScore });
            levelSet.LevelDefList.Add(new LevelDef { Index = 1 });
            return levelSet;
        }

        [Fact]
        public void NextLevelUnlocksWhenTheHighScoreReachesTheThreshold()
        {
            // A high score of 7.4 keeps level 1 shut and 7.5 opens it, so the threshold lies
            // between the two. Each case builds a fresh set and re-initializes the singleton.
            LevelManager.Instance.Initialize(TwoScoredLevels(7.4f));
            Assert.False(LevelManager.Instance.NextLevelIsValid);
            LevelManager.Instance.Initialize(TwoScoredLevels(7.5f));
            Assert.True(LevelManager.Instance.NextLevelIsValid);
            // Level 0 is the first definition, so there is nothing before it.
            Assert.False(LevelManager.Instance.PreviousLevelIsValid);

            // Before the scoring start (the first dives of set 1) the next level is always open.
            var levelSets = new LevelSets();
            levelSets.InitializeLevelSet(1);
            // Set 1 comes from the game's own definitions rather than a hand-made set.
            LevelManager.Instance.Initialize(levelSets[1]);
            Assert.True(LevelManager.Instance.NextLevelIsValid);
        }

        /// <summary>
        /// Builds a diver from fixed segment sizes at (5,5) in a simulator with zero gravity, and
        /// never steps it. The tests read the appendages where LoadPhysics puts them. Only the
        /// upper leg length can be changed.
        /// </summary>
        private static Diver StandingDiver(float upperLegLength = .52f)
        {
            var diver = new Diver();
            diver.FootSize = new Vector2(.32f, .12f);
            diver.LowerLegSize = new Vector2(.16f, .52f);
            diver.UpperLegSize = new Vector2(.2f, upperLegLength);
            diver.TorsoSize = new Vector2(.28f, .64f);
            diver.UpperArmSize = new Vector2(.12f, .4f);
            diver.ForearmSize = new Vector2(.1f, .4f);
            diver.HeadSize = new Vector2(.28f, .32f);
            diver.KneckLength = .06f;
            diver.Position = new Vector2(5, 5);
            diver.LoadPhysics(new PhysicsSimulator(Vector2.Zero));
            return diver;
        }

        [Fact]
        public void TheKneeSitsWhereTheLegsMeetWhenTheirLengthsDiffer()
        {
            // The knee is read from the upper leg's first anchor and the top of the lower leg from
            // the lower leg's second anchor. With lengths of .6 and .52 they must still agree in Y
            // to four decimal places.
            Diver diver = StandingDiver(.6f);
            Vector2 knee = diver.upperLegAppendage.Position + diver.upperLegAppendage.Anchor1;
            Vector2 lowerLegTop = diver.lowerLegAppendage.Position + diver.lowerLegAppendage.Anchor2;
            Assert.Equal(lowerLegTop.Y, knee.Y, 4);
        }

        [Fact]
        public void EntryScoreFallsWithTheAngleOfEntry()
        {
            Diver diver = StandingDiver();
            var score = new Score(diver);

            // 3.6 degrees off Diver's line (1.64 long): a spread of .10 across the entry direction, whatever the speed.
            diver.torsoAppendage.Body.LinearVelocity = new Vector2(1, 16);
            score.Calculate(true, 1, 1);
            // A velocity of (1,16) is atan(1/16), about 3.6 degrees off vertical, and scores
            // exactly 8.9.
            Assert.Equal(8.9f, score.TotalScore);

            // A purely horizontal velocity lies across the standing diver's line and scores 0.
            diver.torsoAppendage.Body.LinearVelocity = new Vector2(8, 0);
            score.Calculate(false, 2, 1);
            Assert.Equal(0f, score.TotalScore);
        }

        /// <summary>
        /// Calls CountFlips after every rotation, so the score sees each step of the turn in order,
        /// not only the last value.
        /// </summary>
        private static void Turn(Diver diver, Score score, params float[] rotations)
        {
            foreach (float rotation in rotations)
            {
                diver.torsoAppendage.Body.Rotation = rotation;
                score.CountFlips();
            }
        }

        [Fact]
        public void FlipsAreCountedByHalfTurns()
        {
            Diver diver = StandingDiver();
            var score = new Score(diver);

            // Rotations of 6.0, 4.5 and 3.0 fall by 3 in all, about half of a 2π turn, which
            // counts as half a back flip.
            Turn(diver, score, 6.0f, 4.5f, 3.0f);
            Assert.Equal(.5f, score.BackFlips);
            // Going on from 3.0 through 1.2 and .5 and then jumping to 6.0 is read as the turn
            // continuing backward across zero. That makes one whole back flip and no front flip.
            Turn(diver, score, 1.2f, .5f, 6.0f);
            Assert.Equal(1f, score.BackFlips);
            Assert.Equal(0f, score.FrontFlips);

            // Reset clears both counts before the forward sequence.
            score.Reset();
            // Rising from .5 to 6.0 and wrapping to .3 makes one front flip and no back flip.
            Turn(diver, score, .5f, 2.0f, 3.5f, 5.0f, 6.0f, .3f);
            Assert.Equal(1f, score.FrontFlips);
            Assert.Equal(0f, score.BackFlips);
        }
    }
}
