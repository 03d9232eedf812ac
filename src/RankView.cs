/*
 * Shows the leaderboard panel. initUI stores the static Instance and wires the close, find and
 * "Toggle" controls to their handlers, then wraps the "info" child in a RankInfoPanel. Refresh
 * only sends a rank request through SceneController. The static update redraws the list from
 * RankInfo.data, and does so only while an instance exists. Opening or closing the panel flips the
 * visibility of loginView.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankView:BasePanel{
	public static RankView Instance;
	public static string CLASS_NAME = "RankView";
	public static LoadPanelVo loadPanelVo = new LoadPanelVo(CLASS_NAME,CLASS_NAME, Vector3.zero, false, true, true); 
	private RankInfoPanel info;
	
	private GameObject tog;
	
	private Text sName;
	private Text title;

	private Toggle care;

	private ScrollRect sv;
	

	public override void initUI () {
		Instance = this;
		Transform[] ts = gameObject.GetComponentsInChildren<Transform>(true);
		foreach(Transform t in ts){
			// Children named "Tog" are skipped before the other name checks.
			if(t.gameObject.name == "Tog"){
				continue;
			}
			if(t.gameObject.name == "info"){
				info = new RankInfoPanel(t.gameObject);
			}
			if(t.gameObject.name == "btnClose"){
				EventTriggerListener.Get(t.gameObject).onClick = closeBtnClick;
			}
			if(t.gameObject.name == "Toggle"){
				care = t.GetComponent<Toggle>();
				// The toggle starts off each time the UI is initialised, and any click on it only
				// triggers a new rank request.
				care.isOn = false;
				EventTriggerListener.Get(t.gameObject).onClick = showCare;
			}
			if(t.gameObject.name == "btnFind"){
				EventTriggerListener.Get(t.gameObject).onClick = findHd;
			}
			if(t.gameObject.name == "Text"){
				sName = t.GetComponent<Text>();
			}
			if(t.gameObject.name == "title"){
				title = t.GetComponent<Text>();
			}
			if(t.gameObject.name == "ScrollView"){
				sv = t.GetComponent<ScrollRect>();
			}
		}
	}

	private void showCare(GameObject go){
		Refresh();
	}
	
	private void findHd(GameObject go){
		// The search sends whatever text the child named "Text" holds, with 0 as the first
		// argument.
		SceneController.friendFind(0,sName.text);
	}

	public override void Refresh(){
		SceneController.rankGet();
	}

	public override void SetPanelActive (bool value)
	{
		base.SetPanelActive (value);
		// Closing the panel refreshes the red badges; the new fans stay new until the friends panel closes.
		if(!value){
			loginView.updateRed();
		}
		// The login view is hidden while this panel is open and shown again when it closes.
		loginView.SetPanelVisible(!value);
	}

	public static void update(){
		// A UnityEngine.Object converts to false when null or destroyed, so a stale Instance is
		// skipped.
		if(Instance){
			Instance.show();
		}
	}
	public void show(){
		// The info panel is activated before its rows are rebuilt from the current RankInfo.data.
		info.go.SetActive(true);
		info.update();
	}
}
