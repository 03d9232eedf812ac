/*
 * Sets up and tears down a battle scene. Awake caches named scene objects and the main camera in
 * static fields, clears the map and rank models, hides the map pieces unless the guide scene is
 * chosen, and derives the movement range from the platforms. It then opens the loading, info,
 * optional team and fight panels, and registers a callback that asks GameController for player or
 * team info once loading is done. Update eases the orthographic camera size toward the target set
 * by changeCameraSize while the status is start. EndScene, EndTeamBattle and ClearBattleSceneData
 * each close down a fight to a different degree.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 场景控制类
/// </summary>
public class SceneCtrs : MonoBehaviour
{

    //所有的技能大招，都会附加到特效对象上去，不存在任何游戏对象之下
    public static GameObject effectObj;
    /// <summary>
    /// These are looked up by name in Awake with GameObject.Find, which only returns active
    /// objects, so any of them can be null if the object is missing or inactive at that moment.
    /// </summary>
    public static GameObject objParent;
    public static GameObject tempObj;
    public static GameObject gameObj;
    public static GameObject gameObj0;
    public static GameObject cameObj;
    public static GameObject backObj;
    public static GameObject backObj1;
    public static GameObject backObj2;
    public static GameObject backObj3;
    public static GameObject backObj4;
    public static GameObject backObj5;
    /// <summary>
    /// The main camera is cached once in Awake; Update reads and writes its orthographic size every
    /// frame.
    /// </summary>
    public static Camera mainCameRal;
    /// <summary>
    /// This is the camera's orthographic size as found at Awake.
    /// </summary>
    public static float cameraSize;
    /// <summary>
    /// This is the size Update eases toward; it only changes through changeCameraSize.
    /// </summary>
    public static float cameraToSize;    

    /// <summary>
    /// It is static, so the chosen scene persists across scene loads until something assigns it
    /// again; HideSceneObj and InitSenceData both branch on whether it equals the guide scene.
    /// </summary>
    public static string chooseScene = SceneDefine.scene2d;
    /// <summary>
    /// Awake assigns it, so the most recently awakened instance is the one other code reaches.
    /// </summary>
    public static SceneCtrs instace;
    public bool isTest = false;
    public Transform camelTarget = null;
    /// <summary>
    /// This guards RefModelData so the start text is read only once per instance; Awake resets it
    /// to false.
    /// </summary>
    public bool isStart = false;
    public bool hasResetPlat = false;
 
    private void Awake()
    {
        instace = this;
        camelTarget = null;
        isStart = false;
        hasResetPlat = false;
        //初始化对象
        effectObj = GameObject.Find("effects");
        objParent = GameObject.Find("objParent");
        tempObj = GameObject.Find("tempObj");
        gameObj = GameObject.Find("SceneObject");
        gameObj0 = GameObject.Find("SceneObject 1");
        cameObj = GameObject.Find("MultipurposeCameraRig");
        backObj = GameObject.Find("BackGround");
        backObj1 = GameObject.Find("BackGround1");
        backObj2 = GameObject.Find("BackGround2");
        backObj3 = GameObject.Find("BackGround3");
        backObj4 = GameObject.Find("BackGround4");
        backObj5 = GameObject.Find("BackGround5");
        mainCameRal = Camera.main;
        cameraSize = mainCameRal.orthographicSize;
        // cameraToSize is static and may still hold a target from the previous scene, so it is set
        // to the current size to stop Update from easing toward a stale value.
        changeCameraSize(cameraSize);
        // Models are cleared before the platform range is measured and before info is saved
        // further down.
        InitModel();

        //设置场景信息
        HideSceneObj();
        // This runs after HideSceneObj, so the range scan sees the active state that HideSceneObj
        // left behind.
        SetScenePos();
        //场景上的一些数据
        InitSenceData();

    }

    public static void changeCameraSize(float toSize)
    {
        cameraToSize = toSize;
    }

    /// <summary>
    /// 隐藏地图
    /// </summary>
    public void HideSceneObj()
    {
        if (chooseScene != SceneDefine.guid2d)
        {
            // Passing true includes inactive children, and the result also contains the root
            // itself, which is why the loop skips gameObj so that only its descendants are
            // deactivated.
            Transform[] trensParts = gameObj.transform.GetComponentsInChildren<Transform>(true);
            foreach (Transform trans in trensParts)
            {
                //显示父级
                if (trans.gameObject == gameObj)
                {
                    continue;
                }
                trans.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitModel()
    {
        Singleton<PlatMapModel>.GetInstance().RemoveAllInfo();
        Singleton<RankModel>.GetInstance().ResetRank();
    }

    /// <summary>
    /// 刷新一些临时性的数据
    /// </summary>
    public void RefModelData()
    {
        if (!this.isStart)
        {
            // This runs only on the first call per instance; later calls do nothing until Awake
            // runs again.
            Singleton<PlatMapModel>.GetInstance().ReadAtartTxt();
            this.isStart = true;
        }
    }

    /// <summary>
    /// 设置场景的一些信息
    /// </summary>
    public void SetScenePos()
    {
        ////获取平台的最底层和最在右侧和最靠左侧的平台的位置
        this.GetRangePos();
        //获取预设的一些消息
        this.GetPrcData();
        //获取场景数据信息
        this.GetSceneData();
        //存储信息
        this.SaveInfoData();

    }

    /// <summary>
    /// 获取平台的最底层和最在右侧和最靠左侧的平台的位置
    /// </summary>
    private void GetRangePos()
    {
        // Starting maxx at 0 and minx at 1000 means only sliders with x above 0 can set the right
        // edge and only those below 1000 can set the left edge. For example, sliders at x = -5, 12
        // and 30 give maxx 30 and minx -5.
        float maxx = 0;
        float minx = 1000;
        // The top edge starts from the current MoveBetween.movey, so it only moves up when an
        // active object sits higher than that value.
        float maxy = MoveBetween.movey;
        bool maxxHas = false;
        bool minxHas = false;
        bool maxyHas = false;
        Transform[] trensParts = gameObj.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform trans in trensParts)
        {
            //显示父级
            if (trans.gameObject == gameObj || !trans.gameObject.activeSelf)
            {
                continue;
            }
            if (trans.tag == TagDefine.slider)
            {
                if (trans.gameObject.transform.position.x > maxx)
                {
                    maxx = trans.gameObject.transform.position.x;
                    // The half-width of the rightmost slider's BoxCollider is stored, so every
                    // slider-tagged object must carry a BoxCollider or GetComponent returns null
                    // and this line throws.
                    MoveBetween.rightSliderPos = trans.gameObject.GetComponent<BoxCollider>().bounds.size.x / 2;
                    maxxHas = true;
                }
            }
            if (trans.tag == TagDefine.slider)
            {
                if (trans.gameObject.transform.position.x < minx)
                {
                    minx = trans.gameObject.transform.position.x;
                    MoveBetween.leftSliderPos = trans.gameObject.GetComponent<BoxCollider>().bounds.size.x / 2;
                    minxHas = true;
                }
            }
            //去掉滑梯
            if ((maxy < trans.gameObject.transform.position.y) && (trans.gameObject.layer != LayerDefine.liderInt))
            {
                maxy = trans.gameObject.transform.position.y;
                maxyHas = true;
            }
        }
        if (maxxHas)
        {
            MoveBetween.movex = maxx;
        }
        if (minxHas)
        {
            MoveBetween.moveMinX = minx;
        }
        if (maxyHas)
        {
            MoveBetween.movey = maxy;
            // The upper bound is set 10 units above the highest object found; for example, a top
            // object at y = 25 gives moveMaxy = 35.
            MoveBetween.moveMaxy = maxy + 10f;
        }
        // The working range is then taken from MoveBetween.minx, maxx and maxy.
        MoveBetween.moveMinX = MoveBetween.minx;
        MoveBetween.movex = MoveBetween.maxx;
        MoveBetween.movey = MoveBetween.maxy;
    }

    private void GetPrcData()
    {
        // The horizontal span is divided into 7-unit slots and truncated to int; for example,
        // movex 40 and moveMinX -2 give 42 / 7 = 6.
        PrcDefine.bornPosMaxId = (int)((MoveBetween.movex - MoveBetween.moveMinX) / 7f);
    }

    private void GetSceneData()
    {
    }

    /// <summary>
    /// 存储一些数据
    /// </summary>
    private void SaveInfoData()
    {
        Singleton<SelfInfoModel>.GetInstance().SaveInfoData();
    }

    /// <summary>
    /// 初始化场景上的数据
    /// </summary>
    private void InitSenceData()
    {
        // Setting start is what enables the camera easing in Update.
        GameStatus.now = GameStatus.start;
        Singleton<TouchStickCtrs>.GetInstance().HideTouch();
        Singleton<EffectCtrs>.GetInstance().GetResEffect();

        //显示过度界面
        LoadPanelVo curPanelVo = new LoadPanelVo(LoadingView.CLASS_NAME, LoadingView.CLASS_NAME, Vector3.zero, false, true, true);
        var isDestroyOthers = true;
        System.Collections.ArrayList otherPanels = new System.Collections.ArrayList();
        otherPanels.Add(BaseView.PanelType.MiddleUI);
        // The loading view is shown with isDestroyOthers true and with MiddleUI passed in the list
        // of other panels.
        BasePanel.showPanel(curPanelVo, null, isDestroyOthers, otherPanels);

        if (chooseScene == SceneDefine.guid2d)
        {
            // In the guide scene the whole map root is deactivated here, whereas HideSceneObj
            // leaves it untouched in that case.
            gameObj.SetActive(false);
        }

        //中间信息
        BasePanel.showPanel(new LoadPanelVo(InfoView.CLASS_NAME, InfoView.CLASS_NAME, Vector3.zero, false, true, true), null, true, null);

        if (Singleton<GameController>.GetInstance().IsTeamBattle())
        {
            //是否为团队作战
            BasePanel.showPanel(new LoadPanelVo(TeamBataView.CLASS_NAME, TeamBataView.CLASS_NAME, Vector3.zero, false, true, true), null, true, null);
            BasePanel.showPanel(new LoadPanelVo(SelectGunView.CLASS_NAME, SelectGunView.CLASS_NAME, Vector3.zero, false, true, true), null, true, null);
        }

        //战斗过程中会用到的面板
        BasePanel.showPanel(new LoadPanelVo(FightView.CLASS_NAME, FightView.CLASS_NAME, Vector3.zero, false, true, true), null, true, null);

        //是否为练习模式
        if (Singleton<GameController>.GetInstance().IsFree())
        {
            // The boolean passed with the callback depends on whether the mode is free practice.
            // LoadingView.Instance is expected to exist because the loading panel was shown
            // earlier in this method.
            LoadingView.Instance.SetCallBack(this.LoadSceneCallBack, true);
        }
        else
        {
            LoadingView.Instance.SetCallBack(this.LoadSceneCallBack, false);
        }


    }

    /// <summary>
    /// 继续发送协议
    /// </summary>
    private void LoadSceneCallBack()
    {
        // Team battles request team info, and every other mode requests the player's own info.
        if (Singleton<GameController>.GetInstance().IsTeamBattle())
        {
            Singleton<GameController>.GetInstance().TeamInfo();
        }
        else
        {
            //发送协议，开始创建自己的对象
            Singleton<GameController>.GetInstance().Info();

        }
    }

    /// <summary>
    /// 监听键盘事件进行测试
    /// </summary>
    private void Update()
    {
        //切换摄像机的大小
        if (GameStatus.now == GameStatus.start)
        {
            if (mainCameRal.orthographicSize != cameraToSize)
            {
                // Each frame the size moves 1/30 of the remaining gap, so the step depends on
                // frame rate. For example, going from 5 to 8 first steps to 5.1, and the gap falls
                // below 0.01 after about 170 frames.
                mainCameRal.orthographicSize += (cameraToSize - mainCameRal.orthographicSize) / 30;
                if (Mathf.Abs(mainCameRal.orthographicSize - cameraToSize) < 0.01f)
                {
                    // The size snaps to the target so the geometric approach ends exactly on the
                    // target value.
                    mainCameRal.orthographicSize = cameraToSize;
                }
            }
        }

        //测试信息
        if (Input.GetKeyDown(KeyCode.P))
        {
            // This test key is not gated by ToolDefine.isInGame.
            Singleton<PrcController>.GetInstance().PrcGoodInfo();
        }

        // I is also the item key (KeyDefine.getGoods), so this test bot is kept out of the game like the other tests.
        if (Input.GetKeyDown(KeyCode.I) && !ToolDefine.isInGame)
        {
            Singleton<PrcController>.GetInstance().PrcOneAiInfo(1, true);
        }

    }

    /// <summary>
    /// 战斗结束后进行的工作
    /// </summary>
    public void EndScene()
    {
        // Setting end stops the camera easing in Update, which only runs during start.
        GameStatus.now = GameStatus.end;
        //公共界面显示：战斗结束后出现框
        BasePanel.showPanel(new LoadPanelVo(BackView.CLASS_NAME, BackView.CLASS_NAME, Vector3.one, false, true, true), null, true, null);

        //如何显示结算界面
        if (Singleton<GameController>.GetInstance().IsGuid())
        {
            GuidView.Instance.SetPanelActive(false);
            // The guide mode uses the same settle view as the default branch, but it also hides
            // the guide panel and passes the stored game name to SceneController.nickName.
            BasePanel.showPanel(new LoadPanelVo(SettleView.CLASS_NAME, SettleView.CLASS_NAME, Vector3.one, false, true, true), null, true, null);

            string nickname = PlayerPrefs.GetString(Player_prefs.gameName);
            SceneController.nickName(nickname);
        }
        else if (Singleton<GameController>.GetInstance().IsPrc())
        {
            //pk结算界面
            BasePanel.showPanel(new LoadPanelVo(EndView.CLASS_NAME, EndView.CLASS_NAME, Vector3.one, false, true, true), null, true, null);
        }
        else
        {
            //增加结算界面
            BasePanel.showPanel(new LoadPanelVo(SettleView.CLASS_NAME, SettleView.CLASS_NAME, Vector3.one, false, true, true), null, true, null);
        }

        // Unity's bool conversion is false for both null and destroyed views, so each panel is
        // hidden only if it is still alive.
        if (FightView.Instance)
            FightView.Instance.SetPanelActive(false);

        if (MiniMapView.Instance)
            MiniMapView.Instance.SetPanelActive(false);

        if (TeamBataView.Instance)
            TeamBataView.Instance.SetPanelActive(false);

        if (InfoView.Instance)
            InfoView.Instance.SetPanelActive(false);

        //重置Bat一些数据
        Singleton<BattleModel>.GetInstance().ResetBat();
        //移除所有的小地图:必须这里才能移除，不然移动到右侧的时候会有异常
        Singleton<MiniMapModel>.GetInstance().DestroyAllMiniMap();

        BaseChara selfChara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, Singleton<SelfModel>.GetInstance().GetMyId()) as BaseChara;

        // The scene objects are cleared after the battle data reset and the minimap removal.
        Singleton<SceneMgr>.GetInstance().clearAll(true);
        //保证场景关掉了
        HideBack();
        UIMgr.setGray(false);
    }

    /// <summary>
    /// 隐藏背景
    /// </summary>
    private void HideBack()
    {
        // Each background may be null because Find returned nothing in Awake, so every one of them
        // is checked before it is deactivated.
        if (backObj != null)
        {
            backObj.SetActive(false);
        }
        if (backObj1 != null)
        {
            backObj1.SetActive(false);
        }
        if (backObj2 != null)
        {
            backObj2.SetActive(false);
        }
        if (backObj3 != null)
        {
            backObj3.SetActive(false);
        }
        if (backObj4 != null)
        {
            backObj4.SetActive(false);
        }
        if (backObj5 != null)
        {
            backObj5.SetActive(false);
        }
    }

    /// <summary>
    /// 无限乱斗的结束
    /// </summary>
    public void EndTeamBattle()
    {

        // Unlike EndScene, this leaves GameStatus, the battle model and the scene objects
        // untouched, and it calls SetEndTower on the team view instead of hiding it.
        if (FightView.Instance)
            FightView.Instance.SetPanelActive(false);

        if (MiniMapView.Instance)
            MiniMapView.Instance.SetPanelActive(false);

        if (TeamBataView.Instance)
            TeamBataView.Instance.SetEndTower();


        if (InfoView.Instance)
            InfoView.Instance.SetPanelActive(false);

        if (SelectGunView.Instance)
            SelectGunView.Instance.SetPanelActive(false);


        BaseChara selfChara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, Singleton<SelfModel>.GetInstance().GetMyId()) as BaseChara;

        UIMgr.setGray(false);
    }

    public void ClearBattleSceneData()
    {
        // This resets battle data and clears scene objects like EndScene, but it shows no result
        // panel, does not change GameStatus and leaves the backgrounds as they are.
        if (FightView.Instance)
            FightView.Instance.SetPanelActive(false);


        if (InfoView.Instance)
            InfoView.Instance.SetPanelActive(false);

        //重置Bat一些数据
        Singleton<BattleModel>.GetInstance().ResetBat();
        Singleton<SceneMgr>.GetInstance().clearAll(true);


        UIMgr.setGray(false);
    }
}
