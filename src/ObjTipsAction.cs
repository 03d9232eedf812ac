/*
 * Keeps a tip fully visible for a set time, fades every Image and Text beneath it to transparent,
 * then stops and runs a callback. Get adds or reuses the component and gathers the children once.
 * SetTime restarts the cycle with new timings, and SetColorChange picks the RGB written along with
 * the alpha, which replaces each element's own color. timeState is 0 while shown, 1 while fading
 * and 2 when finished, and Update is idle in state 2.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ObjTipsAction : MonoBehaviourExt
{
    public delegate void CallBack();
    CallBack _callBack;
    bool isInit;
    List<Image> objImgList;
    List<Text> objTextList;
    private float _touchTrans;
    private int timeState;
    private float _nowTime;
    private float _time;
    private float _hideTime;
    Vector3 ImageColor;
    Vector3 textColor;

    public ObjTipsAction()
    {

    }

    private void Init()
    {
        isInit = true;
        _touchTrans = 1f;
        timeState = 0;
        _nowTime = 0f;
        _time = 3f;
        _hideTime = 0.5f;
        ImageColor = new Vector3(255,255,255);
        textColor = new Vector3(255, 0, 255);
        objImgList = new List<Image>();
        objTextList = new List<Text>();
        Transform[] ts = transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in ts)
        {
            if (t.GetComponent<Image>())
            {
                objImgList.Add(t.GetComponent<Image>());
            }
            if (t.GetComponent<Text>())
            {
                objTextList.Add(t.GetComponent<Text>());
            }
        }
    }
    private void Update()
    {
        if(timeState == 2)
        {
            return;
        }
        _nowTime += Time.deltaTime;
        if(_nowTime > _time && timeState == 0)
        {
            timeState = 1;
            // The timer restarts so the fade phase measures hideTime from zero.
            _nowTime = 0f;
        }
        if(_nowTime < _hideTime && timeState  == 1)
        {
            // Dividing by hideTime makes the fade last hideTime seconds at any frame rate; with
            // 0.5 the alpha falls about 0.033 per frame at 60 fps.
            _touchTrans -= Time.deltaTime/_hideTime;
            if (_touchTrans <= 0f)
            {
                _touchTrans = 0f;
            }
        }

        if( _nowTime > _hideTime && timeState == 1)
        {
            timeState = 2;
            if(_callBack != null)
            {
                _callBack();
            }
            // Returning before the color loops leaves the alpha from the previous frame on screen.
            return;
        }

        for (int i = 0; i < objImgList.Count; i++)
        {
            objImgList[i].color = new Color(ImageColor.x, ImageColor.y, ImageColor.z, _touchTrans);
        }
        for (int i = 0; i < objTextList.Count; i++)
        {
            objTextList[i].color = new Color(textColor.x, textColor.y, textColor.z, _touchTrans);
        }
    }

    public void SetTime(float time = 3f, float hideTime = 0.5f,CallBack callBack = null,int state = 0)
    {
        _touchTrans = 1f;
        timeState = state;
        _nowTime = 0f;
        _time = time;
        _hideTime = hideTime;
        _callBack = callBack;
        // Starting in state 2 shows the tip at full alpha with no timer, and the callback is never
        // run.
        if(timeState == 2)
        {
            for (int i = 0; i < objImgList.Count; i++)
            {
                objImgList[i].color = new Color(ImageColor.x, ImageColor.y, ImageColor.z, 1f);
            }
            for (int i = 0; i < objTextList.Count; i++)
            {
                objTextList[i].color = new Color(textColor.x, textColor.y, textColor.z, 1f);
            }
        }
    }

    /// <summary>
    /// Text always takes the new color; Images take it only when changeImgColor is true.
    /// </summary>
    public void SetColorChange(Vector3 color,bool changeImgColor = false)
    {
        textColor = color;
        if(changeImgColor)
        {
            ImageColor = color;
        }
    }
	public static ObjTipsAction Get(GameObject obj)
	{
		ObjTipsAction script = obj.GetComponent<ObjTipsAction>();
		if (script == null)
		{
			script = obj.AddComponent<ObjTipsAction>();
		}
		if (!script.isInit)
		{
			script.Init();
		}
		return script;
	}
}
