/*
 * Shows a frame-rate and ping readout on a UI panel: the constructor finds the two Text children
 * by name, and Update, driven by the caller's frame delta, refreshes both at most once per
 * GmDefine.fpsCd seconds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FpsPanel
{
    private Transform _panel;
    private Text _fpsTxt;
    private Text _pingTxt;

    public FpsPanel(Transform panel)
    {
        _panel = panel;
        InitPanel();
    }

    /// <summary>
    /// Scans all descendants, inactive ones included; the panel's own node is skipped, and
    /// unmatched names leave the fields null.
    /// </summary>
    private void InitPanel()
    {
        Transform[] listTrans = _panel.GetComponentsInChildren<Transform>(true);
        foreach (Transform node in listTrans)
        {
            if (node.name.Equals(_panel.name))
            {
                continue;
            }
            else if (node.name.Equals("FPStxt"))
            {
                _fpsTxt = node.GetComponent<Text>();
            }
            else if (node.name.Equals("Pingtxt"))
            {
                _pingTxt = node.GetComponent<Text>();
            }
        }
    }

    private float lastTime;
    public void Update(float dt)
    {
        lastTime += dt;
        if (lastTime < GmDefine.fpsCd) return;
        lastTime = 0;
        // Shows the rate of this single frame, not an average: dt 0.02 gives 50.
        _fpsTxt.text = (int)(1 / dt) + "";
        SetPingTxt(NetMgr.pingTime);
    }

    public void SetPingTxt(float time)
    {
        _pingTxt.text = (int)time + "ms";
    }
}
