/*
 * Drives the tutorial overlay: a fading description and reward line, a scene tip placed at a world
 * position, and a finger and circle that move together. The finger and circle report press and
 * release through two callbacks. The over button hides the panel and ends the tutorial through
 * LearnController. The start flag records whether a finger animation is running, so a later isLast
 * request cannot replace it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuidView : BasePanel 
{
    /// <summary>
    /// Signature of the press and release callbacks passed to SetFinger.
    /// </summary>
    public delegate void ClickCallBack();

    public static GuidView Instance;
    public static string CLASS_NAME = "GuidView";

    Transform _guidCanvas;
    Transform descPanel;
    Text descTxt;
    Text getTxt;
    Text sceneTxt;
    Button overBtn;
    Transform finger;
    Transform imgTips;
    Transform imgCircle;
    //fight
    public ClickCallBack _callBack;
    public ClickCallBack _callBack2;
    /// <summary>
    /// True between a SetFinger start call and its stop call.
    /// </summary>
    bool start = false;
    public override void initUI()
    {
        Instance = this;

        _guidCanvas = transform.Find("guidView");
        InitDescPanel();
        InitScenePanel();
        InitFinger();
    }

    void InitDescPanel()
    {
        descPanel = _guidCanvas.Find("DescPanel");
        descTxt = descPanel.Find("descText").GetComponent<Text>();
        getTxt = descPanel.Find("getTxt").GetComponent<Text>();
        overBtn = _guidCanvas.Find("overBtn").GetComponent<Button>();

        descTxt.gameObject.SetActive(false);
        getTxt.gameObject.SetActive(false);
        overBtn.gameObject.SetActive(false);

        EventTriggerListener.Get(overBtn.gameObject).onClick = OverGuid;
    }

    void InitScenePanel()
    {
        sceneTxt = _guidCanvas.Find("sceneTips").GetComponent<Text>();
        sceneTxt.gameObject.SetActive(false);
    }

    void InitFinger()
    {
        finger = _guidCanvas.Find("fingerTips");
        imgTips = _guidCanvas.Find("imgTips");
        imgCircle = _guidCanvas.Find("imgCircle");
        finger.gameObject.SetActive(false);
        imgTips.gameObject.SetActive(false);
        imgCircle.gameObject.SetActive(false);

        // The finger and circle share both handlers, so pressing either one runs _callBack and
        // releasing either one runs _callBack2.
        EventTriggerListener.Get(finger.gameObject).onDown = DownFinger;
        EventTriggerListener.Get(finger.gameObject).onUp = UpFinger;
        EventTriggerListener.Get(imgCircle.gameObject).onDown = DownFinger;
        EventTriggerListener.Get(imgCircle.gameObject).onUp = UpFinger;
    }

    void OverGuid(GameObject obj)
    {
        Hide();
        Singleton<LearnController>.GetInstance().GameOver();
    }

    public override void loadComplete(ArrayList list = null)
    {
        // The first list item is taken as the description text; with no list, the panel is hidden
        // instead.
        if (list != null)
        {
            var desc = list[0] as string;
            SetText(desc);
        }
        else
        {
            SetPanelActive(false);
        }
    }

    public void SetText(string desc, string getStr = "", bool hide = false)
    {
        if (!descTxt.gameObject.activeSelf)
        {
            descTxt.gameObject.SetActive(true);
        }
        if (!getTxt.gameObject.activeSelf)
        {
            getTxt.gameObject.SetActive(true);
        }
        descTxt.text = desc;
        getTxt.text = getStr;
        // hideTime is 2 by default and 0 when hide is true; it is passed to ObjTipsAction.SetTime
        // for both lines.
        var hideTime = 0;
        if (!hide)
        {
            hideTime = 2;
        }
        // Colours are given as 0 to 255 components: white for the description and 214, 227, 0 for
        // the reward line.
        ObjTipsAction.Get(descTxt.gameObject).SetColorChange(new Vector3(255, 255, 255), false);
        ObjTipsAction.Get(descTxt.gameObject).SetTime(TipsDefine.tipsTime, TipsDefine.tipsHideTime, null, hideTime);

        ObjTipsAction.Get(getTxt.gameObject).SetColorChange(new Vector3(214, 227, 0), false);
        ObjTipsAction.Get(getTxt.gameObject).SetTime(TipsDefine.tipsTime, TipsDefine.tipsHideTime, null, hideTime);
    }

    public void SetSceneTips(string tips, Vector3 pos, bool isactive = true)
    {
        // Passing isactive false only hides the tip and leaves its text and position unchanged.
        if(!isactive)
        {
            if(sceneTxt.gameObject.activeSelf)
            {
                sceneTxt.gameObject.SetActive(isactive);
            }
            return;
        }
        if(!sceneTxt.gameObject.activeSelf && isactive)
        {
            sceneTxt.gameObject.SetActive(isactive);
        }
        sceneTxt.text = tips;
        // Sets the world position, not a local one.
        sceneTxt.gameObject.transform.position = pos;
    }

    public void SetSceneTipScale(float scale)
    {
        sceneTxt.transform.localScale = new Vector3(scale, scale, scale);
    }

    public void SetFinger(int state, Vector3 pos1, Vector3 pos2, bool stop = false, ClickCallBack callBack = null, ClickCallBack callBack2 = null, bool isLast = false, int num = 11000)
    {
        // A call marked isLast is dropped while a finger animation is running.
        if (isLast && start)
            return;

        if (stop)
        {
            // Stopping disables both ObjMoveAction components and hides both objects; the stored
            // callbacks are kept.
            ObjMoveAction.Get(finger.gameObject).enabled = false;
            ObjMoveAction.Get(imgCircle.gameObject).enabled = false;
            finger.gameObject.SetActive(false);
            imgCircle.gameObject.SetActive(false);
            start = false;
        }
        else
        {
            start = true;
            finger.gameObject.SetActive(true);
            imgCircle.gameObject.SetActive(true);
            _callBack = callBack;
            _callBack2 = callBack2;
            // Both objects get the same state, endpoints and num, so they move in step; the circle
            // also runs SetMoveToBig.
            ObjMoveAction.Get(finger.gameObject).SetMove(state, pos1, pos2, true, num);
            ObjMoveAction.Get(imgCircle.gameObject).SetMove(state, pos1, pos2, true, num);
            ObjMoveAction.Get(imgCircle.gameObject).SetMoveToBig();
        }
        
    }

    void DownFinger(GameObject obj)
    {
        if(_callBack != null)
        {
            _callBack();
        }
    }

    void UpFinger(GameObject obj)
    {
        if (_callBack2 != null)
        {
            _callBack2();
        }
    }

    public void SetBtnVisible(bool state)
    {
        overBtn.gameObject.SetActive(state);
    }

    public void SetRotate(int rotate)
    {
        // Rotation and the position change in SetFigerChangePos apply to the finger only, not the
        // circle.
        ObjMoveAction.Get(finger.gameObject).SetRotate(rotate);
    }

    public void SetFigerChangePos(float posx)
    {
        ObjMoveAction.Get(finger.gameObject).SetChangePos(posx);
    }

    public void Hide()
    {
        SetPanelActive(false);
    }
}
