/*
 * Shows a small map inside a given panel transform, using its "role" and "parent" children.
 * Positions map from world to UI as x*2.4-6 and y*1.9+15. UpdateInfo runs at most once per
 * GmDefine.refreshMiniCd and places a blinking marker for every other character. When a marker's
 * ObjTipsAction finishes, its callback hides it and returns it to tempObj for reuse.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class MinimapPanel {
    private Transform _panel;
    private Transform _role;
    private Transform _parent;
    private List<Transform> miniObj = new List<Transform>();
    private List<Transform> tempObj = new List<Transform>();

    public MinimapPanel(Transform panel) 
    {
        _panel = panel;
        InitPanel();
    }

    private void InitPanel() {
        foreach (Transform child in _panel.GetComponentsInChildren<Transform>(true))
        {
            // GetComponentsInChildren includes the panel itself, which is skipped here.
            if (child.name.Equals(_panel.name))
            {
                continue;
            }
            else if (child.name.Equals("role"))
            {
                _role = child;
            }
            else if (child.name.Equals("parent"))
            {
                _parent = child;
            }
        }
    }

    private float lastTime = 0f;
    public void UpdateRolePos(Vector3 worldPos) {
        if (!_role.gameObject.activeSelf) {
            _role.gameObject.SetActive(true);
        }
        // For example, world (10, 5) maps to UI (18, 24.5).
        uiPos.x = worldPos.x* 2.4f -6;
        uiPos.y = worldPos.y* 1.9f + 15;
        
        _role.localPosition = uiPos;
    }

    public void UpdateInfo(float dt) {
        lastTime += dt;
        // Time builds up until it passes the cooldown, then resets to 0, which drops any time left
        // over.
        if (lastTime > GmDefine.refreshMiniCd)
        {
            Dictionary<int, BaseObj>  charaList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
            if(charaList == null) {
                return;
            }
            // The keys are copied to an array so the loop reads the dictionary by key instead of
            // enumerating it.
            int[] _keys = new int[charaList.Count];
            charaList.Keys.CopyTo(_keys, 0);
            for (int i = 0; i < _keys.Length; i++) {
                // Skips the player's own character and any character without a scene object.
                if (charaList[_keys[i]].baseData.key == Singleton<SelfModel>.GetInstance().GetMyId() || charaList[_keys[i]].baseObj == null) {
                    continue;
                }
                AddOtherInfo(charaList[_keys[i]].baseObj.transform.position);
            }
            lastTime = 0;
        }
    }
    /// <summary>
    /// This scratch vector is shared by UpdateRolePos and AddOtherInfo.
    /// </summary>
    private Vector3 uiPos = new Vector3();
    private void AddOtherInfo(Vector3 pos) {
        //目前采用克隆的方式，没有使用现成的预设
        Transform _uiCh = null;
        // Clones the role marker only when the pool is empty, copying its scale.
        if (tempObj.Count <= 0)
        {
            _uiCh = CreateUITransfom.GetUITransfom(_role, _parent, pos, new Vector3(1, 1, 1), "other");
            _uiCh.localScale = _role.localScale;
        }
        else 
        {
            _uiCh = tempObj[0];
            tempObj.RemoveAt(0);
        }
        // The callback captures this marker and returns it to the pool when ObjTipsAction calls
        // it.
        ObjTipsAction.CallBack _callBack = delegate ()
        {
            _uiCh.gameObject.SetActive(false);
            miniObj.Remove(_uiCh);
            tempObj.Add(_uiCh);
        };
        uiPos.x = pos.x * 2.4f - 6;
        uiPos.y = pos.y * 1.9f + 15;
        _uiCh.localPosition = uiPos;
        _uiCh.gameObject.SetActive(true);
        miniObj.Add(_uiCh);
        ObjTipsAction.Get(_uiCh.gameObject).SetTime(0.5f, 0.5f, _callBack, 0);
        ObjTipsAction.Get(_uiCh.gameObject).SetColorChange(new Vector3(1,0,0),true);
    }
}
