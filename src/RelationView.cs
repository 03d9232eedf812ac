/*
 * Shows the social panel with 关注, 粉丝 and 找朋友 tabs over a RelationInfoPanel. initUI collects the
 * controls, clones the hidden "Tog" template into three RelationTog tabs and opens the first. show
 * records the selected tab, refreshes every tab, and picks the title and the list type actually
 * shown. Closing the panel clears new_fans and refreshes the login view's red badges.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class RelationView:BasePanel{
	public static RelationView Instance;
	public static string CLASS_NAME = "RelationView";
	public static LoadPanelVo loadPanelVo = new LoadPanelVo(CLASS_NAME,CLASS_NAME, Vector3.zero, false, true, true); 
	private RelationInfoPanel info;
	
	private GameObject tog;

	public RelationTitle prv_type = RelationTitle.好友;
	public RelationTitle type = RelationTitle.关注;
	private List<RelationTog> togList = new List<RelationTog>();
	private Text sName;
	private Text title;
	private GameObject input;
	private Toggle care;
	private ScrollRect sv;
	

	public override void initUI () {
		Instance = this;
		Transform[] ts = gameObject.GetComponentsInChildren<Transform>(true);
		foreach(Transform t in ts){
			if(t.gameObject.name == "Tog"){
				tog = t.gameObject;
				tog.SetActive(false);
			}
			if(t.gameObject.name == "info"){
				info = new RelationInfoPanel(t.gameObject);
			}
			if(t.gameObject.name == "btnClose"){
				EventTriggerListener.Get(t.gameObject).onClick = closeBtnClick;
			}
			if(t.gameObject.name == "InputField"){
				input = t.gameObject;
			}
			if(t.gameObject.name == "Toggle"){
				care = t.GetComponent<Toggle>();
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
		List<RelationTitle> l = new List<RelationTitle>(){
			RelationTitle.关注,RelationTitle.粉丝,RelationTitle.找朋友
		};
		for (int i = 0; i < l.Count; i++) 
		{
			// Tabs are placed 250 apart, so 找朋友 lands at 500.
			togList.Add(new RelationTog(GoTool.copy(tog,0,i*250),l[i]));
		}
		// The first tab is opened by code. Because type already starts as 关注, this also requests
		// strangers when the 找朋友 cache is empty.
		togList[0].hd(null);
	}

	private void showCare(GameObject go){
		Refresh();
	}
	
	private void findHd(GameObject go){
		SceneController.friendFind(0,sName.text);
	}

	public override void Refresh(){
		show(type);
	}

	public override void SetPanelActive (bool value)
	{
		base.SetPanelActive (value);
		if(!value){
			// Clearing new_fans on close makes later choose calls hide the 粉丝 badge.
			Singleton<FriendCache>.Instance.list.new_fans.Clear();
			loginView.updateRed();
		}
		loginView.SetPanelVisible(!value);
	}

	public static void update(){
		if(Instance){
			Instance.Refresh();
		}
	}
	public void show(RelationTitle ty){
		title.text = string.Empty;
		type = ty;
		// The selected tab and the list shown can differ; showType starts as the tab and is
		// replaced below.
		RelationTitle showType = type;
		foreach(RelationTog val in togList){
			val.choose();
		}
		if( type ==  RelationTitle.找朋友){
			// On 找朋友, FriendCache.search picks search results, with a not-found or results title;
			// otherwise the tab lists recommendations (推荐).
			if(FriendCache.search){
				showType = RelationTitle.找朋友;
				List<p_friend> li = Singleton<FriendCache>.Instance.getList(0,RelationTitle.找朋友);
				if(li.Count == 0){
					title.text = "您查找的玩家不存在";
				}else{
					title.text = "查找结果";
				}
			}else{
				showType = RelationTitle.推荐;
				title.text = "推荐关注";
			}
			input.SetActive(true);
		}else{
			input.SetActive(false);
		}

		if( type ==  RelationTitle.关注){
			care.gameObject.SetActive(true);
			// On 关注, an active care toggle switches to mutual follows (好友). With the toggle off
			// and an empty follow list, the tab lists recommendations instead and shows a hint
			// title.
			if(care.isOn){
				title.text = "互相关注";
				showType = RelationTitle.好友;
			}else{
				List<p_friend> li = Singleton<FriendCache>.Instance.getList(0,type);
				if(li.Count == 0){
					title.text = "当前没有关注,可以关注下面玩家哦";
					showType = RelationTitle.推荐;
				}
			}
		}else{
			care.gameObject.SetActive(false);
		}
		
		info.go.SetActive(true);
		// The rows are rebuilt for showType, not type: for example, 关注 with no follows lists 推荐
		// entries.
		info.update(showType);
	}
}
