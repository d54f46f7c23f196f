/*
 * Keeps one process-wide game state object, holding level sets and first-time flags, and persists
 * it in isolated storage application settings under a single fixed key. Save stores the current
 * Instance, adding the entry on the first save and overwriting it afterwards, then flushes the
 * settings. Load swaps Instance for the stored object when the key exists.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;
using FarseerGames.DiverGame.Levels;

namespace FarseerGames.DiverGame.IO
{
    public class GameState
    {
        #region fields

        private const string gameStateKey = "gamestate";
        #endregion

        #region Instance
        private static GameState instance = null;
        public static GameState Instance
        {
            get
            {
                // Created lazily on first access, so a caller that reads Instance before any Load
                // gets default values.
                if (instance == null)
                    instance = new GameState();
                return instance;
            }
            internal set
            {
                instance = value;
            }
        }
        #endregion

        #region Save/Load
        public static void Save()
        {
            if (!IsolatedStorageSettings.ApplicationSettings.Contains(gameStateKey))
            {
                IsolatedStorageSettings.ApplicationSettings.Add(gameStateKey, Instance);
            }
            else
            {
                IsolatedStorageSettings.ApplicationSettings[gameStateKey] = Instance;
            }
            IsolatedStorageSettings.ApplicationSettings.Save();
        }

        public static void Load()
        {
            // With no stored entry the current Instance is kept, which on a first run is the
            // default object.
            if (IsolatedStorageSettings.ApplicationSettings.Contains(gameStateKey))
            {
                Instance = (GameState)IsolatedStorageSettings.ApplicationSettings[gameStateKey];
            }
        }
        #endregion


        private LevelSets levelSets = new LevelSets();

        public LevelSets LevelSets
        {
            get { return levelSets; }
            set { levelSets = value; }
        }        

        public bool HasPlayedBefore = false;
        public bool HasUsedDivingBoardBefore = false;
        public bool HasSeenResetMessage = false;
    }
}
