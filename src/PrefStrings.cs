/*
 * Holds short key strings, such as "a" and "hst", naming entries for achievements, both high score
 * tables, the level, audio settings, level completion and a local score and name; the fields are
 * public static and not readonly.
 */
using System;

[Serializable]
public class PrefStrings
{
    public static string PREF_ACHIEVEMENTS = "a";
    public static string PREF_HIGH_SCORE_REGULAR = "hsr";
    public static string PREF_HIGH_SCORE_TIMED = "hst";
    public static string PREF_LEVEL = "l";
    public static string PREF_MUSIC = "m";
    public static string PREF_SOUND_EFFECTS = "sf";
    public static string PREF_VOLUME = "v";

    public static string PREF_LEVEL_COMPLETE = "lcomp";
    public static string PREF_LOCAL_SCORE = "locScore";
    public static string PREF_LOCAL_NAME = "locName";

}
