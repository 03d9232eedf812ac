/*
 * String constants for the chat SDK bridge: command names, event names and relation codes. SdkTool
 * passes some of them through its callChatSdk call and compares incoming chat events against
 * others.
 */
using UnityEngine;

public class ChatData
{
    /// <summary>
    /// Action names for chat screen events, stored as plain strings so they can be compared with or
    /// sent as SDK text.
    /// </summary>
    public static string ACTION_press_back = "press_back";
    public static string ACTION_click_back_to_game = "click_back_to_game";
    public static string ACTION_click_add_friend = "click_add_friend";
    public static string ACTION_click_user_head_in_chat_list = "click_user_head_in_chat_list";
    public static string ACTION_click_user_head_in_user_info = "click_user_head_in_user_info";
    public static string ACTION_click_user_head_in_group_info = "click_user_head_in_group_info";
    public static string ACTION_record_voice_start = "record_voice_start";
    public static string ACTION_record_voice_end = "record_voice_end";
    public static string ACTION_play_voice_start = "play_voice_start";
    public static string ACTION_play_voice_end = "play_voice_end";

    /// <summary>
    /// SdkTool.CALLBACK_chat_event compares each incoming event string with this value; on a match
    /// it turns on the new-chat marker in loginView.
    /// </summary>
    public static string showRed = "showRed";
    public static string onShowRed = "onShowRed";

    public static string login = "login";

    /// <summary>
    /// Sub-command passed as the first argument of callChatSdk by SdkTool.updateRelation, followed
    /// by a "roleId___type" payload built from one of the RelationType codes below.
    /// </summary>
    public static string updateUser = "updateUser";
    public static string updateRelation = "updateRelation";
    public static string chatTo = "chatTo";
    public static string show = "show";
    public static string hide = "hide";
    public static string hideKeepCache = "hideKeepCache";
    /// <summary>
    /// Command names sent to the chat SDK as plain text. The relation codes that follow are also
    /// digit strings, so they join into SdkTool.link payloads unchanged.
    /// </summary>
    public static string setConfig = "setConfig";
    public static string showTitleMenuButton = "showTitleMenuButton";

    /// <summary>
    /// 关注某人
    /// </summary>
    public static string RelationType_FOLLOW = "1";

    /// <summary>
    /// 取消关注某人
    /// </summary>
    public static string RelationType_UNFOLLOW = "2";

    /// <summary>
    /// 屏蔽某人
    /// </summary>
    public static string RelationType_UP = "3";

    /// <summary>
    /// 添加某人到黑名单
    /// </summary>
    public static string RelationType_BLACK = "4";

    /// <summary>
    /// 从黑名单里移除某人
    /// </summary>
    public static string RelationType_UNBLACK = "5";
};
