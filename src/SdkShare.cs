/*
 * Builds "___"-joined share requests and hands them to the Android side through SdkTool.callSdk
 * under the callShareSdk command. The text fields title, desc, fullurl and url start out holding
 * their own names. SdkTool.getShareUrl replaces them with SDK-supplied values, so Share sends
 * those literal names if it runs before that callback.
 */
using UnityEngine;

public class SdkShare
{
    public static string key_action = "1";

    public const string ShareIcon = "icon.jpg";
    /// <summary>
    /// With no icon given, the share thumbnail is icon.jpg on the SD card; that path is also kept
    /// in thumbPath.
    /// </summary>
    public static void Share(string icon = "")
    {
        if (icon == string.Empty)
        {
            thumbPath = Global.getSDCardURL(ShareIcon);
            icon = thumbPath;
        }

        string link = SdkTool.link(title, desc, fullurl, icon);

        SdkTool.callSdk(callShareSdk, "share3", link);
    }

    /// <summary>
    /// Sends alternating key/value pairs for a personal-centre share image, with the SD-card icon
    /// as the head.
    /// </summary>
    public static void ShareImage1(string name = "" , string mvp = "" , string kill = "" , string winning = "")
    {
        string icon = Global.getSDCardURL(ShareIcon);

        string link = SdkTool.link("action", "msj_personal_center", "name", name, "mvp", mvp, "kill", kill, "winning", winning, "head", icon);

        SdkTool.callSdk(callShareSdk, createShareImage, link);
    }

    /// <summary>
    /// Sends key/value pairs for a match-result share image; best and other each append a flag key
    /// with an empty value.
    /// </summary>
    public static void ShareImage2(string name = "name" , string rank_number = "rank_number" , string points = "points" , bool best = false , bool other = false)
    {
        string icon = Global.getSDCardURL(ShareIcon);

        string link = SdkTool.link("action", "msj_game", "head", icon, "name", name, "rank_number", rank_number, "points", points);
        if (best)
        {
            // Re-linking the joined string adds "___best_rank___" at the end. For example
            // "...points___120" becomes "...points___120___best_rank___".
            link = SdkTool.link(link, "best_rank", "");
        }
        if (other)
        {
            link = SdkTool.link(link, "others_rank", "");
        }

        SdkTool.callSdk(callShareSdk, createShareImage, link);
    }

    public static string callShareSdk = "callShareSdk";
    public static string createShareImage = "createShareImage";
    public static string getShareUrl = "getShareUrl";
    public static string share3 = "share3";

    /// <summary>
    /// Replaced by SdkTool.getShareUrl with the six fields the SDK returns.
    /// </summary>
    public static string url = "url";
    public static string fullurl = "fullurl";
    public static string title = "title";
    public static string desc = "desc";
    public static string iconUrl = "iconUrl";

    /// <summary>
    /// Set from the second field of the getShareUrl callback.
    /// </summary>
    public static string twoCodeIcon = string.Empty;

    public static string thumbPath = string.Empty;
};
