/*
 * A developer-only helper. In Update, holding Left Shift and pressing a letter key runs a
 * shortcut: open the rank panel, play a sound, raise the local Division, recolor the plot map
 * ranges, or toggle the test pause flag. OnGUI draws IMGUI buttons only when Drive.isInnerPlayer
 * is set. The gui flag switches between a collapsed button showing the server version and an
 * expanded list of SDK calls above the log text. Five share buttons are drawn in both states.
 */
using UnityEngine;

public class Test : MonoBehaviour {
    /// <summary>
    /// Shown as a label at the bottom of the expanded panel. Being public and static, it can be
    /// written from outside this component.
    /// </summary>
    public static string log = "log:\n";
    /// <summary>
    /// When false, only the versioned "open" button is shown. The "close" button sets it back to
    /// false.
    /// </summary>
    bool gui=false;
    public int cont=1;
    void Awake() {
    }
    void Update() {
        // GetKeyDown is true only on the frame a key goes down, so each shortcut fires once per
        // press. If several keys go down in the same frame, all of their shortcuts run in order.
        if (Input.GetKey(KeyCode.LeftShift)) {
            // While a match is running, every shortcut is ignored, even with Shift held.
            if (ToolDefine.isInGame) return;
            if (Input.GetKeyDown(KeyCode.A)) {
                BasePanel.showPanel(RankView.loadPanelVo, null, true, null);
            }
            if (Input.GetKeyDown(KeyCode.S)) { 
                SoundMgr.PlayAudio(2);
            }
            if (Input.GetKeyDown(KeyCode.D)) {
                // Changes only the locally held info; each press adds one.
                Singleton<SelfInfoModel>.GetInstance().infoData.Division += 1;
            }
            if (Input.GetKeyDown(KeyCode.F)) {
                SoundMgr.PlayAudio(4);
            }
            if (Input.GetKeyDown(KeyCode.C)) {//土地是绿色
                Singleton<PlatMapModel>.GetInstance().GreenRange();
            }
            if (Input.GetKeyDown(KeyCode.P)) {// 可放范围都变绿，方便摆置
                Singleton<PlatMapModel>.GetInstance().GetAllRange();
            }
            if (Input.GetKeyDown(KeyCode.M)) {//土地是红色
                Singleton<PlatMapModel>.GetInstance().RedRange();
            }
            if (Input.GetKeyDown(KeyCode.N)) {
                Singleton<PlatMapModel>.GetInstance().TestPos(0, 0);
            }
            if (Input.GetKeyDown(KeyCode.W)) {
                // A plain toggle, so pressing it twice restores the previous pause state.
                ToolDefine.testPause = !ToolDefine.testPause;
            }
        }
    }
void OnGUI()
	{
		// Players who are not inner players get no IMGUI at all, not even the share buttons.
		if (Drive.isInnerPlayer){
			if(gui)
			{
                if (GUILayout.Button("close"))
                {
                    gui = false;
                }
				if(GUILayout.Button("chatTo\n"))
				{
					string str=SdkTool.link("title","描述","www.hao123.com",string.Empty);
					SdkTool.callSdk("callShareSdk","share1",str);
				}
				if(GUILayout.Button("login"))
				{
                    // Reads uid and oauth_data from SceneController.user, so the user must already
                    // be filled in by login before this button is pressed.
                    SdkTool.callSdk("callChatSdk", "login", SdkTool.link(SceneController.user.uid, "1", "roleName", "1", SceneController.user.oauth_data, "1", "nick", "0", "1"));
				}
				if(GUILayout.Button("high"))
				{
                    SdkTool.callSdk("callChatSdk", ChatData.setConfig, SdkTool.link("showTitleMenuButton", "false"));
				}
				if(GUILayout.Button("show"))
				{
					SdkTool.callSdk("callChatSdk","show",string.Empty);
				}
				if(GUILayout.Button("hide"))
				{
					SdkTool.callSdk("callChatSdk","hide",string.Empty);
				}
				if(GUILayout.Button("hideKeepCache"))
				{
					SdkTool.callSdk("callChatSdk","hideKeepCache",string.Empty);
				}	
				if(GUILayout.Button("Web\nCam"))
				{
					Application.RequestUserAuthorization(UserAuthorization.WebCam);						
				}
				if(GUILayout.Button("takePhoto\n"))
				{
					SdkTool.callSdk("takePhoto","takePhoto22223","/mnt/sdcard/Android/data/com.ralsalia.union");
				}
				if(GUILayout.Button("takeSave\n"))
				{
					SdkTool.callSdk("takeSave","takePhoto22223","/mnt/sdcard/Android/data/com.ralsalia.union");
				}
				if(GUILayout.Button("uploadImage\n"))
				{
					SdkTool.callSdk("uploadImage","/sdcard/test/icon.png");
				}
				GUILayout.Label(log);
			}
			else
			{
                // The server version goes on the first line of the button label and "open" after a
                // blank line.
                if (GUILayout.Button("ver." + Global.serverVersion + "\n\nopen"))
				{
					gui=true;
				}
			}

            // These buttons sit outside the gui check, so they appear whether the panel is
            // collapsed or expanded.
            if (GUILayout.Button("\n\n1----------------------"))
            {
                SdkShare.Share(string.Empty);
            }

            if (GUILayout.Button("\n\n2----------------------"))
            {
                SdkShare.ShareImage1(string.Empty,string.Empty,string.Empty,string.Empty);
            }

            if (GUILayout.Button("\n\n3----------------------"))
            {
                // The three ShareImage2 buttons differ in their boolean pair: false/false here,
                // then true/false and true/true.
                SdkShare.ShareImage2("name", "rank_number", "points",false,false);
            }

            if (GUILayout.Button("\n\n4----------------------"))
            {
                SdkShare.ShareImage2("1", "2", "3", true, false);
            }

            if (GUILayout.Button("\n\n5----------------------"))
            {
                SdkShare.ShareImage2("1", "2", "3", true, true);
            }

		}
	}
}
