/*
 * Bridges the game to the Android activity and takes its callbacks. Outgoing calls go through
 * callSdk, which looks up UnityPlayer.currentActivity and invokes a Java method by name; off
 * Android they do nothing or return default values. Incoming messages arrive as single-string
 * public methods on this component, and their fields are joined with "___". On each frame, Update
 * waits for a network connection, an answered app-version check and a drive step other than X. It
 * then sends client info and asks the SDK to log in. callback_login or callback_switchUser parses
 * the user string into the shared static SdkUser u and forwards it to SceneController.
 */
using UnityEngine;

using System.Collections.Generic;

public class SdkTool : MonoBehaviour {

    public const string getSYChannel = "getSYChannel";

    private const string getRawFNPid = "getRawFNPid";
    private const string getRawFNPTag = "getRawFNPTag";

    public const string accountInfo = "accountInfo";
    public const string callChatSdk = "callChatSdk";
    public const string API_4399SenselessAccountSetFunc = "API_4399SenselessAccountSetFunc";
    public const string checkAppVersion = "checkAppVersion";

    public const string log = "log";
    public const string login = "login";
    public const string switchUser = "switchUser";
    public const string onKeycodeBack = "onKeycodeBack";
    public const string getDeviceID = "getDeviceID";
    public const string getPhoneName = "getPhoneName";
    public const string getIMSI = "getIMSI";

    /// <summary>
    /// Field separator used both by link and by the callback parsers. A value that itself contains
    /// "___" shifts every later field.
    /// </summary>
    public const string split = "___";

    /// <summary>
    /// Array form of the separator for the string.Split overload used in getShareUrl.
    /// </summary>
    static public string [] p_split = new string[]
    {
        "___"
    };

    /// <summary>
    /// Per-instance latch so Update sends the client log and the login request at most once.
    /// </summary>
    private bool initLog = false;

    /// <summary>
    /// Last user parsed by gameLogin. The three-field callback form reads platformId from it, so a
    /// four-field login must have set it first.
    /// </summary>
    public static SdkUser u;

    private void Awake()
    {
        // Passes this GameObject's name to the activity, which the callback methods below receive
        // their string arguments through.
        SdkTool.callSdk("setDefaultCallbackGameObj", name);

        string temp = Test.log;

        // Records the current update-check result and drive step in the diagnostic log at startup.
        Test.log = temp + "callback_checkAppVersion:" + DriveSdkTool.checkAppUpdateResult +
            "Drive.step:" + Drive.step + "\n";
    }

    public static string LOG_LOGIN_FINISH = "0";
    public static string LOG_SELECT_SERVER = "1";
    public static string LOG_CREATE_ROLE = "2";
    public static string LOG_ENTER_GAME = "3";
    public static string LOG_ROLE_LEVEL_UP = "4";


    public static string NETWORK_NO_CONTEXT = "0";
    public static string NETWORK_NO_NETWORK = "1";
    public static string NETWORK_NO_WIFI = "2";
    public static string NETWORK_WIFI = "3";

    /// <summary>
    /// Always writes to the Unity console; inner-player builds also append the message to Test.log
    /// and show it as a tip.
    /// </summary>
    public void showLog(string msg)
    {
        Debug.Log("sdkToolLog--------->>" + msg);

        if (Drive.isInnerPlayer)
        {
            Test.log += "\n" + msg;
            TipsView.showStr(msg);
        }
    }


    /// <summary>
    /// Joins each argument's ToString with "___" and puts no separator before the first. For
    /// example link(12, "1") gives "12___1", and no arguments gives an empty string.
    /// </summary>
    public static string link(params object[] args)
    {
        string s = string.Empty;
        for (int i = 0; i < args.Length; i++)
        {
            if (i != 0)
            {
                s += split;
            }

            s += args[i].ToString();
        }
        return s;
    }



    /// <summary>
    /// Off Android this returns null, because callSdk&lt;string&gt; returns default(string).
    /// </summary>
    public static string FNChannel()
    {
        return SdkTool.callSdk<string>(getSYChannel);
    }

    private static string _FNPTag = string.Empty;
    /// <summary>
    /// Caches the getRawFNPid result in _FNPTag and asks again only while the cache equals
    /// string.Empty. A null result from a non-Android build is kept as is. Inner-player builds
    /// query the SDK again on every read to log the id and tag.
    /// </summary>
    public static string FNPId
    {
        get
        {
            if (_FNPTag == string.Empty)
            {
                _FNPTag = SdkTool.callSdk<string>(getRawFNPid);
            }

            if (Drive.isInnerPlayer)
            {
                Test.log += ("id:" + SdkTool.callSdk<string>(getRawFNPid));
                Test.log += ("tag:" + SdkTool.callSdk<string>(getRawFNPTag));

                TipsView.showStr("tg:" + SdkTool.callSdk<string>(getRawFNPid));
            }
            return _FNPTag;
        }
    }

    /// <summary>
    /// Static guard checked by callSdk, so the login command reaches Android once per process
    /// however many SdkTool instances run.
    /// </summary>
    public static bool sendLogin = false;

    //Android SDK 初始化会启动两次
    //目前可以保证  只能登陆一次
    void sendLog()
    {
        // Sends three entries: device type, device id and phone name, each filled by
        // getClientInfo.
        List<p_client_info> infos = new List<p_client_info>();

        infos.Add(getClientInfo(ClientInfoKey.type, "pc"));
        infos.Add(getClientInfo(ClientInfoKey.did, "pcdid", getDeviceID));
        infos.Add(getClientInfo(ClientInfoKey.name, "pcname", getPhoneName));

        SceneController.sendLog(infos);
    }

    /// <summary>
    /// An empty call name always gives the value "Android", whatever def is. With a call name,
    /// Android reads the value from the SDK and other platforms keep def; for example the did entry
    /// on PC stays "pcdid".
    /// </summary>
    p_client_info getClientInfo(byte type, string def, string call = "")
    {
        p_client_info info = new p_client_info();
        info.key = type;
        info.value = def;


        if (call == string.Empty)
        {
            info.value = "Android";
        }
        else if (Global.isAndroid)
        {
            info.value = SdkTool.callSdk<string>(call);
        }

        return info;
    }

	void Update () {

		if (NetMgr.GetInstance().net.connected()) {
			// All three conditions must hold: connected, checkAppUpdateResult changed from "-1",
			// and the drive step not set to X by a forced-update result.
			if (!initLog && DriveSdkTool.checkAppUpdateResult != "-1" &&
				Drive.step != Drive.DriveStep.X) {
				initLog = true;
				sendLog ();
                SdkTool.callSdk(login);
			}
		}
	}

	/// <summary>
	/// Stores the raw result that Update waits on. Both forced-update outcomes set the drive step
	/// to X, which keeps Update from sending the login.
	/// </summary>
	public void callback_checkAppVersion(string arg){
		DriveSdkTool.checkAppUpdateResult = arg;

		if (arg == DriveSdkTool.CHECK_APP_VERSION_ON_FORCE_UPDATE_LOADING ||
			arg == DriveSdkTool.CHECK_APP_VERSION_ON_CANCEL_FORCE_UPDATE) {

			Drive.step = Drive.DriveStep.X;
		}
	}

	public void callback_login(string user){
		Test.log += ("\nSdkTool-------callback_login:" + user);

		gameLogin (user);
	}

	/// <summary>
	/// Clears connection state and cached one-shot entries, starts a fresh SceneController user and
	/// reconnects before logging the new account in.
	/// </summary>
	public void callback_switchUser(string user){
		Test.log += ("\ncallback_switchUser:" + user + "\n");

		UIMgr.firstConnect = false;
		NetDefines.onlyOneDic.Clear ();

		SceneController.user = new SdkUser ();
		NetMgr.Instance.connect(string.Empty, 0, true);

		gameLogin (user);
	}

    /// <summary>
    /// Four fields map to platformId, userName, uid and ext, for example "p___name___42___x". Three
    /// fields keep the previous platformId. Any other count leaves u unchanged.
    /// </summary>
    public void gameLogin(string user)
    {
        string[] us = user.Split(new string[] { split }, System.StringSplitOptions.None);
        if (us.Length == 4)
        {
            u = new SdkUser();
            u.platformId = us[0];
            u.userName = us[1];
            u.uid = us[2];
            u.ext = us[3];
        }
        else if (us.Length == 3)
        {
            string platformId = u.platformId;

            u = new SdkUser();
            u.platformId = platformId;
            u.userName = us[0];
            u.uid = us[1];
            u.ext = us[2];
        }

        // Without a connection the parsed user is only stored in u.
        if (NetMgr.Instance.isConnect())
        {
            Singleton<SceneController>.GetInstance().sdkLogin(u);
        }
    }

    public void callback_showConfirm(string user)
    {
        Test.log += "callback_showConfirm:" + user + "\n";
    }

    public void RotateSetChangeCallBack(string str)
    {
        Test.log += "RotateSetChangeCallBack:" + str;
    }

    // 网络发生变化
    public void networkChange(string str)
    {
        Test.log += "networkChange:" + str + "\n";
    }

    public void CALLBACK_chat_event(string str)
    {
        Test.log += str;

        // Only the showRed event is acted on, and only while a loginView instance exists.
        if (str == ChatData.showRed && loginView.Instance != null)
        {
            loginView.Instance.newChat(true);
        }
    }

    /// <summary>
    /// Does nothing off Android. A login call passes only the first time, because of sendLogin. The
    /// current activity is looked up again on every call.
    /// </summary>
    public static void callSdk(string methodName, params object[] args)
    {
        if (Global.isAndroid)
        {
            if (methodName == login)
            {
                if (sendLogin)
                {
                    return;
                }

                sendLogin = true;
            }

            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            jo.Call(methodName, args);
        }
    }


    /// <summary>
    /// Off Android this returns default(T), for example null for string.
    /// </summary>
    public static T callSdk<T>(string methodName, params object[] args)
    {
        if (Global.isAndroid)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

            return jo.Call<T>(methodName, args);
        }

        return default(T);
    }

    public void getShareUrl(string p)
    {
        // Expects at least six fields in the order url, two-code icon, full url, icon url, title,
        // desc. Fewer fields throw an index exception.
        string[] ps = p.Split(p_split , System.StringSplitOptions.None);

        SdkShare.url = ps[0];
        
        SdkShare.twoCodeIcon = ps[1];
        SdkShare.fullurl = ps[2];
        SdkShare.iconUrl = ps[3];
        SdkShare.title = ps[4];
        SdkShare.desc = ps[5];

        // Saves the icon only after iconUrl has been updated from this callback.
        IconTool.saveIcon(SdkShare.iconUrl);
    }

    public static void updateRelation(int roleId, string type)
    {
        // For example roleId 12 with RelationType_FOLLOW sends callChatSdk("updateRelation",
        // "12___1").
        SdkTool.callSdk(SdkTool.callChatSdk, ChatData.updateRelation, SdkTool.link(roleId, type));
    }

}

/// <summary>
/// Account and role details for one SDK login; gameLogin fills platformId, userName, uid and ext.
/// </summary>
public class SdkUser
{
    public int id = 0;
    public int roleExp = 0;

    public string platformTag = string.Empty;
    public string platformId = string.Empty;

    public string ext = string.Empty;

    public string uid = string.Empty;
    public string userName = string.Empty;

    public string roleId = string.Empty;
    public string roleName = "我是明星";
    public string roleLevel = string.Empty;

    public string serverId = string.Empty;
    public string serverName = string.Empty;

    public string oauth_data = string.Empty;

    /// <summary>
    /// UnityEngine.Random.Range with int bounds excludes the upper bound, so each new user gets an
    /// icon string from "1" to "5".
    /// </summary>
    public string icon = Random.Range(1, 6).ToString();


    public SdkUser(string uName = "")
    {
        userName = uName;
    }
};
