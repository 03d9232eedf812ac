/*
 * Runs the end-of-battle result panel. initUI finds the fixed children, and Refresh then shows
 * either the personal layout (top three by kills) or the team layout (up to five winners). SetRank
 * and SetTeamRank fill the labels and load player models asynchronously. They place the models in
 * world space by converting UI positions through the main camera, and they move the scene camera
 * to frame them. SetChangeCameral binds the canvas to that camera. A blinking prompt timer and
 * Hide end the screen, hiding the models and calling GameAgin.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class WinView : BasePanel
{
    /// <summary>
    /// Set in initUI, so it refers to the most recently initialised panel.
    /// </summary>
    public static WinView Instance;

    public static string CLASS_NAME = "WinView";
    private Transform _winCanvas;
    private Image _backImg;
    /// <summary>
    /// -1 means no interval timer is running; every place that clears the timer checks for it.
    /// </summary>
    private int _touchActionId = -1;

    private Transform clickPanel;

    //个人
    private Transform personal;
    private Transform rankInfo;
    private List<Text> nameTxt;
    private List<Text> killNumTxt;
    private Transform myBox;
    private List<Transform> boxList;
    private List<Transform> nameboxList;

    //团队
    private Transform teamObj;
    private List<Text> teamNameTxt;
    private Image ourImgObj;
    private Image direnImgObj;
    private List<Image> ourImgList;
    private List<Image> direnImgList;
    private Text teamNameCre;
    private Text teamVicName;
    private GameObject teamMvpObj;
    private Transform nameImg;

    private Vector3 objectPos;

    private Button hideBtn;
    private Button xuanyaoBtn;
    private Text touchTxt;
    private float _touchTrans;
	private float _touchReduce;
    private float _WaitTime;

    /// <summary>
    /// Models created by the load callbacks. Hide only deactivates them, and SetRank reuses entries
    /// by index instead of loading again.
    /// </summary>
    public List<GameObject> rankList; //玩家列表用于显示3d模型

    private bool _CanHide;
    private Text victoryDesc;

    #region Assets

    public override void initUI()
    {
        Instance = this;
        _winCanvas = this.transform.Find("winView");
        _backImg = _winCanvas.Find("Image").GetComponent<Image>();

        clickPanel = _winCanvas.Find("clickPanel");
        clickPanel.gameObject.SetActive(false);
        InitRankInfo();
        InitBtnPanel();
        SetImgBack();
    }

    #region init

    /// <summary>
    /// The three slots in each list are found by fixed child names, so index i in nameTxt,
    /// killNumTxt, boxList and nameboxList always means rank i.
    /// </summary>
    public void InitRankInfo()
    {
        rankInfo = _winCanvas.Find("infoPanel");
        personal = rankInfo.Find("personal");

        nameTxt = new List<Text>();
        nameTxt.Add(personal.Find("name1").GetComponent<Text>());
        nameTxt.Add(personal.Find("name2").GetComponent<Text>());
        nameTxt.Add(personal.Find("name3").GetComponent<Text>());

        rankList = new List<GameObject>();

        killNumTxt = new List<Text>();
        killNumTxt.Add(personal.Find("killNum1").GetComponent<Text>());
        killNumTxt.Add(personal.Find("killNum2").GetComponent<Text>());
        killNumTxt.Add(personal.Find("killNum3").GetComponent<Text>());

        boxList = new List<Transform>();
        boxList.Add(personal.Find("box1-2"));
        boxList.Add(personal.Find("box2-2"));
        boxList.Add(personal.Find("box3-2"));
        nameboxList = new List<Transform>();
        nameboxList.Add(personal.Find("box1-1"));
        nameboxList.Add(personal.Find("box2-1"));
        nameboxList.Add(personal.Find("box3-1"));
        myBox = personal.Find("myBox");
        myBox.gameObject.SetActive(false);

        touchTxt = rankInfo.Find("tochDesc").GetComponent<Text>();
        touchTxt.gameObject.SetActive(false);
        personal.gameObject.SetActive(false);

        // Must follow the rankInfo lookup above, since the team objects are found under it.
        InitTeamWinInfo();

        _WaitTime = 0;
        _CanHide = false;
    }

    public void InitTeamWinInfo()
    {
        teamObj = rankInfo.Find("teamObj");
        teamObj.gameObject.SetActive(false);
        teamNameTxt = new List<Text>();
        ourImgList = new List<Image>();
        direnImgList = new List<Image>();

        teamNameCre = teamObj.Find("teamName").GetComponent<Text>();
        teamNameCre.gameObject.SetActive(false);
        teamVicName = teamObj.Find("victoryname").GetComponent<Text>();
        victoryDesc = teamObj.Find("victoryDesc").GetComponent<Text>();

        nameImg = teamObj.Find("nameImage");
        nameImg.gameObject.SetActive(false);
        ourImgObj = teamObj.Find("nameImage1").GetComponent<Image>();
        direnImgObj = teamObj.Find("nameImage2").GetComponent<Image>();
        ourImgObj.gameObject.SetActive(false);
        direnImgObj.gameObject.SetActive(false);

        // Needs teamNameCre and teamObj already assigned, because the MVP label is a clone of
        // teamNameCre placed under teamObj.
        CreateTeamMvpObj();
    }

    #endregion


    private void InitBtnPanel()
    {
        hideBtn = _winCanvas.Find("btnObj/hideBtn").GetComponent<Button>();
        xuanyaoBtn = _winCanvas.Find("btnObj/xuanyao").GetComponent<Button>();

        // The hide button calls Hide directly, so it is not gated by the _CanHide wait that
        // ClickHide checks.
        UnityAction action = () => { Hide(); };
        hideBtn.onClick.AddListener(action);
        UnityAction action2 = () => 
        {
        };

        xuanyaoBtn.onClick.AddListener(action2);
    }

    //团队MVP物体
    private void CreateTeamMvpObj()
    {
        // Cloning the name label copies its font and layout; the text, colour and size are then
        // replaced.
        teamMvpObj = GameObject.Instantiate(teamNameCre.gameObject);
        teamMvpObj.name = "teamMvpObj";
        teamMvpObj.transform.SetParent(teamObj);
        teamMvpObj.SetActive(false);
        teamMvpObj.transform.localScale = new Vector3(1, 1, 1);
        teamMvpObj.GetComponent<Text>().text = "全场最佳";
        teamMvpObj.GetComponent<Text>().color = new Color(255, 255, 0);
        teamMvpObj.GetComponent<Text>().fontSize = 40;
    }
    #region refresh
    /// <summary>
    /// 刷新战斗类型显示
    /// </summary>
    private void RefreshBattle()
    {
        // Chooses which of the two layouts is visible; SetRank makes the same check to decide what
        // to fill.
        if (Singleton<GameController>.GetInstance().IsTeamBattle())
        {
            teamObj.gameObject.SetActive(true);
            personal.gameObject.SetActive(false);
        }
        else
        {
            teamObj.gameObject.SetActive(false);
            personal.gameObject.SetActive(true);
        }
    }

    private void SetImgBack()
    {
        string path = UrlConst.getTexturesUrl("_backImg2");
        Singleton<LoadAtlas>.GetInstance().SetImgSprite(_backImg, path, string.Empty);
    }

    public void SetRank()
    {
        if (Singleton<GameController>.GetInstance().IsTeamBattle())
        {
            SetTeamRank();
            return;
        }
        // myBox is hidden first and shown again only if the local player is among the ranked
        // entries.
        myBox.gameObject.SetActive(false);
        List<RankData> rankdata = Singleton<RankModel>.GetInstance().GetRankData();
        int countIndex = 0;
        int countWinNum = 0;
        countIndex = 0;
        // Walks at most the first three entries. Entries with killNum <= 0 are skipped, and
        // countWinNum counts only the entries that are shown.
        for (; countIndex < rankdata.Count && countIndex < 3; countIndex++)
        {
            if (rankdata[countIndex].killNum <= 0)
            {
                continue;
            }
            countWinNum++;
            // When no model exists for this rank, one is loaded asynchronously. The callback picks
            // the slot from rankList.Count at completion time, not from countIndex, so the slot
            // depends on the order in which loads finish.
            if (rankList.Count <= countIndex)
            {
                //创建玩家形象
                LoaderInfo.OnLoadComplete loadComplete = delegate (LoaderInfo info)
                {
                    Vector3 oldPos = SceneCtrs.mainCameRal.ScreenToWorldPoint(nameTxt[rankList.Count].transform.position);
                    // The first model placed goes 3.05 below its name label, and the camera is
                    // centred on it. The second and third are instantiated with these offsets, but
                    // their final position is then set below, relative to the first model.
                    if (rankList.Count == 1) 
                    {
                        oldPos.y -= 2.55f;
                        oldPos.x += 1.7f;
                    }
                    else if (rankList.Count == 2)
                    {
                        oldPos.y -= 2.4f;
                        oldPos.x -= 1.7f;
                    }
                    else
                    {
                        oldPos.y -= 3.05f;
                    }
                    oldPos.z = 0;
                    Vector3 angle1 = new Vector3();
                    angle1.x = 0;
                    angle1.y = 90;
                    angle1.z = 0;
                    Quaternion angle = Quaternion.Euler(angle1);
                    GameObject obj = (GameObject)GameObject.Instantiate(info.asset, oldPos, angle);
                    obj.name = "player" + rankList.Count;
                    obj.transform.localScale = new Vector3(1, 1, 1);
                    obj.transform.parent = SceneCtrs.objParent.transform;
                    RefreshMaterial(obj);
                    if (rankList.Count == 0)
                    {
                        SceneCtrs.cameObj.transform.position = new Vector3(oldPos.x, oldPos.y + 0.74f, oldPos.z);
                    }
                    else if (rankList.Count == 1)
                    {
                        // The second model goes 4.5 left and 0.6 up of the first; the third goes
                        // the same amount to the right.
                        Vector3 lPos = rankList[0].transform.position;
                        lPos.x -= 4.5f;
                        lPos.y += 0.6f;
                        obj.transform.position = lPos;
                    }
                    else if (rankList.Count == 2)
                    {
                        Vector3 rPos = rankList[0].transform.position;
                        rPos.x += 4.5f;
                        rPos.y += 0.6f;
                        obj.transform.position = rPos;
                    }

                    rankList.Add(obj);
                };
                string url = UrlConst.getPrefabUrl(PlayerModel.myModel);
                ResMgr.Load(new LoaderInfo(url, loadComplete, countIndex, true));
            }
            else
            {
                // A reused model is only reactivated. For rank 0, the camera is re-aimed using the
                // first kill-count label, 3.15 and then another 1.2 below it.
                Vector3 oldPos = SceneCtrs.mainCameRal.ScreenToWorldPoint(killNumTxt[countIndex].transform.position);
                oldPos.y -= 3.15f;
                oldPos.z = 0;
                rankList[countIndex].SetActive(true);
                if (countIndex == 0)
                {
                    SceneCtrs.cameObj.transform.position = new Vector3(oldPos.x, oldPos.y -1.2f, oldPos.z);
                }

            }
            nameTxt[countIndex].gameObject.SetActive(true);
            nameTxt[countIndex].text = rankdata[countIndex].name;
            killNumTxt[countIndex].gameObject.SetActive(true);
            killNumTxt[countIndex].text = "消灭数 " + rankdata[countIndex].killNum;
            boxList[countIndex].gameObject.SetActive(true);
            // Both branches apply the same colour and 38-point size. The local player's slot
            // differs only in that myBox takes over its box's position and the ordinary box is
            // hidden.
            if (rankdata[countIndex].id == Singleton<SelfModel>.GetInstance().GetMyId())
            {
                nameTxt[countIndex].color = new Color(0x8 / 255.0f, 0x6f / 255.0f, 0x40 / 255.0f);
                nameTxt[countIndex].fontSize = 38;
                myBox.gameObject.SetActive(true);
                boxList[countIndex].gameObject.SetActive(false);
                myBox.localPosition = boxList[countIndex].localPosition;
            }
            else
            {
                nameTxt[countIndex].color = new Color(0x8 / 255.0f, 0x6f / 255.0f, 0x40 / 255.0f);
                nameTxt[countIndex].fontSize = 38;
            }
        }

        // Hides the leftover slots from countWinNum up to the third, including their name boxes.
        for (int i = countWinNum; i < 3; i++)
        {
            nameTxt[i].gameObject.SetActive(false);
            killNumTxt[i].gameObject.SetActive(false);
            nameboxList[i].gameObject.SetActive(false);
            boxList[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Skips the material change when BaseChara.d2 is set.
    /// </summary>
    private void RefreshMaterial(GameObject gameObj) 
    {
		if(BaseChara.d2)
			return;

        ResMgr.listComplete loadComplete = delegate (List<LoaderInfo> list)
        {
            // Builds an array one longer than the loaded list. Index 0 keeps the first current
            // material of the "nvjing" renderer, and the loaded materials follow. Example: one
            // face URL gives two materials.
            Material[] mats = new Material[list.Count + 1];
            mats[0] = gameObj.transform.Find("nvjing").GetComponent<SkinnedMeshRenderer>().materials[0];

            for (int i = 0; i < list.Count; i++)
            {
                mats[i + 1] = list[i].asset as Material;
            }

            gameObj.transform.Find("nvjing").GetComponent<SkinnedMeshRenderer>().materials = mats;
        };

        string face = Mater.face_smile;

        List<string> urlList = new List<string>();
        urlList.Add(UrlConst.getMaterialsUrl(face));
        ResMgr.LoadList(urlList, loadComplete);
    }

    private void SetTeamRank()
    {
        List<TeamBatData> teamData = Singleton<TeamBatModel>.GetInstance().GetWinTeamBatList();
        // An empty list returns before anything is changed, so the previous team display stays as
        // it was.
        if (teamData.Count <= 0)
        {
            return;
        }
        int countIndex = 0;
        Vector3 txtpos = teamNameCre.transform.localPosition;
        // oldPos is the world point under the template name label, lowered 2.45. Every model in
        // this layout is offset from it.
        Vector3 oldPos = SceneCtrs.mainCameRal.ScreenToWorldPoint(teamNameCre.transform.position);
        oldPos.y -= 2.45f;
        oldPos.z = 0;
        //找到Mvp
        int mvpIdx = Singleton<TeamBatModel>.GetInstance().GetMvp(teamData);

        nameImg.gameObject.SetActive(false);

        int ourCount = 0;
        int direCount = 0;
        // Unlike SetRank, this loop starts a model load for every entry on each call, and each
        // loaded model is appended to rankList.
        for (countIndex = 0; countIndex < teamData.Count && countIndex < 5; countIndex++) 
        {
            //创建玩家形象
            int modelIdx = countIndex;
            LoaderInfo.OnLoadComplete loadComplete = delegate (LoaderInfo info)
            {
                Vector3 angle1 = new Vector3();
                angle1.x = 0;
                angle1.y = 90;
                angle1.z = 0;
                Quaternion angle = Quaternion.Euler(angle1);

                Vector3 realPos = oldPos;
                // Models are spaced 2.7 apart in list order: 0, 2.7, 5.4, 8.1, 10.8. The camera's
                // +5.4 therefore centres it on the third of five.
                realPos.x += modelIdx * 2.7f;
                GameObject obj = (GameObject)GameObject.Instantiate(info.asset, realPos, angle);
                obj.name = "player" + rankList.Count;
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.parent = SceneCtrs.objParent.transform;

                RefreshMaterial(obj);

                // Each completed load moves the camera to the same fixed point, so the order in
                // which loads finish does not matter here.
                SceneCtrs.cameObj.transform.position = new Vector3(oldPos.x + 5.4f, oldPos.y - 1.59f, oldPos.z);
                rankList.Add(obj);
            };

            //创建姓名
            string url = UrlConst.getPrefabUrl(PlayerModel.myModel);
            ResMgr.Load(new LoaderInfo(url, loadComplete, countIndex, true));
            if (teamNameTxt.Count <= countIndex)
            {
                GameObject txt = GameObject.Instantiate(teamNameCre.gameObject);
                txt.name = "teamNameTxt" + countIndex;
                txt.transform.SetParent(teamObj);
                teamNameTxt.Add(txt.GetComponent<Text>());
                teamNameTxt[countIndex].gameObject.SetActive(false);
                teamNameTxt[countIndex].transform.localScale = new Vector3(1, 1, 1);
            }

            // Name labels sit 370 units apart, 40 below the template; entry 2, for example, lands
            // at template x + 740.
            teamNameTxt[countIndex].transform.localPosition = new Vector3(txtpos.x + 370 * countIndex, txtpos.y - 40, txtpos.z);
            teamNameTxt[countIndex].gameObject.SetActive(true);
            teamNameTxt[countIndex].text = teamData[countIndex].name;
            // The nameImg marker is laid over the local player's label. As in SetRank, the colour
            // and size are the same in both branches.
            if (teamData[countIndex].role_id == Singleton<SelfModel>.GetInstance().GetMyId())
            {
                nameImg.gameObject.SetActive(true);
                nameImg.localPosition = teamNameTxt[countIndex].transform.localPosition;
                teamNameTxt[countIndex].color = new Color(0x8 / 255.0f, 0x6f / 255.0f, 0x40 / 255.0f);
                teamNameTxt[countIndex].fontSize = 38;
            }
            else 
            {
                teamNameTxt[countIndex].color = new Color(0x8 / 255.0f, 0x6f / 255.0f, 0x40 / 255.0f);
                teamNameTxt[countIndex].fontSize = 38;
            }
            // The single MVP label moves above any entry flagged mvp; if several are flagged, the
            // last one wins.
            if (teamData[countIndex].mvp)
            {
                teamMvpObj.transform.localPosition = new Vector3(txtpos.x + 370 * countIndex, txtpos.y + 50, txtpos.z);
                teamMvpObj.gameObject.SetActive(true);
            }
            // If the winning camp is the player's own zhenying, every entry except the player gets
            // an ourImg image; otherwise every entry gets a direnImg image. Each pool has its own
            // counter and grows only when a new entry is needed.
            if (Singleton<TeamBatModel>.GetInstance().winTeamCamp == Singleton<SelfModel>.GetInstance().PlayerData.zhenying)
            {
                if(teamData[countIndex].role_id != Singleton<SelfModel>.GetInstance().GetMyId())
                {
                    if (ourImgList.Count <= ourCount)
                    {
                        GameObject txt = GameObject.Instantiate(ourImgObj.gameObject);
                        txt.name = "ourImg" + countIndex;
                        txt.transform.SetParent(teamObj);
                        ourImgList.Add(txt.GetComponent<Image>());
                        ourImgList[ourCount].gameObject.SetActive(true);
                        ourImgList[ourCount].transform.localScale = new Vector3(1, 1, 1);
                    }
                    ourImgList[ourCount].transform.localPosition = teamNameTxt[countIndex].transform.localPosition;
                    // Sibling index 0 draws the image before the other children of teamObj, so it
                    // sits behind the name labels.
                    ourImgList[ourCount].transform.SetSiblingIndex(0);
                    ourCount += 1;
                }
            }
            else 
            {
                if (direnImgList.Count <= direCount)
                {
                    GameObject txt = GameObject.Instantiate(direnImgObj.gameObject);
                    txt.name = "direnImg" + countIndex;
                    txt.transform.SetParent(teamObj);
                    direnImgList.Add(txt.GetComponent<Image>());
                    direnImgList[direCount].gameObject.SetActive(true);
                    direnImgList[direCount].transform.localScale = new Vector3(1, 1, 1);
                }
                direnImgList[direCount].transform.localPosition = teamNameTxt[countIndex].transform.localPosition;
                direnImgList[direCount].transform.SetSiblingIndex(0);
                direCount += 1;
            }
        }

        // Pooled images and labels beyond those used in this call are hidden. After the loop,
        // countIndex equals the number of entries shown.
        for (int i = ourCount; i < ourImgList.Count; i++)
        {
            ourImgList[i].gameObject.SetActive(false);
        }
        for (int i = direCount; i < direnImgList.Count; i++)
        {
            direnImgList[i].gameObject.SetActive(false);
        }
        for (int i = countIndex; i< teamNameTxt.Count; i++)
        {
            teamNameTxt[i].gameObject.SetActive(false);
        }

        if (Singleton<TeamBatModel>.GetInstance().winTeamCamp != Singleton<SelfModel>.GetInstance().PlayerData.zhenying)
        {
            //失败
            teamVicName.text = "敌方";
            // 255 / 255 and 0 / 255 are integer divisions, giving 1 and 0. The loss colour is
            // therefore (1, 0, 0), and the win colour below is (0, 1, 0.9).
            teamVicName.color = new Color(255 / 255, 0 / 255, 0 / 255);
            victoryDesc.color = new Color(255 / 255, 0 / 255, 0 / 255);
        }
        else 
        {
            //胜利
            teamVicName.text = "我方";
            teamVicName.color = new Color(0 / 255, 255 / 255, 0.9f);
            victoryDesc.color = new Color(0 / 255, 255 / 255, 0.9f);
        }
    }
    #endregion

    /// <summary>
    /// Restarts the prompt timer from a clean state, clearing any timer that is still running so
    /// two never run at once.
    /// </summary>
    private void SetTouchAction()
    {
        if (_touchActionId != -1)
        {
            SingletonMonoBehaviour<GlobalTimer>.GetInstance().ClearTimer(_touchActionId);
        }
        _touchTrans = 1;
        _touchReduce = 0.05f;
        _WaitTime = 0;
        _CanHide = false;
        System.Action action = () =>
        {
            // Each tick adds 0.05 to _WaitTime. Until it passes TeamTimeDefine.teamViewTime, the
            // text shows the remaining time truncated to an int: with teamViewTime 10 and 3.2
            // elapsed, it shows 6. After that, _CanHide lets ClickHide close the panel.
            if (_WaitTime > TeamTimeDefine.teamViewTime)
            {
                _CanHide = true;
                touchTxt.text = "点击屏幕继续";
            }
            else
            {
                touchTxt.text = "等待时间：" + (int)(TeamTimeDefine.teamViewTime - _WaitTime);
            }
            _WaitTime += 0.05f;
            // Alpha moves back and forth between 0 and 1 in steps of 0.05. It starts at 1, so the
            // first tick turns downward, and it takes about 20 ticks per direction. The <= and >=
            // tests catch float drift past the ends.
            if (_touchTrans <= 0)
            {
                _touchReduce = (float)0.05;
            }
            else if (_touchTrans >= 1)
            {
                _touchReduce = (float)-0.05;
            }
            _touchTrans += _touchReduce;
            touchTxt.color = new Color(touchTxt.color.r, touchTxt.color.g, touchTxt.color.b, _touchTrans);
        };
        _touchActionId = SingletonMonoBehaviour<GlobalTimer>.GetInstance().SetInterval(50, action);
    }

    /// <summary>
    /// Screen clicks close the panel only after the wait has elapsed.
    /// </summary>
    public void ClickHide(GameObject obj)
    {
        if (!_CanHide)
        {
            return;
        }
        Hide();
    }

    /// <summary>
    /// Stops the prompt timer and deactivates the models rather than destroying them, so the next
    /// SetRank can reuse them. It then closes the panel and calls GameAgin.
    /// </summary>
    public void Hide()
    {
        if (_touchActionId != -1)
        {
            SingletonMonoBehaviour<GlobalTimer>.GetInstance().ClearTimer(_touchActionId);
        }
        for (int i = 0; i < rankList.Count; i++)
        {
            rankList[i].SetActive(false);
        }
        this.SetPanelActive(false);
        Singleton<GameController>.GetInstance().GameAgin();
    }
    #endregion

    /// <summary>
    /// RefreshBattle runs before SetRank so that the chosen layout is already visible when it is
    /// filled. The fight scene object is then hidden and the canvas is switched to the main camera.
    /// </summary>
    public override void Refresh()
    {
        RefreshBattle();
        SetRank();
        SceneCtrs.gameObj.SetActive(false);
        SetChangeCameral(true);
    }

    /// <summary>
    /// With true, the canvas renders through the main camera at orthographic size 4. With false
    /// (the default), the canvas camera is cleared and the size goes back to 7. FightView, if
    /// present, is told the same state.
    /// </summary>
    public void SetChangeCameral(bool state = false)
    {
        if (state)
        {
            _winCanvas.GetComponent<Canvas>().worldCamera = SceneCtrs.mainCameRal;
            SceneCtrs.mainCameRal.orthographicSize = 4;
        }
        else
        {
            _winCanvas.GetComponent<Canvas>().worldCamera = null;
            SceneCtrs.mainCameRal.orthographicSize = 7;
        }
        if (FightView.Instance)
        {
            FightView.Instance.SetWin(state);
        }
    }

    /// <summary>
    /// Stops the prompt timer only; the models and the camera settings are left as they are.
    /// </summary>
    public override void HideView()
    {
        if (_touchActionId != -1)
        {
            SingletonMonoBehaviour<GlobalTimer>.GetInstance().ClearTimer(_touchActionId);
        }
    }
}
