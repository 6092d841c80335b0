/*
 * Holds PlayerPrefs key names as static strings and wraps record reads and writes under composed
 * keys. Numbered records use "chapter-group-index" keys such as "2-5-17", string records use the
 * shorter "group-index", and the mode arrays are indexed by a GameMode cast to int, in the order
 * Endless, Time, Multi, Hundred, Bounce.
 */
using System.Text;
using UnityEngine;
public class RecordData
{
    public static bool HasRecord(string prefix, int group, int index)
    {
        // prefix takes the chapter position, so HasRecord("2", 5, 17) checks the key SetRecord(2,
        // 5, 17, v) writes.
        return PlayerPrefs.HasKey(prefix + "-" + group + "-" + index);
    }
    public static void SetRecord(int chapter, int group, int index, int value)
    {
        // An out-of-range chapter (1-3), group (1-8) or index (1-250) returns without writing;
        // GetRecord has no such check and returns defaultValue, -1 unless given, for a missing
        // key.
        if (chapter < 1 || chapter > 3)
            return;
        if (group < 1 || group > 8)
            return;
        if (index < 1 || index > 250)
            return;
        PlayerPrefs.SetInt(chapter + "-" + group + "-" + index, value);
    }
    public static int GetRecord(int chapter, int group, int index, int defaultValue = -1)
    {
        return PlayerPrefs.GetInt(chapter + "-" + group + "-" + index, defaultValue);
    }
    public static void SetVoice(int value)
    {
        PlayerPrefs.SetInt(Voice, value);
    }
    public static int GetVoice()
    {
        // An unset key reads as 0.
        return PlayerPrefs.GetInt(Voice);
    }
    public static void SetRecordString(int group, int index, string value)
    {
        // Two-part key, so SetRecordString(5, 17, s) writes "5-17", a different key from any
        // three-part numbered record.
        string key = group + "-" + index;
        PlayerPrefs.SetString(key, value);
    }
    public static string GetRecordString(int group, int index, string defaultValue = "")
    {
        string key = group + "-" + index;
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static string Launched = "Launched";
    public static string PlayedTutorial = "PlayedTutorial";
    public static string CurTutorial = "CurTutorial";
    public static string Voice = "Voice";
    public static string StarCount = "StarCount";
    public static string ImproveLv = "ImproveLv";
    public static string ImproveExp = "ImproveExp";

    public static string[] ModeLevels =
    {
        "EndlessLevel" , "TimeLevel" , "MultiLevel" ,"HundredLevel" , "BounceLevel"
    };
    public static string[] ModeExps =
    {
        "EndlessExp" , "TimeExp" , "MultiExp" ,"HundredExp" , "BounceExp"
    };
    public static string StoreBall = "StoreBall";
    public static string StoreBoard = "StoreBoard";
    public static string Comment = "Comment";

    public static string BeCrazy = "BeCrazy";
    public static string PopPPT = "popPPT";
    /// <summary>
    /// Ten ascending values, indexes 0 to 9.
    /// </summary>
    public static int[] LevelExp = new int[]{ 450, 1125, 2812, 7032, 17578, 43945, 109864, 274659, 686646, 1500000 };
}
