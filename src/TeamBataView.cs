/*
 * Runs the in-match team battle HUD under the "TeamBatView" child. initUI looks up every sub-panel
 * once, caches its text and image references and wires up the buttons. OnUpdate then advances the
 * match clock and the quick-message cooldowns each frame. Refresh lays out the two base health
 * bars for the local player's side, shows the next team-talk message from TeamTalkModel and asks
 * the base towers to redraw their health. The static Instance lets the static RefreshTime and
 * SetEnd reach the live panel, and both return without effect while it is null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class TeamBataView : BasePanel
{
    /// <summary>
    /// Assigned in initUI. The static methods below read it instead of taking a reference, so they
    /// do nothing until initUI has run.
    /// </summary>
    public static TeamBataView Instance;
    //战斗页面
    private Transform _teamBataView;  
    //顶部页面
    private Transform _topPanel;
    //右顶部页面
    private Transform _rightTopPanel;
    //中间页面
    private Transform _centerPanel;
    //右边页面
    private Transform _rightPanel;
    //选择武器皮肤界面
    private Transform _selectPanel;

    //顶部页面
    //时间
    private Text _timeTxt;
    /// <summary>
    /// Elapsed match time in seconds. It is seeded from SelfModel.teamAllTime, grown by UpdateTime
    /// every frame and resynced by RefreshTime.
    /// </summary>
    private float teamLastTime = 0f;
    //红方血量
    private Transform redBloodPanel;
    private Text redTxt;
    private Image redImg;
    /// <summary>
    /// Captured from the red panel's starting position, and leftPos from the blue panel's.
    /// RefreshBloodPos later moves the panels between these two slots.
    /// </summary>
    private Vector3 rightPos;
    //蓝方血量
    private Transform blueBloodPanel;
    /// <summary>
    /// Created at runtime on the blue panel's "redBg" child. SetBlueBlood switches its low-blood
    /// state on and off.
    /// </summary>
    public RedEffect redEffect;
    private Text blueTxt;
    private Image blueImg;
    private Vector3 leftPos;

    //右顶部页面
    private Transform teamTipsImg;
    private Transform killObj;
    private Text killTxt;
    private Transform deadObj;
    private Text deadDesc;
    private Text deadTxt;
    /// <summary>
    /// One entry per quick-message button. Entry i gets key and messType i + 1, so the messTypes
    /// run from 1 to 4.
    /// </summary>
    private List<TalkBtnData> teamTalkList;
    /// <summary>
    /// True while a team-talk message is on screen. BeginRevTeamTalk reads it together with
    /// nowTalkData's priority to decide whether a new message may replace the current one.
    /// </summary>
    private bool IsHasTeamTalk = false;
    private TeamTalkData nowTalkData;
    private Button shezhiBtn;


    //中间页面
    private Transform teamTalkImg;
    private Image headImg;
    private Text teamTalkTxt;
    private Image tipsImg1, tipsImg2, tipsImg3;

    //右边页面
    //胜负标志
    private Text tipsTxt;
    private Image destroyImg;
    private Image winImg;
    private Image loseImg;


    //选择武器皮肤
    private Button selectBtn;
    private Text selectBtnTxt;

    public static string CLASS_NAME = "TeamBataView";
    /// <summary>
    /// _teamBataView must be found first, because every Init* method looks up its children under
    /// it. base.initUI runs only after all references are cached.
    /// </summary>
    public override void initUI()
    {
        Instance = this;
        _teamBataView = transform.Find("TeamBatView");
        InitTopPanel();
        InitRightTopPanel();
        InitCenterPanel();
        InitRightPanel();
        InitTips();
        InitSelectPanel();
        base.initUI();
    }

    private void InitTopPanel()
    {
        _topPanel = _teamBataView.transform.Find("topPanel");
        _timeTxt = _topPanel.Find("timeImg/Text").GetComponent<Text>();
        redBloodPanel = _topPanel.Find("redBlood");
        rightPos = redBloodPanel.transform.localPosition;
        redImg = redBloodPanel.Find("redBloodNum").GetComponent<Image>();
        redTxt = redBloodPanel.Find("redBloodTxt").GetComponent<Text>();
        blueBloodPanel = _topPanel.Find("blueBlood");
       
        redEffect = blueBloodPanel.Find("redBg").gameObject.AddComponent<RedEffect>();
        redEffect.initUI();
        redEffect.SetChangRange(0.3f, 0.7f);

        leftPos = blueBloodPanel.transform.localPosition;
        blueImg = blueBloodPanel.Find("blueBloodNum").GetComponent<Image>();
        blueTxt = blueBloodPanel.Find("blueBloodTxt").GetComponent<Text>();
       
        // The clock starts from the model's stored time, so a panel opened mid-match shows the
        // running time rather than zero.
        teamLastTime = SelfModel.GetInstance().teamAllTime;
    }

    private void InitRightTopPanel()
    {
        _rightTopPanel = _teamBataView.transform.Find("rightTopPanel");
        teamTipsImg = _rightTopPanel.transform.Find("teamTipsImg");
        killObj = teamTipsImg.transform.Find("killObj");
        killTxt = killObj.transform.Find("killNum").GetComponent<Text>();
        deadObj = teamTipsImg.transform.Find("deadObj");
        deadDesc = deadObj.transform.Find("deadDesc").GetComponent<Text>();
        deadTxt = deadObj.transform.Find("deadNum").GetComponent<Text>();
        deadDesc.text = "死亡";
        // Fills the kill and death counters at once instead of waiting for the first update from
        // outside.
        RefreshTeamKillInfo();

        teamTalkList = new List<TalkBtnData>();
        // Each timer starts at 0, so every button begins on cooldown until teamTalkCd seconds have
        // passed.
        for (int i = 0; i< 4; i++)
        {
            TalkBtnData data = new TalkBtnData();
            data.key = i + 1;
            data.messType = i + 1;
            data.lastTime = 0f;
            teamTalkList.Add(data);
        }

        teamTalkList[0].btn = teamTipsImg.transform.Find("jingong").GetComponent<Button>();
       
        teamTalkList[0].cdImg = teamTalkList[0].btn.transform.Find("cdImg").GetComponent<Image>();
        teamTalkList[0].cdTxt = teamTalkList[0].cdImg.transform.Find("cdTxt").GetComponent<Text>();

        teamTalkList[1].btn = teamTipsImg.transform.Find("fangyu").GetComponent<Button>();
       
        teamTalkList[1].cdImg = teamTalkList[1].btn.transform.Find("cdImg").GetComponent<Image>();
        teamTalkList[1].cdTxt = teamTalkList[1].cdImg.transform.Find("cdTxt").GetComponent<Text>();

        teamTalkList[2].btn = teamTipsImg.transform.Find("jihe").GetComponent<Button>();
       
        teamTalkList[2].cdImg = teamTalkList[2].btn.transform.Find("cdImg").GetComponent<Image>();
        teamTalkList[2].cdTxt = teamTalkList[2].cdImg.transform.Find("cdTxt").GetComponent<Text>();

        // The fourth button gets no cdImg or cdTxt. UpdateTeamTalk only touches those for messType
        // 3 or below, so this entry's empty references are never read.
        teamTalkList[3].btn = teamTipsImg.transform.Find("gengduo").GetComponent<Button>();

        for (int i = 0; i < teamTalkList.Count; i++)
        {
            // All four buttons share one handler, which finds the clicked button by comparing
            // GameObjects.
            EventTriggerListener.Get(teamTalkList[i].btn.gameObject).onClick = SendTeamMessage;
        }

        shezhiBtn = teamTipsImg.transform.Find("shezhiBtn").GetComponent<Button>();
        EventTriggerListener.Get(shezhiBtn.gameObject).onClick = SheZhi;

    }
    /// <summary>
    /// Sends the button's messType only when that button's timer has reached teamTalkCd, and
    /// ignores clicks made earlier. After a send, ResetTeamTalkTime sets every timer back to zero,
    /// so one message puts all four buttons on cooldown together.
    /// </summary>
    private void SendTeamMessage(GameObject obj)
    {
        for (int i = 0; i < teamTalkList.Count; i++)
        {
            if (teamTalkList[i].btn.gameObject == obj)
            {
                if (teamTalkList[i].lastTime >= TeamTalkDefine.teamTalkCd)
                {
                    int myID = SelfModel.GetInstance().GetMyId();
                    GameController.GetInstance().SendTeamTalk(myID, teamTalkList[i].messType);
                    ResetTeamTalkTime();
                }
                return;
            }
        }
    }

    private void SheZhi(GameObject obj)
    {
        //打开设置页面
        showPanel(new LoadPanelVo(SetView.CLASS_NAME, SetView.CLASS_NAME, Vector3.zero, false, true, true));
    }
   
    private void InitCenterPanel()
    {
        _centerPanel = _teamBataView.transform.Find("centerPanel");
        teamTalkImg = _centerPanel.transform.Find("teamTalkImg");
        headImg = teamTalkImg.transform.Find("headImg").GetComponent<Image>();
        teamTalkTxt = teamTalkImg.transform.Find("teamTalkTxt").GetComponent<Text>();
        tipsImg1 = teamTalkImg.transform.Find("tipsImg").GetComponent<Image>();
        tipsImg2 = teamTalkImg.transform.Find("tipsImg1").GetComponent<Image>();
        tipsImg3 = teamTalkImg.transform.Find("tipsImg2").GetComponent<Image>();
       
        // Stays hidden until SetTeamTalkViewInfo has a message to show.
        _centerPanel.gameObject.SetActive(false);
    }
    private void InitRightPanel()
    {
        _rightPanel = _teamBataView.transform.Find("rightPanel");
    }
    private void InitTips()
    {
        tipsTxt = _teamBataView.transform.Find("tipsTxt").GetComponent<Text>();
        destroyImg = _teamBataView.transform.Find("tipsPanel/destroyImg").GetComponent<Image>();
        winImg = _teamBataView.transform.Find("tipsPanel/winImg").GetComponent<Image>();
        loseImg = _teamBataView.transform.Find("tipsPanel/loseImg").GetComponent<Image>();
       
    }
    private void InitSelectPanel()
    {
        _selectPanel = _teamBataView.transform.Find("selectPanel");
        selectBtn = _selectPanel.Find("selectBtn").GetComponent<Button>();
        selectBtnTxt = selectBtn.transform.Find("selectBtnTxt").GetComponent<Text>();
        TransChangeObj.Get(selectBtnTxt.gameObject);
        // Hidden at start; SetSelectVis shows or hides it on request.
        _selectPanel.gameObject.SetActive(false);
        UnityAction cm = new UnityAction(() =>
        {
            // Opens SelectGunView with the same LoadPanelVo arguments that SheZhi uses for
            // SetView.
            showPanel(new LoadPanelVo(SelectGunView.CLASS_NAME, SelectGunView.CLASS_NAME, Vector3.zero, false, true, true));
        });
        selectBtn.onClick.AddListener(cm);
    }

    public void SetSelectVis(bool vis = true)
    {
        _selectPanel.gameObject.SetActive(vis);
    }
    /// <summary>
    /// dt is added straight to the clock, which is shown as minutes and seconds, so it is treated
    /// as seconds.
    /// </summary>
    public override void OnUpdate(float dt)
    {
        UpdateTime(dt);
        UpdateTeamTalk(dt);
    }

    private void UpdateTime(float dt)
    {
       
        teamLastTime += dt;
        // Drops the fraction before formatting, so 125.7 seconds is passed as 125.
        _timeTxt.text = ChangeMath.GetMinuteTime((int)teamLastTime);
    }
    private void UpdateTeamTalk(float dt)
    {
        for (int i = 0; i < teamTalkList.Count; i++)
        {
            teamTalkList[i].lastTime += dt;
            // Example: if teamTalkCd were 5 and lastTime 3.2, the overlay would show Ceil(1.8) = 2
            // and fillAmount 1.8 / 5 = 0.36. The overlay shrinks as the cooldown runs out and is
            // hidden once it ends.
            if (teamTalkList[i].lastTime >= TeamTalkDefine.teamTalkCd && teamTalkList[i].messType <= 3)
            {
                teamTalkList[i].cdImg.gameObject.SetActive(false);
            }
            else if (teamTalkList[i].messType <= 3)
            {
                teamTalkList[i].cdImg.gameObject.SetActive(true);
                teamTalkList[i].cdTxt.text = "" +(int)Mathf.Ceil(TeamTalkDefine.teamTalkCd - teamTalkList[i].lastTime);
                teamTalkList[i].cdImg.fillAmount = (TeamTalkDefine.teamTalkCd - teamTalkList[i].lastTime) / TeamTalkDefine.teamTalkCd;
            }
        }
    }
    private void ResetTeamTalkTime()
    {
        for (int i = 0; i < teamTalkList.Count; i++)
        {
            teamTalkList[i].lastTime = 0f;
        }
    }

    /// <summary>
    /// Calls run in this order: lay out the bars for the player's side, show any pending team talk,
    /// then redraw tower health.
    /// </summary>
    public override void Refresh()
    {
        RefreshBloodPos();
        BeginRevTeamTalk();
        RefreshBlood();
    }

    public void RefreshBlood()
    {
        // If no tower list exists, nothing is redrawn. Null entries and towers whose isJidi is
        // false are skipped, so only the bases redraw their health.
        var dd = SceneMgr.GetInstance().GetList(SceneObjDefine.towerDefine);
        if (dd == null)
        {
            return;
        }
        foreach (BaseTowerObj p in dd.Values)
        {
            if (p == null || p.towerData == null)
                continue;
            if (p.towerData.isJidi == false) continue;
            p.RefreshViewBlood();
        }
    }

    public void RefreshBloodPos()
    {
        // The side comes from the player's character when one exists, and otherwise from
        // PlayerData.zhenying. For a blue player, each bar keeps its captured position. For a red
        // player, the two bars swap slots. Either way, the player's own bar ends up at leftPos,
        // and a side that is neither blue nor red leaves the layout unchanged.
        BaseChara chara = CharaCtrs.GetInstance().GetChara(SelfModel.GetInstance().GetMyId());
        if (chara == null)
        {
            if (SelfModel.GetInstance().PlayerData.zhenying == ZhenyingDefine.blue)
            {
                redBloodPanel.transform.localPosition = rightPos;
                blueBloodPanel.transform.localPosition = leftPos;
                ChangeScale(false);
            }
            else if (SelfModel.GetInstance().PlayerData.zhenying == ZhenyingDefine.red)
            {
                redBloodPanel.transform.localPosition = leftPos;
                blueBloodPanel.transform.localPosition = rightPos;
                ChangeScale(true);
            }
                
            return;
        }
        // A character without data leaves the bars as they are.
        if (chara.charaData == null)
            return;
        if (chara.charaData.zhenying == ZhenyingDefine.blue)
        {
            redBloodPanel.transform.localPosition = rightPos;
            blueBloodPanel.transform.localPosition = leftPos;
            ChangeScale(false);
        }
        else if (chara.charaData.zhenying == ZhenyingDefine.red)
        {
            redBloodPanel.transform.localPosition = leftPos;
            blueBloodPanel.transform.localPosition = rightPos;
            ChangeScale(true);
        }
    }

    /// <summary>
    /// Mirrors the bars by the sign of their x scale. true makes red negative and blue positive,
    /// and false does the reverse. Each text gets the same sign as its panel. Taking Mathf.Abs
    /// first means repeated calls set the sign instead of flipping it back and forth.
    /// </summary>
    public void ChangeScale(bool isChange)
    {
        if (isChange)
        {
            redBloodPanel.localScale = new Vector3(-Mathf.Abs(redBloodPanel.localScale.x), redBloodPanel.localScale.z, redBloodPanel.localScale.z);
            blueBloodPanel.localScale = new Vector3(Mathf.Abs(blueBloodPanel.localScale.x), blueBloodPanel.localScale.z, blueBloodPanel.localScale.z);
            redTxt.transform.localScale = new Vector3(-Mathf.Abs(redTxt.transform.localScale.x), redTxt.transform.localScale.z, redTxt.transform.localScale.z);
            blueTxt.transform.localScale = new Vector3(Mathf.Abs(blueTxt.transform.localScale.x), blueTxt.transform.localScale.z, blueTxt.transform.localScale.z);
        }
        else {
            redBloodPanel.localScale = new Vector3(Mathf.Abs(redBloodPanel.localScale.x), redBloodPanel.localScale.z, redBloodPanel.localScale.z);
            blueBloodPanel.localScale = new Vector3(-Mathf.Abs(blueBloodPanel.localScale.x), blueBloodPanel.localScale.z, blueBloodPanel.localScale.z);
            redTxt.transform.localScale = new Vector3(Mathf.Abs(redTxt.transform.localScale.x), redTxt.transform.localScale.z, redTxt.transform.localScale.z);
            blueTxt.transform.localScale = new Vector3(-Mathf.Abs(blueTxt.transform.localScale.x), blueTxt.transform.localScale.z, blueTxt.transform.localScale.z);
        }
    }
    /// <summary>
    /// While a message is showing, a new one replaces it only when TeamTalkModel reports a higher
    /// priority than the current one. With nothing showing, or with the flag set but no current
    /// data, the next message is fetched directly. A null result leaves the view unchanged.
    /// </summary>
    public void BeginRevTeamTalk()
    {
        if (IsHasTeamTalk)
        {
            if(nowTalkData != null)
            {
                bool hasMorePriority = TeamTalkModel.GetInstance().HasMorePriority(nowTalkData.priority);
                if (!hasMorePriority)
                {
                    return;
                }
            }
        }
        TeamTalkData talkData = TeamTalkModel.GetInstance().GetTeamTalkData();
        if (talkData == null)
            return;
        nowTalkData = talkData;
        SetTeamTalkViewInfo(talkData);
    }


    private void SetTeamTalkViewInfo(TeamTalkData teamTalkData)
    {
        IsHasTeamTalk = true;
        teamTalkTxt.text = teamTalkData.name;
        SetTalkIcon(teamTalkData.type);
        _centerPanel.gameObject.SetActive(true);
        // BreakCallBack, passed in here, clears IsHasTeamTalk and calls BeginRevTeamTalk again.
        // This lets queued messages follow one another in the center panel.
        ObjTipsAction.Get(_centerPanel.gameObject).SetTime(TeamTalkDefine.firstCd, TeamTalkDefine.secondCd, BreakCallBack);
        ObjTipsAction.Get(_centerPanel.gameObject).SetColorChange(new Vector3(255f, 255f, 255f));
    }

    //1: 进攻  2: 防御  3: 集合
    private void SetTalkIcon(int type)
    {
        // All three icons are hidden first, so only the icon for type shows. A type other than 1,
        // 2 or 3 leaves all of them hidden.
        tipsImg1.gameObject.SetActive(false);
        tipsImg2.gameObject.SetActive(false);
        tipsImg3.gameObject.SetActive(false);
        if(type == 1)
        {
            tipsImg1.gameObject.SetActive(true);
        }
        if (type == 2)
        {
            tipsImg2.gameObject.SetActive(true);
        }
        if (type == 3)
        {
            tipsImg3.gameObject.SetActive(true);
        }
    }
    private void BreakCallBack()
    {
        IsHasTeamTalk = false;
        BeginRevTeamTalk();
    }

    
    /// <summary>
    /// Maps a 0–100 percent onto a bar 225 units wide, keeping its height. For example, 40 gives a
    /// width of 90. The label rounds up, so 33.2 shows "34%".
    /// </summary>
    public void SetRedBlood(float percent)
    {
        float width = 225f * percent / 100f;
        Vector2 vv = redImg.gameObject.GetComponent<RectTransform>().sizeDelta;
        redImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width, vv.y);
        redTxt.text = Mathf.Ceil(percent) + "%";
    }
    public void SetBlueBlood(float percent)
    {
        float width = 225f * percent / 100f;
        Vector2 vv = blueImg.gameObject.GetComponent<RectTransform>().sizeDelta;
        blueImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width, vv.y);
        blueTxt.text = Mathf.Ceil(percent) + "%";
        // At 20 percent or below, the low-blood effect switches on. Only the blue bar drives it.
        if (percent <= 20)
        {
            redEffect.setLowBlood(true);
        }
        else
        {
            redEffect.setLowBlood(false);
        }
    }


    /// <summary>
    /// Both counters are read from SelfModel's running kill and death totals.
    /// </summary>
    public void RefreshTeamKillInfo()
    {
        killTxt.text = SelfModel.GetInstance().myInvolKill + "";
        deadTxt.text = SelfModel.GetInstance().myInvolDead + "";
    }


    /// <summary>
    /// Shows the destroy banner at three times its size at GameOverTextDefine.startposition.
    /// ObjScaleAction then animates its scale using the GameOverTextDefine values.
    /// </summary>
    public void SetTipsTxt(string desc = "摧毁敌方基地")
    {
        destroyImg.gameObject.SetActive(true);
        destroyImg.transform.localScale = new Vector3(3f, 3f, 3f);
        destroyImg.transform.localPosition = GameOverTextDefine.startposition;
        ObjScaleAction.Get(Instance.destroyImg.gameObject).SetScale(GameOverTextDefine.bigToSmall, GameOverTextDefine.vicTime, GameOverTextDefine.startScale.x);

    }
    /// <summary>
    /// Resets the clock to the model's total, for use when the model's time changes from outside.
    /// </summary>
    public static void RefreshTime()
    {
        if(Instance == null)
        {
            return;
        }
        Instance.teamLastTime = SelfModel.GetInstance().teamAllTime;
    }

    /// <summary>
    /// A win places winImg slightly below centre at 1.5 scale and starts a scale animation. A loss
    /// places loseImg at the centre at its default scale and hands it to ObjHideToOut.
    /// </summary>
    public static void SetEnd(bool isVic)
    {
        if (Instance == null)
        {
            return;
        }

        if (isVic)
        {
            Instance.winImg.gameObject.SetActive(true);
            Instance.winImg.transform.localPosition = new Vector3(0, -100, 0);
            Instance.winImg.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            ObjScaleAction.Get(Instance.winImg.gameObject).SetScale(GameOverTextDefine.bigToSmall, GameOverTextDefine.vicTime, GameOverTextDefine.vicScale.x, false);
        }
        else
        {
            Instance.loseImg.gameObject.SetActive(true);
            Instance.loseImg.transform.localPosition = new Vector3(0, 0, 0);
            Instance.loseImg.transform.localScale = GameOverTextDefine.defalScale;
            ObjHideToOut.Get(Instance.loseImg.gameObject).SetOut(GameOverTextDefine.defalSpeed);
        }
    }

    /// <summary>
    /// Hides all five sub-panels. tipsTxt and the tipsPanel images sit directly under
    /// _teamBataView, so they stay visible for the end-of-match banners.
    /// </summary>
    public void SetEndTower()
    {
        _topPanel.gameObject.SetActive(false);
        _rightTopPanel.gameObject.SetActive(false);
        _centerPanel.gameObject.SetActive(false);
        _rightPanel.gameObject.SetActive(false);
        _selectPanel.gameObject.SetActive(false);

    }
}

/// <summary>
/// Cooldown state for one quick-message button. lastTime counts seconds since the last send and
/// keeps growing after the cooldown ends. The UI references are filled in by InitRightTopPanel.
/// </summary>
public class TalkBtnData
{
    public int key;
    public int messType;
    public float lastTime;
    public Button btn;
    public Image cdImg;
    public Text cdTxt;
}
