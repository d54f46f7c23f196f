/*
 * Builds the game's level catalogue on demand: a dictionary maps a set number to a LevelSet, and
 * InitializeLevelSet fills in one set per call. Each set gets its index, display name and scoring
 * settings, then a list of LevelDef entries. Each entry pairs a display name and list position
 * with a level class name, a preview image path and a starting HighScore. Sets exist only after
 * they are requested, so a caller must call InitializeLevelSet for a number before reading that
 * key, and must not call it twice for the same number.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FarseerGames.DiverGame2.Levels
{
    /// <summary>
    /// The key of each set is its own Index, which is also the switch case that builds it: 0 for
    /// the tutorials, 1 for the main dives and 2 for the extras.
    /// </summary>
    public class LevelSets : Dictionary<int, LevelSet>
    {
        /// <summary>
        /// Creates the set for the given number and stores it under that number. Numbers other than
        /// 0, 1 and 2 match no case, so the call returns without adding anything and without an
        /// error. The last step of each case uses Dictionary.Add, so calling this again for a
        /// number already present throws ArgumentException after the whole set has been rebuilt,
        /// and the entry already stored stays as it was.
        /// </summary>
        public void InitializeLevelSet(int index)
        {
            // Every call builds new LevelSet and LevelDef objects, so a set produced by one call
            // shares no objects with a set built by another call.
            switch (index)
            {
                // Tutorial set: three levels with scoring switched off. ScoringStartIndex is 2,
                // the same value as the position of the last tutorial entry, "Scoring and Tips".
                case 0:  //Tutorials
                    LevelSet tutorialSet = new LevelSet();
                    tutorialSet.Index = 0;
                    tutorialSet.ScoringStartIndex = 2;
                    tutorialSet.ScoringEnabled = false;
                    tutorialSet.Name = "Tutorials";

                    // Each LevelDef's Index is set by hand, and in this method it always equals
                    // the position at which the entry is added, counting from 0. Inserting or
                    // reordering entries therefore means renumbering the entries after them to
                    // keep that pattern.
                    LevelDef tutorialControls = new LevelDef();
                    tutorialControls.Index = 0;
                    // ClassName is a plain string holding a fully qualified type name, so the
                    // compiler does not check it against any class. Renaming or moving a level
                    // class leaves this string holding a name that no longer matches that class.
                    tutorialControls.ClassName = "FarseerGames.DiverGame2.Levels.TutorialControls";
                    tutorialControls.ImagePath = "/Contents/LevelImages/LevelSet0/TutorialControls.png";
                    tutorialControls.Name = "Control Basics";
                    // The tutorial entries start with nonzero HighScore values (10, then 100 and
                    // 100), while every main dive starts at 0.
                    tutorialControls.HighScore = 10;
                    tutorialSet.LevelDefList.Add(tutorialControls);

                    LevelDef tutorialDiving = new LevelDef();
                    tutorialDiving.Index = 1;
                    tutorialDiving.ClassName = "FarseerGames.DiverGame2.Levels.TutorialDiving";
                    tutorialDiving.ImagePath = "/Contents/LevelImages/LevelSet0/TutorialDiving.png";
                    tutorialDiving.Name = "Diving Basics";
                    tutorialDiving.HighScore = 100;
                    tutorialSet.LevelDefList.Add(tutorialDiving);

                    LevelDef tutorialScoring = new LevelDef();
                    tutorialScoring.Index = 2;
                    tutorialScoring.ClassName = "FarseerGames.DiverGame2.Levels.TutorialScoring";
                    tutorialScoring.ImagePath = "/Contents/LevelImages/LevelSet0/TutorialScoring.png";
                    tutorialScoring.Name = "Scoring and Tips";
                    tutorialScoring.HighScore = 100;
                    tutorialSet.LevelDefList.Add(tutorialScoring);
                    // The set is stored only after all three entries have been added, under its
                    // own Index of 0.
                    this.Add(tutorialSet.Index, tutorialSet);
                    break;
                // Main set: thirty dives with scoring enabled and ScoringStartIndex 6. The display
                // names run from Dive 1 to Dive 30 in list order, but the class names do not
                // follow that order. Only Dives 1, 2, 3 and 12 use the class with their own
                // number. For example, Dive 4 uses GameLevel8 and Dive 7 uses GameLevel5, so a
                // class's number says nothing about where that level appears in the list.
                case 1:  //Levels
                    LevelSet levelSet = new LevelSet();
                    levelSet.Index = 1;
                    levelSet.ScoringStartIndex = 6;
                    levelSet.ScoringEnabled = true;
                    levelSet.Name = "Level Set 1";

                    LevelDef gameLevel1 = new LevelDef();
                    gameLevel1.Index = 0;
                    gameLevel1.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel1";
                    gameLevel1.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel1.png";
                    gameLevel1.Name = "Dive 1";
                    // Every main dive is seeded with HighScore 0.
                    gameLevel1.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel1);

                    LevelDef gameLevel2 = new LevelDef();
                    gameLevel2.Index = 1;
                    gameLevel2.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel2";
                    gameLevel2.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel2.png";
                    gameLevel2.Name = "Dive 2";
                    gameLevel2.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel2);

                    LevelDef gameLevel3 = new LevelDef();
                    gameLevel3.Index = 2;
                    gameLevel3.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel3";
                    gameLevel3.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel3.png";
                    gameLevel3.Name = "Dive 3";
                    gameLevel3.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel3);

                    LevelDef gameLevel4 = new LevelDef();
                    gameLevel4.Index = 3;
                    // From this entry on, class and image are named separately. The image file
                    // carries the dive number (GameLevel4.png), while the class is GameLevel8.
                    // Position, class name, image path and display name are independent values, so
                    // moving a level to another slot means moving its class and image together and
                    // then renumbering Index and Name.
                    gameLevel4.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel8";
                    gameLevel4.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel4.png";
                    gameLevel4.Name = "Dive 4";
                    gameLevel4.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel4);

                    LevelDef gameLevel5 = new LevelDef();
                    gameLevel5.Index = 4;
                    gameLevel5.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel7";
                    gameLevel5.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel5.png";
                    gameLevel5.Name = "Dive 5";
                    gameLevel5.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel5);

                    LevelDef gameLevel6 = new LevelDef();
                    gameLevel6.Index = 5;
                    gameLevel6.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel9";
                    gameLevel6.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel6.png";
                    gameLevel6.Name = "Dive 6";
                    gameLevel6.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel6);

                    LevelDef gameLevel7 = new LevelDef();
                    gameLevel7.Index = 6;
                    gameLevel7.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel5";
                    gameLevel7.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel7.png";
                    gameLevel7.Name = "Dive 7";
                    gameLevel7.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel7);

                    LevelDef gameLevel8 = new LevelDef();
                    gameLevel8.Index = 7;
                    // Across the thirty entries, each of the class numbers 1 through 30 is used
                    // exactly once. Adding a class therefore means adding an entry, and dropping
                    // an entry leaves its class with no entry in this set.
                    gameLevel8.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel27";
                    gameLevel8.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel8.png";
                    gameLevel8.Name = "Dive 8";
                    gameLevel8.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel8);

                    LevelDef gameLevel9 = new LevelDef();
                    gameLevel9.Index = 8;
                    gameLevel9.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel6";
                    gameLevel9.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel9.png";
                    gameLevel9.Name = "Dive 9";
                    gameLevel9.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel9);

                    LevelDef gameLevel10 = new LevelDef();
                    gameLevel10.Index = 9;
                    gameLevel10.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel11";
                    gameLevel10.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel10.png";
                    gameLevel10.Name = "Dive 10";
                    gameLevel10.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel10);

                    LevelDef gameLevel11 = new LevelDef();
                    gameLevel11.Index = 10;
                    gameLevel11.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel4";
                    gameLevel11.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel11.png";
                    gameLevel11.Name = "Dive 11";
                    gameLevel11.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel11);

                    LevelDef gameLevel12 = new LevelDef();
                    gameLevel12.Index = 11;
                    gameLevel12.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel12";
                    gameLevel12.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel12.png";
                    gameLevel12.Name = "Dive 12";
                    gameLevel12.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel12);

                    LevelDef gameLevel13 = new LevelDef();
                    gameLevel13.Index = 12;
                    gameLevel13.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel16";
                    gameLevel13.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel13.png";
                    gameLevel13.Name = "Dive 13";
                    gameLevel13.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel13);

                    LevelDef gameLevel14 = new LevelDef();
                    gameLevel14.Index = 13;
                    gameLevel14.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel10";
                    gameLevel14.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel14.png";
                    gameLevel14.Name = "Dive 14";
                    gameLevel14.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel14);

                    LevelDef gameLevel15 = new LevelDef();
                    gameLevel15.Index = 14;
                    gameLevel15.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel13";
                    gameLevel15.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel15.png";
                    gameLevel15.Name = "Dive 15";
                    gameLevel15.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel15);

                    LevelDef gameLevel16 = new LevelDef();
                    gameLevel16.Index = 15;
                    gameLevel16.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel15";
                    gameLevel16.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel16.png";
                    gameLevel16.Name = "Dive 16";
                    gameLevel16.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel16);

                    LevelDef gameLevel17 = new LevelDef();
                    gameLevel17.Index = 16;
                    gameLevel17.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel19";
                    gameLevel17.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel17.png";
                    gameLevel17.Name = "Dive 17";
                    gameLevel17.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel17);

                    LevelDef gameLevel18 = new LevelDef();
                    gameLevel18.Index = 17;
                    gameLevel18.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel28";
                    gameLevel18.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel18.png";
                    gameLevel18.Name = "Dive 18";
                    gameLevel18.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel18);

                    LevelDef gameLevel19 = new LevelDef();
                    gameLevel19.Index = 18;
                    gameLevel19.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel26";
                    // Image names do not always carry the dive number either. Dive 19 uses
                    // GameLevel23.png and Dive 23 uses GameLevel19.png, and Dives 26 and 29
                    // exchange GameLevel29.png and GameLevel26.png in the same way. Each of the
                    // image names 1 through 30 still appears once, and each path is stored with
                    // its own entry rather than derived from the Index.
                    gameLevel19.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel23.png";
                    gameLevel19.Name = "Dive 19";
                    gameLevel19.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel19);

                    LevelDef gameLevel20 = new LevelDef();
                    gameLevel20.Index = 19;
                    gameLevel20.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel22";
                    gameLevel20.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel20.png";
                    gameLevel20.Name = "Dive 20";
                    gameLevel20.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel20);

                    LevelDef gameLevel21 = new LevelDef();
                    gameLevel21.Index = 20;
                    gameLevel21.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel20";
                    gameLevel21.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel21.png";
                    gameLevel21.Name = "Dive 21";
                    gameLevel21.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel21);

                    LevelDef gameLevel22 = new LevelDef();
                    gameLevel22.Index = 21;
                    gameLevel22.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel24";
                    gameLevel22.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel22.png";
                    gameLevel22.Name = "Dive 22";
                    gameLevel22.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel22);

                    LevelDef gameLevel23 = new LevelDef();
                    gameLevel23.Index = 22;
                    gameLevel23.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel17";
                    gameLevel23.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel19.png";
                    gameLevel23.Name = "Dive 23";
                    gameLevel23.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel23);

                    LevelDef gameLevel24 = new LevelDef();
                    gameLevel24.Index = 23;
                    gameLevel24.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel21";
                    gameLevel24.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel24.png";
                    gameLevel24.Name = "Dive 24";
                    gameLevel24.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel24);

                    LevelDef gameLevel25 = new LevelDef();
                    gameLevel25.Index = 24;
                    gameLevel25.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel14";
                    gameLevel25.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel25.png";
                    gameLevel25.Name = "Dive 25";
                    gameLevel25.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel25);

                    LevelDef gameLevel26 = new LevelDef();
                    gameLevel26.Index = 25;
                    gameLevel26.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel18";
                    gameLevel26.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel29.png";
                    gameLevel26.Name = "Dive 26";
                    gameLevel26.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel26);

                    LevelDef gameLevel27 = new LevelDef();
                    gameLevel27.Index = 26;
                    gameLevel27.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel25";
                    gameLevel27.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel27.png";
                    gameLevel27.Name = "Dive 27";
                    gameLevel27.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel27);

                    LevelDef gameLevel28 = new LevelDef();
                    gameLevel28.Index = 27;
                    gameLevel28.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel30";
                    gameLevel28.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel28.png";
                    gameLevel28.Name = "Dive 28";
                    gameLevel28.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel28);

                    LevelDef gameLevel29 = new LevelDef();
                    gameLevel29.Index = 28;
                    gameLevel29.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel23";
                    gameLevel29.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel26.png";
                    gameLevel29.Name = "Dive 29";
                    gameLevel29.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel29);

                    LevelDef gameLevel30 = new LevelDef();
                    gameLevel30.Index = 29;
                    gameLevel30.ClassName = "FarseerGames.DiverGame2.Levels.GameLevel29";
                    gameLevel30.ImagePath = "/Contents/LevelImages/LevelSet1/GameLevel30.png";
                    gameLevel30.Name = "Dive 30";
                    gameLevel30.HighScore = 0;
                    levelSet.LevelDefList.Add(gameLevel30);
                    // Stored under key 1 once all thirty entries are in the list. The number of
                    // dives is simply the number of blocks above, so a new dive needs its own
                    // block with Index 30 and the name Dive 31.
                    this.Add(levelSet.Index, levelSet);
                    break;

                // Extras set: two levels with scoring enabled and ScoringStartIndex 6. Their
                // images come from the LevelSet2 folder, which matches the set's Index of 2 rather
                // than its name.
                case 2:  //Extras
                    LevelSet extraSet = new LevelSet();
                    extraSet.Index = 2;
                    extraSet.ScoringStartIndex = 6;
                    extraSet.ScoringEnabled = true;
                    extraSet.Name = "Extras";

                    LevelDef extraLevel1 = new LevelDef();
                    extraLevel1.Index = 0;
                    extraLevel1.ClassName = "FarseerGames.DiverGame2.Levels.ExtraLevel1";
                    extraLevel1.ImagePath = "/Contents/LevelImages/LevelSet2/ExtraLevel1.png";
                    extraLevel1.Name = "Extras 1";
                    // Both extra levels are seeded with HighScore 75.
                    extraLevel1.HighScore = 75;
                    extraSet.LevelDefList.Add(extraLevel1);

                    LevelDef extraLevel2 = new LevelDef();
                    extraLevel2.Index = 1;
                    extraLevel2.ClassName = "FarseerGames.DiverGame2.Levels.ExtraLevel2";
                    extraLevel2.ImagePath = "/Contents/LevelImages/LevelSet2/ExtraLevel2.png";
                    extraLevel2.Name = "Extras 2";
                    extraLevel2.HighScore = 75;
                    extraSet.LevelDefList.Add(extraLevel2);

                    // Stored under key 2. None of the three cases reads another set, so any set
                    // can be initialized without the others and in any order.
                    this.Add(extraSet.Index, extraSet);
                    break;
            }
        }
    }
}
