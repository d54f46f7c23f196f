/*
 * Checks Diver 2's rules against its own classes. One test unlocks a dive at a high score of 75 on
 * a LevelManager instance. Another checks that each level definition names a UserControl in the
 * game's assembly, and that it is a DiverLevel exactly when its set is Tutorials. The rest score
 * entries and count flips on a diver built from pixel sizes converted at 50 display units per
 * simulation unit.
 */
using System;
using System.Windows.Controls;
using FarseerGames.DiverGame2.IO;
using FarseerGames.DiverGame2.Levels;
using FarseerGames.DiverGame2.World;
using FarseerGames.FarseerPhysics;
using FarseerGames.FarseerPhysics.Mathematics;
using Xunit;

namespace FarseerGames.DiverGame2.Tests
{
    /// <summary>
    /// The rules the jobs rest on, against the game's own classes.
    /// </summary>
    [Collection("in-process")]
    public class RuleTests
    {
        [Fact]
        public void TheNextDiveUnlocksOnceThePreviousHighScoreReachesTheThreshold()
        {
            // The high score is changed after Initialize, and the asserts show NextLevelIsValid
            // follows the change.
            LevelSet set = new LevelSet { ScoringStartIndex = 0 };
            set.LevelDefList.Add(new LevelDef { Index = 0 });
            set.LevelDefList.Add(new LevelDef { Index = 1 });
            LevelManager manager = new LevelManager();
            manager.Initialize(set);

            set.LevelDefList[0].HighScore = 74.9f;
            Assert.False(manager.NextLevelIsValid);
            // 74.9 keeps dive 1 locked and 75 opens it.
            set.LevelDefList[0].HighScore = 75;
            Assert.True(manager.NextLevelIsValid);

            LevelSets sets = new LevelSets();
            sets.InitializeLevelSet(1);
            manager.Initialize(sets[1]);
            Assert.True(manager.NextLevelIsValid); // the first six dives are open
        }

        [Fact]
        public void EveryDiveOfTheSetsNamesAViewOfThisGame()
        {
            LevelSets sets = new LevelSets();
            // Sets 0, 1 and 2 hold 3, 30 and 2 definitions.
            for (int i = 0; i < 3; i++)
                sets.InitializeLevelSet(i);
            Assert.Equal(new[] { 3, 30, 2 }, new[] { sets[0].LevelDefList.Count, sets[1].LevelDefList.Count, sets[2].LevelDefList.Count });
            foreach (LevelSet set in sets.Values)
                foreach (LevelDef def in set.LevelDefList)
                {
                    // ClassName is looked up as a full type name in the assembly that holds
                    // GameState. A type that isn't found fails with the class name as the message.
                    Type type = typeof(GameState).Assembly.GetType(def.ClassName);
                    Assert.True(type != null && typeof(UserControl).IsAssignableFrom(type), def.ClassName);
                    // Views in the Tutorials set derive from DiverLevel, and views in the other
                    // sets must not.
                    Assert.Equal(set.Name == "Tutorials", typeof(DiverLevel).IsAssignableFrom(type));
                }
        }

        /// <summary>
        /// The ratio is set before converting, so 40 display units of torso height become .8 and
        /// the position 300,300 becomes 6,6. The simulator is never stepped, so its (0,3) gravity
        /// does not move the diver before scoring.
        /// </summary>
        private static Diver StraightDiver()
        {
            ConvertUnits.SetDisplayUnitToSimUnitRatio(50f);
            Diver diver = new Diver();
            diver.FootSize = ConvertUnits.ToSimUnits(16f, 6f);
            diver.LowerLegSize = ConvertUnits.ToSimUnits(10f, 30f);
            diver.UpperLegSize = ConvertUnits.ToSimUnits(12f, 32f);
            diver.TorsoSize = ConvertUnits.ToSimUnits(14f, 40f);
            diver.UpperArmSize = ConvertUnits.ToSimUnits(7f, 24f);
            diver.ForearmSize = ConvertUnits.ToSimUnits(6f, 24f);
            diver.HeadSize = ConvertUnits.ToSimUnits(14f, 16f);
            diver.Position = ConvertUnits.ToSimUnits(300f, 300f);
            diver.LoadPhysics(new PhysicsSimulator(new Vector2(0, 3)));
            diver.ResetPosition();
            return diver;
        }

        [Fact]
        public void AnEntryAlongTheBodyScoresFullAndAFlatOneScoresNothing()
        {
            Diver diver = StraightDiver();
            Score score = new Score(diver);

            // Straight down at (0,4), along the upright body, scores 100 and counts as between the
            // buoys.
            diver.torsoAppendage.Body.LinearVelocity = new Vector2(0, 4);
            score.Calculate(true, 1, 1);
            Assert.Equal(100f, score.TotalScore);
            Assert.True(score.IsBetweenBuoys);

            // Flat at (4,0) scores 0. With a last argument of 0, the springboard count reads 0.
            diver.torsoAppendage.Body.LinearVelocity = new Vector2(4, 0);
            score.Calculate(false, 1, 0);
            Assert.Equal(0f, score.TotalScore);
            Assert.Equal(0, score.SpringboardSprungCount);
        }

        [Fact]
        public void FlipsAreCountedByHalfTurnsOfTheTorso()
        {
            Diver diver = StraightDiver();
            Score score = new Score(diver);
            // 2, 3.5 and 5 rise by 1.5 each, and .5 follows 5 across the wrap, giving one front
            // flip.
            foreach (float rotation in new[] { 2f, 3.5f, 5f, 0.5f })
            {
                diver.torsoAppendage.Body.Rotation = rotation;
                score.CountFlips();
            }
            Assert.Equal(1f, score.FrontFlips);
            Assert.Equal(0f, score.BackFlips);

            // 4, 2 and .5 fall, and 5 after .5 continues backward across the wrap. There is no
            // Reset between the loops, and back flips reach 1.
            foreach (float rotation in new[] { 4f, 2f, 0.5f, 5f })
            {
                diver.torsoAppendage.Body.Rotation = rotation;
                score.CountFlips();
            }
            Assert.Equal(1f, score.BackFlips);
            // Reset clears the front count left by the first loop.
            score.Reset();
            Assert.Equal(0f, score.FrontFlips);
        }
    }
}
