/*
 * Groups the LevelDef entries of one set of levels with the set's scoring settings, and adds up
 * their high scores to give a total for the set.
 */
using System;
using System.Collections.Generic;

namespace FarseerGames.DiverGame2.Levels
{
    public class LevelSet
    {      
        public int Index { get; set; }
        public string Name { get; set; }        
        public int ScoringStartIndex { get; set; }
        public bool ScoringEnabled { get; set; }
        public List<LevelDef> LevelDefList { get; set; }
       
        //----------------
        public LevelSet() 
        {        
            LevelDefList = new List<LevelDef>();
        }

        public float GetTotalScore()
        {
            float score = 0;
            // An empty list gives a total of 0.
            foreach (LevelDef levelDef in LevelDefList)
            {
                score += levelDef.HighScore;
            }          
            return score;
        }

        public void ResetIndex() 
        {
            // Index is a separate field from LevelManager.CurrentLevelIndex, and this method does
            // not change that one.
            Index = -1;
        }
    }
}
