/*
 * Builds the built-in level sets on request and stores each in this dictionary under its own
 * Index. InitializeLevelSet knows two sets: key 0 holds three tutorials and key 1 holds thirty
 * scored dives. Each entry is a LevelDef whose ClassName LevelManager.LoadLevel instantiates by
 * reflection. LevelManager uses the entry's list position, not its Index field, as the level
 * index. ScoringStartIndex and the starting HighScore values together decide how
 * LevelManager.NextLevelIsValid gates progress through each set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FarseerGames.DiverGame.Levels;

namespace FarseerGames.DiverGame.Levels
{
	/// <summary>
	/// The master list of all available level sets - indexed by Key
	/// </summary>
	public class LevelSets : Dictionary<int, LevelSet>
	{

        #region LevelSet Initialization

        /// <summary>
        /// Builds one set and adds it; any index other than 0 or 1 matches no case and adds
        /// nothing. Dictionary.Add throws ArgumentException if the same key is built twice, so each
        /// key may be initialized only once.
        /// </summary>
        public void InitializeLevelSet(int index)
        {
            // Each case builds fresh LevelSet and LevelDef objects on every call, so HighScore
            // values always start from the literals here.
            switch (index)
            {
                // Case labels match the Index each set is stored under.
                case 0:
                    // Tutorial set, stored under key 0.
                    LevelSet introLevelset = new LevelSet();
                    introLevelset.Index = 0;
                    // With ScoringStartIndex 2, NextLevelIsValid passes index 0 unconditionally (0
                    // < 1) and checks HighScore for index 1. Index 2 is the last entry, so it
                    // never allows Next.
                    introLevelset.ScoringStartIndex = 2;
                    // False for tutorials. LevelManager's gating uses ScoringStartIndex and
                    // HighScore, not this flag.
                    introLevelset.ScoringEnabled = false;
                    introLevelset.Name = "Tutorials";

                    // Each LevelDef's Index is set to the position it is added at, 0 here.
                    LevelDef def0 = new LevelDef();
                    def0.Index = 0;
                    // Full type name resolved in the assembly that holds LevelManager; a renamed
                    // class must be renamed here too.
                    def0.ClassName = "FarseerGames.DiverGame.Levels.TutorialControls";
                    // Preview image path stored on the definition; nothing here loads it.
                    def0.ImagePath = "/Contents/LevelImages/LevelSet0/TutorialControls.png";
                    def0.Name = "Control Basics";
                    // Tutorials start at 10, above the 7.5 threshold, so score gating never blocks
                    // them: at index 1, 10 >= 7.5 makes NextLevelIsValid true. Three such entries
                    // give GetTotalScore 30.
                    def0.HighScore = 10;
                    // Add order is play order, since LevelManager indexes LevelDefList by
                    // position.
                    introLevelset.LevelDefList.Add(def0);

                    // Index 1, Diving Basics: it is checked against the threshold when leaving it,
                    // and its 10 passes.
                    LevelDef def1 = new LevelDef();
                    def1.Index = 1;
                    def1.ClassName = "FarseerGames.DiverGame.Levels.TutorialDiving";
                    def1.ImagePath = "/Contents/LevelImages/LevelSet0/TutorialDiving.png";
                    def1.Name = "Diving Basics";
                    def1.HighScore = 10;
                    introLevelset.LevelDefList.Add(def1);

                    // Index 2 is the last tutorial. Next does nothing here because 2 equals Count
                    // - 1.
                    LevelDef def2 = new LevelDef();
                    def2.Index = 2;
                    def2.ClassName = "FarseerGames.DiverGame.Levels.TutorialScoring";
                    def2.ImagePath = "/Contents/LevelImages/LevelSet0/TutorialScoring.png";
                    def2.Name = "Scoring and Tips";
                    def2.HighScore = 10;
                    introLevelset.LevelDefList.Add(def2);

                    // Keyed by the set's Index, which is 0.
                    this.Add(introLevelset.Index, introLevelset);
                    break;

                // Main set, stored under key 1; its thirty entries are built the same way as the
                // tutorials.
                case 1:
                    LevelSet levelSet = new LevelSet();
                    levelSet.Index = 1;
                    // ScoringStartIndex 6 leaves indices 0 to 4 free to advance. From index 5 on,
                    // Next is allowed only once that level's HighScore is at least 7.5.
                    levelSet.ScoringStartIndex = 6;
                    levelSet.ScoringEnabled = true;
                    levelSet.Name = "Level Set 1";

                    // Position 0 loads GameLevel1 and is shown as Dive 1-1.
                    LevelDef levelDef0 = new LevelDef();
                    levelDef0.Index = 0;
                    levelDef0.ClassName = "FarseerGames.DiverGame.Levels.GameLevel1";
                    levelDef0.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel1.png";
                    levelDef0.Name = "Dive 1-1";
                    // Scored levels start at 0, below the threshold, so gated levels block
                    // advancing until their HighScore reaches 7.5 or more.
                    levelDef0.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef0);

                    // Each entry repeats the same five assignments. Inserting a level means adding
                    // it at the intended position and renumbering Index on the entries after it,
                    // so that Index keeps matching position.
                    LevelDef levelDef1 = new LevelDef();
                    levelDef1.Index = 1;
                    levelDef1.ClassName = "FarseerGames.DiverGame.Levels.GameLevel2";
                    levelDef1.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel2.png";
                    levelDef1.Name = "Dive 1-2";
                    levelDef1.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef1);

                    LevelDef levelDef2 = new LevelDef();
                    levelDef2.Index = 2;
                    levelDef2.ClassName = "FarseerGames.DiverGame.Levels.GameLevel3";
                    levelDef2.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel3.png";
                    levelDef2.Name = "Dive 1-3";
                    levelDef2.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef2);

                    LevelDef levelDef3 = new LevelDef();
                    levelDef3.Index = 3;
                    levelDef3.ClassName = "FarseerGames.DiverGame.Levels.GameLevel4";
                    levelDef3.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel4.png";
                    levelDef3.Name = "Dive 1-4";
                    levelDef3.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef3);

                    // Positions 1 to 4 are never gated: for index 4, both 4 < 29 and 4 < 5 hold,
                    // so NextLevelIsValid is true whatever the score.
                    LevelDef levelDef4 = new LevelDef();
                    levelDef4.Index = 4;
                    levelDef4.ClassName = "FarseerGames.DiverGame.Levels.GameLevel5";
                    levelDef4.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel5.png";
                    levelDef4.Name = "Dive 1-5";
                    levelDef4.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef4);

                    // Position 5 is the first gated entry: 5 < 6 - 1 fails, so leaving it needs
                    // HighScore >= 7.5.
                    LevelDef levelDef5 = new LevelDef();
                    levelDef5.Index = 5;
                    levelDef5.ClassName = "FarseerGames.DiverGame.Levels.GameLevel6";
                    levelDef5.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel6.png";
                    levelDef5.Name = "Dive 1-6";
                    levelDef5.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef5);

                    // Position 6 and every later entry up to 28 need their own HighScore of at
                    // least 7.5 before advancing is allowed.
                    LevelDef levelDef6 = new LevelDef();
                    levelDef6.Index = 6;
                    levelDef6.ClassName = "FarseerGames.DiverGame.Levels.GameLevel7";
                    levelDef6.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel7.png";
                    levelDef6.Name = "Dive 1-7";
                    levelDef6.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef6);

                    LevelDef levelDef7 = new LevelDef();
                    levelDef7.Index = 7;
                    levelDef7.ClassName = "FarseerGames.DiverGame.Levels.GameLevel8";
                    levelDef7.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel8.png";
                    levelDef7.Name = "Dive 1-8";
                    levelDef7.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef7);

                    LevelDef levelDef8 = new LevelDef();
                    levelDef8.Index = 8;
                    levelDef8.ClassName = "FarseerGames.DiverGame.Levels.GameLevel9";
                    levelDef8.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel9.png";
                    levelDef8.Name = "Dive 1-9";
                    levelDef8.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef8);

                    LevelDef levelDef9 = new LevelDef();
                    levelDef9.Index = 9;
                    levelDef9.ClassName = "FarseerGames.DiverGame.Levels.GameLevel10";
                    levelDef9.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel10.png";
                    levelDef9.Name = "Dive 1-10";
                    levelDef9.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef9);

                    LevelDef levelDef10 = new LevelDef();
                    levelDef10.Index = 10;
                    levelDef10.ClassName = "FarseerGames.DiverGame.Levels.GameLevel11";
                    levelDef10.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel11.png";
                    levelDef10.Name = "Dive 1-11";
                    levelDef10.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef10);

                    // Position 11 is GameLevel12, the last of the plain GameLevel classes; display
                    // names match the class numbers up to here.
                    LevelDef levelDef11 = new LevelDef();
                    levelDef11.Index = 11;
                    levelDef11.ClassName = "FarseerGames.DiverGame.Levels.GameLevel12";
                    levelDef11.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel12.png";
                    levelDef11.Name = "Dive 1-12";
                    levelDef11.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef11);

                    // From here the class suffix no longer matches the displayed number: position
                    // 12 loads GameLevelD1 but is named Dive 1-13.
                    LevelDef levelDef12 = new LevelDef();
                    levelDef12.Index = 12;
                    levelDef12.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD1";
                    levelDef12.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD1.png";
                    levelDef12.Name = "Dive 1-13";
                    levelDef12.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef12);

                    LevelDef levelDef13 = new LevelDef();
                    levelDef13.Index = 13;
                    levelDef13.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD2";
                    levelDef13.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD2.png";
                    levelDef13.Name = "Dive 1-14";
                    levelDef13.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef13);

                    // Position 14 loads GameLevelD9 and position 20 loads GameLevelD3, so the
                    // D-numbers are not in play order. Only list position decides when a level is
                    // reached.
                    LevelDef levelDef14 = new LevelDef();
                    levelDef14.Index = 14;
                    levelDef14.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD9";
                    levelDef14.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD9.png";
                    levelDef14.Name = "Dive 1-15";
                    levelDef14.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef14);

                    // Positions 15 to 19 load GameLevelD4 to GameLevelD8 in suffix order.
                    LevelDef levelDef15 = new LevelDef();
                    levelDef15.Index = 15;
                    levelDef15.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD4";
                    levelDef15.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD4.png";
                    levelDef15.Name = "Dive 1-16";
                    levelDef15.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef15);

                    LevelDef levelDef16 = new LevelDef();
                    levelDef16.Index = 16;
                    levelDef16.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD5";
                    levelDef16.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD5.png";
                    levelDef16.Name = "Dive 1-17";
                    levelDef16.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef16);

                    LevelDef levelDef17 = new LevelDef();
                    levelDef17.Index = 17;
                    levelDef17.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD6";
                    levelDef17.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD6.png";
                    levelDef17.Name = "Dive 1-18";
                    levelDef17.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef17);

                    LevelDef levelDef18 = new LevelDef();
                    levelDef18.Index = 18;
                    levelDef18.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD7";
                    levelDef18.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD7.png";
                    levelDef18.Name = "Dive 1-19";
                    levelDef18.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef18);

                    LevelDef levelDef19 = new LevelDef();
                    levelDef19.Index = 19;
                    levelDef19.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD8";
                    levelDef19.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD8.png";
                    levelDef19.Name = "Dive 1-20";
                    levelDef19.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef19);

                    LevelDef levelDef20 = new LevelDef();
                    levelDef20.Index = 20;
                    levelDef20.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD3";
                    levelDef20.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD3.png";
                    levelDef20.Name = "Dive 1-21";
                    levelDef20.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef20);

                    // Positions 21 to 29 load GameLevelD10 through GameLevelD18 in suffix order.
                    LevelDef levelDef21 = new LevelDef();
                    levelDef21.Index = 21;
                    levelDef21.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD10";
                    levelDef21.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD10.png";
                    levelDef21.Name = "Dive 1-22";
                    levelDef21.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef21);

                    LevelDef levelDef22 = new LevelDef();
                    levelDef22.Index = 22;
                    levelDef22.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD11";
                    levelDef22.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD11.png";
                    levelDef22.Name = "Dive 1-23";
                    levelDef22.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef22);

                    LevelDef levelDef23 = new LevelDef();
                    levelDef23.Index = 23;
                    levelDef23.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD12";
                    levelDef23.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD12.png";
                    levelDef23.Name = "Dive 1-24";
                    levelDef23.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef23);

                    LevelDef levelDef24 = new LevelDef();
                    levelDef24.Index = 24;
                    levelDef24.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD13";
                    levelDef24.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD13.png";
                    levelDef24.Name = "Dive 1-25";
                    levelDef24.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef24);

                    LevelDef levelDef25 = new LevelDef();
                    levelDef25.Index = 25;
                    levelDef25.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD14";
                    levelDef25.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD14.png";
                    levelDef25.Name = "Dive 1-26";
                    levelDef25.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef25);

                    LevelDef levelDef26 = new LevelDef();
                    levelDef26.Index = 26;
                    levelDef26.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD15";
                    levelDef26.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD15.png";
                    levelDef26.Name = "Dive 1-27";
                    levelDef26.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef26);

                    LevelDef levelDef27 = new LevelDef();
                    levelDef27.Index = 27;
                    levelDef27.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD16";
                    levelDef27.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD16.png";
                    levelDef27.Name = "Dive 1-28";
                    levelDef27.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef27);

                    LevelDef levelDef28 = new LevelDef();
                    levelDef28.Index = 28;
                    levelDef28.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD17";
                    levelDef28.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD17.png";
                    levelDef28.Name = "Dive 1-29";
                    levelDef28.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef28);

                    // Last entry, position 29. LevelDefList.Count - 1 is 29, so Next stops here
                    // and NextLevelIsValid is false.
                    LevelDef levelDef29 = new LevelDef();
                    levelDef29.Index = 29;
                    levelDef29.ClassName = "FarseerGames.DiverGame.Levels.GameLevelD18";
                    levelDef29.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevelD18.png";
                    levelDef29.Name = "Dive 1-30";
                    levelDef29.HighScore = 0;
                    levelSet.LevelDefList.Add(levelDef29);

                    // Keyed by Index 1. At this point GetTotalScore for the set is 0, because
                    // every HighScore is 0.
                    this.Add(levelSet.Index, levelSet);
                    break;
            }
        }

        #endregion
    }
}
