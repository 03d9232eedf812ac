/*
 * Shows an account's statistics card from the static data field, filled into the UI by Refresh
 * through SetRightData. show(id) only passes the id to SceneController.GetStatisInfo. On the
 * logged-in user's own card, the name field and icon picker work, and Hide sends any changed name
 * or icon through SceneController. On other cards, three share buttons act on data.id instead.
 * Showing this panel hides loginView, and hiding it shows loginView again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
public class StatisView : BasePanel
{
    public static string CLASS_NAME = "StatisView";

    public static StatisView Instance;
    private Transform _fightCanvas;
    private Transform _backPanel;
    private Transform _leftPanel;
    private Transform _rightPanel;
    public Transform shareBtn { get; set; }

    private Image headImg;
    private Text lvNum, allNum, chaNum, killNum, maxKillNum, lvKillNum;
    private Image barImg;
    private InputField inputName;
    private Transform division;

    private Transform mask;

    private string col = "78AFFB";
    private Transform setIconPanel;

    private GameObject iconItem;

    private string icon;

    private GameObject s1, s2, s3;

    public static m__account__statistics__s2c data;

    private bool self = false;

    private List<GameObject> itemList = new List<GameObject>()
    {
    };

    public override void initUI()
    {
        StatisView.Instance = this;
        this._fightCanvas = this.transform.Find("statisCanvas");

        this._backPanel = _fightCanvas.Find("backPanel");

        this.mask = this._fightCanvas.Find("mask");
        EventTriggerListener.Get(this.mask.gameObject).onClick = ClickMask;

        this.InitLeftPanel();
        //初始化右侧面板

        this.InitRightPanel();

        //初始化设置头像面板
        this.setIconPanel = _fightCanvas.Find("setPanel");
        this.iconItem = this.setIconPanel.Find("icon").gameObject;
        this.iconItem.SetActive(false);
        this.setIconPanel.gameObject.SetActive(false);
        // i / 3 is integer division, giving 0 for i 0 to 2 and 1 for 3 to 5, while i % 3 gives 0,
        // 1, 2; so copy 4 gets arguments -200 and 200. Copy i shows icon i + 1, and its place in
        // itemList maps back to that name in setIcon.
        for (int i = 0; i < 6; i++)
        {
            GameObject go = GoTool.copy(this.iconItem, -(int)(i / 3) * 200, i % 3 * 200, false);
            go.transform.localScale = this.iconItem.transform.localScale;
            IconTool.getIcon(go.GetComponent<Image>(), (i + 1) + "");
            EventTriggerListener.Get(go).onClick = setIcon;
            this.itemList.Add(go);
        }
    }

    private void InitLeftPanel()
    {
        this._leftPanel = this._backPanel.Find("leftPanel");
        this.headImg = this._leftPanel.Find("headIcon").GetComponent<Image>();
        EventTriggerListener.Get(this.headImg.gameObject).onClick = showSetIcon;
        this.inputName = _leftPanel.Find("InputField").GetComponent<InputField>();
    }

    private void showSetIcon(GameObject go)
    {
        // The picker only opens on the user's own card; self is set in SetRightData.
        if (this.self)
        {
            this.setIconPanel.gameObject.SetActive(true);
        }
    }

    private void setIcon(GameObject go)
    {
        this.setIconPanel.gameObject.SetActive(false);
        // IndexOf + 1 turns the clicked copy back into its icon name "1" to "6". The choice is
        // only shown and kept in icon until Hide sends it.
        int idx = this.itemList.IndexOf(go) + 1;
        this.ShowHeadImg(idx + "");
    }

    private void InitRightPanel()
    {
        this._rightPanel = this._backPanel.Find("rightPanel");
        this.lvNum = this._rightPanel.Find("lvNum").GetComponent<Text>();
        this.allNum = this._rightPanel.Find("allNum").GetComponent<Text>();
        this.chaNum = this._rightPanel.Find("chaNum").GetComponent<Text>();
        this.killNum = this._rightPanel.Find("killNum").GetComponent<Text>();
        this.maxKillNum = this._rightPanel.Find("maxKillNum").GetComponent<Text>();
        this.lvKillNum = this._rightPanel.Find("lvKillNum").GetComponent<Text>();
        this.barImg = this._rightPanel.Find("expBg/Image").GetComponent<Image>();
        this.division = this._rightPanel.Find("division");

        this.shareBtn = this._rightPanel.Find("shareBtn");
        this.s1 = shareBtn.Find("shareBtn1").gameObject;
        this.s2 = shareBtn.Find("shareBtn2").gameObject;
        this.s3 = shareBtn.Find("shareBtn3").gameObject;
        EventTriggerListener.Get(this.s1).onClick = shd;
        EventTriggerListener.Get(this.s2).onClick = shd;
        EventTriggerListener.Get(this.s3).onClick = shd;
    }

    private void shd(GameObject g)
    {
        // Buttons are matched by reference and all act on data.id: s1 calls friendCare with 1, s2
        // JoinGame, and s3 the chat SDK with ChatData.chatTo.
        if (g == this.s1)
        {
            SceneController.friendCare(data.id, 1);
        }
        if (g == this.s2)
        {
            SceneController.JoinGame(data.id);
        }
        if (g == this.s3)
        {
            SdkTool.callSdk("callChatSdk", new object[]{ChatData.chatTo, data.id + ""});
        }
    }

    /// <summary>
    /// 显示头像
    /// </summary>
    /// <param name="icon"></param>
    public void ShowHeadImg(string icon)
    {
        this.icon = icon;
        IconTool.getIcon(this.headImg, icon);
    }

    private string txt(object t1, object t2)
    {
        // Wraps the label in a rich-text color tag using col and appends the value, so txt("A", 5)
        // gives "<color=#78AFFB>A</color>5".
        return string.Format("<color=#{0}>{1}</color>{2}", col, t1, t2);
    }

    /// <summary>
    /// 获得右侧数据
    /// </summary>
    /// <returns></returns>
    public void SetRightData()
    {
        this.ShowHeadImg(StatisView.data.icon);
        this.inputName.text = StatisView.data.nickname;
        this.allNum.text = txt("总轮数：", StatisView.data.total_game + "");
        this.chaNum.text = txt("冠军数：", StatisView.data.total_champion + "");
        this.killNum.text = txt("总消灭数：", StatisView.data.total_kill + "");
        this.maxKillNum.text = txt("最高积分：", StatisView.data.max_score + "");
        this.lvKillNum.text = txt("总击倒同水平玩家数：", StatisView.data.kill_same_lv_num);

        int exp = StatisView.data.exp;
        int allExp = StatisView.data.lv;
        this.lvNum.text = txt("等级：", ("" + allExp));

        // The level is held in allExp. The bar width is exp / max scaled to 415, with exp clamped
        // to max only from level 30 up; exp 50 of max 200 gives a width of 103.75 at unchanged
        // height.
        int max = LvModel.instance().GetVo(allExp + string.Empty).exp;
        if (allExp >= 30 && exp > max)
        {
            exp = max;
        }
        float num = (float)exp / max * 415;
        float height = this.barImg.gameObject.GetComponent<RectTransform>().sizeDelta.y;
        this.barImg.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(num, height);
        DivisionView.show(division.gameObject, CLASS_NAME, new System.Collections.ArrayList()
        {
                (int)StatisView.data.division
        });
        // Comparing the card's id with the user's id decides editing rights and whether share
        // buttons appear.
        if (StatisView.data.id == SceneController.user.id)
        {
            this.self = true;
            this.inputName.enabled = true;
            this.shareBtn.gameObject.SetActive(false);
        }
        else
        {
            this.self = false;
            this.inputName.enabled = false;
            this.shareBtn.gameObject.SetActive(true);
        }
    }

    public static void show(int id)
    {
        SceneController.GetStatisInfo(id);
    }
    //销毁界面
    public void Hide(GameObject obj)
    {

        // Only the user's own card reports changes, and each SceneController call happens only
        // when the value differs from the user's current one. HidePanel and ClickMask route here
        // with null.
        if (this.self == true)
        {
            if (this.inputName.text != SceneController.user.roleName)
            {
                SceneController.nickName(this.inputName.text);
            }
            if (SceneController.user.icon != this.icon)
            {
                SceneController.setIcon(this.icon);
            }
        }
        this.SetPanelActive(false);
    }

    public void HidePanel()
    {
        this.Hide(null);
    }


    public override void Refresh()
    {
        this.SetRightData();
    }

    public void ClickMask(GameObject obj)
    {
        HidePanel();
    }

    public override void SetPanelActive(bool value)
    {
        base.SetPanelActive(value);

        // loginView's visibility is always set opposite to this panel's.
        loginView.SetPanelVisible(!value);
    }
}
