/*
 * Keeps one process-wide GameState holding player progress flags and per-set level data. It is
 * persisted under a single key in isolated-storage application settings. Instance creates an empty
 * state on first use. Load replaces it with the stored object only when the key exists, so a first
 * run keeps the fresh state. Save adds or overwrites the entry and then commits the settings to
 * storage.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using FarseerGames.DiverGame2.Levels;

namespace FarseerGames.DiverGame2.IO
{
    public class GameState
    {
        private static GameState instance;

        private const string gameStateKey = "gamestate";
        public static GameState Instance
        {
            get
            {
                if (instance == null)
                    instance = new GameState();
                return instance;
            }
            // Internal so that Load can swap in the stored instance.
            internal set { instance = value; }
        }

        public static void Save()
        {
            // Uses Add for a missing key and the indexer otherwise, then commits with Save so the
            // change reaches storage.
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
            if (IsolatedStorageSettings.ApplicationSettings.Contains(gameStateKey))
            {
                // The stored object becomes the instance itself, so later changes to Instance
                // change that same object until the next Save.
                Instance = (GameState)IsolatedStorageSettings.ApplicationSettings[gameStateKey];
            }
        }

        public bool HasPlayedBefore = false;
        public bool HasUsedDivingBoardBefore = false;

        LevelSets levelSets = new LevelSets();
        public LevelSets LevelSets
        {
            get { return levelSets; }
            set { levelSets = value; }
        }

        public bool HasSeenResetMessage = false;
    }

    public class LevelsCompletedList : List<int>
    {

    }
}
