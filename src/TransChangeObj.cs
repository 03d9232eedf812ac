/*
 * Makes every Image, Text and Outline beneath an object pulse in alpha between a lower bound and
 * 1, keeping each element's own RGB. Get adds or reuses the component, collects the children once,
 * clears pause and enables the component. ResetTrans restores full opacity and pauses, so the
 * pulse resumes only after the next Get or a direct change of pause. The lower bound is 0 until
 * SetTransMin sets it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TransChangeObj : MonoBehaviourExt
{

    bool isInit;
    private float _touchTrans;
    private float _touchReduce;
    List<Image> objImgList;
    List<Outline> objOutlineList;
    List<Text> objTextList;
    float maxTrans = 1f;
    float minTrans;
    public bool pause;
    public TransChangeObj()
    {
        
    }

    private void Init()
    {
        isInit = true;
        // Starting at the upper bound makes the first Update turn downward.
        _touchTrans = 1f;
        _touchReduce = 0.05f;
        objImgList = new List<Image>();
        objOutlineList = new List<Outline>();
        objTextList = new List<Text>();
        Transform[] ts = transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in ts)
        {
            if(t.GetComponent<Image>())
            {
                objImgList.Add(t.GetComponent<Image>());
            }
            if(t.GetComponent<Outline>())
            {
                objOutlineList.Add(t.GetComponent<Outline>());
            }
            if(t.GetComponent<Text>())
            {
                objTextList.Add(t.GetComponent<Text>());
            }
        }
    }
    private void Update()
    {
        if (!isInit)
        {
            return;
        }

        if(pause)
        {
            return;
        }
        // Direction flips at the bounds, and the alpha moves by GmDefine.circleTime per frame, not
        // per second, so the pulse rate follows the frame rate.
        if (_touchTrans <= minTrans)
        {
            _touchReduce = GmDefine.circleTime;
        }
        else if (_touchTrans >= maxTrans)
        {
            _touchReduce = -GmDefine.circleTime;
        }
        _touchTrans = _touchTrans + _touchReduce;

        for (int i = 0; i < objImgList.Count; i++)
        {
            objImgList[i].color = new Color(objImgList[i].color.r, objImgList[i].color.g, objImgList[i].color.b, _touchTrans);
        }
        for (int i = 0; i < objTextList.Count; i++)
        {
            objTextList[i].color = new Color(objTextList[i].color.r, objTextList[i].color.g, objTextList[i].color.b, _touchTrans);
        }
        // Outline effect colors fade as well, so outlines do not stay visible around faded text or
        // images.
        for (int i = 0; i < objOutlineList.Count; i++)
        {
            objOutlineList[i].effectColor = new Color(objOutlineList[i].effectColor.r, objOutlineList[i].effectColor.g, objOutlineList[i].effectColor.b, _touchTrans);
        }
    }

    public void ResetTrans()
    {
        _touchTrans = 1f;
        pause = true;
        for (int i = 0; i < objImgList.Count; i++)
        {
            objImgList[i].color = new Color(objImgList[i].color.r, objImgList[i].color.g, objImgList[i].color.b, _touchTrans);
        }
        for (int i = 0; i < objTextList.Count; i++)
        {
            objTextList[i].color = new Color(objTextList[i].color.r, objTextList[i].color.g, objTextList[i].color.b, _touchTrans);
        }
        for (int i = 0; i < objOutlineList.Count; i++)
        {
            objOutlineList[i].effectColor = new Color(objOutlineList[i].effectColor.r, objOutlineList[i].effectColor.g, objOutlineList[i].effectColor.b, _touchTrans);
        }

    }

    public void SetTransMin(float min = 0)
    {
        // Takes the bound on a 0 to 255 scale; e.g. 128 gives about 0.5.
        minTrans = min /255;
    }
    public static TransChangeObj Get(GameObject obj)
    {
        TransChangeObj script = obj.GetComponent<TransChangeObj>();
        if (script == null)
        {
            script = obj.AddComponent<TransChangeObj>();
        }
        if (!script.isInit)
        {
            script.Init();
        }
        script.pause = false;
        script.GetComponent<TransChangeObj>().enabled = true;
        return script;
    }
}
