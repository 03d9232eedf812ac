/*
 * The persistent root UI object. Awake registers it as UIMgr.UI, keeps it across scene loads,
 * attaches the Test and Loader components, sets the audio volume, shows the loading panel and
 * starts loading the asset bundle manifest. manifCb stores the manifest, loads the entries in
 * noDependList, runs the resource init and opens the login view. Each frame, Update starts the SDK
 * login once the network first connects, forwards Escape to the SDK and repositions the floating
 * joystick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class UIMgr : MonoBehaviour {
    /// <summary>
    /// The largest distance, in virtual screen units, allowed between the joystick center and the
    /// finger before the center is dragged along behind it.
    /// </summary>
    public const float distane = 80;
    public static UIMgr UI;
    // 用于更新系统主体
    public static Loader loader;
    public static Test test;
    public Touch touch;
    private bool setCenter;
    private static UnityStandardAssets.ImageEffects.Grayscale gray;
    public static Queue<long> temp = new Queue<long>();
    /// <summary>
    /// Makes sure firstConnectInit runs only once per run of the app.
    /// </summary>
    public static bool firstConnect = false;
    /// <summary>
    /// Makes accountInfoBack do its work only on the first call.
    /// </summary>
    public static bool accountInfo = false;
    void Awake() {
		UI = this;
		Singleton<SceneController>.GetInstance();
		Application.targetFrameRate = 30;
	
		// Because the object survives scene loads, the static UI, test and loader references stay
		// valid afterwards.
		DontDestroyOnLoad(gameObject);
		test = gameObject.AddComponent<Test>();
		SoundMgr.source = gameObject.GetComponent<AudioSource>();
		SoundMgr.source.volume = Singleton<SetSoundModel>.GetInstance().gameSound;
		loader = gameObject.AddComponent(System.Type.GetType("Loader")) as Loader;
		LoadPanelVo vo = new LoadPanelVo(LoadingView.CLASS_NAME, LoadingView.CLASS_NAME, Vector3.zero);
		bool isSub = true;
		ArrayList arr = new ArrayList();
		arr.Add(1);
		arr.Add(2);
		BasePanel.showPanel(vo, null, isSub, arr);
		// Nothing else is loaded until manifCb runs, since the other loads depend on the manifest
		// it sets.
		ResMgr.Load(new LoaderInfo(UrlConst.getMainUrl("abres"), manifCb));
    }

    private void manifCb(LoaderInfo LoaderInfo = null) {
        // The manifest has to be pulled out before Unload(false), which frees the bundle but keeps
        // objects already loaded from it.
        ResMgr.abM = LoaderInfo.www.assetBundle.LoadAsset("AssetBundleManifest") as AssetBundleManifest;
		LoaderInfo.www.assetBundle.Unload(false);
        foreach (LoaderInfo info in ResMgr.noDependList) {           
            ResMgr.Load(info);
		}
		// Configs, textures, effects and equipment are set up before the login view opens, so it
		// can use them.
		init();
		LoadPanelVo vo = new LoadPanelVo("loginview", loginView.CLASS_NAME, Vector3.zero,false);
		BasePanel.showPanel(vo, null, true);
    }

    private void fontCB(LoaderInfo LoaderInfo = null) {
        Object obj = LoaderInfo.asset;
    }

    private void wordCB(LoaderInfo data = null) {
        TextAsset txt = data.asset as TextAsset;
        // Splits on the '、' character, so "a、b、c" gives three entries.
        WordTool.word = txt.text.Split('、');
    }

    private void init() {
        LoadConfig.InitModel();
        LoadTexture.InitUiRes();
        LoadMaterial.Init();
        LoadEffect.InitEffect();
        LoadEquip.InitEquip();
		LoadTexture.InitTexture ();
        SoundMgr.playSound("bgyy", true);
    }

    public void setPanelActive(bool visible, bool destory = false) {
        // Passing true includes inactive children. When destory is true, each panel is destroyed
        // and visible is ignored.
        foreach (Transform trans in GetComponentsInChildren<Transform>(true)) {
            BasePanel panel = trans.GetComponent<BasePanel>();
            if (panel != null) {
                if (destory) {
                    panel.destoryPanel();
                }
                else {
                    panel.SetPanelActive(visible);
                }
            }
        }
    }

    public void showPanel() {
    }

    //要结束时销毁socket连接
    private void OnDestroy() {
        NetMgr.GetInstance().disconnect();
    }

    void Update() {
        // Checked every frame until the first successful connection. NetMgr.Instance must already
        // exist.
        if (!firstConnect && NetMgr.Instance.isConnect()) {
            firstConnect = true;
            firstConnectInit();
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
			SdkTool.callSdk("onKeycodeBack");
            
        }
		joyMove ();
    }
	void joyMove(){
			bool isTouch = false;
			if (TouchStickCtrs.joy != null) {
				Vector2 pos = Input.mousePosition;			
				Touch[] ts = Input.touches;
				foreach (Touch t in ts) {
					if (t.position.x < Screen.width / 2) {
                        if (t.position.y > Screen.height / 8) {
                            touch = t;
						    isTouch = true;
						    pos = t.position;
						    break;
                        }
					}
				}
                // The input must be in the left half and above the bottom eighth of the screen. On
                // a 1920x1080 screen that means x below 960 and y above 135. With no touches, the
                // mouse position is used instead.
                if ((isTouch || ts.Length == 0) && pos.x < Screen.width / 2 && pos.y > Screen.height / 8) {
				    // Scales into virtual screen coordinates and flips y, so the origin moves from
				    // the bottom to the top.
				    Vector2 newPos = new Vector2(pos.x / VirtualScreen.xRatio, VirtualScreen.height - pos.y / VirtualScreen.yRatio);
                    if (Input.GetMouseButtonDown(0) || isTouch && touch.phase == TouchPhase.Began) {
                            setCenter = true;
                            TouchStickCtrs.joy.RestrictArea = true;
                            TouchStickCtrs.joy.JoyAnchor = EasyJoystick.JoystickAnchor.None;
                            TouchStickCtrs.joy.JoystickPositionOffset = newPos;
                    }
				if (Input.GetMouseButton(0) && setCenter) {
					float dis = Vector2.Distance (TouchStickCtrs.joy.JoystickPositionOffset, newPos);
					// With distane 80 and the finger 100 away, dir is delta*20/100. The center
					// moves 20 toward the finger, leaving it exactly 80 away.
					if (dis - distane > 0) {
						Vector2 dir = (newPos - TouchStickCtrs.joy.JoystickPositionOffset) * (dis - distane) / dis;
						TouchStickCtrs.joy.JoystickPositionOffset += dir;
					}
				}
			}
				// On release, the joystick goes back to the lower-left anchor and its default
				// offset from TouchStickCtrs.
				if (isTouch) {
					if (touch.phase == TouchPhase.Ended) {
						setCenter = false;
						TouchStickCtrs.joy.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
						TouchStickCtrs.joy.JoystickPositionOffset = TouchStickCtrs.JoystickPositionOffset;
					}
				} else {
					if (Input.GetMouseButtonUp (0)) {
						setCenter = false;
						TouchStickCtrs.joy.JoyAnchor = EasyJoystick.JoystickAnchor.LowerLeft;
						TouchStickCtrs.joy.JoystickPositionOffset = TouchStickCtrs.JoystickPositionOffset;
					}
				}
			}
	}

    /// <summary>
    /// Also turns the fight view's red effect black or back when a FightView exists. Returns the
    /// grayscale component it toggled.
    /// </summary>
    public static UnityStandardAssets.ImageEffects.Grayscale setGray(bool bo) {
	
		// The effect is added once; later calls reuse the one on the camera.
		gray = Camera.main.gameObject.GetComponent<UnityStandardAssets.ImageEffects.Grayscale>();
		if(gray==null)
		{
			gray = Camera.main.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Grayscale>();
	
		}
		gray.enabled = bo;
		if(FightView.Instance)
		{
			FightView.Instance.redEffect.setBlack(bo);
		}
		return gray;
    }
    //其他都初始化完毕，过两秒后执行sdk登录
    public static void firstConnectInit() {
        Singleton<SceneController>.GetInstance().sdkLogin(SdkTool.u);
    }

    public static void accountInfoBack() {
        // Later calls return at once, so the loading view closes and the lists are requested only
        // once.
        if (accountInfo) { return; }
        accountInfo = true;
        LoadingView.close();
        // roleId must be numeric text, or int.Parse throws and the friend and mail requests below
        // are never sent.
        SceneController.GetStatisInfo(int.Parse(SceneController.user.roleId));
        SceneController.friendList();
        SceneController.mailList();
    }
}
