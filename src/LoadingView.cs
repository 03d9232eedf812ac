/*
 * Drives a loading-screen panel. Opening it with a state list subscribes UpdateInfo to a global
 * timer, and each tick samples loader and resource-list counts, queues pending resource loads and
 * redraws a shrinking bar and percent label. When nothing is left it runs an optional callback and
 * hides itself. The static Instance and wait fields are shared, so SetCallBack or SetInitScene can
 * keep the panel up after the callback has run. Hiding the panel unsubscribes the timer handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;
using System.Security.Policy;
using UnityEngine.UI;


public class LoadingView : BasePanel
{

    public static string CLASS_NAME = "LoadingView";
    public static LoadingView Instance;

    public delegate void LoadCallBack();
    public LoadCallBack _callBack;
    public static bool wait;

    private Transform _loadingCanvas; //场景画布
    private Image _backImg;
    private Transform _panel;
    private Transform _loadBackImg;
    private Transform _loadImg;
    private Transform _loadTou;
    private Transform _loadPer;
    private Text _loadPerTxt;
    private Text _loadText;

    public float backImgWidth; //进度条背景宽度
    public int loadState; //加载状态
    public bool firstLoad; //第一次加载
    public float loadTime; //真实加载时间
    public bool hasLoad;   //已加载
    public bool isload;    //正在加载中

    public int maxNum; //加载资源总数
    public int nowNum; //加载资源数量
    public int resMaxNum;
    public int resNum;

    public override void initUI()//初始化ui控件
    {
        Instance = this;
        //画布
        _loadingCanvas = transform.Find("loadingView");
        _backImg = _loadingCanvas.Find("loadBackImg").GetComponent<Image>();
        _panel = _loadingCanvas.Find("panel");
        _loadBackImg = _panel.Find("loadIbackImg");
        _loadImg = _panel.Find("loadImg");
        _loadTou = _loadImg.Find("loadTou");
        _loadPer = _loadImg.Find("loadPercent");
        _loadPerTxt = _loadPer.Find("loadPerTxt").GetComponent<Text>();
        _loadText = _panel.Find("loadingText").GetComponent<Text>();

        // The bar's full width is the background width minus 45, and SetPercent scales it.
        backImgWidth = _loadBackImg.GetComponent<RectTransform>().sizeDelta.x - 45;
    }

    public override void loadComplete(ArrayList list = null)
    {
        if (list != null)
        {
            // The first element must be a boxed int or the cast throws. A second element equal to
            // 2 marks a first load, which makes SetAction enforce a minimum delay.
            loadState = (int)list[0];
            if ((list.Count > 1) && ((int)list[1]==2))
            {
                firstLoad = true;
            }
            else
            {
                firstLoad = false;
            }

            isload = true;
            SetLoading();
            // The handler is removed before it is added, so reopening the panel this way leaves
            // one subscription.
            GlobalTimer.GetInstance().update -= UpdateInfo;
            GlobalTimer.GetInstance().update += UpdateInfo;
        }
        else
        {
            SetPanelActive(false);
        }
    }

    //场景加载 初始化值
    public void SetLoading()
    {
        if(loadState == LoadingDefine.loadRes)
        {
            loadTime = 0;
            hasLoad = false;
        }
    }

    public void UpdateInfo(float dt)
    {
        SetAction(dt);
    }

    //进度条
    public void SetAction(float dt)
    {
        if (!isload)
        {
            return;
        }

        if (firstLoad)
        {
            // On a first load the counts are resampled each tick while the loader holds fewer than
            // 10 items and delayTime has not passed. For example, maxNum 4 and loadTime 0.5 below
            // delayTime calls GetNum again.
            if ((maxNum < 10 && loadTime < LoadingDefine.delayTime) || !hasLoad)
            {
                GetNum(dt);
                return;
            }
            firstLoad = false;
        }
        else if(!hasLoad)
        {
            GetNum(dt);
            return;
        }

        // nowNum is zero only when the loader had nothing when sampled, or when the clamp below
        // cut it to zero.
        if (nowNum == 0)
        {
            // GetResLoad returns true when it queued loads this tick, so completion waits until
            // resList is empty.
            var res = GetResLoad();
            if (resMaxNum > 0)
            {
                SetPercent(resMaxNum + maxNum, resNum);
            }
            if (res)
            {
                return;
            }

            if(_callBack != null)
            {
                _callBack();
                _callBack = null;
            }
            // With wait set, isload stays true and this path repeats each tick with no callback
            // until SetInitScene(false) lets it close.
            if(wait)
            {
                return;
            }
            isload = false;
            close();
        }
        else
        {
            if(loadState == LoadingDefine.loadRes)
            {
                // nowNum can only fall toward the loader's current count and never rises here.
                if(nowNum > UIMgr.loader.GetAllNum())
                {
                    nowNum = UIMgr.loader.GetAllNum();
                }
                // With 10 total and 4 remaining, the bar takes 6/10 of backImgWidth.
                SetPercent(maxNum + resMaxNum, nowNum + resNum);
            }
        }
    }

    void GetNum(float dt)
    {
        loadTime = loadTime + dt;
        if(loadState == LoadingDefine.loadRes)
        {
            maxNum = UIMgr.loader.GetAllNum();
            nowNum = maxNum;
        }
        resMaxNum = Singleton<SelfModel>.GetInstance().resList.Count;
        resNum = Singleton<SelfModel>.GetInstance().resList.Count;
        hasLoad = true;
    }

    public static void close()
    {
        // This only hides the panel when accountInfo is set or the platform is not Android, and
        // only after loading has finished. Otherwise it does nothing. SetPercent(1, 1) gives a
        // zero-width bar and "0%".
        if (UIMgr.accountInfo || !Global.isAndroid)
        {
            if (Instance != null && Instance.isload == false)
            {
                Instance.SetPercent(1, 1);
                Instance.SetPanelActive(false);
            }

        }
    }

    //设置进度
    void SetPercent(int getMaxNum, int getNum)
    {
        float fHeight = _loadImg.GetComponent<RectTransform>().sizeDelta.y;
        _loadImg.GetComponent<RectTransform>().sizeDelta = new Vector2((float)(getMaxNum - getNum) / (float)getMaxNum * backImgWidth, fHeight);
        _loadTou.localPosition = new Vector3(_loadImg.GetComponent<RectTransform>().sizeDelta.x - 60, 0);
        _loadPer.localPosition = new Vector3(_loadImg.GetComponent<RectTransform>().sizeDelta.x - 50, _loadPer.localPosition.y, _loadPer.localPosition.z);

        // This uses integer division, so 10 and 4 give "60%". Callers must pass a positive max.
        _loadText.text = (getMaxNum - getNum) * 100 / getMaxNum + "%";
    }

    public bool GetResLoad()
    {
        if (Singleton<SelfModel>.GetInstance().resList == null)
        {
            return false;
        }
        if (Singleton<SelfModel>.GetInstance().resList.Count <= 0)
        {
            return false;
        }
        // The keys are copied first so that entries can be removed inside the loop.
        var list = new string[Singleton<SelfModel>.GetInstance().resList.Count];
        Singleton<SelfModel>.GetInstance().resList.Keys.CopyTo(list, 0);

        foreach (var temp in list)
        {
            // The key is copied into a local so each callback uses its own entry's name. The
            // callback uses the name read here, so it still works after that key has been removed.
            var key = temp;
            var resName = Singleton<SelfModel>.GetInstance().resList[key].name;
            var onLoad = new LoaderInfo.OnLoadComplete((info) =>
            {
                GameObject ins = (GameObject)Instantiate(info.asset);

                Singleton<SceneMgr>.GetInstance().AddHasObject(ins, resName);
            });
            ResMgr.Load(new LoaderInfo(resName, onLoad, resName));
            // Each call queues one load per key and decrements its count. For example, a count of
            // 3 takes three ticks before the key is dropped and resNum falls.
            Singleton<SelfModel>.GetInstance().resList[key].num--;

            if (Singleton<SelfModel>.GetInstance().resList[key].num <= 0)
            {
                Singleton<SelfModel>.GetInstance().resList.Remove(key);
                resNum--;
            }
        }

        return true;
    }

    public override void SetPanelActive(bool value)
    {
        base.SetPanelActive(value);
        if (!value)
        {
            GlobalTimer.GetInstance().update -= UpdateInfo;
        }
        FightView.SetRoundHide(CLASS_NAME, value);
        // Any show or hide clears wait.
        wait = false;
    }

    public void SetCallBack(LoadCallBack callback, bool isInitScene = false)
    {
        _callBack = callback;
        // A true isInitScene holds the panel open after the callback until wait is cleared.
        wait = isInitScene;
    }

    public static void SetInitScene(bool isInitScene = false)
    {
        wait = isInitScene;
    }

}
