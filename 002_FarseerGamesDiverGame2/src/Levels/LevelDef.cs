/*
 * Holds one level's catalog entry: its position, the class name LevelManager instantiates to build
 * it, its display data, and the high score and flip counts kept for it.
 */
using System;
using System.IO.IsolatedStorage;
using FarseerGames.DiverGame2.IO;

namespace FarseerGames.DiverGame2.Levels
{
    public class LevelDef
    {
        public int Index { get; set; }
        public string ClassName { get; set; }
        public string ImagePath { get; set; }
        public string Name { get; set; }
        public float HighScore { get; set; }
        public float FrontFlips { get; set; }
        public float BackFlips { get; set; }       
    }
}
