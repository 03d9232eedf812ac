/*
 * Shows four praise cards after a battle: one card from the scene plus three clones, each placed
 * 400 units further right. Refresh fills them from TeamBatModel's good list, with card 0 for
 * kills, 1 for damage, 2 for the best kill streak and 3 for a multi-kill name from KillscoreModel.
 * It also sets the praise totals, resets the wait timer and slides the cards in one after another.
 * OnUpdate counts down TeamTimeDefine.teamViewTime, and during a team battle a click on the
 * backdrop or mask moves on to SettleView only after the countdown ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PraiseView : BasePanel
{
    public static string CLASS_NAME = "PraiseView";
    public static PraiseView Instance;

    private Transform _praiseView;
    private Image _backImg;
    private Image _mask;
    private Transform evalueObj;
    private Transform evaluePanel;
    private List<evalueData> evalueObjList;
    
    private List<TeamBatData> teamBatGoodList;
    private Text clickTips;
    /// <summary>
    /// _teamCanHide becomes true once _teamWaitTime, the sum of frame times, passes the team view
    /// time.
    /// </summary>
    private bool _teamCanHide = false;
    private float _teamWaitTime = 0;
    /// <summary>
    /// Holds the card indices already praised, so a second click on the same card returns early.
    /// </summary>
    public Dictionary<int, bool> hasAdd;

    public override void initUI()
    {
        Instance = this;
        _praiseView = transform.Find("praiseView");
        _backImg = _praiseView.Find("backImg").GetComponent<Image>();
        _mask = _praiseView.Find("mask").GetComponent<Image>();
        _backImg.gameObject.SetActive(true);
        SetImgBack();
        InitEvaluePanel();
        clickTips = _praiseView.Find("clickTips").GetComponent<Text>();
        TransChangeObj.Get(clickTips.gameObject);
        EventTriggerListener.Get(_backImg.gameObject).onClick = ToNext;
        EventTriggerListener.Get(_mask.gameObject).onClick = ToNext;
        base.initUI();
    }

    private void SetImgBack() {
        string _url = UrlConst.getTexturesUrl("_backImg2");
        Singleton<LoadAtlas>.GetInstance().SetImgSprite(_backImg, _url, string.Empty);
    }

    private void InitEvaluePanel() {
        evalueObjList = new List<evalueData>();
        teamBatGoodList = new List<TeamBatData>();
        evalueObj = _praiseView.Find("evalueObj");
        evaluePanel = evalueObj.Find("evaluePanel");
        evalueData _evalueData = GetEvlueData(evaluePanel.gameObject);
        evalueObjList.Add(_evalueData);
        // The clones are indexed 1 to 3, so card 2 sits 800 units right of the original.
        for (int i = 1; i < 4; ++i) {
            GameObject _copy = GameObject.Instantiate(evaluePanel.gameObject);
            _copy.name = "evaluePanel" + i;
            _copy.transform.SetParent(evalueObj);
            _copy.SetActive(true);
            _copy.transform.localScale = new Vector3(1, 1, 1);
            evalueData _copyData = GetEvlueData(_copy);
            Vector3 _pos = evaluePanel.transform.localPosition;
            _copyData.obj.transform.localPosition = new Vector3(_pos.x + i * 400, _pos.y, _pos.z);
            evalueObjList.Add(_copyData);
        }
        hasAdd = new Dictionary<int, bool>();
    }

    /// <summary>
    /// Each card must contain children with these exact paths, or the GetComponent calls fail.
    /// </summary>
    private evalueData GetEvlueData(GameObject obj) {
        evalueData evalueData = new evalueData();
        evalueData.obj = obj;
        evalueData.headImg = evalueData.obj.transform.Find("headImg").GetComponent<Image>();
        evalueData.headBack = evalueData.obj.transform.Find("headBack").GetComponent<Image>();
        evalueData.headTxt = evalueData.obj.transform.Find("nameTxt").GetComponent<Text>();
        evalueData.numTxt = evalueData.obj.transform.Find("numTxt").GetComponent<Text>();
        evalueData.numDesc = evalueData.obj.transform.Find("numDesc").GetComponent<Text>();
        evalueData.evalueAllNum = evalueData.obj.transform.Find("evalueicon/evalueAllNum").GetComponent<Text>();
        evalueData.btn = evalueData.obj.transform.Find("evalueBtn").GetComponent<Button>();
        // Every card's button shares AddEvlueNum, which finds the card by comparing button
        // objects.
        EventTriggerListener.Get(evalueData.btn.gameObject).onClick = AddEvlueNum;
        return evalueData;
    }

    private void AddEvlueNum(GameObject obj) {
        for (int i = 0; i < 4; ++i) {
            if (evalueObjList[i].btn.gameObject == obj){
                if (hasAdd.ContainsKey(i)) {
                    return;
                }
                hasAdd.Add(i, true);
                // Praises the role at the same index in the good list and sends the role ids of
                // every team battle entry with it.
                int _need = teamBatGoodList[i].role_id;
                List<TeamBatData> _list = Singleton<TeamBatModel>.GetInstance().GetTeamBatList();
                List<int> _needList = new List<int>();
                for (int j = 0; j < _list.Count; ++j) {
                    _needList.Add(_list[j].role_id);
                }
                SceneController.SendPraise(_need, _needList);
            }
        }
        
        //刷新面板
        for (int i = 0; i < 4; ++i) {
            // Reached only after a new praise, or after a click matching no card, and it hides
            // every card's button.
            evalueObjList[i].btn.gameObject.SetActive(false);
        }
    }
    private void CallBackImg(LoaderInfo info)
    {
        // Uses the bundle's first asset name as the sprite to load.
        Sprite nowSprite = info.www.assetBundle.LoadAsset<Sprite>(info.www.assetBundle.GetAllAssetNames()[0]);//原资源包的实例资源必须与包名一致
        if (_backImg != null)
        {
            _backImg.sprite = nowSprite;
        }
    }

    private void RefreshEvaluePanel() {
        teamBatGoodList = Singleton<TeamBatModel>.GetInstance().GetGoodTeamBatList();
        // Stops at the shorter of the card list and the good list.
        for (int i = 0; i < evalueObjList.Count && i < teamBatGoodList.Count; i++) {
            evalueObjList[i].headTxt.text = teamBatGoodList[i].name;
            // Cards whose role shares the player's camp (zhenying) get one tint, and all other
            // cards get another.
            if (teamBatGoodList[i].camp == Singleton<SelfModel>.GetInstance().PlayerData.zhenying)
            {
                evalueObjList[i].headTxt.color = new Color(0, 255, 238);
                evalueObjList[i].obj.GetComponent<Image>().color = new Color(0, 255, 238);
                evalueObjList[i].numDesc.color = new Color(0, 255, 238);
                evalueObjList[i].evalueAllNum.color = new Color(0, 255, 238);
                evalueObjList[i].headBack.color = new Color(0, 255, 238);
            }
            else {
                evalueObjList[i].headTxt.color = new Color(255, 0, 0);
                evalueObjList[i].obj.GetComponent<Image>().color = new Color(255, 0, 0);
                evalueObjList[i].numDesc.color = new Color(255, 0, 0);
                evalueObjList[i].evalueAllNum.color = new Color(255, 0, 0);
                evalueObjList[i].headBack.color = new Color(255, 0, 0);

            }
            IconTool.getIcon(evalueObjList[i].headImg, teamBatGoodList[i].icon, false);
        }
        evalueObjList[0].numTxt.text = teamBatGoodList[0].kill_num + string.Empty;
        evalueObjList[0].numDesc.text = PraiseDefine.killType;
        evalueObjList[1].numTxt.text = teamBatGoodList[1].all_damage + string.Empty;
        evalueObjList[1].numDesc.text = PraiseDefine.damageType;
        evalueObjList[2].numTxt.text = teamBatGoodList[2].max_constant_kill + string.Empty;
        evalueObjList[2].numDesc.text = PraiseDefine.constType;
        // Clamps the multi-kill count to between 2 and KillDefine.maxKillNum before the
        // string-keyed lookup, so a count of 1 looks up "2".
        int connetNum = teamBatGoodList[3].max_multi_kill;
        if (connetNum > KillDefine.maxKillNum) {
            connetNum = KillDefine.maxKillNum;
        }
        else if (connetNum < 2){
            connetNum = 2;
        }
        KillscoreVo _scoreVo = KillscoreModel.instance(null).GetVo(connetNum + string.Empty);
        evalueObjList[3].numTxt.text = _scoreVo.name1+ string.Empty;
        evalueObjList[3].numDesc.text = PraiseDefine.multiType;
    }

    public void RefreshEvlueAllNum() {
        teamBatGoodList = Singleton<TeamBatModel>.GetInstance().GetGoodTeamBatList();
        for (int i = 0; i < evalueObjList.Count; i++) {
            evalueObjList[i].evalueAllNum.text = teamBatGoodList[i].evlueNum + string.Empty;
        }
    }

    public override void OnUpdate(float dt)
    {
        UpdateAllTime(dt);
    }
    /// <summary>
    /// 总体时间
    /// </summary>
    /// <param name="dt"></param>
    private void UpdateAllTime(float dt)
    {
        if (_teamCanHide)
        {
            return;
        }
        // Shows the remaining time cut to whole seconds: with a view time of 10 and 3.4 seconds
        // waited, it shows 6.
        if (_teamWaitTime > TeamTimeDefine.teamViewTime)
        {
            _teamCanHide = true;
            clickTips.text = "点击屏幕继续";
        }
        else {
            clickTips.text = "等待时间：" + ((int)(TeamTimeDefine.teamViewTime - _teamWaitTime));
        }
        _teamWaitTime += dt;
    }

    public override void Refresh()
    {
        RefreshEvaluePanel();
        RefreshEvlueAllNum();
        RefreshAciton();
    }

    /// <summary>
    /// Resets the wait timer, then slides each card from 1600 units right back to where it sits,
    /// with card i delayed by i times the between time.
    /// </summary>
    public void RefreshAciton() {
        _teamCanHide = false;
        _teamWaitTime = 0;
        for (int i = 0; i < evalueObjList.Count; ++i) {
            Vector3 _needPos = evalueObjList[i].obj.transform.localPosition;
            Vector3 _lastPos = _needPos;
            _needPos.x += 1600f;
            ObjScrolMove.Get(evalueObjList[i].obj).SetSecondMove( new Vector2(_needPos.x,_needPos.y), new Vector2(_lastPos.x,_lastPos.y), new Vector2(_lastPos.x,_lastPos.y),
                                                                            PraiseDefine._scrolSpeed, GetExpDefine._scrolStayTime, 2,i * GetExpDefine._scrolBtweenTime);
        }
    }

    public void ToNext(GameObject obj) {
        // Outside a team battle a click moves on at once; during one, it waits for the countdown.
        if (Singleton<GameController>.GetInstance().IsTeamBattle() && !_teamCanHide)
        {
            return;
        }
        SetPanelActive(false);
        // Hides this panel first, then opens SettleView.
        showPanel(new LoadPanelVo(SettleView.CLASS_NAME, SettleView.CLASS_NAME, Vector3.zero, false, true), null);
    }
}

/// <summary>
/// Holds the references for one praise card, filled by GetEvlueData.
/// </summary>
public class evalueData {
    public GameObject obj;
    public Image headBack;
    public Image headImg;
    public Text headTxt;
    public Text numTxt;
    public Text numDesc;
    public Text evalueAllNum;
    public Button btn;
}
