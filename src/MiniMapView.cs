/*
 * Draws markers on a minimap: each int key maps to a tinted Image under getImg, placed at the
 * model coordinates multiplied by 10. Removed markers are hidden under tempImg in lists keyed by
 * url and reused by later adds. Platform-type markers widen the tracked extent, and UpdateScale
 * shrinks getImg so that extent fits a 60 by 30 area. A highlight circle follows the marker chosen
 * by SetMiniCircle and is moved on each OnUpdate. initUI must run before any other call, since it
 * builds both dictionaries and adds the markers MiniMapModel already holds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MiniMapView : BasePanel
{
	private Transform _getMiniMapView;
	public static MiniMapView Instance;
    private Transform _panel;
    private Transform _tempImg;
    private Transform _getImg;
    private Transform _getCreateObj;
    public bool isInitUi;
    /// <summary>
    /// These hold the largest platform coordinates seen, in model units, and start at 60 and 30,
    /// where the scale is 1.
    /// </summary>
    public float mostPosx;
    public float mostPosy;

    /// <summary>
    /// miniMapList holds the live markers by key, and tempObjList holds hidden, reusable marker
    /// objects by url.
    /// </summary>
    private Dictionary<int, MiniMapData> miniMapList;
    private Dictionary<string, List<GameObject>> tempObjList;

    public static string CLASS_NAME = "MiniMapView";
	public override void initUI()
	{
		Instance = this;
        _getMiniMapView = transform.Find("MiniMapView");
        _panel = _getMiniMapView.Find("Panel");
        mostPosx = 60;
        mostPosy = 30;
        InitMiniMap();
        // The value -1 means no marker has the circle.
        circlekey = -1;
        isInitUi = true;
        base.initUI();
    }

    private void InitMiniMap() {
        _tempImg = _panel.Find("tempImg");
        _getImg = _panel.Find("getImg");
        _getCreateObj = _panel.Find("createObj");
        imgCircle = _getImg.Find("imgCircle");
        // A large sibling index moves the circle after its siblings so it draws above the markers.
        imgCircle.transform.SetSiblingIndex(1000);
        imgCircle.gameObject.SetActive(false);
        miniMapList = new Dictionary<int, MiniMapData>();
        tempObjList = new Dictionary<string, List<GameObject>>();
        // createObj holds the image templates and stays hidden; only activated copies appear on
        // the map.
        _getCreateObj.gameObject.SetActive(false);
        InitModelData();
    }

    private void InitModelData() {
        // Adds a marker for each entry in MiniMapModel, then calls DestroyAllMiniMap on the model.
        List<MiniMapData> _miniMapIds = Singleton<MiniMapModel>.GetInstance().GetAllMiniMap();
        for (int i = 0; i < _miniMapIds.Count; ++i) {
            AddMiniMap(_miniMapIds[i].mapImgKey, _miniMapIds[i].type, _miniMapIds[i].url, _miniMapIds[i].posx, _miniMapIds[i].posy, _miniMapIds[i].color);
        }
        Singleton<MiniMapModel>.GetInstance().DestroyAllMiniMap();
    }

    private GameObject GetMiniMapObj(int key, string url ,float posx, float posy) {
        GameObject result = null;
        // Takes a pooled object only when the pool for this url holds at least two; otherwise it
        // clones the template from createObj whose child name equals url. Either way the object is
        // named "minmap" plus the key.
        if (tempObjList.ContainsKey(url) && tempObjList[url].Count > 1) {
            result = GetTempObj(url, _getImg, new Vector3(posx, posy, 0), new Vector3(1, 1, 1), "minmap" + key);
            return result;
        }
        result = GetCreateObj(GetCreateImg(url), _getImg, new Vector3(posx, posy, 0), new Vector3(1, 1, 1), "minmap" + key);
        return result;
    }

    public GameObject GetCreateImg(string name) {
        GameObject result = null;
        // The url doubles as the name of the template child under createObj.
        result = GoTool.getChildByName(_getCreateObj.gameObject, name);
        return result;
    }

    private GameObject GetCreateObj(GameObject needObj, Transform parent, Vector3 pos, Vector3 scale, string name) {
        GameObject _obj = GameObject.Instantiate(needObj.gameObject);
        _obj.transform.SetParent(parent);
        _obj.transform.localPosition = pos;
        _obj.transform.localScale = scale;
        _obj.name = name;
        _obj.SetActive(true);
        return _obj;
    }

    private GameObject GetTempObj(string url, Transform parent, Vector3 pos, Vector3 scale, string name) {
        // Takes the oldest pooled object at index 0 and moves it back under the visible image
        // root.
        GameObject _obj = tempObjList[url][0];
        tempObjList[url].RemoveAt(0);
        _obj.transform.SetParent(parent);
        _obj.transform.localPosition = pos;
        _obj.transform.localScale = scale;
        _obj.name = name;
        _obj.SetActive(true);
        return _obj;
    }

    /// <summary>
    /// type is ignored, and every coordinate is scaled by 10, so posx 4.5 becomes 45.
    /// </summary>
    private float ChangePos(int type, float pos) {
        float result = pos;
        result *= 10;
        return result;
    }

    private void AddTempObj(GameObject destroyObj, string url) {
        // Creates the url's list on first use, so the check after it always passes.
        if (!tempObjList.ContainsKey(url)) {
            tempObjList[url] = new List<GameObject>();
        }
        if (tempObjList.ContainsKey(url)) {
            destroyObj.transform.SetParent(_tempImg.transform);
            destroyObj.gameObject.SetActive(false);
            tempObjList[url].Add(destroyObj);
        }
    }

    /// <summary>
    /// Dictionary.Add throws if key is already present, so keys must be unique among live markers.
    /// </summary>
    public int AddMiniMap(int key, int type, string url, float posx, float posy, Vector3 color) {
        MiniMapData _miniMapData = new MiniMapData();
        _miniMapData.mapImgKey = key;
        _miniMapData.type = type;
        _miniMapData.url = url;
        float _uiPosX = ChangePos(1, posx);
        float _uiPosY = ChangePos(2, posy);
        _miniMapData.mapImgObj = GetMiniMapObj(key, url, _uiPosX, _uiPosY);
        // The Vector3 supplies r, g and b, and alpha is always 1.
        _miniMapData.mapImgObj.GetComponent<Image>().color = new Color(color.x, color.y, color.z, 1);
        miniMapList.Add(key, _miniMapData);
        // The extent uses the raw model coordinates, not the ×10 UI ones. A platform at posx 90
        // raises mostPosx to 90, and the x scale becomes 60/90 - 0.02 ≈ 0.647.
        if (_miniMapData.type == SceneObjDefine.platDefine) {
            if (posx > mostPosx) {
                mostPosx = posx;
            }
            if (posy > mostPosy) {
                mostPosy = posy;
            }
            UpdateScale();
        }
        return key;
    }

    public void RefreshPos(int key ,float posx, float posy) {
        if (miniMapList.ContainsKey(key)) {
            // Keeps the marker's existing z and converts x and y the same way AddMiniMap does.
            miniMapList[key].mapImgObj.transform.localPosition = new Vector3(ChangePos(1, posx), ChangePos(2, posy), miniMapList[key].mapImgObj.transform.localPosition.z);
        }
    }

    public void RefreshRotate(int key, float rotate) {
        if (miniMapList.ContainsKey(key)) {
            miniMapList[key].mapImgObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, rotate));
        }
    }

    public void SetMiniVisible(int key, bool visible = true) {
        // Calls SetActive only when the state actually changes.
        if (miniMapList.ContainsKey(key) && miniMapList[key].mapImgObj.activeSelf != visible) {
            miniMapList[key].mapImgObj.SetActive(visible);
        }
    }

    public override void OnUpdate(float dt)
    {
        UpdateCirClePos();
    }

    private void UpdateCirClePos() {
        
        // Once the target key is removed, this check fails and the circle stops following.
        if (circlekey != -1 && miniMapList.ContainsKey(circlekey))
        {
            Vector3 _needPos = miniMapList[circlekey].mapImgObj.transform.localPosition;
            _needPos.x += 0;
           ObjMoveAction.Get(imgCircle.gameObject).RefreshPos(_needPos);
        }
    }

    public override void Refresh()
    {
        UpdateScale();
    }

    public void UpdateScale()
    {
        // The scale only drops below 1, and since the extents never shrink, the map never zooms
        // back in. For example, mostPosy 60 gives a y scale of 0.5.
        Vector3 _needScale = new Vector3(1, 1, 1);
        if (mostPosx > 60)
        {
            _needScale.x = 1f / mostPosx * 60 - 0.02f;//由于panel宽度不够所以往左移动，但是缩放的时候往右缩放。所以会超出限制宽度，做出一定的处理
        }
        if (mostPosy > 30)
        {
            _needScale.y = 1f / mostPosy * 30;
        }
        _getImg.localScale = _needScale;
    }

    public void RemoveMiniMap(int key)
    {
        // The object is hidden and pooled rather than destroyed, and the key becomes free for a
        // new AddMiniMap.
        if (miniMapList.ContainsKey(key))
        {
            if (miniMapList[key].mapImgObj != null)
            {
                AddTempObj(miniMapList[key].mapImgObj, miniMapList[key].url);
            }
            miniMapList.Remove(key);
        }
    }

    private Transform imgCircle;
    //当前缷载光圈的位置
    public int circlekey;

    public void SetMiniCircle(int key)
    {
        // An unknown key leaves the circle on its previous target.
        if (!miniMapList.ContainsKey(key))
        {
            return;
        }
        circlekey = key;
        Vector3 _needPos = miniMapList[key].mapImgObj.transform.localPosition;
        // The circle starts 5 units left of the marker, while the per-frame follow in
        // UpdateCirClePos uses the marker position unchanged.
        _needPos.x -= 5f;
        Vector3 _normalScale = new Vector3(GuidFinger.scaleMin, GuidFinger.scaleMin, GuidFinger.scaleMin);
        imgCircle.gameObject.SetActive(true);
        ObjMoveAction.Get(imgCircle.gameObject).SetMiniPos(GuidFinger.scaleState,_needPos, 
                                                               _normalScale, true, 8,
                                                               0f);
    }

}
