/*
 * Holds one named group of level definitions, plus the scoring settings LevelManager reads when
 * gating progress, and sums their stored high scores.
 */
using System;
using System.Collections.Generic;
using FarseerGames.DiverGame.IO;

namespace FarseerGames.DiverGame.Levels
{
    public class LevelSet
    {
        private int index;
        public int Index
        {
            get { return index; }
            set { index = value; }
        }


        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }


        private int scoringStartIndex;
        public int ScoringStartIndex
        {
            get { return scoringStartIndex; }
            set { scoringStartIndex = value; }
        }


        private bool scoringEnabled;
        public bool ScoringEnabled
        {
            get { return scoringEnabled; }
            set { scoringEnabled = value; }
        }


        private List<LevelDef> levelDefList;
        public List<LevelDef> LevelDefList
        {
            get { return levelDefList; }
            set { levelDefList = value; }
        }
        /// <summary>
        /// The list starts empty rather than null, so GetTotalScore returns 0 and Add calls work on
        /// a fresh set.
        /// </summary>
        public LevelSet()
        {
            LevelDefList = new List<LevelDef>();
        }


        /// <summary>
        /// Adds the HighScore of every level, including ones before ScoringStartIndex. For the
        /// tutorial set, with three scores of 10, the total is 30.
        /// </summary>
        public float GetTotalScore()
        {
            float totalScore = 0;
            foreach (LevelDef level in LevelDefList)
            {
                totalScore += level.HighScore;
            }
            return totalScore;
        }

        public void ResetIndex()
        {
            Index = -1;
        }
    }
}
