/*
 * Widens a RectTransform over several frames while keeping the height read in Init, then runs a
 * callback. SetAction starts a run, and SetPause halts it without the callback. Each Update writes
 * startWidth times scaleWidth as the width and then adds goSpeed, a fixed step per frame rather
 * than per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjWidthAction : MonoBehaviourExt
{
    public delegate void CallBack();
    CallBack _callBack;
    bool isInit;
    private float _startWidth;
    private float _endWidth;
    private float _scaleWidth;
    private float _goSpeed;
    private float height;
    private bool start;

    public ObjWidthAction()
    {
        
    }

    private void Init()
    {
        _startWidth = 0f;
        _endWidth = 1f;
        _scaleWidth = 0f;
        _goSpeed = 0f;
        height = GetComponent<RectTransform>().sizeDelta.y;
    }

    private void Update()
    {
        if(!start)
        {
            return;
        }
        float newWidth = _startWidth * _scaleWidth;
        GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, height);
        _startWidth += _goSpeed;
        // E.g. start 0, end 1, scale 400 and step 0.1 give widths 0, 40, 80 and so on, ending at
        // 400 after about ten frames.
        if (_startWidth >= _endWidth)
        {
            newWidth = _endWidth * _scaleWidth;
            GetComponent<RectTransform>().sizeDelta = new Vector2(newWidth, height);
            start = false;
            _callBack();
        }
     }

    public void SetAction(float startWidth, float endWidth, float scalewidth, float goSpeed,CallBack callBack)
    {
        _startWidth = startWidth;
        _endWidth = endWidth;
        _scaleWidth = scalewidth;
        _goSpeed = goSpeed;
        start = true;
        _callBack = callBack;
    }

    public void SetPause()
    {
        start = false;
    }
    public static ObjWidthAction Get(GameObject obj)
    {
        ObjWidthAction script = obj.GetComponent<ObjWidthAction>();
        if (script == null)
        {
            script = obj.AddComponent<ObjWidthAction>();
        }
        if (!script.isInit)
        {
            script.Init();
        }
        return script;
    }
}
