/*
 * Draws floating health bars over living characters and towers. InfoObjPanel finds the "infoCrt"
 * template under the panel. Each UpdateInfo call keeps two pools of InfoPieceObj clones, one for
 * characters and one for towers, fills one piece per shown object in order and hides the leftover
 * pieces. InfoPieceObj clones the template and caches its named parts in an InfoPieceData. On
 * refresh it places the piece at the object's screen position and sizes its bars by current over
 * maximum values. The pools only grow; unused pieces are deactivated.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**
 * 血条显示界面
 */ 
public class InfoObjPanel
{
    /// <summary>
    /// Parent that every piece is cloned under; its own name is skipped while scanning children.
    /// </summary>
    private Transform _panel;

    /// <summary>
    /// Template for every piece; it stays null without an "infoCrt" child, and UpdateInfo then does
    /// nothing.
    /// </summary>
    private Transform _createObj;

    /// <summary>
    /// Pools reused across updates; a piece's index is its creation order and also its key.
    /// </summary>
    private List<InfoPieceObj> infoPieceList;
    private List<InfoPieceObj> infoPieceTowerList;

    public InfoObjPanel(Transform panel)
    {
        _panel = panel;
        InitPanel();
    }

    /// <summary>
    /// Scans all descendants, inactive ones included; if several are named "infoCrt", the last one
    /// found wins.
    /// </summary>
    private void InitPanel()
    {
        infoPieceList = new List<InfoPieceObj>();
        infoPieceTowerList = new List<InfoPieceObj>();

        foreach (Transform tf in _panel.GetComponentsInChildren<Transform>(true))
        {
            if (tf.name.Equals(_panel.name))
            {
                continue;
            }
            if (tf.name.Equals("infoCrt"))
            {
                _createObj = tf;
                continue;
            }
        }
    }

    public void UpdateInfo()
    {
        if (_createObj == null)
        {
            return;
        }
        UpdateCharaInfo();
        UpdateTowerInfo();
    }

    private void UpdateCharaInfo()
    {
        Dictionary<int, BaseObj> charaDic = SceneMgr.GetInstance().GetList(SceneObjDefine.charaDefine);
        if (charaDic == null)
        {
            return;
        }
        List<BaseChara> charaList = new List<BaseChara>();

        // Each value is cast to BaseChara, so a value of another type throws InvalidCastException;
        // entries with no data or marked dead are left out and get no bar.
        foreach (BaseChara chara in charaDic.Values)
        {
            if (chara.charaData != null && chara.charaData.isDead == false)
            {
                charaList.Add(chara);
            }
        }
        // Grows the pool to at least one piece per living character, e.g. 3 pieces and 5
        // characters creates pieces 3 and 4, each starting at the roleLayer sibling index.
        for (int i = 0; i < charaList.Count;++i )
        {
            if (infoPieceList.Count <= i )
            {
                InfoPieceObj temp = new InfoPieceObj(_createObj, _panel, i ,BloodOutDefine.roleLayer);
                infoPieceList.Add(temp);
            }
        }
        // num counts pieces actually filled; a character with no scene object is skipped without
        // using a piece, so the filled pieces stay packed from index 0.
        int num = 0;
        for (int i = 0; i < charaList.Count; ++i)
        {
            BaseChara chara = charaList[i];
            if(chara.baseObj == null)
            {
                continue;
            }
            if (chara.charaData == null)
            {
                continue;
            }
            infoPieceList[num].RefreshPieceInfo(chara, typeof(BaseChara).Name);
            num++;
        }

        // Hides every piece past the filled ones, e.g. 5 pieces and 3 filled hides pieces 3 and 4;
        // this is how bars of dead or removed objects disappear.
        for (int i = num; i < infoPieceList.Count; i++)
        {
            infoPieceList[i].SetActive(false);
        }

    }

    /// <summary>
    /// Same steps as UpdateCharaInfo, using the tower pool and the towerLayer sibling index.
    /// </summary>
    private void UpdateTowerInfo()
    {
        Dictionary<int, BaseObj> towerDic = SceneMgr.GetInstance().GetList(SceneObjDefine.towerDefine);
        if (towerDic == null)
        {
            return;
        }
        List<BaseTowerObj> towerList = new List<BaseTowerObj>();

        foreach (BaseTowerObj tower in towerDic.Values)
        {
            if (tower.towerData!=null && tower.towerData.isDead == false)
            {
                towerList.Add(tower);
            }
        }
        for (int i = 0; i < towerList.Count; ++i)
        {
            if (infoPieceTowerList.Count <= i)
            {
                InfoPieceObj temp = new InfoPieceObj(_createObj, _panel, i,BloodOutDefine.towerLayer);
                infoPieceTowerList.Add(temp);
            }
        }
        int num = 0;
        for (int i = 0; i < towerList.Count; ++i)
        {
            BaseTowerObj tower = towerList[i];
            if (tower.baseObj == null)
            {
                continue;
            }
            if (tower.towerData == null)
            {
                continue;
            }
            // Towers whose monsterVo type is sliderType get no bar, and like the other skipped
            // towers they use no piece.
            if(towerList[i].towerData.monsterVo !=null &&
                towerList[i].towerData.monsterVo.type == MonsterTypeDefine.sliderType)
            {
                continue;
            }
            infoPieceTowerList[num].RefreshPieceInfo(tower, typeof(BaseTowerObj).Name);
            num++;
        }

        for (int i = num; i < infoPieceTowerList.Count; i++)
        {
            infoPieceTowerList[i].SetActive(false);
        }

    }
}

/// <summary>
/// One pooled bar, which holds a clone of the template and its cached parts.
/// </summary>
public class InfoPieceObj
{
    private InfoPieceData infoPieceData ;
    private int _key;
    private int _layer;

    /// <summary>
    /// key is the pool index and names the clone "infoPiece" plus key; layer is its starting
    /// sibling index.
    /// </summary>
    public InfoPieceObj(Transform createObj, Transform parentObj, int key,int layer)
    {
        _key = key;
        _layer = layer;
        CreatePieceObj(createObj, parentObj);
    }

    /// <summary>
    /// Clones the template under the parent at the local origin, then caches its child parts by
    /// exact name; a part that is not found stays null.
    /// </summary>
    public void CreatePieceObj(Transform createObj, Transform parentObj)
    {
        infoPieceData = new InfoPieceData();
        infoPieceData.key = _key;
        infoPieceData.trans = CreateUITransfom.GetUITransfom(createObj, parentObj, new Vector3(0, 0, 0), new Vector3(1, 1, 1), "infoPiece" + _key);
        infoPieceData.trans.SetSiblingIndex(_layer);
        foreach(Transform tf in infoPieceData.trans.GetComponentsInChildren<Transform>(true))
        {
            if (tf.name.Equals(infoPieceData.trans.name))
            {
                continue;
            }
            if (tf.name.Equals("bloodNumBack"))
            {
                infoPieceData.bloodBackImg = new UIImage(tf);
            }
            else if (tf.name.Equals("bloodNumImg"))
            {
                infoPieceData.bloodNumImg = new UIImage(tf);
            }
            else if (tf.name.Equals("lvTxt"))
            {
                infoPieceData.lvText = new UIText(tf);
            }
            else if (tf.name.Equals("nameTxt"))
            {
                infoPieceData.nameTxt = new UIText(tf);
            }
            else if (tf.name.Equals("blueNumBack"))
            {
                infoPieceData.blueBackImg = new UIImage(tf);
            }
            else if (tf.name.Equals("blueNumImg"))
            {
                infoPieceData.blueNumImg = new UIImage(tf);
            }
            else if (tf.name.Equals("lvBack1"))
            {
                infoPieceData.lvBack1 = new UIImage(tf);
            }
            else if (tf.name.Equals("lvBack2"))
            {
                infoPieceData.lvBack2 = new UIImage(tf);
            }

        }
    }

    /// <summary>
    /// Reactivates the piece and fills it for a character or a tower, chosen by typeName. Any other
    /// name keeps a lift of 2, full-width bars, default colors and empty texts.
    /// </summary>
    public void RefreshPieceInfo(BaseObj obj, string typeName)
    {
        infoPieceData.trans.gameObject.SetActive(true);
        float lineltHeiht = 2f;
        Vector3 objPos = obj.baseObj.transform.position;
        Vector2 pos = new Vector2();
        // All bar sizes come from the blood back image: its width is the full bar length, and its
        // height is reused for both bars.
        float height = infoPieceData.bloodBackImg.image.GetComponent<RectTransform>().sizeDelta.y;
        float width = infoPieceData.bloodBackImg.image.GetComponent<RectTransform>().sizeDelta.x;
        // Despite the name, this is the blood bar's width; it starts at full.
        float lineHeight = width;
        float TriangleH = infoPieceData.bloodBackImg.image.GetComponent<RectTransform>().sizeDelta.y;
        float TriangleW = infoPieceData.bloodBackImg.image.GetComponent<RectTransform>().sizeDelta.x;
        float TriangleWidth = TriangleW;
        Color a = new Color();
        Color b = new Color();
        // uname feeds the name text, and name feeds the level text.
        string uname = string.Empty;
        string name = string.Empty;
        if (typeof(BaseChara).Name.Equals(typeName))
        {
            BaseChara temp = obj as BaseChara;
            // The bar sits 0.5 above the top of the collider's height.
            lineltHeiht = temp.boxCollider.bounds.size.y + 0.5f;
            // Scales the width by the hp ratio, e.g. width 100, hp 30 and maxHp 120 give 25.
            lineHeight = width * temp.charaData.hp / temp.charaData.maxHp;
            // Scales the second bar by BlueRecover over costMaxNum in the same way, though only
            // the self-controlled character shows it.
            TriangleWidth = (TriangleW) * temp.charaData.BlueRecover / temp.charaData.costMaxNum;
            infoPieceData.blueBackImg.transform.gameObject.SetActive(false);
            infoPieceData.blueNumImg.transform.gameObject.SetActive(false);
            infoPieceData.lvBack1.transform.gameObject.SetActive(false);
            infoPieceData.lvBack2.transform.gameObject.SetActive(true);
            // The self-controlled character also shows the blue bar and the first level back and
            // moves to sibling index 30. Same-side characters move to 20 and others to 10. Later
            // siblings draw on top, so these order the overlapping bars.
            if (temp.isSelfControl)
            {
                // BloodOutDefine colors are read as x, y and z components, with alpha forced to 1.
                a = new Color(BloodOutDefine.myColor.x, BloodOutDefine.myColor.y, BloodOutDefine.myColor.z, 1f);
                b = new Color(BloodOutDefine.myNameColor.x, BloodOutDefine.myNameColor.y, BloodOutDefine.myNameColor.z, 1f);
                infoPieceData.blueBackImg.transform.gameObject.SetActive(true);
                infoPieceData.blueNumImg.transform.gameObject.SetActive(true);
                infoPieceData.lvBack1.transform.gameObject.SetActive(true);
                infoPieceData.lvBack2.transform.gameObject.SetActive(false);
                infoPieceData.trans.SetSiblingIndex(30);
            }
            else if (temp.isMyZhenying())
            {
                a = new Color(BloodOutDefine.myTeamColor.x, BloodOutDefine.myTeamColor.y, BloodOutDefine.myTeamColor.z, 1f);
                b = new Color(BloodOutDefine.myTeamNameColor.x, BloodOutDefine.myTeamNameColor.y, BloodOutDefine.myTeamNameColor.z, 1f);
                infoPieceData.trans.SetSiblingIndex(20);
            }
            else
            {
                a = new Color(BloodOutDefine.direnColor.x, BloodOutDefine.direnColor.y, BloodOutDefine.direnColor.z, 1f);
                b = new Color(BloodOutDefine.direnNameColor.x, BloodOutDefine.direnNameColor.y, BloodOutDefine.direnNameColor.z, 1f);
                infoPieceData.trans.SetSiblingIndex(10);
            }
            
            infoPieceData.lvText.transform.gameObject.SetActive(true);
            infoPieceData.nameTxt.transform.gameObject.SetActive(true);
            uname = temp.charaData.name;
            name = temp.charaData.lv + "";
        }
        else if (typeof(BaseTowerObj).Name.Equals(typeName))
        {
            BaseTowerObj temp = obj as BaseTowerObj;
            lineltHeiht = temp.boxCollider.bounds.size.y + 0.5f;
            lineHeight = width * temp.towerData.hp / temp.towerData.maxHp;

            if (temp.IsMyTeamTower())
            {
                a = new Color(BloodOutDefine.myTeamTowerColor.x, BloodOutDefine.myTeamTowerColor.y, BloodOutDefine.myTeamTowerColor.z, 1f);
            }
            else
            {
                a = new Color(BloodOutDefine.direnTowerColor.x, BloodOutDefine.direnTowerColor.y, BloodOutDefine.direnTowerColor.z, 1f);
            }
            infoPieceData.blueBackImg.transform.gameObject.SetActive(false);
            infoPieceData.blueNumImg.transform.gameObject.SetActive(false);
            infoPieceData.lvText.transform.gameObject.SetActive(true);
            infoPieceData.nameTxt.transform.gameObject.SetActive(false);
            infoPieceData.lvBack1.transform.gameObject.SetActive(false);
            infoPieceData.lvBack2.transform.gameObject.SetActive(true);
            // Towers go to sibling index 1, below the character bars. Their level text is
            // monsterVo.lv, or empty when monsterVo is null.
            infoPieceData.trans.SetSiblingIndex(1);
            name = temp.towerData.monsterVo != null ? temp.towerData.monsterVo.lv + "" : "";
        }
        // Lifts the anchor above the object, projects it with the main camera, and places the
        // piece at that screen point with z set to 0.
        Vector3 v3 = new Vector3(objPos.x, objPos.y + lineltHeiht, objPos.z);
        pos = Camera.main.WorldToScreenPoint(v3);
        infoPieceData.trans.position = new Vector3(pos.x, pos.y, 0);
        infoPieceData.bloodNumImg.image.GetComponent<RectTransform>().sizeDelta = new Vector2(lineHeight, height);
        // The blue bar is sized and colored even when it is hidden.
        infoPieceData.blueNumImg.image.GetComponent<RectTransform>().sizeDelta = new Vector2(TriangleWidth, TriangleH);
        infoPieceData.bloodNumImg.image.color = a;
        infoPieceData.blueNumImg.image.color = new Color(BloodOutDefine.blueColor.x, BloodOutDefine.blueColor.y, BloodOutDefine.blueColor.z, 1f);
        infoPieceData.nameTxt.text.color = b;
        infoPieceData.nameTxt.text.text = uname;
        infoPieceData.lvText.text.text = name;
    }

    public void SetActive(bool vis)
    {
        infoPieceData.trans.gameObject.SetActive(vis);
    }
}

/// <summary>
/// References into one cloned piece, filled by name in CreatePieceObj.
/// </summary>
public class InfoPieceData
{
    public int key;
    public Transform trans;
    public UIImage lvBack1;
    public UIImage lvBack2;
    public UIImage bloodBackImg;
    public UIImage bloodNumImg;
    public UIText lvText;
    public UIText nameTxt;
    public UIImage blueBackImg;
    public UIImage blueNumImg;
}

/// <summary>
/// Instantiates a copy of the template, names it, parents it, and sets its local position; its
/// local scale is set to one.
/// </summary>
public class CreateUITransfom{

	/**
     * 创建UI系统并初始化其位置
     **/ 
    public static Transform GetUITransfom(Transform createObj, Transform _parentObj, Vector3 pos,Vector3 scale,string name)
    {
        GameObject tempObj = UnityEngine.Object.Instantiate(createObj.gameObject) as GameObject;
        tempObj.name = name;
		// SetParent keeps the world position by default, so localPosition is set after it to place
		// the clone relative to the parent.
		tempObj.transform.SetParent(_parentObj);
        tempObj.transform.localPosition = pos;
        tempObj.transform.localScale = new Vector3(1f, 1f, 1f);

        return tempObj.transform;
    }

}
