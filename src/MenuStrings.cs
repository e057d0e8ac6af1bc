/*
 * Holds the game's player-facing text as public static strings: menu and settings labels, a reset
 * confirmation, the about and help pages, and a title and a description for each of five
 * achievements in each of ten levels. Nothing here computes anything; other code reads the fields
 * by name. The fields are not readonly, so any code can reassign one at runtime, and every later
 * reader then sees the new text. Several strings restate rules that PlayerData enforces with its
 * own numbers, so changing a rule there needs a matching change here, and the reverse.
 */
using System;

[Serializable]
public class MenuStrings
{
    /// <summary>
    /// The version also appears as a literal inside STR_ABOUT_TEXT; the two are separate, so
    /// editing one leaves the other unchanged.
    /// </summary>
    public static string STR_VERSION_NUMBER = "v.1.0.6";
    public static string STR_PLAY = "Play";
    public static string STR_HIGH_SCORE = "High Scores";
    public static string STR_MORE_HIGH_SCORES = "More High Scores";
    public static string STR_ACHIEVEMENTS = "Achievements";
    public static string STR_YOUR_BEST = "Your Best";
    public static string STR_SELECT_LEVEL = "Please Select a Level";

    /// <summary>
    /// Labels for the three audio settings; PrefStrings holds keys with matching names for music,
    /// sound effects and volume.
    /// </summary>
    public static string STR_SOUND_EFFECTS = "Sound Effects";
    public static string STR_MUSIC = "Music";
    public static string STR_VOLUME = "Volume";
    public static string STR_MAIN_MENU = "Main Menu";
    public static string STR_CANCEL = "Cancel";
    public static string STR_LOADING = "Loading...";
    public static string STR_RESET = "Reset Game";
    /// <summary>
    /// The question names high scores, achievements and settings, the same kinds of entry that
    /// PrefStrings has keys for.
    /// </summary>
    public static string STR_RESET_CONFIRM = "Are you sure you want to delete High Scores, Achievements and Settings?";
    public static string STR_YES = "Yes";
    public static string STR_NO = "No";

    public static string STR_HIGHSCORE_NOT_AVAILABLE = "Highscores are not currently Available";

    // achievement index is represented by the level index and the achievement index (ie. 1_2 = level 1, achievement index 2)
    public static string STR_ABOUT_TEXT = "Downhill Bowling\nv1.0.6\n(c)2008 TelriNex LLC\n\nDesigned and developed by TelriNex LLC\n\nSound by RenmeFen\n\nSpecial thanks to:\nUnity Technologies for making game development affordable and fun.\nSoundsnap for additional sound effect.";

    /// <summary>
    /// Line breaks are written as \n, and a blank line (\n\n) separates one section from the next.
    /// Several rules stated here are carried out in PlayerData. TimeModeQualify requires at least
    /// one pin down in each of the ten sets. IsTurkey fires when the count of consecutive frames
    /// with a positive bonus multiplier reaches a multiple of three, which adds 100 points. A
    /// single playerActionItem field, which AddPickupItem overwrites, is why only one pickup can be
    /// held.
    /// </summary>
    public static string STR_HELP_TEXT =       "CONTROLS\nUse LEFT and RIGHT arrow keys to control the bowling ball as it dashes down the mountain. Press ESC at any time to pause the game and access menu options.\n\nREGULAR GAME\nTen sets of pins are laid out on the track.  Knock down pins and collect coins to earn points.\n\nTIMED MODE\nFinish the track as fast as possible. Pins and coins give you a time bonus.  At least one pin in each set needs to be knocked down to qualify... so no shortcuts.\n\nITEMS\nPins:  Knock down as many pins as you can. Earn bonus points for strikes (clear out a whole pin set) and turkeys (clear out three pin sets in a row).\nCoins:  Earn bonus points by collecting a complete string of coins.\n\nPICKUPS\nPickups are your friend. Just roll over to collect and press SPACE to use. You can only carry one pickup at the time.\nBomb:  Blast them near pins for a little nudge.\nGrow:  Bigger is better, in case you need to collect two rows of coins at once.\nShrink: Shrink your ball to enter small spaces... for example tree trunks with raccoons.\nSpeed Up:  Get a speed boost when you need it.\nJump:  Spring loaded action makes your ball fly high.\nHover:  We call it action meditation, makes your ball hover above the ground to pick up those pesky levitating coins.\n\nMISC\nSpeed Up Arrow: The arrow will add velocity to the ball.\nCannon: Use LEFT, RIGHT, UP, DOWN to aim, SPACE to shoot.\nMushrooms: They are poisonous, but the effect doesn't last long.\nBalloons: Watch for orange balloons in the sky, they mark the location of mile high coin strings.\n\nACHIEVEMENTS\nEach level has a list of tricky achievements. How many can you get?\n\nLEVEL X\nYou need to play level 1-9 at least once to unlock this bonus level.";

    /// <summary>
    /// Titles are named STR_ACHIVEMENT_TITLE_level_index, with levels 1 to 10 and indexes 1 to 5,
    /// spelled exactly as written here. Indexes 1 to 3 carry the same three titles in every level;
    /// only 4 and 5 differ.
    /// </summary>
    public static string STR_ACHIVEMENT_TITLE_1_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_1_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_1_3 = "Perfect Timing";
    public static string STR_ACHIVEMENT_TITLE_1_4 = "Coin String";
    public static string STR_ACHIVEMENT_TITLE_1_5 = "Bomb Pins";

    public static string STR_ACHIVEMENT_TITLE_2_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_2_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_2_3 = "Perfect Timing";
    public static string STR_ACHIVEMENT_TITLE_2_4 = "3 Coin Strings";
    public static string STR_ACHIVEMENT_TITLE_2_5 = "Hit the Sheep";

    public static string STR_ACHIVEMENT_TITLE_3_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_3_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_3_3 = "Perfect Timing";
    public static string STR_ACHIVEMENT_TITLE_3_4 = "Raccoon Trees";
    public static string STR_ACHIVEMENT_TITLE_3_5 = "Time Bonus";

    public static string STR_ACHIVEMENT_TITLE_4_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_4_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_4_3 = "Perfect Timing";
    public static string STR_ACHIVEMENT_TITLE_4_4 = "Hover Coins";
    public static string STR_ACHIVEMENT_TITLE_4_5 = "3 Snowmen";


    public static string STR_ACHIVEMENT_TITLE_5_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_5_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_5_3 = "Perfect Timing";
    /// <summary>
    /// Level 5's turkey achievement matches PlayerData.setFrameBonus, which awards an achievement
    /// on a turkey only when the current level is 5.
    /// </summary>
    public static string STR_ACHIVEMENT_TITLE_5_4 = "Turkey";
    public static string STR_ACHIVEMENT_TITLE_5_5 = "Snowmen";


    public static string STR_ACHIVEMENT_TITLE_6_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_6_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_6_3 = "Perfect Timing";
    public static string STR_ACHIVEMENT_TITLE_6_4 = "Lone Coin";
    public static string STR_ACHIVEMENT_TITLE_6_5 = "Ice Steps";


    public static string STR_ACHIVEMENT_TITLE_7_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_7_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_7_3 = "Perfect Timing";
    public static string STR_ACHIVEMENT_TITLE_7_4 = "Strike without Bomb";
    public static string STR_ACHIVEMENT_TITLE_7_5 = "Time Bonus";


    public static string STR_ACHIVEMENT_TITLE_8_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_8_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_8_3 = "Perfect Timing";
    public static string STR_ACHIVEMENT_TITLE_8_4 = "Lone Coin";
    public static string STR_ACHIVEMENT_TITLE_8_5 = "Double Jump";
    
    
    public static string STR_ACHIVEMENT_TITLE_9_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_9_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_9_3 = "Perfect Timing";
    public static string STR_ACHIVEMENT_TITLE_9_4 = "Mushrooms";
    public static string STR_ACHIVEMENT_TITLE_9_5 = "Volcano Coins";
    

    public static string STR_ACHIVEMENT_TITLE_10_1 = "Perfect Game";
    public static string STR_ACHIVEMENT_TITLE_10_2 = "Collect Coins";
    public static string STR_ACHIVEMENT_TITLE_10_3 = "Perfect Timing";
    public static string STR_ACHIVEMENT_TITLE_10_4 = "Burning Pins";
    public static string STR_ACHIVEMENT_TITLE_10_5 = "All Pickups";

    
    
    
    /// <summary>
    /// Descriptions use the same level_index suffix as the titles, so STR_ACHIVEMENT_DESC_3_4
    /// explains STR_ACHIVEMENT_TITLE_3_4.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_1_1 = "Knock all pins down.";
    /// <summary>
    /// The 90% matches percentCoinCollection, which PlayerData.Start sets to 0.9 for each of levels
    /// 1 to 10; AddCoin then accepts a ratio up to 0.005 below it.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_1_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 1:50 is 110 seconds, the timeToBeat that PlayerData.Start sets for level 1; the text and the
    /// number are separate literals and do not update each other.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_1_3 = "Complete timed mode in under 1:50.";
    public static string STR_ACHIVEMENT_DESC_1_4 = "Collect a complete string of coins.";
    /// <summary>
    /// PlayerData records bomb use for each pin set in explosionUsedOnPins, which ResetLevelData
    /// clears.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_1_5 = "Use a bomb to get a strike.";



    public static string STR_ACHIVEMENT_DESC_2_1 = "Knock all pins down.";
    public static string STR_ACHIVEMENT_DESC_2_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 1:55 is 115 seconds, the level 2 timeToBeat.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_2_3 = "Complete timed mode in under 1:55.";
    public static string STR_ACHIVEMENT_DESC_2_4 = "Collect 3 complete string of coins.";
    /// <summary>
    /// PlayerData keeps sheepHitCount, which ResetLevelData zeroes when a level starts.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_2_5 = "Hit all the sheep in the level.";
    
    
    public static string STR_ACHIVEMENT_DESC_3_1 = "Knock all pins down.";
    public static string STR_ACHIVEMENT_DESC_3_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 2:10 is 130 seconds, the level 3 timeToBeat.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_3_3 = "Complete timed mode in under 2:10.";
    public static string STR_ACHIVEMENT_DESC_3_4 = "Enter all Raccoon trees in the level.";
    /// <summary>
    /// AddPoints turns each point into 0.005 seconds of time bonus, so 20 seconds takes 4,000
    /// points (20 / 0.005).
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_3_5 = "Get a time bonus of at least 20 secs.";


    public static string STR_ACHIVEMENT_DESC_4_1 = "Knock all pins down.";
    public static string STR_ACHIVEMENT_DESC_4_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 1:40 is 100 seconds, the level 4 timeToBeat.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_4_3 = "Complete timed mode in under 1:40.";
    public static string STR_ACHIVEMENT_DESC_4_4 = "Pickup all hovering coins.";
    public static string STR_ACHIVEMENT_DESC_4_5 = "Hit the last 3 Snowmen.";

    
    public static string STR_ACHIVEMENT_DESC_5_1 = "Knock all pins down.";
    public static string STR_ACHIVEMENT_DESC_5_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 1:50 is 110 seconds, the level 5 timeToBeat.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_5_3 = "Complete timed mode in under 1:50.";
    /// <summary>
    /// PlayerData.IsTurkey is true only when turkeyCounter is a positive multiple of 3, so after
    /// the third consecutive bonus frame the next turkey comes at the sixth, not the fourth.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_5_4 = "Get 3 strikes in a row for a Turkey.";
    public static string STR_ACHIVEMENT_DESC_5_5 = "Hit all Snowmen.";
    
    
    public static string STR_ACHIVEMENT_DESC_6_1 = "Knock all pins down.";
    public static string STR_ACHIVEMENT_DESC_6_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 1:40 is 100 seconds, the level 6 timeToBeat.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_6_3 = "Complete timed mode in under 1:40.";
    public static string STR_ACHIVEMENT_DESC_6_4 = "Pickup the lone coin.";
    public static string STR_ACHIVEMENT_DESC_6_5 = "Pickup all coins on ice steps.";
    
    
    public static string STR_ACHIVEMENT_DESC_7_1 = "Knock all pins down.";
    public static string STR_ACHIVEMENT_DESC_7_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 1:25 is 85 seconds, the level 7 timeToBeat.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_7_3 = "Complete timed mode in under 1:25.";
    public static string STR_ACHIVEMENT_DESC_7_4 = "Strike on 5th pin set without using a bomb.";
    /// <summary>
    /// 15 seconds of time bonus equals 3,000 points at 0.005 seconds per point.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_7_5 = "Get a time bonus of at least 15 secs.";
    
    
    public static string STR_ACHIVEMENT_DESC_8_1 = "Knock all pins down.";
    public static string STR_ACHIVEMENT_DESC_8_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 1:25 is 85 seconds, the level 8 timeToBeat.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_8_3 = "Complete timed mode in under 1:25.";
    public static string STR_ACHIVEMENT_DESC_8_4 = "Pick up the lone coin in last lava field.";
    public static string STR_ACHIVEMENT_DESC_8_5 = "Pickup all coins on the double jump.";
    
    
    public static string STR_ACHIVEMENT_DESC_9_1 = "Knock all pins down.";
    public static string STR_ACHIVEMENT_DESC_9_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 2:05 is 125 seconds, the level 9 timeToBeat.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_9_3 = "Complete timed mode in under 2:05.";
    public static string STR_ACHIVEMENT_DESC_9_4 = "Collect all Mushrooms.";
    public static string STR_ACHIVEMENT_DESC_9_5 = "Pickup all coins in the Volcano.";
    
    
    public static string STR_ACHIVEMENT_DESC_10_1 = "Knock all pins down.";
    public static string STR_ACHIVEMENT_DESC_10_2 = "Collect 90% of the coins in the level.";
    /// <summary>
    /// 1:50 is 110 seconds, the level 10 timeToBeat.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_10_3 = "Complete timed mode in under 1:50.";
    public static string STR_ACHIVEMENT_DESC_10_4 = "Knock 8 pins over the edge.";
    /// <summary>
    /// PlayerData.usePickupCount is zeroed by ResetLevelData and again by SetRespawn each time the
    /// ball respawns.
    /// </summary>
    public static string STR_ACHIVEMENT_DESC_10_5 = "Use all pickups in level without going over the edge.";
}
