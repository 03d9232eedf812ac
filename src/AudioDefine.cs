/*
 * Audio settings: an interval of 5 between plays, a play area size, name parts for voice clips and
 * numeric codes for game events.
 */
using UnityEngine;

public class AudioDefine {
    public static float audioCdTime = 5;
    public static float playerAudioLength = 11;
    public static float playerAudioWidth = 6;
    /// <summary>
    /// Always returns the current value of the nan field, so the other string declared below it is
    /// never returned here.
    /// </summary>
    public static string sex
    {
        get
        {
            return AudioDefine.nan;
        }
    }
    public static string nan = "nan";
    public static string nv = "nv";

    public static string audioYuyinName = "yuyin";
    public static string getItem = "getitem";
    /// <summary>
    /// The event codes do not follow declaration order; for example, killrole is 3 and killmonster
    /// is 4.
    /// </summary>
    public static int audionStart = 1;
    public static int audionItem = 5;
    public static int audionJump = 2;
    public static int killmonster = 4;

    public static int audionDead = 6;
    public static int killrole = 3;
}
