/*
 * Drives a team screen with two modes, the player's own roster and a list of strangers who can be
 * invited, plus a panel for outgoing invite status, a prompt for incoming invites, and a singleton
 * model that holds the team data. TeamView keeps the mode in panelIdx, and RefreshTeamPanel
 * dispatches to RefreshMyTeamInfo or RefreshInviteInfo. Both reuse one growing pool of TeamPanel
 * rows cloned from a hidden template. Rows are filled from TeamModel, FriendCache and InviteModel,
 * and clicks call SceneController. The static Instance lets outside code call update, RefreshBtn
 * and HideView once initUI has run. TeamInvitePanel needs OnUpdate each frame with elapsed seconds
 * to advance its timers.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class TeamView : BasePanel
{
	/// <summary>
	/// Assigned in initUI; the static helpers test it first, so calls made before the view exists
	/// do nothing.
	/// </summary>
	public static TeamView Instance;
	private Transform _teamView;
	private Transform info;

	Transform contentObj;
	Transform itemObj;
	/// <summary>
	/// Compared only with TeamPanelEnum.MyTeam; RefreshTeamPanel treats any other value as the
	/// invite mode.
	/// </summary>
	int panelIdx = 1;//1：我的队伍 2:添加队友
	Text titleName;
	/// <summary>
	/// Row pool that grows to the longest list shown so far and never shrinks; rows beyond the
	/// current list are hidden, not destroyed.
	/// </summary>
	List<TeamPanel> teamPanelList;

	Button leftBtn;//我的队伍：+
	Button rightBtn;//中间：退出队伍。且邀请：+
	Button inviteBackBtn;
	Text rightBtnTxt;
	Button backBtn;//返回
	Button _waitBtnObj;
	Button _waitBtnObj1;
	Button _waitBtnObj2;
	Button _inviteBtn;

	Transform mask;

	public override void initUI ()
	{
		// Set before anything else so the static update and RefreshBtn calls can reach this view
		// as soon as it starts.
		Instance = this;
		_teamView = transform.Find ("panel");
		info = _teamView.Find ("scorebg");
		mask = _teamView.Find ("mask");
		// A click on the mask goes through ClickMask, which steps back from invite mode to the
		// roster or hides the panel.
		EventTriggerListener.Get (mask.gameObject).onClick = ClickMask;
        panelIdx = 1;
		// These lookups must finish before any refresh, because the refresh methods use the fields
		// they fill without null checks.
		InitTitle ();
		InitPanel ();
		InitBtn ();
		SceneController.teamInfo(0);
		loginView.InitGameName ();
	}

	void InitTitle ()
	{
		titleName = info.Find ("titleImg/titleTxt").GetComponent<Text> ();
	}
	void InitPanel ()
	{
		teamPanelList = new List<TeamPanel> ();
		contentObj = GoTool.getChildByName (info.gameObject,"Content").transform;
		itemObj = contentObj.Find ("item").transform;
		// The template stays hidden; each clone is positioned relative to the template's
		// localPosition.
		itemObj.gameObject.SetActive (false);

		_inviteBtn = contentObj.Find ("inviteBtn").GetComponent<Button> ();
        // The in-list invite slot does the same as rightBtn in roster mode: it switches to invite
        // mode, calls teamFind(10) and redraws.
        _inviteBtn.onClick.AddListener(() =>
        {
            panelIdx = 2;
            SceneController.teamFind(10);
            RefreshTeamPanel();
	    });
	}
	void InitBtn ()
	{
		leftBtn =  GoTool.getChildByName (info.gameObject,"leaveBtn").GetComponent<Button> ();
		rightBtn = GoTool.getChildByName (info.gameObject,"inviteBtn").GetComponent<Button> ();
		rightBtnTxt = rightBtn.transform.Find ("txt").GetComponent<Text> ();
		
		inviteBackBtn = GoTool.getChildByName (info.gameObject,"inviteBackBtn").GetComponent<Button> ();
		backBtn = GoTool.getChildByName (info.gameObject,"backBtn").GetComponent<Button> ();
		// Leaving acts only in roster mode, and the panel is hidden before teamLeave is called.
		leftBtn.onClick.AddListener(() => 
		{
            if (panelIdx == (int)TeamPanelEnum.MyTeam)
            {
				Hide ();
				SceneController.teamLeave ();
            }
			
		});
		// In roster mode this switches to the invite list. In invite mode it invites every
		// recommended player at once: each is recorded in InviteModel as sent, then a single
		// teamInvite call carries all the ids.
		rightBtn.onClick.AddListener(() => 
		{
            if (panelIdx == (int)TeamPanelEnum.MyTeam)
            {
                panelIdx = 2;
                SceneController.teamFind(10);
                RefreshTeamPanel();
            }
            else
            {
                // recommond_list is the list that TeamModel.RefreshStangerInfo stores after
                // removing current members and the player; a null or empty list makes the click do
                // nothing.
                List<p_friend> tmpList = FriendCache.recommond_list;
                if (tmpList == null || tmpList.Count <= 0)
                    return;

                List<int> tmpInt = new List<int>();
                for (int i = 0; i < tmpList.Count; i++)
                {
                    tmpInt.Add(tmpList[i].id);
                    Singleton<InviteModel>.GetInstance().AddInviteByStranger(tmpList[i], InviteDefine.sendType);
                }
                
                SceneController.teamInvite(tmpInt);
            }
				
		});
		// Both back buttons reuse the mask handler, so they return from invite mode to the roster
		// or hide the panel when already on the roster.
		backBtn.onClick.AddListener (() => {
			ClickMask(null);
		});
		inviteBackBtn.onClick.AddListener (() => {
			ClickMask(null);
		});

		inviteBackBtn.gameObject.SetActive (false);
		// These three buttons mirror loginView's wait buttons; a click starts loginView's timer on
		// its matching button, not on this copy.
		_waitBtnObj = info.Find ("waitBtn").GetComponent<Button> ();
		_waitBtnObj1 = info.Find ("waitBtn1").GetComponent<Button> ();
		_waitBtnObj2 = info.Find ("waitBtn2").GetComponent<Button> ();
		_waitBtnObj.onClick.AddListener (() => 
		{
			loginView.Instance.StartTime(loginView.Instance._waitBtnObj.gameObject);	
		});
		_waitBtnObj1.onClick.AddListener (() => 
		{
			loginView.Instance.StartTime(loginView.Instance._waitBtnObj1.gameObject);	
		});
		_waitBtnObj2.onClick.AddListener (() => 
		{
			loginView.Instance.StartTime(loginView.Instance._waitBtnObj2.gameObject);	
		});
		// Hidden until RefreshBtnVis copies the active state from loginView.
		_waitBtnObj.gameObject.SetActive (false);
		_waitBtnObj1.gameObject.SetActive (false);
		_waitBtnObj2.gameObject.SetActive (false);
	}

	#region 刷新队伍界面
	/// <summary>
	/// The title comes from TeamModel, for example a leader "A" with 3 members gives "A的队伍(3/5)",
	/// and is overwritten with fixed text in invite mode. GetTrueTeamName can add the player to an
	/// empty member list as a side effect.
	/// </summary>
	void RefreshBaseInfo()
	{
		titleName.text = Singleton<TeamModel>.GetInstance().GetTrueTeamName ();
		if (panelIdx == (int)TeamPanelEnum.TeamFind)
			titleName.text = "邀请队友";
	}

	void RefreshMyTeamInfo()
	{
		leftBtn.gameObject.SetActive (true);
		// Roster layout: the leave button sits at (-500, -370) and rightBtn is moved to x = 271,
		// although it is hidden just below.
		leftBtn.transform.localPosition = new Vector3 (-500, -370, 0);
		rightBtnTxt.text = "邀请队友";
		Vector3 tmpVec3 = rightBtn.transform.localPosition;
		tmpVec3.x = 271;
		rightBtn.transform.localPosition = tmpVec3;
		
		// In roster mode rightBtn is hidden, and the in-list _inviteBtn is the way into invite
		// mode.
		rightBtn.gameObject.SetActive (false);
		inviteBackBtn.gameObject.SetActive (false);
		backBtn.gameObject.SetActive (true);
		_inviteBtn.gameObject.SetActive (false);

		RefreshBtnVis ();
		// GetTeamInfo adds the player's own entry when the list is empty, so a non-null list
		// always has at least one member here.
		List<p_team_member> memberList = Singleton<TeamModel>.GetInstance().GetTeamInfo ();
		int i = 0;
		for (i = 0; i < memberList.Count; i++)
		{
			if(teamPanelList.Count <= i)
			{
				// New rows get i + 1 as their key and name suffix, while SetTeamInfo stores the
				// zero-based index in idx.
				TeamPanel tmpPanel = new TeamPanel(contentObj,itemObj,i + 1);
				teamPanelList.Add(tmpPanel);
			}
			teamPanelList[i].SetTeamInfo(i,memberList[i]);
			// Rows are spaced 265 units apart from the template position; for example the third
			// row (i = 2) lands at template x + 530.
			Vector3 tmpPos = itemObj.localPosition;
			tmpPos.x += i * 265;
			teamPanelList[i].teamPanelData.obj.transform.localPosition = tmpPos;
			teamPanelList[i].SetVisible(true);
		}

		// In roster mode the scroll content width is fixed at 1300, and its height is kept.
		contentObj.GetComponent<RectTransform> ().sizeDelta = new Vector2 (1300, contentObj.GetComponent<RectTransform> ().sizeDelta.y);
		// The invite slot appears only below five members and sits 350 units right of the last
		// row; after the loop i equals the member count. With 3 members the last row is at
		// template x + 530, so the slot is at x + 880.
		if (memberList.Count < 5 && memberList.Count >= 1)
		{
			_inviteBtn.gameObject.SetActive(true);
			Vector3 invitePos = teamPanelList[i - 1].teamPanelData.obj.transform.localPosition;
			invitePos.x += 350;
			_inviteBtn.transform.localPosition = invitePos;
		}
		// Hides rows left over from an earlier, longer list.
		for (int j = i; j < teamPanelList.Count; j++)
		{
			teamPanelList[j].SetVisible(false);
		}
	}
	void RefreshInviteInfo()
	{
		leftBtn.gameObject.SetActive (false);
		// The leave button is repositioned even though it is hidden in this mode.
		leftBtn.transform.localPosition = new Vector3 (270, -345, 0);
		rightBtnTxt.text = "一键邀请";
		Vector3 tmpVec3 = rightBtn.transform.localPosition;
		// vecBack copies rightBtn's position before x changes, so inviteBackBtn shares its y and
		// sits at x = 200 while rightBtn moves to x = 0.
		Vector3 vecBack = tmpVec3;
		tmpVec3.x = 0;
		vecBack.x = 200;
		
		rightBtn.transform.localPosition = tmpVec3;
		rightBtn.gameObject.SetActive (true);
		
		inviteBackBtn.transform.localPosition = vecBack;
		inviteBackBtn.gameObject.SetActive (true);
		backBtn.gameObject.SetActive (false);
		_inviteBtn.gameObject.SetActive (false);
		
		RefreshBtnVis ();
		List<p_friend> tmpList = FriendCache.Instance.getTeamInvite ();
		// An empty or null candidate list hides every row and returns early, which leaves the
		// content width from the previous layout.
		if (tmpList == null || tmpList.Count == 0) 
		{
			for (int j = 0; j < teamPanelList.Count; j++)
			{
				teamPanelList[j].SetVisible(false);
			}
			return;
		}

		int i = 0;
		for (i = 0; i < tmpList.Count; i++)
		{
			if(teamPanelList.Count <= i)
			{
				TeamPanel tmpPanel = new TeamPanel(contentObj,itemObj,i + 1);
				teamPanelList.Add(tmpPanel);
			}
			teamPanelList[i].SetInviteInfo(i,tmpList[i]);

			Vector3 tmpPos = itemObj.localPosition;
			tmpPos.x += i * 265;
			teamPanelList[i].teamPanelData.obj.transform.localPosition = tmpPos;
			teamPanelList[i].SetVisible(true);
		}
		// Content width is 260 per entry, a little less than the 265 row spacing; for example 4
		// entries give a width of 1040.
		contentObj.GetComponent<RectTransform> ().sizeDelta = new Vector2 (tmpList.Count * 260, contentObj.GetComponent<RectTransform> ().sizeDelta.y);

		for (int j = i; j < teamPanelList.Count; j++)
		{
			teamPanelList[j].SetVisible(false);
		}
	}
	/// <summary>
	/// The wait buttons show only in roster mode while the team state is below
	/// TeamStateDefine.WaitState; they then copy loginView's buttons' active state. Otherwise all
	/// three are hidden.
	/// </summary>
	public void RefreshBtnVis()
	{
		if (Singleton<TeamModel>.GetInstance().GetMyTeamState() >= TeamStateDefine.WaitState || panelIdx != (int)TeamPanelEnum.MyTeam) {
			_waitBtnObj.gameObject.SetActive (false);
			_waitBtnObj1.gameObject.SetActive (false);
			_waitBtnObj2.gameObject.SetActive (false);
		} else {
			_waitBtnObj.gameObject.SetActive (loginView.Instance._waitBtnObj.activeSelf);
			_waitBtnObj1.gameObject.SetActive (loginView.Instance._waitBtnObj1.activeSelf);
			_waitBtnObj2.gameObject.SetActive (loginView.Instance._waitBtnObj2.activeSelf);
		}
	}

	/// <summary>
	/// The title refresh runs first because it can add the player to an empty member list before
	/// the roster reads it.
	/// </summary>
	void RefreshTeamPanel()
	{
		RefreshBaseInfo ();
        if (panelIdx == (int)TeamPanelEnum.MyTeam)
            RefreshMyTeamInfo();
        else
            RefreshInviteInfo();
	}


    #endregion

	public override void Refresh ()
	{
		RefreshTeamPanel ();
	}


	/// <summary>
	/// Static entry point for outside code; it does nothing while no view instance exists.
	/// </summary>
	public static void update ()
	{
		if (Instance)
			Instance.Refresh ();
	}
	public static void RefreshBtn()
	{
		if (Instance)
			Instance.RefreshBtnVis ();
	}
    /// <summary>
    /// Lets outside code force a mode, then redraws right away.
    /// </summary>
    public void RefreshTeamBySc(int getpanelIdx)
    {
        panelIdx = getpanelIdx;
        RefreshTeamPanel();
    }

	#region 按钮
	public void show (int type = 1)
	{

	}
	public void Hide ()
	{
		SetPanelActive (false);
	}
	/// <summary>
	/// Back navigation: on the roster it hides the panel; in any other mode it returns to the
	/// roster and redraws.
	/// </summary>
	public void ClickMask (GameObject obj)
	{
        if (panelIdx == (int)TeamPanelEnum.MyTeam)
			Hide ();
		else {
            panelIdx = (int)TeamPanelEnum.MyTeam;
			RefreshTeamPanel();
		}
	}
	/// <summary>
	/// Hiding this panel shows the login view, and showing it hides the login view.
	/// </summary>
	public override void SetPanelActive (bool value)
	{
		base.SetPanelActive (value);
		loginView.SetPanelVisible (!value);
	}
	#endregion

	public static void HideView ()
	{
		if (Instance != null)
			Instance.Hide ();
	}
	public static string CLASS_NAME = "TeamView";
	/// <summary>
	/// Depends on CLASS_NAME already holding its value, which holds because static field
	/// initializers run in textual order.
	/// </summary>
	public static LoadPanelVo loadPanelVo = new LoadPanelVo (CLASS_NAME, CLASS_NAME, Vector3.zero, false, true, true);

	
	static UnityEngine.Events.UnityAction co;
}
/// <summary>
/// 队伍面板
/// </summary>
public class TeamPanel
{
	/// <summary>
	/// Set by SetTeamInfo in roster mode; getStrangerMember is set by SetInviteInfo in invite mode.
	/// </summary>
	public p_team_member member;
    public p_friend getStrangerMember;
	Transform _createObj;
	Transform _parentObj;
	public TeamPanelData teamPanelData;
	public int idx;
    /// <summary>
    /// This row's own mode, separate from TeamView's. Whichever Set*Info ran last sets it, and the
    /// btn listener reads it at click time.
    /// </summary>
    public int panelIdx = 1;//1 对应我的队伍面板，2 对应添加队友面板
	/// <summary>
	/// Builds the widget at once; i becomes the object name suffix and the data key.
	/// </summary>
	public TeamPanel (Transform parentObj, Transform createObj,int i)
	{
		_createObj = createObj;
		_parentObj = parentObj;
		idx = i;
        panelIdx = 1;
		CreatePanel ();
	}

	public void SetTeamInfo(int getIdx,p_team_member getMember)
	{
		// Stops here if the widget was never built, so the row keeps its old contents.
		if (teamPanelData == null)
			return;
		
		idx = getIdx;
		teamPanelData.nameTxt.text = getMember.nickname;
		teamPanelData.nowNameTxt.text = getMember.gamename;
		teamPanelData.lvTxt.text = getMember.lv + "级";
		teamPanelData.id = getMember.role_id;
		teamPanelData.iconId = getMember.icon;
		// The friend badge on the icon shows only for players in the friend list.
		teamPanelData.friend.SetActive (Singleton<FriendCache>.Instance.inList (FriendType.friend, getMember.role_id));
		// In roster mode the shared btn is labelled as a follow button; SetInviteInfo relabels the
		// same button for inviting.
		teamPanelData.btn.transform.Find ("t4").GetComponent<Text> ().text = "关注";
		teamPanelData.btn.gameObject.SetActive (true);
        IconTool.getIcon(teamPanelData.icon, teamPanelData.iconId + string.Empty, false);
        // Switches this row to roster mode so that btn calls friendCare instead of inviting.
        panelIdx = 1;
		member = getMember;

		//is my
		SdkUser tmpUser = SceneController.user;
		int myId = 0;
		// If roleId does not parse, myId stays 0, and no member row is then treated as the
		// player's own.
		int.TryParse (tmpUser.roleId,out myId);
		// The player's own row has no follow or chat button; on other rows the follow button is
		// hidden when that player is already followed.
		if (getMember.role_id == myId)
        {
			teamPanelData.btn1.gameObject.SetActive (false);
			teamPanelData.btn.gameObject.SetActive (false);
        }
        else
        {
            teamPanelData.btn1.gameObject.SetActive(true);
			teamPanelData.btn.gameObject.SetActive (!Singleton<FriendCache>.Instance.inList (FriendType.follow, getMember.role_id));
        }
	}

	public void SetInviteInfo(int getIdx,p_friend strangerMember)
	{
		if (teamPanelData == null)
			return;
		
		idx = getIdx;
		teamPanelData.nameTxt.text = strangerMember.nickname;
		teamPanelData.lvTxt.text = strangerMember.lv + "级";
		// Strangers have no current game name, so any text from an earlier roster use is cleared.
		teamPanelData.nowNameTxt.text = string.Empty;
		teamPanelData.id = strangerMember.id;
		teamPanelData.iconId = strangerMember.icon;
		teamPanelData.friend.SetActive (Singleton<FriendCache>.Instance.inList (FriendType.friend, strangerMember.id));
		teamPanelData.btn.transform.Find ("t4").GetComponent<Text> ().text = "邀请";
		teamPanelData.btn.gameObject.SetActive (true);
        IconTool.getIcon(teamPanelData.icon, teamPanelData.iconId + string.Empty, false);
		// Invite mode makes btn send a single invite to this stranger.
		panelIdx = 2;
        getStrangerMember = strangerMember;
		teamPanelData.btn1.gameObject.SetActive (true);
	}
	public void CreatePanel ()
	{

		teamPanelData = new TeamPanelData ();
		teamPanelData.key = idx;
		teamPanelData.obj = CreateObj (idx);
		
		teamPanelData.nameTxt = teamPanelData.obj.transform.Find ("nameTxt").GetComponent<Text> ();
		teamPanelData.nowNameTxt = teamPanelData.obj.transform.Find ("nowName").GetComponent<Text> ();
		teamPanelData.lvTxt = teamPanelData.obj.transform.Find ("lvTxt").GetComponent<Text> ();
		teamPanelData.icon = teamPanelData.obj.transform.Find ("icon").GetComponent<Image> ();
		teamPanelData.friend = GoTool.getChildByName (teamPanelData.icon.gameObject, "friend");
		teamPanelData.btn = teamPanelData.obj.transform.Find ("btn2").GetComponent<Button> ();
		teamPanelData.btn1 = teamPanelData.obj.transform.Find ("btn1").GetComponent<Button> ();

        // The listener reads panelIdx and teamPanelData.id when clicked, so it stays correct after
        // the row is reused for another player or mode. In roster mode it calls friendCare(id, 1);
        // otherwise it records the invite in InviteModel and sends teamInvite with this one id.
        UnityEngine.Events.UnityAction tmpAction = delegate
        {
            if (panelIdx == (int)TeamPanelEnum.MyTeam)
            {
                SceneController.friendCare(teamPanelData.id, 1);
            }
            else
            {
                List<int> tmpList = new List<int>();
                tmpList.Add(teamPanelData.id);

                Singleton<InviteModel>.GetInstance().AddInviteByStranger(getStrangerMember, InviteDefine.sendType);
                SceneController.teamInvite(tmpList);
            }
        };

        UnityEngine.Events.UnityAction tmpAction1 = delegate
        {
            // The chat button passes ChatData.chatTo and the row's id, converted to a string, to
            // the SDK call "callChatSdk".
            SdkTool.callSdk("callChatSdk", new object[] { ChatData.chatTo, teamPanelData.id + string.Empty });
        };
        teamPanelData.btn1.onClick.AddListener(tmpAction1);

        teamPanelData.btn.onClick.AddListener(tmpAction);
	}
	/// <summary>
	/// The clone keeps the template's inactive state until SetVisible(true). Scale is reset to 1
	/// because SetParent keeps world transforms by default.
	/// </summary>
	GameObject CreateObj (int i)
	{
		GameObject go = GameObject.Instantiate (_createObj.gameObject) as GameObject;

		go.name = "teamPanelObj" + i;
		go.transform.SetParent (_parentObj);
		go.transform.localScale = new Vector3 (1,1,1);
		return go;
	}
	public void SetVisible (bool visible)
	{
		if (teamPanelData == null || teamPanelData.obj == null)
			return;
		teamPanelData.obj.SetActive (visible);
	}

}
/// <summary>
/// Per-row widget references. key is the creation index, and id is the role id that both button
/// listeners read when clicked.
/// </summary>
public class TeamPanelData
{
	public int key;
    public int id;
	public GameObject obj;
	public Text nameTxt;
	public Text nowNameTxt;
	public Text lvTxt;
	public Image icon;
	public GameObject friend;
	public string iconId;
	public Button btn;
	public Button btn1;
}

/// <summary>
/// 邀请面板
/// </summary>
public class TeamInvitePanel
{
    private Text inviteDesc;
    private Transform inviteParent;
    private Text inviteCrt;

    private Transform _panel;
    private List<InviteData> inviteList;
    private List<Text> inviteTxtList;

    /// <summary>
    /// Finds its children by name, starts hidden, then calls SetInfo, which shows the panel only if
    /// there are invites.
    /// </summary>
    public TeamInvitePanel(Transform panel)
    {
        _panel = panel;
        InitInfo();
    }

    private void InitInfo()
    {
        // The true argument includes inactive children; if two children share a name, the last one
        // found wins.
        Component[] coms = _panel.GetComponentsInChildren<Transform>(true);
        foreach (Transform item in coms)
        {
            if (item.name == "inviteDesc")
                inviteDesc = item.GetComponent<Text>();
            if (item.name == "inviteObj")
                inviteParent = item.GetComponent<Transform>();
            if (item.name == "inviteCrt")
                inviteCrt = item.GetComponent<Text>();
        }

        // The inviteCrt text serves only as a hidden template; visible lines are clones of it.
        inviteCrt.gameObject.SetActive(false);
        _panel.gameObject.SetActive(false);
        inviteList = new List<InviteData>();
        inviteTxtList = new List<Text>();
        SetInfo();
    }

    public void SetInfo()
    {
        // Holds the model's own list, so OnUpdate's timer changes apply to the model's entries.
        inviteList = Singleton<InviteModel>.GetInstance().inviteList;
        if (inviteList == null || inviteList.Count <= 0)
        {
            _panel.gameObject.SetActive(false);
            return;
        }
        else
        {
            _panel.gameObject.SetActive(true);
            for (int i = 0; i < inviteList.Count; i++)
            {
                if (inviteTxtList.Count <= i)
                {
                    Text tmpTxt = CreateObj(i, inviteCrt.transform, inviteParent).GetComponent<Text>();

                    inviteTxtList.Add(tmpTxt);
                }

                // Lines stack 50 units downward from the template; for example the third line (i =
                // 2) sits 100 below it.
                Vector3 tmpPos = inviteCrt.transform.localPosition;
                tmpPos.y -= 50 * i;
                inviteTxtList[i].transform.localPosition = tmpPos;
                inviteTxtList[i].gameObject.SetActive(true);
                SetType(inviteTxtList[i], inviteList[i]);
            }
            // Hides text lines beyond the current invite count.
            for (int j = inviteList.Count; j < inviteTxtList.Count; j++)
            {
                inviteTxtList[j].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Chooses text and colour by invite type. An unmatched type leaves the previous text. The
    /// waiting text truncates elapsed time, so 4.7 seconds shows as "4s".
    /// </summary>
    private void SetType(Text text, InviteData data)
    {
        if (data.type == InviteDefine.waitType)
        {
            text.text = "邀请" + data.nickName + "..." + (int)data.lastTime+"s";
            text.color = new Color(InviteDefine.waitColor.x, InviteDefine.waitColor.y, InviteDefine.waitColor.z, 1);
        }
        else if (data.type == InviteDefine.revType)
        {
            text.text = "邀请" + data.nickName + " 接受";
            text.color = new Color(InviteDefine.revColor.x, InviteDefine.revColor.y, InviteDefine.revColor.z, 1);
        }
        else if (data.type == InviteDefine.refuseType)
        {
            text.text = "邀请" + data.nickName + " 拒绝";
            text.color = new Color(InviteDefine.refuseColor.x, InviteDefine.refuseColor.y, InviteDefine.refuseColor.z, 1);
        }
        else if (data.type == InviteDefine.sendType)
        {
            text.text = "邀请" + data.nickName + "成功";
            text.color = new Color(InviteDefine.sendColor.x, InviteDefine.sendColor.y, InviteDefine.sendColor.z, 1);
        }
    }

    GameObject CreateObj(int i, Transform _createObj, Transform _parentObj)
    {
        GameObject go = GameObject.Instantiate(_createObj.gameObject) as GameObject;

        go.name = "inviteTxt" + i;
        go.transform.SetParent(_parentObj);
        go.transform.localScale = new Vector3(1, 1, 1);
        // Activated explicitly because the template it copies is hidden.
        go.gameObject.SetActive(true);
        return go;
    }

    /// <summary>
    /// Must be called each frame with elapsed seconds. While the panel is hidden nothing advances,
    /// so a separate SetInfo call is needed to show it again.
    /// </summary>
    public void OnUpdate(float dt)
    {
        if (!_panel.gameObject.activeSelf)
            return;
        if (inviteList == null)
            return;
        // Walks backwards so that removing an entry from the model's list, which this list is,
        // leaves the indexes not yet visited valid.
        for (int i = inviteList.Count - 1; i >= 0; i--)
        {
            if (inviteList[i].isWaitRev)
            {
                inviteList[i].lastTime += dt;
            }
            else if (inviteList[i].isWaitHide)
            {
                //AddTime
                inviteList[i].lastTime += dt;
                // Entries waiting to hide are removed once their timer passes 3 seconds; for
                // example 2.98 plus a 0.03 frame gives 3.01 and removes the entry.
                if (inviteList[i].lastTime > 3.0f)
                    Singleton<InviteModel>.GetInstance().RemoveInviteById(inviteList[i].roleId);
            }
        }
        // Redraws every frame so the waiting seconds and any removals show up at once.
        SetInfo();
    }
}

/// <summary>
/// 邀请tips面板
/// </summary>
public class InviteTipsPanel
{
    private Transform _panel;
    private Text inviteName;
    private Button revBtn;
    private Button refuseBtn;

    private List<InviteData> inviteMeList;

    InviteData _nowInviteData;
    /// <summary>
    /// Finds its children, wires the accept and refuse buttons, and shows the first pending invite
    /// if there is one.
    /// </summary>
    public InviteTipsPanel(Transform panel)
    {
        _panel = panel;
        InitInfo();
    }

    private void InitInfo()
    {
        // Includes inactive children; the accept and refuse buttons are the children named btn1
        // and btn2.
        Component[] coms = _panel.GetComponentsInChildren<Transform>(true);
        foreach (Transform item in coms)
        {
            if (item.name == "inviteName")
                inviteName = item.GetComponent<Text>();
            if (item.name == "btn1")
                revBtn = item.GetComponent<Button>();
            if (item.name == "btn2")
                refuseBtn = item.GetComponent<Button>();
        }
        // Accept: if the player is already in a team, a tip is shown and the same reply code as
        // refuse (inviteA) is sent. While loginView is linked, only a tip is shown and the invite
        // is kept. Otherwise inviteB is sent. Each reply removes the invite and redraws, which
        // shows the next one.
        UnityEngine.Events.UnityAction tmpAction = delegate
        {
            if (_nowInviteData != null)
            {
                if (Singleton<TeamModel>.GetInstance().GetMyTeamState() != 0)
                {
                    TipsView.showStr("已在队伍中");
					SceneController.teamAccept(_nowInviteData.roleId, (int)InviteTypeDefine.inviteA);
					Singleton<InviteModel>.GetInstance().RemoveInviteMeById(_nowInviteData.roleId);
					SetInfo();
                    return;
                }

                if (loginView.Instance && loginView.Instance.isLink)
                {
                    TipsView.showStr("先取消匹配才可组队");
                    return;
                }

                SceneController.teamAccept(_nowInviteData.roleId, (int)InviteTypeDefine.inviteB);
                Singleton<InviteModel>.GetInstance().RemoveInviteMeById(_nowInviteData.roleId);
                SetInfo();
            }
        };
        // Refuse always replies with inviteA, removes this invite and moves on to the next.
        UnityEngine.Events.UnityAction tmpAction1 = delegate
        {
			if (_nowInviteData != null){
					SceneController.teamAccept(_nowInviteData.roleId,(int)InviteTypeDefine.inviteA);
				Singleton<InviteModel>.GetInstance().RemoveInviteMeById(_nowInviteData.roleId);
				SetInfo();
			}
		};


        revBtn.onClick.AddListener(tmpAction);
        refuseBtn.onClick.AddListener(tmpAction1);
        _panel.gameObject.SetActive(false);
        inviteMeList = new List<InviteData>();
        SetInfo();
    }

    public void SetInfo()
    {
        // Only the first pending invite is shown; answering removes it, so SetInfo then shows the
        // next.
        inviteMeList = Singleton<InviteModel>.GetInstance().inviteMeList;
        if (inviteMeList == null || inviteMeList.Count <= 0)
        {
            _panel.gameObject.SetActive(false);
            return;
        }
        else
        {
            _panel.gameObject.SetActive(true);
            _nowInviteData = inviteMeList[0];
            inviteName.text = _nowInviteData.nickName;
        }
    }
}




//================model
/// <summary>
/// 队伍
/// </summary>
public class TeamModel : Singleton<TeamModel>
{
    public int team_id;
    public string team_name;
    public int leader;
    /// <summary>
    /// Replaced wholesale by SetTeamInfo. An empty list is filled with the player's own entry by
    /// GetTeamInfo or GetTrueTeamName.
    /// </summary>
    public List<p_team_member> member;

    public TeamModel()
    {
        member = new List<p_team_member>();
    }

    /// <summary>
    /// Takes the server's member list as it is, then prunes the invite candidates against it.
    /// </summary>
    public void SetTeamInfo(m__team__info__s2c data)
    {
        team_id = data.team_id;
        leader = data.leader;
        member = data.member;
        RefreshStangerInfo();
    }

    /// <summary>
    /// 移除recommond_list存在的队伍成员
    /// </summary>
    public void RefreshStangerInfo()
    {
        // Removes current team members and the player from the candidate list, walking backwards
        // so RemoveAt skips nothing, and stores the result in recommond_list. If either list is
        // empty, recommond_list is left unchanged.
        List<p_friend> tmpList = FriendCache.Instance.getTeamInvite();
        if (tmpList == null || member == null || tmpList.Count <= 0 || member.Count <= 0)
            return;
        SdkUser tmpUser = SceneController.user;
        int myId = 0;
        int.TryParse(tmpUser.roleId, out myId);
        for (int i = tmpList.Count - 1; i >= 0; i--)
        {
            p_team_member _member = GetMemberDataById(tmpList[i].id);
            if (_member != null)
                tmpList.RemoveAt(i);
            else if (tmpList[i].id == myId)
                tmpList.RemoveAt(i);
        }
        FriendCache.recommond_list = tmpList;
    }
    /// <summary>
    /// 获取队伍信息，如果队伍信息为空，则添加我的信息
    /// </summary>
    /// <returns></returns>
    public List<p_team_member> GetTeamInfo()
    {
        // An empty list gets the player's entry appended. A single entry is overwritten with fresh
        // self data, on the rule that a one-person team is the player alone.
        if (member == null || member.Count <= 0)
        {
            AddMyData();
        }
        else if (member.Count == 1)
        {
            RefreshMyData();
        }
        return member;
    }

    public string GetTrueTeamName()
    {
        string teamName = string.Empty;
        // With no members, the player is added and their nickname becomes the team name. Otherwise
        // the leader's nickname is used, and the previous team_name remains if the leader is not
        // found.
        if (member == null || member.Count <= 0)
        {
            p_team_member tmpMe = AddMyData();
            team_name = tmpMe.nickname;
        }
        else
        {
            team_name = GetTeamName(team_name);
        }

        teamName = team_name + "的队伍(" + GetTeamNum() + "/5)";
		return teamName;
    }
    /// <summary>
    /// 获取队伍名称，如果没有则使用传来的参数名称
    /// </summary>
    /// <param name="getTeamName"></param>
    /// <returns></returns>
    string GetTeamName(string getTeamName)
    {
        // Returns the nickname of the first member whose role_id matches leader, or the passed
        // name when none matches.
        string teamName = getTeamName;
        for (int i = 0; i < member.Count; i++)
        {
            if (member[i].role_id == leader)
            {
                teamName = member[i].nickname;
                break;
            }
            else
            {
                continue;
            }
        }
        return teamName;
    }
    /// <summary>
    /// 自己加入队伍
    /// </summary>
    public p_team_member AddMyData()
    {
        SdkUser tmpUser = SceneController.user;
        p_team_member me = new p_team_member();
        int.TryParse(tmpUser.roleId, out me.role_id);
        me.nickname = Singleton<SelfInfoModel>.GetInstance().infoData.role_name;
        if (loginView.Instance)
        {
            me.gamename = loginView.Instance.GetGameName();
        }

        me.icon = SceneController.user.icon;
        me.lv = (short)Singleton<SelfInfoModel>.GetInstance().infoData.level;
        member.Add(me);

        return me;
    }
    /// <summary>
    /// 刷新我的数据,针对自己改名的情况
    /// </summary>
    public void RefreshMyData()
    {
        SdkUser tmpUser = SceneController.user;
        p_team_member me = new p_team_member();
        int.TryParse(tmpUser.roleId, out me.role_id);
        me.nickname = Singleton<SelfInfoModel>.GetInstance().infoData.role_name;
        if (loginView.Instance)
        {
            me.gamename = loginView.Instance.GetGameName();
        }
        me.icon = SceneController.user.icon;
        me.lv = (short)Singleton<SelfInfoModel>.GetInstance().infoData.level;
        member[0] = me;
    }

    public int GetTeamNum()
    {
        if (member == null || member.Count <= 0)
        {
            return 0;
        }
        return member.Count;
    }

    /// <summary>
    /// Returns null when member is null or no member has that id.
    /// </summary>
    public p_team_member GetMemberDataById(int id)
    {
        p_team_member data = null;
        if (member == null)
            return data;
        for (int i = 0; i < member.Count; i++)
        {
            if (member[i].role_id == id)
            {
                return member[i];
            }
        }
        return data;
    }

    /// <summary>
    /// 0:没有队伍，1：有队伍，房主，2：有队伍不是房主
    /// </summary>
    /// <returns></returns>
    public int GetMyTeamState()
    {
        if (member == null || member.Count <= 1)
            return TeamStateDefine.NotTeamState;

        SdkUser tmpUser = SceneController.user;
        int myId = 0;
        int.TryParse(tmpUser.roleId, out myId);
        if (myId == leader)
        {
            return TeamStateDefine.HasTeamChief;
        }

        for (int i = 0; i < member.Count; i++)
        {
            if (member[i].role_id == myId)
            {
                return TeamStateDefine.WaitState;
            }
        }

        return TeamStateDefine.NotTeamState;
    }

    /// <summary>
    /// Must run before SetTeamInfo replaces member, since it compares the incoming list with the
    /// current one. Only the first new member who is not the player gets a tip, and lists of one or
    /// fewer are ignored.
    /// </summary>
    public void GetNewRoleTips(List<p_team_member> getMember)
    {
        if (getMember == null || getMember.Count <= 1)
            return;
        int myId = 0;
        SdkUser tmpUser = SceneController.user;
        int.TryParse(tmpUser.roleId, out myId);
        for (int i = 0; i < getMember.Count; i++)
        {
            p_team_member oldMember = GetMemberDataById(getMember[i].role_id);
            if (oldMember == null && getMember[i].role_id != myId)
            {
                TipsView.showStr(getMember[i].nickname + "加入队伍");
                return;
            }
        }
    }
}
