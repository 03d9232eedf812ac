/*
 * A short-lived text tip panel. showStr wraps the message in an ArrayList and asks
 * BasePanel.showPanel to open the panel as a sub panel. loadComplete then hands the first item to
 * SetText, which writes the text and arms an ObjTipsAction timer that calls Hide. initUI must run
 * first, because SetText relies on the looked-up tips Text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TipsView : BasePanel {
    public static string CLASS_NAME = "TipsView";
    public static TipsView Instance;
    private Transform _tipsCanvas;
    private Transform _tipsPanel;
    private Text tips;

    override public void initUI() {
		Instance = this;
        _tipsCanvas = transform.Find("tipsView");
        _tipsPanel = _tipsCanvas.Find("Panel");
        tips = _tipsPanel.Find("descText").GetComponent<Text>();
    }

    public override void loadComplete(ArrayList list = null) {
        if (list != null) {
            // Only the first element is read. If it is not a string, the cast yields null and the
            // tip shows empty.
            string data = list[0] as string;
            SetText(data);
        }
        else {
            // Opened without data, the panel is hidden at once.
            SetPanelActive(false);
        }
    }
    public void Hide() {
        SetPanelActive(false);
    }
	public void SetText(string desc){
		tips.text=desc;

		// After the configured show and hide times, the action calls Hide, which deactivates the
		// panel rather than destroying it.
		ObjTipsAction.Get(_tipsPanel.gameObject).SetTime(TipsDefine.tipsTime,TipsDefine.tipsHideTime,Hide,0);
		ObjTipsAction.Get(_tipsPanel.gameObject).SetColorChange(new Vector3(1f, 1f, 1f), false);
	}
    //抛出一个字符串显示器
    public static void showStr(string desc) {
	
		LoadPanelVo vo = new LoadPanelVo(CLASS_NAME, CLASS_NAME, Vector3.one, false, true, true);
		bool isSub = true;
		ArrayList arr = new ArrayList();
		arr.Add(desc);
		BasePanel.showPanel(vo, null, isSub, arr);
	
    }
}
