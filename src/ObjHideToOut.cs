/*
 * Fades every Image and Text under a GameObject from transparent to opaque by writing one shared
 * alpha to all of them each frame. Get adds the component when needed and runs Init once; Init
 * builds the graphic lists, so it must come first. SetOut resets the alpha to 0 and starts the
 * fade. Update then raises the alpha by deltaTime times speed until it reaches 1, and stops.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ObjHideToOut : MonoBehaviourExt
{
    public bool isInit = false;

    public float _speed;

    List<Image> objImgList;
    List<Text> objTextList;

    //開關(0~1)
    public float hidePercent;
    public bool isStart;

    private void Init()
    {
        isInit = true;
        hidePercent = 0;
        isStart = false;
        _speed = GameOverTextDefine.defalSpeed;
        objImgList = new List<Image>();
        objTextList = new List<Text>();
        // Passing true includes inactive children, and the search includes the object itself, so
        // hidden graphics are collected and faded too.
        foreach (Transform objtf in transform.GetComponentsInChildren<Transform>(true))
        {
            if (objtf.GetComponent<Image>())
                objImgList.Add(objtf.GetComponent<Image>());
            if (objtf.GetComponent<Text>())
                objTextList.Add(objtf.GetComponent<Text>());
        }

    }


    void Update()
    {
        if (!isStart)
            return;
        for (int i = 0; i < objImgList.Count; i++)
        {
            objImgList[i].color =
    new Color(objImgList[i].color.r, objImgList[i].color.g, objImgList[i].color.b, hidePercent);
        }
        for (int i = 0; i < objTextList.Count; i++)
        {
            objTextList[i].color =
    new Color(objTextList[i].color.r, objTextList[i].color.g, objTextList[i].color.b, hidePercent);
        }
        // Alpha is written before it is raised, so each frame shows the previous step's value.
        // Once it reaches 1 it is pinned there and isStart is cleared, so Update returns early
        // from then on.
        if (hidePercent < 1)
            hidePercent += Time.deltaTime * _speed;
        else
        {
            hidePercent = 1;
            isStart = false;
        }

    }

    public void SetOut(float speed)
    {
        _speed = speed;
        hidePercent = 0;
        isStart = true;

        // Alpha 0 is applied at once, so the graphics vanish on this call rather than on the next
        // Update.
        for (int i = 0; i < objImgList.Count; i++)
        {
            objImgList[i].color =
    new Color(objImgList[i].color.r, objImgList[i].color.g, objImgList[i].color.b, hidePercent);
        }
        for (int i = 0; i < objTextList.Count; i++)
        {
            objTextList[i].color =
    new Color(objTextList[i].color.r, objTextList[i].color.g, objTextList[i].color.b, hidePercent);
        }
    }


    /// <summary>
    /// Returns the existing component or adds one, runs Init only the first time, and re-enables
    /// the component.
    /// </summary>
    public static ObjHideToOut Get(GameObject obj)
    {
        ObjHideToOut comp = obj.GetComponent<ObjHideToOut>();
        if (comp == null)
            comp = obj.AddComponent<ObjHideToOut>();
        if (!comp.isInit)
            comp.Init();
        comp.GetComponent<ObjHideToOut>().enabled = true;
        return comp;
    }
}
