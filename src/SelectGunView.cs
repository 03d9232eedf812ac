/*
 * Runs the pre-round gun choice panel. Refresh loads the player's gun list from SelfInfoModel,
 * lays out one card per gun, starts the countdown from SelfModel and re-enables the OK button. A
 * card click moves the selection marker, and OK sends the chosen gun id to GameController.
 * SetHasSelectGun then receives the outcome: flag 2 shows a waiting state with a cancel button,
 * and flag 1 closes the panel and stops the countdown. OnUpdate counts the timer down by frame
 * time and reports a timeout once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectGunView : BasePanel
{
    /// <summary>
    /// Set in initUI so other code can reach the open panel.
    /// </summary>
    public static SelectGunView Instance = null;
    public static string CLASS_NAME = "SelectGunView";
    Transform _selectCanvas;
    public List<GunUseData> gunUseList;                   //人物装备信息
    List<GunSelectData> gunSelectList;
    Transform gunvoScrol;                   //gunvoContent
    Transform gunVoDataObj;
    Transform selectGunPanel;
    Transform gunSelectTips;                //选中的提示

    Text lastTimeTxt;                       //倒计时
    Text lastTimeDesc;                      //选枪倒计时描述

    /// <summary>
    /// Seconds left, loaded from SelfModel.selectGunTime and reduced by dt each update while
    /// isStartTime is set.
    /// </summary>
    public float lastTime;                  //选枪倒计时时间
    bool isStartTime;

    int selectIdx;                          //当前选中的装备
    Text selecGunTxt;
    Button okBtn;
    Text okTxt;
    /// <summary>
    /// Once set, card clicks are ignored and the next OK press acts as a cancel.
    /// </summary>
    bool isHasSelectGun;
    bool isHideView;
    /// <summary>
    /// Stays true until the first flag-1 confirmation. While it is true and the view is not hidden,
    /// every update re-asserts gun-select mode on CharaCtrs.
    /// </summary>
    public bool isFirst;
    /// <summary>
    /// The canvas and selectGun lookups must come before the Init calls, which search below them.
    /// </summary>
    public override void initUI()
    {
        base.initUI();

        Instance = this;
        _selectCanvas = transform.Find("selectGunView");
        selectGunPanel = _selectCanvas.Find("selectGun");

        SetImgBack();
        InitGunVo();
        InitLastTime();
        InitSelectGun();
        InitBtnOk();

        selectIdx = 0;
        isHasSelectGun = false;

        isFirst = true;
    }

    void InitGunVo()
    {
        gunvoScrol = GoTool.getChildByName(_selectCanvas.gameObject, "Content").transform;
        gunVoDataObj = gunvoScrol.Find("gunPanel");
        // The template card stays hidden; visible cards are clones of it.
        gunVoDataObj.gameObject.SetActive(false);

        gunSelectTips = GoTool.getChildByName(_selectCanvas.gameObject, "selectTips").transform;

        gunSelectList = new List<GunSelectData>();
    }

    void InitLastTime()
    {
        lastTimeTxt = selectGunPanel.Find("timeObj/lastTime").GetComponent<Text>();
        lastTimeDesc = selectGunPanel.Find("timeObj/lastTimeDesc").GetComponent<Text>();

        lastTimeDesc.text = "选枪倒计时:";

        isStartTime = false;
        isHideView = false;
    }

    void InitSelectGun()
    {
        selecGunTxt = selectGunPanel.Find("selectDesc").GetComponent<Text>();
    }

    void InitBtnOk()
    {
        okBtn = selectGunPanel.Find("Button").GetComponent<Button>();
        okTxt = okBtn.transform.Find("Text").GetComponent<Text>();
        EventTriggerListener.Get(okBtn.gameObject).onClick = SelectOk;
    }

    void SetImgBack()
    {
        string imgUrl = UrlConst.getTexturesUrl("_backImg");

        LoadAtlas.GetInstance().SetImgSprite(selectGunPanel.GetComponent<Image>(), imgUrl, string.Empty);
    }

    /// <summary>
    /// Reuses cards already in gunSelectList by index and creates only the missing ones, so
    /// repeated refreshes do not duplicate objects.
    /// </summary>
    void RefrshSelectObj()
    {
        gunUseList = SelfInfoModel.GetInstance().GetGunRankList();

        // With no gun list, the cards, width and selection marker are left as they were.
        if (gunUseList == null) return;

        Vector3 posV3 = gunVoDataObj.transform.localPosition;

        for (int i = 0; i < gunUseList.Count; i++)
        {
            if (gunSelectList.Count <= i)
            {
                CreateSelectVo(i);
            }

            Vector3 setPos = posV3;
            // Cards sit 500 units apart. For example, card 2 lands at the template x plus 1000.
            // The content width below uses the same 500 per card, so the last card can scroll into view.
            setPos.x = setPos.x + 500 * i;
            gunSelectList[i].obj.transform.localPosition = setPos;
            gunSelectList[i].obj.SetActive(true);

            gunSelectList[i].nameTxt.text = gunUseList[i].gunvo.name;
            gunSelectList[i].attackTxt.text = gunUseList[i].bulletVo.damage + string.Empty;
            // Treats cd as the time between shots; for example cd 250 gives 10000 / 250 = 40,
            // shown as "4 发/秒".
            gunSelectList[i].speedTxt.text = (10000 / gunUseList[i].skillVo.cd) / 10.0f + " 发/秒";
            gunSelectList[i].descTxt.text = string.Empty + gunUseList[i].gunvo.describe;
            gunSelectList[i].gunId = gunUseList[i].gunvo.id;
            string imgUrl = UrlConst.getpackuiUrl("equip");
            // Sprite name is "equip" plus the gun's picture id, looked up in the equip atlas.
            LoadAtlas.GetInstance().SetImgSprite(gunSelectList[i].gunImg,imgUrl, "equip" + gunUseList[i].gunvo.picture_id);
        }

        gunvoScrol.GetComponent<RectTransform>().sizeDelta = new Vector2(gunUseList.Count * 500, gunvoScrol.GetComponent<RectTransform>().sizeDelta.y);

        SetSelectTips();
    }

    /// <summary>
    /// Requires an entry at selectIdx in gunSelectList; the null check does not cover an index past
    /// the end.
    /// </summary>
    void SetSelectTips()
    {
        if (gunSelectList[selectIdx] != null)
        {
            gunSelectTips.gameObject.SetActive(true);

            Vector3 posV3 = gunSelectList[selectIdx].obj.transform.localPosition;
            gunSelectTips.SetParent(gunvoScrol);
            // The marker is moved under the scroll content and given a large sibling index, which
            // puts it last, so it draws above the cards.
            gunSelectTips.SetSiblingIndex(1000);
            gunSelectTips.transform.localScale = new Vector3(1, 1, 1);
            // Places the marker 50 units left of the selected card's position.
            posV3.x = posV3.x - 50;
            gunSelectTips.localPosition = posV3;
            selecGunTxt.text = "所选择枪为" + gunSelectList[selectIdx].nameTxt.text + string.Empty;
        }
    }

    /// <summary>
    /// Each card's click handler captures its own index i as the new selectIdx.
    /// </summary>
    void CreateSelectVo(int i)
    {
        GunSelectData selectVo = new GunSelectData();
        selectVo.key = i;
        selectVo.obj = CreateObj(i);
        selectVo.nameTxt = selectVo.obj.transform.Find("gunName").GetComponent<Text>();
        selectVo.attackTxt = selectVo.obj.transform.Find("attackObj/attackNum").GetComponent<Text>();
        selectVo.speedTxt = selectVo.obj.transform.Find("speedObj/speedNum").GetComponent<Text>();
        selectVo.gunImg = selectVo.obj.transform.Find("gunBackImg/selectImg").GetComponent<Image>();
        selectVo.descTxt = selectVo.obj.transform.Find("descObj/desc").GetComponent<Text>();

        // A listener is added only when the clone has no Button yet.
        if (selectVo.obj.gameObject.GetComponent<Button>() == null)
        {
            var evnt = new UnityEngine.Events.UnityAction(() =>
            {
                if (isHasSelectGun)
                {
                    return;
                }

                selectIdx = i;
                SetSelectTips();
            });


            var button = selectVo.obj.gameObject.AddComponent<Button>();
            button.onClick.AddListener(evnt);
        }

        gunSelectList.Add(selectVo);
    }

    GameObject CreateObj(int i)
    {
        // The clone inherits the template's inactive state; RefrshSelectObj activates it.
        GameObject gunObj = UnityEngine.Object.Instantiate(gunVoDataObj.gameObject);
        gunObj.name = "gunvo" + i;
        gunObj.transform.SetParent(gunvoScrol);
        gunObj.transform.localScale = new Vector3(1, 1, 1);

        return gunObj;
    }

    void SetTimeChange()
    {
        lastTimeDesc.text = "选枪倒计时:";
        isStartTime = true;
        lastTime = SelfModel.GetInstance().selectGunTime;
    }

    public override void OnUpdate(float dt)
    {
        if (!isHideView && isFirst)
        {
            CharaCtrs.GetInstance().SetSelectGun(true);
        }

        if (!isStartTime)
        {
            return;
        }

        // Clearing isStartTime first makes SelectTimeOver fire only once per countdown.
        if (lastTime <= 0)
        {
            isStartTime = false;
            GameController.GetInstance().SelectTimeOver();          //给服务器发送结束消息 不再等待其他玩家的确认
            return;
        }

        lastTime -= dt;
        // The int cast truncates, so 4.7 seconds shows as "4 秒".
        lastTimeTxt.text = (int)lastTime + " 秒";
    }

    void SelectOk(GameObject obj)
    {
        // A second press while selected or showing cancel only resets the local flag and label;
        // this method sends nothing to GameController.
        if (isHasSelectGun || okTxt.text.Equals("取消"))
        {
            isHasSelectGun = false;
            okTxt.text = "确定"; 
            return;
        }

        if (gunSelectList[selectIdx] != null)
        {
            int personId = SelfModel.GetInstance().GetMyId();
            isHasSelectGun = true;
            // The button stays hidden until SetHasSelectGun(2) shows it again as a cancel button.
            okBtn.gameObject.SetActive(false);
            okTxt.text = "取消";
            GameController.GetInstance().SelectTeamGun(personId, gunSelectList[selectIdx].gunId);

        }
    }

    /// <summary>
    /// Lets other code confirm the current selection as if OK were pressed.
    /// </summary>
    public void SelectOkGun()
    {
        SelectOk(null);
    }

    /// <summary>
    /// Cards are built before the timer starts and the selection state is reset.
    /// </summary>
    public override void Refresh()
    {
        RefrshSelectObj();
        SetTimeChange();

        ResetPlayerSelect();
    }

    public void ResetPlayerSelect()
    {
        isHasSelectGun = false;
        okBtn.gameObject.SetActive(true);
        okTxt.text = "确定";

        if (isFirst)
        {
            CharaCtrs.GetInstance().SetSelectGun(true);
        }
    }

    /// <summary>
    /// Any flag locks the selection. Flag 1 closes the panel and, the first time only, starts the
    /// team round. Flag 2 shows the waiting text and re-offers the button as cancel.
    /// </summary>
    public void SetHasSelectGun(int flag)
    {
        isHasSelectGun = true;
        okBtn.gameObject.SetActive(false);

        if (flag == 1)
        {
            isHideView = true;
            SetPanelActive(false);
            CharaCtrs.GetInstance().SetSelectGun(false);
            isStartTime = false;

            if (isFirst)
            {
                isFirst = false;
                if (TeamBataView.Instance != null)
                {
                    TeamBataView.Instance.SetTipsTxt(TeamTalkDefine.startTips);
                }
                // The team timer is zeroed before TeamBataView reads it in RefreshTime.
                SelfModel.GetInstance().teamAllTime = 0;

                TeamBataView.RefreshTime();

                TowerCtrs.GetInstance().SetDirenCircle(); //出生擂台中的圈
            }
        }
        else if (flag == 2)               //发送成功后
        {
            lastTimeDesc.text = "选枪完成";
            lastTimeTxt.text = "等待其他玩家选枪";
            okBtn.gameObject.SetActive(true);
            okTxt.text = "取消";
        }
    }

    /// <summary>
    /// Also tells FightView, by class name, whether this panel is showing.
    /// </summary>
    public override void SetPanelActive(bool value)
    {
        base.SetPanelActive(value);

        FightView.SetRoundHide(CLASS_NAME, value);
    }
}

/// <summary>
/// One card's UI references, plus its list index (key) and the gun id sent on confirm.
/// </summary>
public class GunSelectData
{
    public int key;
    public int gunId;
    public GameObject obj;
    public Text nameTxt;
    public Text attackTxt;
    public Text speedTxt;
    public Image gunImg;
    public Text descTxt;
}
