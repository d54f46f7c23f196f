/*
 * Plain data holder with read/write properties for an index, a class name, an image path, a
 * display name, and float high-score, front-flip and back-flip values; it has no logic of its own.
 */
using System;

namespace FarseerGames.DiverGame.Levels
{
    public class LevelDef
    {
        /// <summary>
        /// Each field starts at its type default (0 or null), and every setter stores the value it
        /// is given unchanged, including negatives and nulls.
        /// </summary>
        private int _index;
        private string _className;
        private string _imagePath;

        private string _name;
        private float _highScore;
        private float _frontFlips;
        private float _backFlips;

        public int Index
        {
            get { return _index; }
            set { _index = value; }
        }
        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }
        public string ImagePath
        {
            get { return _imagePath; }
            set { _imagePath = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public float HighScore
        {
            get { return _highScore; }
            set { _highScore = value; }
        }
        public float FrontFlips
        {
            get { return _frontFlips; }
            set { _frontFlips = value; }
        }
        public float BackFlips
        {
            get { return _backFlips; }
            set { _backFlips = value; }
        }
    }
}
