/*
 * Tracks which level of the active LevelSet is playing and switches between levels. Initialize
 * must supply the set before any other member is used, because the navigation properties and
 * LoadLevel all read LevelSet. LoadLevel saves GameState, clears the physics simulator, creates
 * the level by reflection from its ClassName and activates it behind a loading screen with a fade.
 * Next and Previous move one step and update the dive number shown on the page. NextLevelIsValid
 * lets the player move forward from a scoring level only when the current level's high score is
 * high enough.
 */
using System.Windows.Controls;
using FarseerGames.FarseerGame;
using FarseerGames.FarseerGame.ScreenSystem;
using FarseerGames.DiverGame2.UI;
using FarseerGames.DiverGame2.IO;

namespace FarseerGames.DiverGame2.Levels
{   
    public class LevelManager
    {
        /// <summary>
        /// Minimum HighScore that the current level needs before NextLevelIsValid allows moving on
        /// from a scoring level.
        /// </summary>
        public float HighScoreThreshold = 75;
        static LevelManager instance;
        public static LevelManager Instance
        {
            // Created on first access and reused after that.
            get { if (instance == null) instance = new LevelManager(); return instance; }
        }
        //-----------

        public LevelSet LevelSet { get; private set; }
        public int CurrentLevelIndex { get; private set; }
        public LevelDef CurrentLevel { get; private set; }

        public bool PreviousLevelIsValid
        {
            get{ return CurrentLevelIndex > 0; }
        }
        public bool NextLevelIsValid
        {
            get 
            {                
                bool isValid = false;

                // Example with 10 levels, ScoringStartIndex 3 and threshold 75: indexes 0 and 1
                // can always advance, and from index 2 onward the current level needs a HighScore
                // of at least 75. Index 9 can never advance.
                if (CurrentLevelIndex < LevelSet.LevelDefList.Count - 1)
                {
                    if (CurrentLevelIndex < LevelSet.ScoringStartIndex - 1)
                         isValid = true;
                    else
                    {
                        if (LevelSet.LevelDefList[CurrentLevelIndex].HighScore >= HighScoreThreshold)
                            isValid = true;
                    }                                                       
                }

                 return isValid; 
            }
        }
        //-----------
        public void Initialize(LevelSet levelSet)
        {          
            LevelSet = levelSet;            
        }

        public void ResetIndex() 
        {
            LevelSet.ResetIndex();
        }

        public void LoadLevel(int index)
        {
            GameState.Save();            
            //levels are created by class name so they can be loaded on demand
            Game.Instance.PhysicsSimulator.Clear();            
            // The Tutorials set names DiverLevel classes that go straight into a Screen. Other
            // sets name plain UserControls, which are wrapped in a GameLevel first.
            if (LevelSet.Name == "Tutorials")
            {
                DiverLevel diverLevel = (DiverLevel)(this.GetType().Assembly.CreateInstance(LevelSet.LevelDefList[index].ClassName));
                Game.Instance.Activate(new Screen(diverLevel), new Screen(new LoadingScreen()), Page.Instance.FadeTransition);
            }
            else
            {
                UserControl levelUserControl = (UserControl)(this.GetType().Assembly.CreateInstance(LevelSet.LevelDefList[index].ClassName));
                GameLevel gameLevel = new GameLevel(levelUserControl);
                Game.Instance.Activate(new Screen(gameLevel), new Screen(new LoadingScreen()), Page.Instance.FadeTransition);
            }

            CurrentLevelIndex = index;

            CurrentLevel = LevelSet.LevelDefList[CurrentLevelIndex];
        }

        public void Next()
        {
            if (CurrentLevelIndex == LevelSet.LevelDefList.Count - 1)
                return;

            // The index is incremented before LoadLevel so that the new level loads. The page
            // shows it one-based, so index 2 is shown as "3".
            LoadLevel(++CurrentLevelIndex);           
            Page.Instance.CurrentDive = (CurrentLevelIndex + 1).ToString();
        }

        public void Previous()
        {
            if (CurrentLevelIndex == 0)
                return;

            LoadLevel(--CurrentLevelIndex);
            Page.Instance.CurrentDive = (CurrentLevelIndex + 1).ToString();
        }
    }
}
