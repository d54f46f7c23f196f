/*
 * Holds one shared LevelManager with the active LevelSet and the index of the level being played.
 * Initialize must supply the set before any other call. LoadLevel saves game state, clears the
 * physics world, builds the level from its LevelDef class name and activates it. Next and Previous
 * step the index and reload through LoadLevel.
 */
using FarseerGames.DiverGame.IO;
using FarseerGames.DiverGame.GameObjects;
using FarseerGames.FarseerGame.PhysicsSystem;
using FarseerGames.FarseerPhysics.Mathematics;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;

namespace FarseerGames.DiverGame.Levels
{
    public class LevelManager
    {
        /// <summary>
        /// Minimum stored HighScore a level needs before NextLevelIsValid lets the player move past
        /// it. The 7.5 in the level help texts is written separately and does not follow this
        /// value.
        /// </summary>
        public float HighScoreThreshold = 7.5f;

		private static LevelManager instance;
		public static LevelManager Instance
		{
			get
			{
				// Created on first access; every later caller gets the same object.
				if (instance == null) instance = new LevelManager();
				return instance;
			}
		}

		private LevelSet levelSet;
        public LevelSet LevelSet
        {
            get { return levelSet; }
            private set { levelSet = value; }
        }

        private int currentLevelIndex;
		public int CurrentLevelIndex
		{
            get { return currentLevelIndex; }
            private set { currentLevelIndex = value; }
		}

        private LevelDef currentLevel;
        public LevelDef CurrentLevel
        {
            get { return currentLevel; }
            private set { currentLevel = value; }
        }

		public bool PreviousLevelIsValid
		{
			get
			{
                return CurrentLevelIndex > 0;
			}
		}

		public bool NextLevelIsValid
		{
			get
			{
                bool nextLevelIsValid = false;
                
                if (CurrentLevelIndex < LevelSet.LevelDefList.Count - 1)
                {
                    // Levels before ScoringStartIndex - 1 are never gated. With Level Set 1
                    // (ScoringStartIndex 6), index 4 passes here, while index 5 falls through to
                    // the score check.
                    if (CurrentLevelIndex < LevelSet.ScoringStartIndex - 1)
                    {
                        nextLevelIsValid = true;
                    }
                    else if (LevelSet.LevelDefList[CurrentLevelIndex].HighScore >= HighScoreThreshold)
                    {
                        nextLevelIsValid = true;
                    }
                }

                return nextLevelIsValid;
			}
		}

		public void Initialize(LevelSet levelSet)
		{		
            this.LevelSet = levelSet;
		}

		public void ResetIndex()
		{
			LevelSet.ResetIndex();
		}

        public void LoadLevel(int index)
        {
            GameState.Save();
            Game.Instance.PhysicsSimulator.Clear();
            // The type is looked up by its full name in the assembly that holds LevelManager, so
            // ClassName must name a DiverLevel subclass there.
            DiverLevel level = (DiverLevel)GetType().Assembly.CreateInstance(this.LevelSet.LevelDefList[index].ClassName);
            Game.Instance.Activate(level, new LoadingScreen(), Page.Instance.FadeTransition);
            CurrentLevelIndex = index;
            CurrentLevel = LevelSet.LevelDefList[CurrentLevelIndex];
        }


        public void Next()
        {
            if (CurrentLevelIndex != LevelSet.LevelDefList.Count - 1)
            {
                // Stops only at the last entry; it does not consult NextLevelIsValid.
                LoadLevel(CurrentLevelIndex += 1);
            }
        }

        public void Previous()
        {
            if (CurrentLevelIndex != 0)
            {
                LoadLevel(CurrentLevelIndex -= 1);
            }
        }
    }
}
