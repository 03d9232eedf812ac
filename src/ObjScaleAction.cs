/*
 * Shrinks a UI object to a target scale, and can then fade out every Image and Text beneath it,
 * deactivate it and run a callback once. Get adds or reuses the component, gathers the Image and
 * Text children once in Init and re-enables it. SetScale then picks the mode and timings, and
 * Update does nothing unless the state is GameOverTextDefine.bigToSmall. With needHide the object
 * stays at zero scale for startCd seconds and snaps back to the scale it had when SetScale ran. It
 * then shrinks to endScale, holds for getOutCd seconds and fades at hideSpeed alpha per second.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ObjScaleAction : MonoBehaviourExt
{

    public delegate void CallBack();
    public bool isInit = false;
    public float _scalespeed;
    public float _endScale;
    public int _state; 
    public bool _needHide;
    public bool startHide;
    public float _hideSpeed;
    public float outCd;
    public float outTime;
    public float _touchTrans;
    public float _startCd;
    public float _startTime;
    public float norMalScale;
    public bool isStartState = false;
    public float lastTime = 0f;
    public CallBack _callBack;
    List<Image> objImgList;
    List<Text> objTextList;

    public ObjScaleAction()
    {

    }

    private void Init()
    {
        isInit = true;
        _touchTrans = 1f;
        _scalespeed = GameOverTextDefine.vicTime;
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
        // Any other state leaves the object untouched, so SetScale with another state value makes
        // Update idle.
        if (_state == GameOverTextDefine.bigToSmall)
        {
            if (isStartState)
            {
                if (_startTime < _startCd)
                {
                    _startTime += Time.deltaTime;
                    return;
                }
                else
                {
                    isStartState = false;
                    transform.localScale = new Vector3(norMalScale, norMalScale, norMalScale);
                    lastTime = 0f;
                }

            }
            // Shrinks by scalespeed per second; e.g. from 1 at speed 2 with endScale 0.5 it takes
            // about 0.25 s, and the frame after it drops to or below 0.5 snaps it to exactly 0.5.
            if (transform.localScale.x > _endScale)
            {
                float aa = transform.localScale.x - _scalespeed * Time.deltaTime;
                transform.localScale = new Vector3(aa, aa, aa);
            }
            else
            {
                transform.localScale = new Vector3(1f, 1f, 1f) * _endScale;
                // Without needHide the object simply stays at endScale; fading only starts once
                // the shrink has finished.
                if (_needHide)
                {
                    startHide = true;
                }
            }

            if (startHide)
            {
                if (outTime < outCd)
                {
                    outTime += Time.deltaTime;
                    return;
                }
                else
                {
                    // Each element keeps its RGB and only its alpha changes; with hideSpeed 2 the
                    // alpha falls from 1 to 0 in about half a second.
                    for (int i = 0; i < objImgList.Count; i++)
                    {
                        objImgList[i].color = new Color(objImgList[i].color.r, objImgList[i].color.g, objImgList[i].color.b, _touchTrans);
                    }
                    for (int i = 0; i < objTextList.Count; i++)
                    {
                        objTextList[i].color = new Color(objTextList[i].color.r, objTextList[i].color.g, objTextList[i].color.b, _touchTrans);
                    }
                    if (_touchTrans > 0)
                    {
                        _touchTrans -= Time.deltaTime* _hideSpeed;
                    }
                    else
                    {
                        startHide = false;
                        // Deactivating stops Update; the object has to be reactivated and given a
                        // new SetScale to run again.
                        gameObject.SetActive(false);
                        if(_callBack != null)
                        {
                            CallBack cb = _callBack;
                            // Cleared before the call so the callback fires only once per SetScale.
                            _callBack = null;
                            cb();
                        }
                    }
                }
                      
            }
            
        }
    }
    /// <summary>
    /// 获取目前的状态，结束的大小，速度,,,,,,,结束是否需要隐藏，隐藏多久时间执行，如果执行需要多久执行完
    /// </summary>
    /// <param name="getState"></param>
    /// <param name="endScale"></param>
    /// <param name="scalespeed"></param>
    /// <param name="needHide"></param>
    /// <param name="getOutCd"></param>
    /// <param name="hideSpeed"></param>
    public void SetScale(int getState,float scalespeed,float endScale,bool needHide =false, float getOutCd = 3f,float hideSpeed = 2f,float startCd =1,CallBack callBack = null)
    {
        _state = getState;
        _scalespeed = scalespeed;
        _endScale = endScale;
        _needHide = needHide;
        startHide = false;
        _hideSpeed = hideSpeed;
        outCd = getOutCd;
        outTime = 0;
        _touchTrans = 1f;
        _startCd = startCd;
        _startTime = 0f;
        isStartState = false;
        lastTime = 0;
        // Captured before the zero-scale reset below, so the start delay can restore the size the
        // object had when this was called.
        norMalScale =  transform.localScale.x;
        _callBack = callBack;
        if (needHide)
        {
            transform.localScale = new Vector3(0f,0f,0f);
            isStartState = true;
        }
        // Alpha goes back to 1 so an object that faded out on an earlier run is visible again; the
        // lists come from Init, so get the component through Get before calling this.
        for (int i =0;i< objImgList.Count;i++)
        {
            objImgList[i].color = new Color(objImgList[i].color.r, objImgList[i].color.g, objImgList[i].color.b, _touchTrans);
        }
        for (int i = 0; i < objTextList.Count; i++)
        {
            objTextList[i].color = new Color(objTextList[i].color.r, objTextList[i].color.g, objTextList[i].color.b, _touchTrans);
        }

    }

    public static ObjScaleAction Get(GameObject obj)
    {
        ObjScaleAction script = obj.GetComponent<ObjScaleAction>();
        if (script == null)
        {
            script = obj.AddComponent<ObjScaleAction>();
        }
        if(!script.isInit)
        {
            script.Init();
        }
        script.GetComponent<ObjScaleAction>().enabled = true;
        return script;
    }
}
