/*
 * Drives the login and main-menu panel. initUI finds the child objects by path, wires the click
 * handlers, fills two dropdowns that pick the scene and the server, and restores the saved game
 * name. StartTime handles clicks on the start, random-name and mail buttons. StartLink and
 * CloseLink switch the panel between matching and idle by setting isLink, matchflag and the wait
 * timer, and by choosing which of the three wait buttons is shown. OnUpdate moves the timer
 * forward and sends the name once the name field loses focus. The static helpers reach the live
 * panel through Instance and do nothing until initUI has set it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class loginView : BasePanel
{
    #region//登录界面
    /// <summary>
    /// Assigned at the start of initUI. Every static helper here checks it for null and returns, so
    /// calls made before the panel is built are ignored.
    /// </summary>
    public static loginView Instance;
	public static String CLASS_NAME = "loginView";
    public GameObject mailRed { get; set; }
    public GameObject loginBtn { get; set; }
    private GameObject _loginCanvas;
    private Transform _login;
    private GameObject _timeObj;
    /// <summary>
    /// Gates RefreshTime. StartLink sets it to true, and CloseLink and EnterSceneHide set it back
    /// to false.
    /// </summary>
    private bool isStartWaitTime = false;
    private GameObject _loginPanel;
    /// <summary>
    /// Idle start button. CloseLink(0) shows it, and StartLink hides it for every match type.
    /// </summary>
    public GameObject _waitBtnObj;
    /// <summary>
    /// Wait button shown while matching with type 1 or 3.
    /// </summary>
    public GameObject _waitBtnObj1;
    /// <summary>
    /// Wait button shown while matching with type 2, or while idle after CloseLink(1).
    /// </summary>
    public GameObject _waitBtnObj2;
    private GameObject _LastTimeObj;
    private GameObject _nameText;
    private GameObject _mailBtn;
    private GameObject _randomBtnObj;
    private Image _loginBackImg;
    private InputField uid;
    private GameObject _waitDesc;
    private Text uidText;
    private Text _waitText;
    private Text _tipText;
    private Text _timeLast;
    private Text _needTime;
    private InputField filed;

    /// <summary>
    /// 时间的长短
    /// </summary>
    private float timeLast = 0;
    /// <summary>
    /// 是否连接
    /// </summary>
    public bool isLink = false;
    private bool run = false;
    /// <summary>
    /// Target of connect(). The server dropdown, the Android branch of connect() and the "server"
    /// PlayerPrefs setting can each overwrite it.
    /// </summary>
    private static string ip = "172.16.11.79";
    private static int port = 10001;
    /// <summary>
    /// Used by loginHd at most once on non-Android builds. loginHd sets its name and then sets it
    /// to null, so later logins do nothing and initUI hides the login button and uid field.
    /// </summary>
    private static SdkUser pc_temp_user = new SdkUser(string.Empty);

    #region 邀请队友相关控件
    private Transform headPanel;
    private Button headBtn;
    private Button barBtn;
    private Image headImg;
    private Text headName;
    private Text headLv;
    public Transform division { get; set; }
    private Image expImage;
    private Dropdown serverList;
    private Dropdown mapList;
    private Transform inviteObj;
    private TeamInvitePanel invitePanel;
    private Transform inviteTipsObj;
    #endregion
    #region 主菜单相关控件

    private Button guideBtn;
    private Button chatBtn;
    private GameObject chatRed;
    public GameObject guideRed { get; set; }
    private GameObject friendRed;
    private Button setBtn;

    /// <summary>
    /// 1:乱斗  2: 团战
    /// </summary>
    public int matchflag = 0;
    /// <summary>
    /// Holds the name field's focus from the previous frame, so OnUpdate sends the name exactly
    /// once when focus is lost.
    /// </summary>
    private bool isFocusInput = false;
    #endregion

    /// <summary>
    /// Order matters here. Instance must be set before InitGameName reads it. _waitText, _timeObj
    /// and filed must be assigned before InitInvitePanel, because its SetTeamMatchVis(false) can
    /// call CloseLink, which uses all three.
    /// </summary>
    public override void initUI()
    {
        Instance = this;
        _loginCanvas = transform.Find("loginView").gameObject;
        _timeObj = _loginCanvas.transform.Find("login/Time").gameObject;
        _loginPanel = _loginCanvas.transform.Find("Panel").gameObject;
        _login = _loginCanvas.transform.Find("login");
        loginBtn = _loginCanvas.transform.Find("login/loginBtn").gameObject;
        _waitBtnObj = _loginCanvas.transform.Find("login/waitBtn").gameObject;
        _waitBtnObj1 = _loginCanvas.transform.Find("login/waitBtn1").gameObject;
        _waitBtnObj2 = _loginCanvas.transform.Find("login/waitBtn2").gameObject;
        _waitDesc = _loginCanvas.transform.Find("login/waitBtn/waitText").gameObject;
        _randomBtnObj = _loginCanvas.transform.Find("login/randomBtn").gameObject;
        _mailBtn = _loginCanvas.transform.Find("login/mailBtn").gameObject;

        _nameText = _loginCanvas.transform.Find("login/InputField").gameObject;
        uid = _loginCanvas.transform.Find("login/InputField2").gameObject.GetComponent<InputField>();
        mapList = _loginCanvas.transform.Find("login/Dropdown").gameObject.GetComponent<Dropdown>();
        serverList = _loginCanvas.transform.Find("login/Dropdown2").gameObject.GetComponent<Dropdown>();
        // textType is the label inside the timer that shows the match type. StartLink and SetGray
        // write to it.
        textType = GoTool.getChildByName(_timeObj.gameObject, "TextType").GetComponent<Text>();

        var addqqTxt = _loginCanvas.transform.Find("login/addqqTxt").gameObject;
        
        EventTriggerListener.Get(loginBtn).onClick = loginHd;
        EventTriggerListener.Get(addqqTxt).onClick = addQQ;
        // The add-group link is hidden for this SDK channel only.
        if (SdkTool.FNPId == FNPId.hezi4399)
        {
            addqqTxt.SetActive(false);
        }

        //隐藏登录按钮
        if (Global.isAndroid||pc_temp_user==null)
        {
            loginBtn.SetActive(false);
            uid.gameObject.SetActive(false);
        }
        if (Global.isAndroid)
        {
            mapList.gameObject.SetActive(false);
            serverList.gameObject.SetActive(false);
        }

        uidText = uid.transform.Find("uidtext").GetComponent<Text>();
        // Restores the last uid that was used, or "110" when nothing has been saved yet.
        uid.text =PlayerPrefs.GetString("msg_nickName","110");
        _waitText = _waitDesc.GetComponent<Text>();
        _waitText.text = "开始游戏";
        _timeLast = _timeObj.transform.Find("TextLast").gameObject.GetComponent<Text>();
        _needTime = _timeObj.transform.Find("TextneedTime").gameObject.GetComponent<Text>();
        _loginBackImg = _loginPanel.GetComponent<Image>();
        SetImgBack();
        _tipText = _loginCanvas.transform.Find("login/tips").GetComponent<Text>();
        _tipText.gameObject.SetActive(false);

        filed = _nameText.GetComponent<InputField>();

        EventTriggerListener.Get(_mailBtn.gameObject).onClick = StartTime;
        EventTriggerListener.Get(_waitBtnObj.gameObject).onClick = StartTime;
        EventTriggerListener.Get(_waitBtnObj1.gameObject).onClick = StartTime;
        EventTriggerListener.Get(_waitBtnObj2.gameObject).onClick = StartTime;
        EventTriggerListener.Get(_randomBtnObj.gameObject).onClick = StartTime;
        InitGameName();
        isLink = false;
        matchflag = 0;

        initList();

        InitHeadPanel();
        InitInvitePanel();
        InitBtnPanel();

        SceneCtrs.chooseScene = SceneDefine.scene;

        // Seeds the focus state from the current frame, so the first OnUpdate does not treat an
        // unfocused field as a focus loss.
        if (filed.isFocused)
        {
            isFocusInput = true;
        }
        else
        {
            isFocusInput = false;
        }
        base.initUI();
        // Dropdown.value raises onValueChanged when the value changes. Moving from the initial 0
        // to 1 runs the server listener, which sets the address for option 1 and calls connect().
        if (!NetMgr.GetInstance().isConnect())
        {
            serverList.value = 1;
        }
    }
    /// <summary>
    /// go is ignored, so StartTime and StartLink call this with null to make sure a PC login
    /// happened before matching. Only the first call while pc_temp_user is set does any work. It
    /// saves the typed uid and hides the login button and server list.
    /// </summary>
    void loginHd(GameObject go)
    {
        if (!Global.isAndroid&&pc_temp_user!=null)
        {
            pc_temp_user.userName = uidText.text;
            PlayerPrefs.SetString("msg_nickName",uidText.text);
            Singleton<SceneController>.GetInstance().sdkLogin(pc_temp_user);
            pc_temp_user = null;
            loginBtn.SetActive(false);
            serverList.gameObject.SetActive(false);
        }
    }

    void initList()
    {
        // Index 5 ("team") and index 0 and index 1 change only the scene and leave
        // SelfModel.sceneId at its previous value. Indexes 6 and 7 map to scene ids 5 and 6.
        mapList.ClearOptions();
        mapList.AddOptions(new System.Collections.Generic.List<string>() { "main", "guid", "2", "3", "4", "team" ,"5","6"});
        // The switch reads mapList.value instead of the parameter a. Both hold the new index.
        mapList.onValueChanged.AddListener((int a) =>
        {
            switch (mapList.value)
            {
                case 0:
                    SceneCtrs.chooseScene = SceneDefine.scene2d;
                    break;
                case 1:
                    SceneCtrs.chooseScene = SceneDefine.guid2d;
                    break;
                case 2:
                    SceneCtrs.chooseScene = SceneDefine.scene;
                    Singleton<SelfModel>.GetInstance().sceneId = 2;
                    Debug.Log("map2");
                    break;
                case 3:
                    SceneCtrs.chooseScene = SceneDefine.scene;
                    Singleton<SelfModel>.GetInstance().sceneId = 3;
                    Debug.Log("map3");
                    break;
                case 4:
                    SceneCtrs.chooseScene = SceneDefine.scene;
                    Singleton<SelfModel>.GetInstance().sceneId = 4;
                    Debug.Log("map4");
                    break;
                case 5:
                    SceneCtrs.chooseScene = SceneDefine.scene;
                    break;
                case 6:
                    SceneCtrs.chooseScene = SceneDefine.scene;
                    Singleton<SelfModel>.GetInstance().sceneId = 5;
                    Debug.Log("map5");
                    break;
                case 7:
                    SceneCtrs.chooseScene = SceneDefine.scene;
                    Singleton<SelfModel>.GetInstance().sceneId = 6;
                    Debug.Log("map6");
                    break;
            }
        });

        serverList.ClearOptions();
        serverList.AddOptions(new System.Collections.Generic.List<string>() { "志强", "高速", "lin" });
        // Each selection sets ip and port and then reconnects right away through connect().
        serverList.onValueChanged.AddListener((int a) =>
        {
            switch (serverList.value)
            {
                case 0:
                    ip = "172.16.60.58";
                    port = 10001;
                    break;
                case 1:
                    ip = "172.16.11.79";
                    port = 10001;
                    break;
                case 2:
                    ip = "172.16.60.71";
                    port = 11001;
                    break;
            }
            connect();
        });
    }

    // PlayerPrefs setting "host:port" that replaces the fixed address and port when it is set.
    public const string ServerSetting = "server";

    /// <summary>
    /// Settings are applied in order of priority: the current static ip and port, then the Android
    /// defaults (and the inner-player override on top of those), then the PlayerPrefs "server"
    /// value, which wins over everything else. For example, "host:1234" gives ip "host" and port
    /// 1234.
    /// </summary>
    public static void connect()
    {
        if (Global.isAndroid)
        {
            ip = "s1001.server.example";
            port = 12001;
            if(Drive.isInnerPlayer)
            {
                ip = "s999.server.example";
                port = 10001;
            }
        }
        if (PlayerPrefs.HasKey(ServerSetting))
        {
            string[] server = PlayerPrefs.GetString(ServerSetting).Split(':');
            ip = server[0];
            port = int.Parse(server[1]);
        }
        NetMgr.GetInstance().connect(ip, port, false);
    }
    private void SetImgBack()
    {
        // Loads the background texture by URL into the panel's Image through the shared atlas
        // loader.
        string url = UrlConst.getTexturesUrl("_backImg");
        Singleton<LoadAtlas>.GetInstance().SetImgSprite(_loginBackImg, url, string.Empty);
    }

    // 跳转新手教程
    public void goGuild()
    {
        // Marks the guide as played, so StartTime sends later starts to normal matching. Then it
        // logs in to the guide scene with the current game name.
        PlayerPrefs.SetInt("isMyFirst3", 1);
        Singleton<SelfModel>.GetInstance().SetGameType(SceneTypeDefine.guid);
        SceneCtrs.chooseScene = SceneDefine.guid2d;
        Singleton<GameController>.GetInstance().Login(1, filed.text, 1);
    }

    /// <summary>
    /// 加好友
    /// qq群
    /// </summary>
    /// <param name="go"></param>
    public static void addQQ(GameObject go)
    {
        Application.OpenURL("http://jq.qq.com/?_wv=1027&k=YOUR_GROUP_KEY");
    }

    /// <summary>
    /// Called on a rejected name. It shows the tip text and puts the panel back in the idle state.
    /// </summary>
    public void errorName()
    {
        _tipText.gameObject.SetActive(true);
        CloseLink(0);
    }

    public void Start()
    {
    }
    /// <summary>
    /// Runs every frame. For example, if the field is focused in one frame and unfocused in the
    /// next, the second frame sends filed.text once and clears isFocusInput.
    /// </summary>
    public override void OnUpdate(float dt)
    {
        if (invitePanel != null)
        {
            invitePanel.OnUpdate(dt);
        }

        if (filed.isFocused)
        {
            isFocusInput = true;
        }
        else if (!filed.isFocused && isFocusInput)
        {
            isFocusInput = false;
            SceneController.SendGameName(filed.text);
        }
        RefreshTime(dt);
    }

    public void SetData()
    {

    }

    /// <summary>
    /// Shared click handler for all five buttons, branching on which object was clicked. For the
    /// wait buttons, team state 2 or an active type-2 match stops with a tip. When idle with a
    /// non-empty name, the first start goes to the guide and later starts call StartLink(1) before
    /// sending the match request. When already matching, it only sends C2SMatch with 0 and does not
    /// change the view itself.
    /// </summary>
    public void StartTime(GameObject go)
    {
        if (go == _waitBtnObj.gameObject || go == _waitBtnObj1.gameObject || go == _waitBtnObj2.gameObject)
        {
            if (Singleton<TeamModel>.GetInstance().GetMyTeamState() == 2)
            {
                TipsView.showStr("只能队长操作哦~");
                return;
            }
            if (matchflag == 2 && isLink)
            {
                TipsView.showStr("请先取消团队匹配");
                return;
            }
            if (!isLink)
            {
                if (!filed.text.Equals(string.Empty))
                {
                    // The first start runs the guide instead; goGuild marks it as seen.
                    if (PlayerPrefs.GetInt("isMyFirst3", 0) == 0)
                    {
                        loginHd(null);
                        goGuild();
                    }
                    else
                    {
                        StartLink(1);
                        SceneController.C2SMatch(filed.text, 1);
                    }
                }
            }
            else
            {
                SceneController.C2SMatch(filed.text, 0);
            }
            // Runs after every wait-button click that passes the early returns, including the
            // empty-name case.
            PlayerPrefs.SetString(Player_prefs.gameName, filed.text);
        }
        else if (go == _randomBtnObj)
        {
            if (!isLink)
            {
                // Only while idle, because the name field is disabled during matching. The
                // generated name is saved and sent to the server at once.
                filed.text = CreatenameModel.instance(null).getName(0);
                PlayerPrefs.SetString(Player_prefs.gameName, filed.text);
                SceneController.SendGameName(filed.text);
            }
        }
        else if (go == _mailBtn)
        {
            showPanel(makeLoadPanelVo(MailView.CLASS_NAME, false));
        }
    }

    /// <summary>
    /// Puts the panel back to idle. type 0 shows the start button. Any other type, which
    /// SetTeamMatchVis uses for team state 2, hides it and shows _waitBtnObj2. For example,
    /// CloseLink(1) leaves only _waitBtnObj2 visible.
    /// </summary>
    public void CloseLink(int type = 0)
    {
        _waitText.text = "开始游戏";
        isStartWaitTime = false;
        isLink = false;
        _timeObj.SetActive(false);
        filed.enabled = true;
        matchflag = 0;
        _waitBtnObj.gameObject.SetActive(true);
        _waitBtnObj1.gameObject.SetActive(false);
        if (type == 0)
        {
            _waitBtnObj.gameObject.SetActive(true);
            _waitBtnObj2.gameObject.SetActive(false);
        }
        else
        {
            _waitBtnObj.gameObject.SetActive(false);
            _waitBtnObj2.gameObject.SetActive(true);
        }
        TeamView.RefreshBtn();
    }
    /// <summary>
    /// Stops the timer and locks the name field on entering a scene. It leaves isLink, matchflag
    /// and _waitBtnObj2 unchanged.
    /// </summary>
    public void EnterSceneHide()
    {
        isStartWaitTime = false;
        _timeObj.SetActive(false);
        filed.enabled = false;
        _waitBtnObj.SetActive(false);
        _waitBtnObj1.SetActive(false);
    }

    /// <summary>
    /// 开始匹配
    /// </summary>
    /// <param name="type"></param>
    public void StartLink(int type, int flag = 0)
    {
        _waitText.text = "取消匹配";
        timeLast = 0;
        isLink = true;
        isStartWaitTime = true;
        _timeObj.SetActive(true);
        filed.enabled = false;
        matchflag = type;
        loginHd(null);
        if (matchflag == 1)
        {
            _waitBtnObj.gameObject.SetActive(false);
            _waitBtnObj2.gameObject.SetActive(false);
            _waitBtnObj1.gameObject.SetActive(true);
            textType.text = "乱斗";
        }
        else if (matchflag == 2)
        {
            _waitBtnObj.gameObject.SetActive(false);
            _waitBtnObj2.gameObject.SetActive(true);
            _waitBtnObj1.gameObject.SetActive(false);
            textType.text = "团战";
        }
        else if (matchflag == 3)
        {
            _waitBtnObj.gameObject.SetActive(false);
            _waitBtnObj2.gameObject.SetActive(false);
            _waitBtnObj1.gameObject.SetActive(true);
            textType.text = "";
            if (flag == 1)
            {
                textType.text = "乱斗";
            }
            else if (flag == 2)
            {
                textType.text = "团战";
            }
        }
        TeamView.RefreshBtn();
    }

    /// <summary>
    /// Shows the elapsed time before adding dt, so the display is one frame behind. The cast
    /// truncates, so 59.9 seconds displays as 59.
    /// </summary>
    private void RefreshTime(float dt)
    {
        if (!isStartWaitTime)
        {
            return;
        }
        _timeLast.text = ChangeMath.GetMinuteTime((int)timeLast);
        _needTime.text = ChangeMath.GetMinuteTime(GmDefine.matchMaxTime);
        timeLast += dt;
    }
    #endregion



    #region 邀请队伍界面


    /// <summary>
    /// 段位
    /// </summary>
    public void InitHeadPanel()
    {
        // Clicking the background, the icon or the avatar all open the statistics request through
        // ShowStatisPanel.
        headPanel = _loginCanvas.transform.Find("myInfo");
        headBtn = headPanel.Find("headBg").GetComponent<Button>();
        barBtn = headPanel.Find("headIcon").GetComponent<Button>();
        headImg = headPanel.Find("headImg").GetComponent<Image>();
        headName = headBtn.transform.Find("headName").GetComponent<Text>();
        headLv = headBtn.transform.Find("headLevel").GetComponent<Text>();
        division = headBtn.transform.Find("division");
        expImage = headBtn.transform.Find("expBg/Image").GetComponent<Image>();

        EventTriggerListener.Get(headBtn.gameObject).onClick = ShowStatisPanel;
        EventTriggerListener.Get(barBtn.gameObject).onClick = ShowStatisPanel;
        EventTriggerListener.Get(headImg.gameObject).onClick = ShowStatisPanel;
    }
    #endregion

    #region 邀请面板

    public void InitInvitePanel()
    {
        inviteObj = _loginCanvas.transform.Find("inviteInfo");
        // The invite panel gets its own OnUpdate through this panel's OnUpdate. The
        // SetTeamMatchVis(false) call then sets the wait buttons to match the current team state.
        invitePanel = new TeamInvitePanel(inviteObj);
        SetTeamMatchVis(false);
    }

    #endregion

    #region 主菜单
    /// <summary>
    /// Finds the menu buttons by child name under the canvas and attaches lambdas. friendBtn and
    /// rankBtn are fields declared further down. The joystick type is loaded here from PlayerPrefs,
    /// defaulting to JoyType.round.
    /// </summary>
    public void InitBtnPanel()
    {
        guideBtn = GoTool.getChildByName(_loginCanvas, "guideBtn").GetComponent<Button>();
        chatBtn = GoTool.getChildByName(_loginCanvas, "chatBtn").GetComponent<Button>();
        guideRed = GoTool.getChildByName(guideBtn.gameObject, "red");
        chatRed = GoTool.getChildByName(chatBtn.gameObject, "red");

        mailRed = GoTool.getChildByName(_mailBtn.gameObject, "m_red");
        mailRed.SetActive(false);
        chatRed.SetActive(false);

        UnityAction openGuide = () =>
        {
            // Marks the guide as opened, so the updateRed call after it hides the guide dot.
            PlayerPrefs.SetInt("msjguide",1);
            showPanel(makeLoadPanelVo(GuideView.CLASS_NAME, false));
            updateRed();
        };

        UnityAction openTeam = () =>
        {
            showPanel(TeamView.loadPanelVo);
        };

        UnityAction openChat = () =>
        {
            SdkTool.callSdk("callChatSdk", "show", "");
            // Opening chat clears the chat dot. Only newChat turns it back on.
            newChat(false);
        };

        guideBtn.onClick.AddListener(openGuide);
        chatBtn.onClick.AddListener(openChat);
        GoTool.getChildByName(_loginCanvas, "b1").GetComponent<Button>().onClick.AddListener(openTeam);

        setBtn = GoTool.getChildByName(_loginCanvas, "b4").GetComponent<Button>();
        UnityAction openSet = () =>
        {
            showPanel(new LoadPanelVo(SetView.CLASS_NAME, SetView.CLASS_NAME, Vector3.zero, false, true, true));
        };
        FightView.joyType = PlayerPrefs.GetInt("msj_JoyType", JoyType.round);
        setBtn.onClick.AddListener(openSet);

        friendBtn = GoTool.getChildByName(_loginCanvas, "b2").GetComponent<Button>();
        friendRed = GoTool.getChildByName(_loginCanvas, "f_red");
        friendRed.SetActive(false);
        rankBtn = GoTool.getChildByName(_loginCanvas, "b3").GetComponent<Button>();

        UnityAction openRelation = () =>
        {
            showPanel(RelationView.loadPanelVo);
            updateRed();
        };

        UnityAction openRank = () =>
        {
            showPanel(RankView.loadPanelVo);
        };

        friendBtn.onClick.AddListener(openRelation);
        rankBtn.onClick.AddListener(openRank);
    }
    /// <summary>
    /// 有新邮件、收到好友申请
    /// 打赏过引导
    /// </summary>
    public static void updateRed()
    {
        if (Instance != null)
        {
            Instance.guideRed.SetActive(PlayerPrefs.GetInt("msjguide", 0) == 0);
            Instance.mailRed.SetActive(Singleton<MailData>.GetInstance().hasNew);
            Instance.friendRed.SetActive((Singleton<FriendCache>.Instance.list.new_fans.Count>0));
        }
    }

    public static void newMail()
    {
        if (Instance != null)
        {
            Instance.mailRed.SetActive(Singleton<MailData>.GetInstance().hasNew);
        }
    }

    public static void newFans()
    {
        if (Instance != null)
        {
            Instance.friendRed.SetActive((Singleton<FriendCache>.Instance.list.new_fans.Count > 0));
        }
    }


    public void newChat(bool bo)
    {
        chatRed.SetActive(bo);
    }

    public void RefreshInviteView()
    {
        invitePanel.SetInfo();
    }
    #endregion

    #region 信息面板设置
    private Button rankBtn;
    private Button friendBtn;
    /// <summary>
    /// Keeps the previous name when role_name is empty. The bar width is exp divided by the level's
    /// required exp, times 285. For example, 50 of 200 gives a width of 71.25, and the bar's height
    /// is kept.
    /// </summary>
    public void SetHeadInfo()
    {
        SdkUser user = SceneController.user;
        if (!Singleton<SelfInfoModel>.GetInstance().infoData.role_name.Equals(""))
            headName.text = Singleton<SelfInfoModel>.GetInstance().infoData.role_name;
        int ex = Singleton<SelfInfoModel>.GetInstance().infoData.exp;
        int lv = Singleton<SelfInfoModel>.GetInstance().infoData.level;
        headLv.text = lv + "级";

        DivisionView.show(division.gameObject, CLASS_NAME, null);
        int maxEx = LvModel.instance(null).GetVo(lv + "").exp;
        float lvLong = ((float)ex / maxEx) * 285;
        float hidth = expImage.gameObject.GetComponent<RectTransform>().sizeDelta.y;
        expImage.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(lvLong, hidth);
        SetHeadImg();
    }
    public void SetHeadImg()
    {
        IconTool.getIcon(headImg, "", true);
    }
    #endregion

    #region ----------------------
    /// <summary>
    /// 队伍匹配
    /// </summary>
    public static void SetTeamMatchVis(bool visible, int flag = 0)
    {
        if (Instance == null)
        {
            return;
        }
        int state = Singleton<TeamModel>.GetInstance().GetMyTeamState();
        if (state == 2 && visible)
        {
            Instance.StartLink(3, flag);
            if (flag == 1)
            {
                TipsView.showStr("队长开始匹配乱斗");
            }
            else if (flag == 2)
            {
                TipsView.showStr("队长开始匹配团战");
            }
        }
        else if (state == 2 && !visible)
        {
            Instance.CloseLink(1);
        }
        else if (state != 2 && !visible)
        {
            Instance.CloseLink(0);
        }
    }
    /// <summary>
    /// Rebuilds which wait button is shown without touching isLink or the timer. Outside state 2
    /// with matchflag 0 or 3, only the start button is left visible.
    /// </summary>
    public void SetGray()
    {
        int state = Singleton<TeamModel>.GetInstance().GetMyTeamState();
        _waitBtnObj.gameObject.SetActive(true);
        _waitBtnObj1.gameObject.SetActive(false);
        if (state != 2)
        {
            _waitBtnObj.gameObject.SetActive(true);
            _waitBtnObj2.gameObject.SetActive(false);
            if (matchflag == 1)
            {
                _waitBtnObj.gameObject.SetActive(false);
                _waitBtnObj2.gameObject.SetActive(false);
                _waitBtnObj1.gameObject.SetActive(true);
                textType.text = "乱斗";
            }
            else if (matchflag == 2)
            {
                _waitBtnObj.gameObject.SetActive(false);
                _waitBtnObj2.gameObject.SetActive(true);
                _waitBtnObj1.gameObject.SetActive(false);
                textType.text = "团战";
            }
        }
        else
        {
            _waitBtnObj.gameObject.SetActive(false);
            _waitBtnObj2.gameObject.SetActive(true);
        }
        TeamView.RefreshBtn();
    }
    #endregion

    #region 面板显示控制
    public void ShowStatisPanel(GameObject obj)
    {
        // The role id is stored as a string and is parsed into the int that the statistics request
        // needs.
        SceneController.GetStatisInfo((int)int.Parse(SceneController.user.roleId));
    }
    /// <summary>
    /// Toggles the login group only when its active state differs from the requested one.
    /// </summary>
    public static void SetPanelVisible(bool state)
    {
        if (Instance == null)
            return;
        if (Instance._login.gameObject.activeSelf != state)
            Instance._login.gameObject.SetActive(state);
    }
    #endregion
    /// <summary>
    /// 刷新游戏名
    /// </summary>
    public void RefreshGameName(string name)
    {
        filed.text = name;
        PlayerPrefs.SetString(Player_prefs.gameName, filed.text);
    }

    /// <summary>
    /// Loads the saved name, or generates one and saves it. The name is sent to the server only
    /// when UIMgr.firstConnect is true.
    /// </summary>
    public static void InitGameName()
    {
        if (Instance == null)
        {
            return;
        }
        if (PlayerPrefs.HasKey(Player_prefs.gameName))
        {
            Instance.filed.text = PlayerPrefs.GetString(Player_prefs.gameName);
        }
        else
        {
            Instance.filed.text = CreatenameModel.instance(null).getName(0);
            PlayerPrefs.SetString(Player_prefs.gameName, Instance.filed.text);
        }
        if (!UIMgr.firstConnect)
        {
            return;
        }
        SceneController.SendGameName(Instance.filed.text);
    }

    public string GetGameName()
    {
        return filed.text;
    }
    #region 初始化数据
    /// <summary>
    /// 默认数据初始化
    /// </summary>
    public void InitStartData()
    {
        if (!Singleton<SelfInfoModel>.GetInstance().initStartData)
        {
            Singleton<SelfInfoModel>.GetInstance().ResetGunUseData();
            Singleton<SelfInfoModel>.GetInstance().initStartData = true;
            LoadEquip.InitPlat();
        }
    }
    #endregion

    private Text textType;
    /// <summary>
    /// The head info is filled from SelfInfoModel, then the kill info is cleared, the wait buttons
    /// are set for the team state, and the one-time data is set up.
    /// </summary>
    public override void Refresh()
    {
        SetHeadInfo();
        ResetInfo();
        SetTeamMatchVis(false);
        InitStartData();
    }

    private void ResetInfo()
    {
        Singleton<SelfModel>.GetInstance().ResetKillInfo();
    }

    public void show()
    {
        SetData();
    }
    
    /// <summary>
    /// Hiding always returns the panel to the idle state with the start button visible.
    /// </summary>
    public void hide()
    {
        CloseLink(0);
    }
}
