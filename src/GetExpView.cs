/*
 * Shows the post-match experience screen: a 3D player model beside the name, up to three reward
 * rows that slide in, and an experience bar that animates one level at a time. Refresh drives it:
 * camera switch, model load, gained-experience counter, reward rows, then the bar. When the bar
 * finishes, CallBack either advances SelfInfoModel.lastLv and restarts the bar for the next level,
 * or marks loading over and starts the blinking prompt and the level-up effect. OnUpdate swaps the
 * first level-up effect for a second one after its time. ClickHide first skips the animation, then
 * closes once the wait has passed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GetExpView : BasePanel
{
    /// <summary>
    /// Set to this in initUI, so it refers to the most recently initialised panel.
    /// </summary>
    public static GetExpView Instance;
    public static string CLASS_NAME = "GetExpView";

    Transform _getExpCanvas;
    Image _backImg;
    Transform clickPanel;
    Transform leftPanel;
    Transform rightPanel;
    Transform bottonPanel;
    Transform[] infoList;                // 局结算最多3个选项
    Text[] killNumTxt;
    Image[] killImg;
    Text mvpFirstTxt;
    Text touchTxt;
    Image expBar;
    Image mutiKillImg;
    Text expDesc;
    Text expNum;
    Text lvnowTxt;
    Text lvnextTxt;
    Button hideBtn;
    Button xuanyaoBtn;
    Text nameTxt;
    Transform line1;
    Transform line2;

    int scrolIdx = 1;
    /// <summary>
    /// Number of reward rows shown. SetGoInfo counts it before placing any row, because each row's
    /// x position is spread over this count.
    /// </summary>
    int scrolMaxNum = 0;
    int scrolNowNum = 0;
    /// <summary>
    /// True once the bar has reached its final value, by CallBack or by a skip in ClickHide. It
    /// decides whether a click skips or closes, and whether a late model load starts the level-up
    /// effect.
    /// </summary>
    bool isLoadOver;
    /// <summary>
    /// Total experience gained this match, set by SetExpInfo; ClickHide writes it straight to the
    /// counter when skipping.
    /// </summary>
    int maxExpEnd;
    /// <summary>
    /// Alpha of the prompt text, stepped by _touchReduce on each timer tick between 0 and 1.
    /// </summary>
    float _touchTrans = 1;
    float _touchReduce = 0.05f;
    /// <summary>
    /// -1 means no prompt timer is running; otherwise it holds the GlobalTimer id to clear.
    /// </summary>
    int _touchActionId = -1;
    /// <summary>
    /// Set when the level rose. It is cleared only in OnUpdate after the first level-up effect, and
    /// while it is set a click cannot close the panel.
    /// </summary>
    bool isLevelGoUp = false;
    /// <summary>
    /// Set by StartUpLevel so OnUpdate accumulates startUpLevelTime towards
    /// GetExpDefine.effectTime.
    /// </summary>
    bool startLevelGoUp = false;
    int effectKey = -1;
    float startUpLevelTime;
    GameObject playerObj;

    /// <summary>
    /// Becomes true once _WaitTime passes TeamTimeDefine.teamViewTime; until then clicks do not
    /// close the panel.
    /// </summary>
    bool _CanHide = false;
    float _WaitTime = 0;

    /// <summary>
    /// Guards SetGoInfo so the reward rows and their slide-in run only once per panel instance.
    /// </summary>
    bool isGet = false;

    public GetExpView()
    {
    }

    public override void initUI()
    {
        base.initUI();

        Instance = this;

        // Every lookup below is by child name or path under getExpView, so renaming a node in the
        // prefab breaks the matching line.
        _getExpCanvas = transform.Find("getExpView");
        _backImg = _getExpCanvas.Find("Image").GetComponent<Image>();
        SetImgBack();

        clickPanel = _getExpCanvas.Find("clickPanel");
        
        InitLeftPanel();
        InitRightPanel();
        InitBottonPanel();
        InitBtnPanel();

        touchTxt = _getExpCanvas.Find("tochDesc").GetComponent<Text>();
        // Stays hidden until the bar finishes and SetTouchAction shows it.
        touchTxt.gameObject.SetActive(false);

        // Reset so a reopened panel starts in the animating state, where the first click skips
        // instead of closing.
        isLoadOver = false;
        _CanHide = false;
        _WaitTime = 0;
    }

    void SetImgBack()
    {
        string backImg = UrlConst.getTexturesUrl("_backImg2");
        Singleton<LoadAtlas>.GetInstance().SetImgSprite(_backImg, backImg);
    }

    void InitLeftPanel()
    {
        leftPanel = _getExpCanvas.Find("leftPanel");
        nameTxt = leftPanel.Find("name").GetComponent<Text>();
    }


    void InitRightPanel()
    {
        rightPanel = _getExpCanvas.Find("rightPanel");
        infoList = new Transform[3];
        killNumTxt = new Text[3];
        killImg = new Image[3];

        for (var i = 0; i < infoList.Length; i++)
        {
            // Slots info1 to info3 have fixed roles: 0 is the kill count, 1 the champion row, 2
            // the multi-kill row. All start hidden, and SetGoInfo shows the ones that apply.
            infoList[i] = GoTool.getChildByName(rightPanel.gameObject, "info" + (i + 1)).transform;

            killNumTxt[i] = infoList[i].Find("killNum").GetComponent<Text>();
            killImg[i] = infoList[i].Find("infoImg").GetComponent<Image>();
            infoList[i].gameObject.SetActive(false);
        }

        mvpFirstTxt = infoList[1].Find("desc").GetComponent<Text>();
        // The multi-kill number icon is a child of the third slot's image, so the panel and the
        // number can be swapped separately.
        mutiKillImg = killImg[2].transform.Find("Image").GetComponent<Image>();
        line1 = GoTool.getChildByName(rightPanel.gameObject, "line1").transform;
        line2 = GoTool.getChildByName(rightPanel.gameObject, "line2").transform;
        scrolIdx = 1;
    }

    void InitBottonPanel()
    {
        bottonPanel = _getExpCanvas.Find("bottomPanel");
        lvnowTxt = bottonPanel.Find("lvnow").GetComponent<Text>();
        lvnextTxt = bottonPanel.Find("lvnext").GetComponent<Text>();
        expBar = bottonPanel.Find("expBg/Image").GetComponent<Image>();
        expNum = bottonPanel.Find("geExpNum").GetComponent<Text>();
    }

    void InitBtnPanel()
    {
        hideBtn = _getExpCanvas.Find("btnObj/hideBtn").GetComponent<Button>();
        xuanyaoBtn = _getExpCanvas.Find("btnObj/xuanyao").GetComponent<Button>();
        hideBtn.onClick.AddListener(delegate ()
        {
            Hide();
        });

        xuanyaoBtn.onClick.AddListener(delegate ()
        {
            SdkShare.ShareImage1(string.Empty, string.Empty, string.Empty, string.Empty);
        });
    }

    public void SetLeftInfo()
    {
        var user = SceneController.user;
        var myModel = PlayerModel.myModel;
        string name = PlayerPrefs.GetString(Player_prefs.gameName);
        nameTxt.text = name;

        // The model is loaded only once; later Refresh calls reuse playerObj.
        if (playerObj == null)
        {
            var loadInfo = new LoaderInfo(UrlConst.getPrefabUrl(myModel), delegate (LoaderInfo info)
            {
                // Converts the name label's position through the main camera into world space,
                // drops it 2.25 units and zeroes z. This places the model below the name, turned
                // 90 degrees about y.
                var rect = SceneCtrs.mainCameRal.ScreenToWorldPoint(nameTxt.transform.position);
                rect.y -= 2.25f;
                rect.z = 0;
                var euler = new Vector3();
                euler.x = 0;
                euler.y = 90;
                euler.z = 0;
                var quaternion = Quaternion.Euler(euler);
                playerObj = UnityEngine.Object.Instantiate(info.asset as GameObject, rect, quaternion) as GameObject;
                playerObj.name = "expPlayer";
                playerObj.transform.localScale = new Vector3(1, 1, 1);
                playerObj.transform.parent = SceneCtrs.objParent.transform;
                // The camera is moved relative to the model by fixed offsets.
                SceneCtrs.cameObj.transform.position = new Vector3(rect.x + 4.4f, rect.y - 1.38f, rect.z);
                // If the bar finished before this load returned, StartUpLevel had exited early for
                // lack of a model, so it is started here instead.
                if (isLoadOver)
                {
                    StartUpLevel();
                }
            });

            ResMgr.Load(loadInfo);
        }
    }

    public void SetGoInfo()
    {
        // Rows appear only when the reward flag is set or in a team battle.
        if (!Singleton<SelfModel>.GetInstance().GetWard && !Singleton<GameController>.GetInstance().IsTeamBattle())
        {
            return;
        }
        if (isGet)
        {
            return;
        }
        isGet = true;
        scrolMaxNum = 0;
        //  击杀
        bool hasKill = true;
        // The kill row is always counted and shown.
        scrolMaxNum++;

        var kill = Singleton<SelfModel>.GetInstance().Maxtotal_kill;

        //  冠军
        bool hasChampion = false;
        bool hasFirstChampion = false;
        // Champion means MVP in a team battle; otherwise it means rank 1 with at least one kill.
        if (Singleton<GameController>.GetInstance().IsTeamBattle())
        {
            if (Singleton<SelfModel>.GetInstance().GetMyId() == Singleton<TeamBatModel>.GetInstance().mvpId)
            {
                hasChampion = true;
                scrolMaxNum++;
                var totalCham = Singleton<SelfInfoModel>.GetInstance().infoData.total_champion;
                if (totalCham <= 0)
                {
                    hasFirstChampion = true;
                }
            }
        }
        else
        {
            if(kill > 0)
            {
                var rank = Singleton<RankModel>.GetInstance().GetRankById(Singleton<SelfModel>.GetInstance().GetMyId());
                if (rank == 1)
                {
                    hasChampion = true;
                    scrolMaxNum++;
                    var totalCham = Singleton<SelfInfoModel>.GetInstance().infoData.total_champion;
                    if (totalCham <= 0)
                    {
                        hasFirstChampion = true;
                    }
                }
            }
        }

        // 连杀
        bool hasMutiKill = false;
        var mutil = Singleton<SelfModel>.GetInstance().Maxmulti_kill;
        // The multi-kill row needs a best streak above 1.
        if (mutil > 1)
        {
            hasMutiKill = true;
            scrolMaxNum++;
        }

        // num walks the three fixed slots while idx counts only the shown rows, so shown rows are
        // packed together. Example: kill and multi-kill without champion gives scrolMaxNum 2; kill
        // gets idx 0 at -0.5 times scorlDis and multi-kill idx 1 at +0.5 times scorlDis.
        int num = 0;
        int idx = 0;
        if (hasKill)
        {
            infoList[num].gameObject.SetActive(true);
            killNumTxt[num].text = "消灭<color=#FF902DFF> X" + kill + "</color> ";
            SetScorlMove(infoList[num], idx);
            idx++;
        }
        else
        {
            infoList[num].gameObject.SetActive(false);
        }
        num++;

        if (hasChampion)
        {
            infoList[num].gameObject.SetActive(true);
            SetScorlMove(infoList[num], idx);
            idx++;
        }
        else
        {
            infoList[num].gameObject.SetActive(false);
        }
        num++;

        if (hasMutiKill)
        {
            infoList[num].gameObject.SetActive(true);
            // The streak text comes from the KillscoreModel entry keyed by the streak count as a
            // string.
            var vo = KillscoreModel.instance().GetVo(mutil + string.Empty);

            var packui = UrlConst.getpackuiUrl("public");
            // Streaks up to 6 use panel 1 and a per-count icon such as icon_kill_3; longer streaks
            // share panel 2 and the 6more icon.
            if (mutil <= 6)
            {
                Singleton<LoadAtlas>.GetInstance().SetImgSprite(killImg[2], packui, "icon_kill_panel_1");
                Singleton<LoadAtlas>.GetInstance().SetImgSprite(mutiKillImg, packui, "icon_kill_" + mutil);
            }
            else
            {
                Singleton<LoadAtlas>.GetInstance().SetImgSprite(killImg[2], packui, "icon_kill_panel_2");
                Singleton<LoadAtlas>.GetInstance().SetImgSprite(mutiKillImg, packui, "icon_kill_6more");
            }
            killNumTxt[num].text = vo.name1;
            SetScorlMove(infoList[num], idx);
        }
        else
        {
            infoList[num].gameObject.SetActive(false);
        }

        // Divider lines are parented to the first and second rows so they move with them, and are
        // set inactive here.
        if (scrolMaxNum > 1)
        {
            line1.gameObject.SetActive(false);
            line1.SetParent(infoList[0]);
            line1.localPosition = new Vector3(150, 95, 0);
        }
        else
        {
            line1.gameObject.SetActive(false);
        }

        if (scrolMaxNum > 2)
        {
            line2.gameObject.SetActive(false);
            line2.SetParent(infoList[1]);
            line2.localPosition = new Vector3(150, 95, 0);
        }
        else
        {
            line2.gameObject.SetActive(false);
        }
    }

    void SetScorlMove(Transform trans, int idx)
    {
        // The target x comes from the row's 1-based position among scrolMaxNum rows, so
        // scrolMaxNum must be final before this is called.
        var posX = GetScorlPosX(idx + 1, scrolMaxNum);
        var srcrlStart = -GetExpDefine.scorlMoveAddDis;
        var scrolEnd = posX + GetExpDefine.scorlMoveAddDis;
        var lastY = trans.GetComponent<RectTransform>().localPosition.y;
        // The row is parked off to the right at x 10000, keeping its y. ObjScrolMove then takes
        // the end point, resting x, start point, speed and stay time from GetExpDefine.
        trans.GetComponent<RectTransform>().localPosition = new Vector3(10000, lastY, 0);
        ObjScrolMove.Get(trans.gameObject).SetMove(new Vector2(scrolEnd, lastY), new Vector2(posX, lastY), new Vector2(srcrlStart, lastY), GetExpDefine._scrolSpeed, GetExpDefine._scrolStayTime, 3);
    }

    /// <summary>
    /// Centres rows around x 0, spaced by scorlDis. With maxIdx 3, t is 2, so idx 1, 2 and 3 give
    /// -scorlDis, 0 and +scorlDis; with maxIdx 1 the single row sits at 0.
    /// </summary>
    public float GetScorlPosX(int idx, int maxIdx)
    {
        var t = (maxIdx + 1) / 2f;
        var num = -(t - idx) * GetExpDefine.scorlDis;
        return num;
    }

    public void SetBottonInfo()
    {
        // Animates one level of the bar per call, from lastExp to the full level amount when more
        // levels follow, or to the current exp otherwise. The labels show lastLv and lastLv+1.
        if (Singleton<SelfInfoModel>.GetInstance().lastLv < Singleton<SelfInfoModel>.GetInstance().infoData.level)
        {
            isLevelGoUp = true;
        }
        lvnowTxt.text = Singleton<SelfInfoModel>.GetInstance().lastLv + "级";
        lvnextTxt.text = Singleton<SelfInfoModel>.GetInstance().lastLv + 1 + "级";

        // If the level table gives no positive experience for lastLv, the method returns before
        // the bar is started. CallBack is then not registered, and the panel waits for a click to
        // skip.
        var startLvExp = LvModel.instance().GetVo(Singleton<SelfInfoModel>.GetInstance().lastLv + string.Empty).exp;
        if (startLvExp <= 0)
        {
            return;
        }
        var totalExp = startLvExp;
        if (Singleton<SelfInfoModel>.GetInstance().lastLv >= Singleton<SelfInfoModel>.GetInstance().infoData.level)
        {
            totalExp = Singleton<SelfInfoModel>.GetInstance().infoData.exp;
        }

        // Speeds scale with the level size. The width factor 3200 / startLvExp is the same one
        // ClickHide uses, so a full level is 3200 wide. Example: a 1600-experience level gives a
        // factor of 2 and a counter speed of 8.
        var avespeed = startLvExp / 200f;
        TextNumChange.Get(expNum.gameObject).SetSpeed(avespeed);
        ObjWidthAction.Get(expBar.gameObject).SetAction(Singleton<SelfInfoModel>.GetInstance().lastExp, totalExp, 3200f / startLvExp, avespeed, CallBack);
    }

    void CallBack()
    {
        // Chains one bar animation per level gained. Example: lastLv 3 and level 5 fills level 3,
        // then level 4, then animates level 5 from 0 to the current exp; only that last pass ends
        // loading.
        if (Singleton<SelfInfoModel>.GetInstance().lastLv < Singleton<SelfInfoModel>.GetInstance().infoData.level)
        {
            Singleton<SelfInfoModel>.GetInstance().lastLv++;
            Singleton<SelfInfoModel>.GetInstance().lastExp = 0;
            SetBottonInfo();
            isLoadOver = false;
        }
        else
        {
            isLoadOver = true;
            SetTouchAction();
            StartUpLevel();
        }
    }

    public void SetExpInfo(bool isOver = false)
    {
        var lastLv = Singleton<SelfInfoModel>.GetInstance().lastLv;
        var lastExp = Singleton<SelfInfoModel>.GetInstance().lastExp;
        var lv = Singleton<SelfInfoModel>.GetInstance().infoData.level;
        var exp = Singleton<SelfInfoModel>.GetInstance().infoData.exp;
        var totalExp = 0;
        // Adds the full requirement of each level passed, plus the change within the current
        // level. Example: lastLv 3 with lastExp 40, now level 4 with exp 10, level 3 needing 100,
        // gives 100 + 10 - 40 = 70.
        for (; lastLv < lv; lastLv++)
        {
            totalExp += LvModel.instance().GetVo(lastLv + string.Empty).exp;
        }
        totalExp += exp - lastExp;
        maxExpEnd = totalExp;

        // A zero or negative total is shown as 0 without the counter animation.
        if (totalExp > 0)
        {
            TextNumChange.Get(expNum.gameObject).SetNumChange(0, totalExp, 2);
        }
        else
        {
            expNum.text = "0";
        }

    }

    public override void Refresh()
    {
        SetChangeCameral(true);
        SetLeftInfo();
        // SetExpInfo must read lastLv and lastExp before the bar animation's CallBack advances
        // them, so it runs before SetBottonInfo.
        SetExpInfo();
        SetGoInfo();
        SetBottonInfo();
    }

    void SetTouchAction()
    {
        // Clears any earlier prompt timer so a second call does not leave two intervals running.
        if (_touchActionId != -1)
            SingletonMonoBehaviour<GlobalTimer>.GetInstance().ClearTimer(_touchActionId);

        _touchTrans = 1;
        _touchReduce = 0.05f;
        touchTxt.gameObject.SetActive(true);

        _CanHide = false;
        _WaitTime = 0;

        Action action = delegate ()
        {
            // Shows a whole-number countdown until _WaitTime passes teamViewTime, then switches to
            // the continue text and allows closing. _WaitTime grows by 0.05 each tick.
            if(_WaitTime > TeamTimeDefine.teamViewTime)
            {
                _CanHide = true;
                touchTxt.text = "点击屏幕继续";
            }
            else
            {
                touchTxt.text = "等待时间：" + (int)(TeamTimeDefine.teamViewTime - _WaitTime);
            }
            
            _WaitTime += 0.05f;

            // Alpha bounces between 0 and 1 in steps of 0.05. Starting at 1 it first falls,
            // reaching about 0 after 20 ticks, then rises again.
            if (_touchTrans <= 0)
            {
                _touchReduce = 0.05f;
            }
            else if (_touchTrans >= 1)
            {
                _touchReduce = -0.05f;
            }
            _touchTrans += _touchReduce;
            touchTxt.color = new Color(touchTxt.color.r, touchTxt.color.g, touchTxt.color.b, _touchTrans);
        };

        // Runs the action every 50 timer units. The id is kept for the clears in this method, Hide
        // and HideView.
        _touchActionId = SingletonMonoBehaviour<GlobalTimer>.GetInstance().SetInterval(50, action);
    }

    public void ClickHide(GameObject obj)
    {
        // A first click while the bar is still running skips to the end. It jumps lastLv and
        // lastExp to the current values, sizes the bar with the 3200 / startLvExp factor, stops
        // both animations, then does what CallBack does at the end.
        if (!isLoadOver)
        {
            Singleton<SelfInfoModel>.GetInstance().lastLv = Singleton<SelfInfoModel>.GetInstance().infoData.level;
            Singleton<SelfInfoModel>.GetInstance().lastExp = Singleton<SelfInfoModel>.GetInstance().infoData.exp;
            lvnowTxt.text = Singleton<SelfInfoModel>.GetInstance().lastLv + "级";
            lvnextTxt.text = Singleton<SelfInfoModel>.GetInstance().lastLv + 1 + "级";

            var startLvExp = LvModel.instance().GetVo(Singleton<SelfInfoModel>.GetInstance().lastLv + string.Empty).exp;
            var height = expBar.gameObject.GetComponent<RectTransform>().sizeDelta.y;
            var width = Singleton<SelfInfoModel>.GetInstance().infoData.exp * 3200f / startLvExp;
            expBar.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);

            isLoadOver = true;
            ObjWidthAction.Get(expBar.gameObject).SetPause();
            
            expNum.text = maxExpEnd + string.Empty;
            TextNumChange.Get(expNum.gameObject).enabled = false;
            SetTouchAction();
            StartUpLevel();
        }
        else
        {
            // After loading, closing waits for OnUpdate to swap in the second level-up effect and
            // for the countdown to finish.
            if (isLevelGoUp)
            {
                return;
            }
            if (!_CanHide)
                return;
            Hide();
        }
    }

    void StartUpLevel()
    {
        // Runs only when the level rose and the model exists; SetLeftInfo's load callback calls it
        // again when the model arrives late.
        if (!isLevelGoUp)
        {
            return;
        }
        if (playerObj == null)
        {
            return;
        }
        startUpLevelTime = 0;

        // The effect is placed at a fixed offset from the model, and every renderer in it gets
        // sorting order 200. The bottom panel is hidden while the effect plays.
        var pos2 = playerObj.transform.position;
        pos2.x += 6.54f;
        pos2.y -= 1.18f;

        effectKey = Singleton<EffectCtrs>.GetInstance().CreateEffect(GetExpDefine.effectFirestId, SceneCtrs.objParent, pos2, 90);
        var _effect = Singleton<EffectCtrs>.GetInstance().GetEffect(effectKey);
        if (_effect != null) {
            var renders = _effect.GetComponentsInChildren<Renderer>();
            foreach (var render in renders)
            {
                render.sortingOrder = 200;
            }
        }

        bottonPanel.gameObject.SetActive(false);
        startLevelGoUp = true;
    }

    public override void OnUpdate(float dt)
    {
        // Once accumulated dt reaches GetExpDefine.effectTime, the effectXunHuanId effect is
        // created at the same offset. Both flags are then cleared, so this runs once and clicks
        // may close the panel. If effectKey is -1, the flags stay set and the check repeats each
        // frame.
        if (startLevelGoUp)
        {
            if (startUpLevelTime < GetExpDefine.effectTime)
            {
                startUpLevelTime += dt;
            }
            else
            {
                if (effectKey != -1)
                {
                    startLevelGoUp = false;
                    isLevelGoUp = false;
                    var pos2 = playerObj.transform.position;
                    pos2.x += 6.54f;
                    pos2.y -= 1.18f;
                    effectKey = Singleton<EffectCtrs>.GetInstance().CreateEffect(GetExpDefine.effectXunHuanId, SceneCtrs.objParent, pos2, 90);

                    var _effect = Singleton<EffectCtrs>.GetInstance().GetEffect(effectKey);
                    if (_effect != null)
                    {
                        var renders = _effect.GetComponentsInChildren<Renderer>();
                        foreach (var render in renders)
                        {
                            render.sortingOrder = 200;
                        }
                    }
                }  
            }
        }
    }

    public void Hide()
    {
        // Stops the prompt timer and hides the model before clearing the scene. It then opens the
        // next screen: a restart in guide mode, WinView in a team battle, otherwise EndView.
        if (_touchActionId != -1)
            SingletonMonoBehaviour<GlobalTimer>.GetInstance().ClearTimer(_touchActionId);
        if (playerObj != null)
            playerObj.SetActive(false);
        SetPanelActive(false);
        Singleton<SceneMgr>.GetInstance().clearAll(true);

        if (Singleton<GameController>.GetInstance().IsGuid())
        {
            Singleton<GameController>.GetInstance().GameAgin();
        }
        else if (Singleton<GameController>.GetInstance().IsTeamBattle())
        {
            showPanel(new LoadPanelVo(WinView.CLASS_NAME, WinView.CLASS_NAME, Vector3.zero, false, true, true));
        }
        else
        {
            showPanel(new LoadPanelVo(EndView.CLASS_NAME, EndView.CLASS_NAME, Vector3.zero, false, true, true));
        }
    }

    public void SetChangeCameral(bool state = false)
    {
        // Always hides SceneCtrs.gameObj. True puts this canvas on the main camera at orthographic
        // size 4; false detaches it and restores size 7. FightView receives the same state if it
        // exists.
        SceneCtrs.gameObj.SetActive(false);
        if(state)
        {
            _getExpCanvas.GetComponent<Canvas>().worldCamera = SceneCtrs.mainCameRal;
            SceneCtrs.mainCameRal.orthographicSize = 4;
        }
        else
        {
            _getExpCanvas.GetComponent<Canvas>().worldCamera = null;
            SceneCtrs.mainCameRal.orthographicSize = 7;
        }

        if(FightView.Instance)
        {
            FightView.Instance.SetWin(state);
        }
    }

    public override void HideView()
    {
        // Stops the prompt timer when the view is hidden, so the interval stops updating the
        // hidden text.
        if (_touchActionId != -1)
            SingletonMonoBehaviour<GlobalTimer>.GetInstance().ClearTimer(_touchActionId);
    }
}
