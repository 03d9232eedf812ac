/*
 * Drives the end-of-round settlement screen in two steps. SettleView builds three sub-panels from
 * child transforms in initUI. Its index field picks the step: 1 shows the division panel and 2
 * shows the avatar and experience panels. Each hide-button press either advances the step or, from
 * step 2, closes the screen and opens EndView. DuanwenPanel lays out division stars and writes the
 * new division back into SelfInfoModel. BottomPanel counts up the gained experience, animates the
 * bar one level at a time through its completion callback, then plays level-up effects timed by
 * OnUpdate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// 结算界面;
/// </summary>
public class SettleView : BasePanel
{
    public static string CLASS_NAME = "SettleView";

    public static SettleView Instance = null;

    //界面的屏蔽层
    private Transform _getExpCanvas;

    private UnityEngine.UI.Image _backImg;
    //上方段位的渲染

    private Transform _duanweiObj;

    private DuanwenPanel _duanweiPanel;

    //上方头像的渲染

    private Transform _touxiangObj;

    private TouxiangPanel _touxiangPanel;

    //下方渲染

    private Transform _bottomObj;

    private BottomPanel _bottomPanel;

    // 隐藏按钮
    private Button hideBtn;
    //炫耀按钮
    private Button xuanyaoBtn;
    /// <summary>
    /// 顺序1显示段位，2显示头像和经验
    /// </summary>
    public int index = 1;

    /// <summary>
    /// Every child is looked up by path under the "SettleView" transform, and the three sub-panels
    /// are created before the buttons are wired, so Refresh and the handlers can use them
    /// afterwards.
    /// </summary>
    public override void initUI()
    {
        base.initUI();

        this._getExpCanvas = this.transform.Find("SettleView");

        this._backImg = _getExpCanvas.Find("Image").GetComponent<UnityEngine.UI.Image>();

        this._duanweiObj = _getExpCanvas.Find("duanweiObj");
        this._duanweiPanel = new DuanwenPanel(_duanweiObj);

        this._touxiangObj = _getExpCanvas.Find("touxiangObj");
        this._touxiangPanel = new TouxiangPanel(_touxiangObj);

        this._bottomObj = _getExpCanvas.Find("bottomPanel");
        this._bottomPanel = new BottomPanel(_bottomObj);

        this.InitBtnPanel();

        this.SetImgBack();
    }

    private void SetImgBack()
    {
        string backurl = UrlConst.getTexturesUrl("_backImg2");
        Singleton<LoadAtlas>.GetInstance().SetImgSprite(_backImg, backurl, string.Empty);
    }

    private void InitBtnPanel()
    {
        this.hideBtn = _getExpCanvas.Find("btnObj/hideBtn").GetComponent<Button>();
        this.xuanyaoBtn = _getExpCanvas.Find("btnObj/xuanyao").GetComponent<Button>();
        // The hide button goes through Hide rather than closing directly, so one button serves
        // both steps.
        UnityEngine.Events.UnityAction handle = delegate()
        {
            this.Hide();
        }
        ;
        this.hideBtn.onClick.AddListener(handle);
        UnityEngine.Events.UnityAction handleXuanyao = delegate()
        {
            SdkShare.ShareImage1(string.Empty, string.Empty, string.Empty, string.Empty);
        }
        ;
        this.xuanyaoBtn.onClick.AddListener(handleXuanyao);
    }

    /// <summary>
    /// 隐藏按钮响应
    /// </summary>
    private void Hide()
    {

        // From step 1 the same screen re-renders at step 2, and any index of 2 or more leaves the
        // screen; an index below 1 does nothing.
        if (this.index == 1)
        {
            this.index += 1;
            this.RefreshPanel();
        }
        else if (this.index >= 2)
        {
            this.HideToNext();
        }
    }

    private void HideToNext()
    {
        this.SetPanelActive(false);
        // clearAll(true) runs after this panel is hidden and before EndView is requested, so
        // EndView opens on a cleared scene.
        Singleton<SceneMgr>.GetInstance().clearAll(true);
        LoadPanelVo vo = new LoadPanelVo(EndView.CLASS_NAME, EndView.CLASS_NAME, Vector3.zero);
        BasePanel.showPanel(vo);
    }

    public override void Refresh()
    {
        // The camera is switched before rendering, so the canvas and the fight view's win state
        // are set before the step's panels fill in.
        this.SetChangeCameral(true);
        RefreshPanel();
    }

    /// <summary>
    /// 继续获得经验，则显示自己的头像，将父节点深度设为100
    /// </summary>
    /// <param name="state"></param>
    public void SetChangeCameral(bool state = false)
    {
        // The scene object is hidden for both values of state. True binds the canvas to the main
        // camera with orthographic size 4, and false detaches it and sets size 7. FightView is
        // only told when its instance exists.
        SceneCtrs.gameObj.SetActive(false);
        if (state)
        {
            this._getExpCanvas.GetComponent<Canvas>().worldCamera = SceneCtrs.mainCameRal;
            SceneCtrs.mainCameRal.orthographicSize = 4f;
        }
        else
        {
            this._getExpCanvas.GetComponent<Canvas>().worldCamera = null;
            SceneCtrs.mainCameRal.orthographicSize = 7f;
        }
        if (FightView.Instance)
        {
            FightView.Instance.SetWin(state);
        }
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    private void RefreshPanel()
    {

        // Step 1 compares the division stored in SelfInfoModel with the round's division. When
        // they match there is nothing to show, so index becomes 2 and the second check below
        // renders step 2 in the same call. Otherwise SetInfo writes the new division into
        // SelfInfoModel, so a later pass sees them equal.
        if (this.index == 1)
        {
            TeamBatData data = Singleton<TeamBatModel>.GetInstance().GetMyData();
            int oldDiversion = Singleton<SelfInfoModel>.GetInstance().infoData.Division;
            int newDiversion = Singleton<TeamBatModel>.GetInstance().diversion;
            if (oldDiversion == newDiversion)
            {
                index += 1;
            }
            else
            {
                this._duanweiPanel.SetVisible(true);
                this._touxiangPanel.SetVisible(false);
                this._bottomPanel.SetVisible(false);
                this._duanweiPanel.SetInfo();
            }

        }
        if (this.index == 2)
        {
            this._duanweiPanel.SetVisible(false);
            this._touxiangPanel.SetVisible(true);
            this._bottomPanel.SetVisible(true);
            this._touxiangPanel.SetInfo();
            this._bottomPanel.Refresh();
        }
    }

    public override void OnUpdate(float dt)
    {
        // Only the bottom panel receives the frame time, because its level-up effect timer depends
        // on it.
        this._bottomPanel.OnUpdate(dt);
    }
}
/// <summary>
/// 结算之后经验的渲染
/// </summary>
public class DuanwenPanel
{
    private Transform _panel;

    private Text _nowRankTxt;
    private Text _duanwei;

    private Text starNum;
    private Transform starObj;
    private List<Transform> starList;
    private Image rankImg;


    /// <summary>
    /// The star template and the star count stay hidden here. SetStar clones the template on
    /// demand, and starList keeps the clones for reuse across calls.
    /// </summary>
    public DuanwenPanel(Transform panel)
    {
        this._panel = panel;
        this._nowRankTxt = _panel.Find("nowRankId").GetComponent<Text>();

        this._duanwei = _panel.Find("duanwei").GetComponent<Text>();

        this.starNum = _panel.Find("starNum").GetComponent<Text>();
        this.starNum.gameObject.SetActive(false);
        this.starObj = _panel.Find("starObj");
        this.rankImg = _panel.Find("rankImg").GetComponent<Image>();

        starList = new List<Transform>();
        this.starObj.gameObject.SetActive(false);
    }

    public void SetVisible(bool vis)
    {
        this._panel.gameObject.SetActive(vis);
    }

    /// <summary>
    /// Fills rank text, stars, rank image and division name from a DivisionData built from the
    /// round's division, and shows the star count text only when isOver holds. Last,
    /// SelfInfoModel's Division is overwritten with the round's value, which is what SettleView's
    /// step check later compares against.
    /// </summary>
    public void SetInfo()
    {
        TeamBatData data = Singleton<TeamBatModel>.GetInstance().GetMyData();
        this._nowRankTxt.text = "本轮获得第" + data.rankId + "名";
        int divion = Singleton<TeamBatModel>.GetInstance().diversion;

        DivisionData ddata = new DivisionData(divion);
        int star = DivisionModel.instance().GetAllStar(ddata.lv);
        this.SetStar(ddata.star, ddata.allStar);
        DivisionView.setImg(ddata.lv, this.rankImg);
        this._duanwei.text = ddata.vo.division;
        if (ddata.isOver)
        {
            this.starNum.text = ddata.num.ToString();
            this.starNum.gameObject.SetActive(true);
        }
        else
        {
            this.starNum.gameObject.SetActive(false);
        }
        //设置分段
        Singleton<SelfInfoModel>.GetInstance().infoData.Division = Singleton<TeamBatModel>.GetInstance().diversion;
    }

    /// <summary>
    /// 设置星星数目，居中
    /// </summary>
    /// <param name="num"></param>
    public void SetStar(int num, int maxNum)
    {
        // Shows maxNum star slots centred on x = 0 and fills the first num of them; with num
        // larger than maxNum every shown slot is filled. Slots are only created when starList is
        // too short, so the list grows to the largest maxNum seen.
        int i = 0;
        int curNum = num;
        for (i = 0; i < maxNum; i++)
        {
            if (this.starList.Count <= i)
            {
                Transform obj = CreateUITransfom.GetUITransfom(this.starObj, this._panel, this.starObj.localPosition, new Vector3(1f, 1f, 1f), "star" + i);
                this.starList.Add(obj);
            }
            this.starList[i].gameObject.SetActive(true);
            Vector3 pos = this.starList[i].localPosition;
            // Only x is recomputed, so a reused slot keeps its other coordinates and shifts when
            // maxNum changes.
            pos.x = GetStarPosX(i + 1, maxNum);
            this.starList[i].localPosition = pos;
            if (curNum > 0)
            {
                this.starList[i].Find("starBack").Find("star").gameObject.SetActive(true);
                curNum--;
            }
            else
            {
                this.starList[i].Find("starBack").Find("star").gameObject.SetActive(false);
            }
        }

        // After the loop i equals maxNum, so every slot left over from a larger earlier call is
        // hidden.
        for (int k = i; k < this.starList.Count; k++)
        {
            this.starList[k].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// idx is 1-based, the centre is (maxIdx + 1) / 2, and slots are 100 units apart. With maxIdx 3
    /// the centre is 2 and idx 1, 2, 3 give -100, 0, 100. With maxIdx 4 the centre is 2.5 and the
    /// positions are -150, -50, 50, 150.
    /// </summary>
    public float GetStarPosX(int idx, int maxIdx)
    {
        float center = (maxIdx + 1) / 2f;
        float pos = -(center - idx) * 100;
        return pos;
    }
}


/// <summary>
/// 头像渲染
/// </summary>
public class TouxiangPanel
{
    private Transform _panel;

    private Image _icon;
    private Text _name;
    private Text _level;

    public TouxiangPanel(Transform panel)
    {
        this._panel = panel;
    }

    /// <summary>
    /// Besides toggling the panel, this caches the name, level and icon components, so SetVisible
    /// must run before SetInfo; SettleView's step 2 calls them in that order.
    /// </summary>
    public void SetVisible(bool vis)
    {
        this._panel.gameObject.SetActive(vis);
        this._name = _panel.Find("name").GetComponent<Text>();
        this._level = _panel.Find("level").GetComponent<Text>();
        this._icon = _panel.Find("rankImg").GetComponent<Image>();
    }

    public void SetInfo()
    {
        // The icon uses the round's data when present, but name and level always come from the
        // user and SelfInfoModel.
        TeamBatData data = Singleton<TeamBatModel>.GetInstance().GetMyData();
        // The guide's own end comes before any fight result, so the player's icon stands in.
        IconTool.getIcon(_icon, data != null ? data.icon : SceneController.user.icon);
        this._name.text = SceneController.user.roleName;
        this._level.text = Singleton<SelfInfoModel>.GetInstance().infoData.level + "级";
    }
}

public class BottomPanel
{
    private Transform _panel;
    private Text _expNum; //增加的经验
    private Text _lvnowTxt;
    private Text _lvnextTxt;
    //显示经验的进度条
    private Image _expBar;

    /// <summary>
    /// Total experience gained, as computed by SetExpInfo.
    /// </summary>
    private int maxExpEnd;
    private bool isLevelGoUp = false;

    /// <summary>
    /// Frame time accumulated since the first level-up effect started, compared against
    /// GetExpDefine.effectTime.
    /// </summary>
    private float startUpLevelTime = 0;
    /// <summary>
    /// Key of the current effect from EffectCtrs, -1 until one is created.
    /// </summary>
    private int effectKey = -1;
    private bool startLevelGoUp = false;

    private Vector3 setPos;

    public BottomPanel(Transform panel)
    {
        this._panel = panel;
        this._expNum = _panel.Find("geExpNum").GetComponent<Text>();
        this._expBar = _panel.Find("expBg/Image").GetComponent<Image>();
        this._lvnowTxt = _panel.Find("lvnow").GetComponent<Text>();
        this._lvnextTxt = _panel.Find("lvnext").GetComponent<Text>();

    }

    public void Refresh()
    {
        // The counter is started before SetBottonInfo, because SetBottonInfo then changes the
        // counter's speed and starts the bar chain.
        this.SetExpInfo();
        this.SetBottonInfo();
    }

    public void SetExpInfo(bool isOver = false)
    {
        int oldLev = Singleton<SelfInfoModel>.GetInstance().lastLv;
        int oldLevExp = Singleton<SelfInfoModel>.GetInstance().lastExp;

        int newLevel = Singleton<SelfInfoModel>.GetInstance().infoData.level;
        int newLevvExp = Singleton<SelfInfoModel>.GetInstance().infoData.exp;

        // Adds the exp of LvModel's entry for each level passed, then the exp difference within
        // the level. Example: last level 3 with 40 exp, now level 4 with 10 exp, and level 3's
        // entry holds 100, giving 100 + (10 - 40) = 70.
        int num = 0;
        for (int i = oldLev; i < newLevel; i++)
        {
            num += LvModel.instance().GetVo(i + string.Empty).exp;
        }
        num += newLevvExp - oldLevExp;
        this.maxExpEnd = num;
        // A total of zero or less skips the count-up and shows "0" directly.
        if (num > 0)
        {
            TextNumChange.Get(this._expNum.gameObject).SetNumChange(0, num, 2f);
        }
        else
        {
            this._expNum.text = "0";
        }
    }

    /// <summary>
    /// 设置底部等级和经验
    /// </summary>
    public void SetBottonInfo()
    {
        // isLevelGoUp is only set here and stays true through the chained calls below until
        // OnUpdate clears it after the effects.
        if (Singleton<SelfInfoModel>.GetInstance().lastLv < Singleton<SelfInfoModel>.GetInstance().infoData.level)
        {
            this.isLevelGoUp = true;
        }
        this._lvnowTxt.text = Singleton<SelfInfoModel>.GetInstance().lastLv + "级";
        this._lvnextTxt.text = (Singleton<SelfInfoModel>.GetInstance().lastLv + 1) + "级";

        //当前等级升级所需要的经验
        LvVo vo = LvModel.instance().GetVo(Singleton<SelfInfoModel>.GetInstance().lastLv + string.Empty);
        // vo.exp is the amount for the level in lastLv. A value of 0 or less stops here, so
        // neither the bar animation nor CallBack runs for that call.
        int num = vo.exp;
        if (num <= 0)
        {
            return;
        }

        float endExp = num;
        // While levels remain to pass, the bar runs from lastExp to the full level amount; on the
        // final level it stops at the current exp.
        if (Singleton<SelfInfoModel>.GetInstance().lastLv >= Singleton<SelfInfoModel>.GetInstance().infoData.level)
        {
            endExp = Singleton<SelfInfoModel>.GetInstance().infoData.exp;
        }
        //一百个点一下--每秒200
        float speed = num / 200f;
        // speed is num / 200 and the bar speed is 2500 / num, so num 400 gives 2 and 6.25.
        TextNumChange.Get(this._expNum.gameObject).SetSpeed(speed);
        //进度的速度
        float imgSpeed = 2500f / num;
        // CallBack runs when the bar action ends and drives the next level.
        ObjWidthAction.Get(this._expBar.gameObject).SetAction(Singleton<SelfInfoModel>.GetInstance().lastExp, endExp, imgSpeed, speed, CallBack);
    }

    /// <summary>
    /// Walks one level at a time: each completion bumps lastLv, resets lastExp to 0 and restarts
    /// SetBottonInfo. Going from level 3 to 5 runs the bar three times (3 full, 4 full, 5 to
    /// current exp) before StartUpLevel. This writes into SelfInfoModel, so afterwards lastLv
    /// equals the current level.
    /// </summary>
    private void CallBack()
    {
        if (Singleton<SelfInfoModel>.GetInstance().lastLv < Singleton<SelfInfoModel>.GetInstance().infoData.level)
        {
            Singleton<SelfInfoModel>.GetInstance().lastLv += 1;
            Singleton<SelfInfoModel>.GetInstance().lastExp = 0;
            this.SetBottonInfo();
        }
        else
        {
            this.StartUpLevel();
        }
    }
    /// <summary>
    /// 开始界面升级效果
    /// </summary>
    private void StartUpLevel()
    {
        // Without a level gained during this screen, no effect plays and the panel stays visible.
        if (this.isLevelGoUp == false)
        {
            return;
        }
        this.startUpLevelTime = 0f;
        /* 设置位置 */
        Vector3 pos = SceneCtrs.mainCameRal.ScreenToWorldPoint(this._expNum.transform.position);
        // The counter's position is converted through the main camera and cameObj is moved there;
        // both effects are later created at this point.
        this.setPos = pos;
        SceneCtrs.cameObj.transform.position = new Vector3(pos.x, pos.y, pos.z);
        this.effectKey = Singleton<EffectCtrs>.GetInstance().CreateEffect(GetExpDefine.effectFirestId, SceneCtrs.objParent, setPos, 90);
        UnityEngine.GameObject obj = Singleton<EffectCtrs>.GetInstance().GetEffect(effectKey);
        if (obj != null)
        {
            UnityEngine.Renderer[] renders = obj.GetComponentsInChildren<UnityEngine.Renderer>();
            foreach (UnityEngine.Renderer render in renders)
            {
                render.sortingOrder = 200;
            }
        }
        // The bottom panel is hidden while the effect plays, and the flag lets OnUpdate start
        // timing.
        this._panel.gameObject.SetActive(false);
        this.startLevelGoUp = true;
    }

    public void OnUpdate(float dt)
    {
        // Once started, dt accumulates until effectTime is reached. The second effect then
        // replaces the tracked key, and both flags are cleared so it is created only once. If
        // effectKey is -1 at that point, the flags stay set and nothing further happens.
        if (this.startLevelGoUp)
        {
            if (this.startUpLevelTime < GetExpDefine.effectTime)
            {
                this.startUpLevelTime += dt;
            }
            else
            {
                if (this.effectKey != -1)
                {
                    this.startLevelGoUp = false;
                    this.isLevelGoUp = false;
                    this.effectKey = Singleton<EffectCtrs>.GetInstance().CreateEffect(GetExpDefine.effectXunHuanId, SceneCtrs.objParent, setPos, 90);
                    UnityEngine.GameObject obj = Singleton<EffectCtrs>.GetInstance().GetEffect(effectKey);
                    if (obj != null)
                    {
                        UnityEngine.Renderer[] renders = obj.GetComponentsInChildren<UnityEngine.Renderer>();
                        foreach (UnityEngine.Renderer render in renders)
                        {
                            render.sortingOrder = 200;
                        }
                    }
                }
            }
        }
    }

    public void SetVisible(bool vis)
    {
        this._panel.gameObject.SetActive(vis);
    }
}
