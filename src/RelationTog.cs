/*
 * One tab button of the relation view. The constructor finds the B0, B1 and B2 background variants
 * and a red badge, hides them all, and re-enables only the variant for its own RelationTitle. hd
 * runs on click: it may ask for strangers, then switches RelationView to this tab. choose syncs
 * the toggle and the badge with the view's current type.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RelationTog {
	private GameObject go;
	public RelationTitle type;
	private Toggle tog;

	private GameObject b1;
	private GameObject b2;
	private GameObject b0;
	private List<GameObject> bg = new List<GameObject>();
	private GameObject red;
	public RelationTog(GameObject g,RelationTitle type){
		this.type = type;
		go = g;
		Transform[] ts = go.GetComponentsInChildren<Transform>(true);
		foreach(Transform t in ts){
			if(t.gameObject.name == "B0"){
				b0 = t.gameObject;
			}
			if(t.gameObject.name == "B1"){
				b1 = t.gameObject;
			}
			if(t.gameObject.name == "B2"){
				b2 = t.gameObject;
			}
			if(t.gameObject.name == "red"){
				red = t.gameObject;
			}
		}
		red.SetActive(false);
		b0.SetActive(false);
		b1.SetActive(false);
		b2.SetActive(false);
		// 关注 uses B0, 粉丝 uses B1 and 找朋友 uses B2; any other type leaves all three hidden.
		if(type == RelationTitle.关注){
			b0.SetActive(true);
		}
		if(type == RelationTitle.粉丝){
			b1.SetActive(true);
		}
		if(type == RelationTitle.找朋友){
			b2.SetActive(true);
		}	
		tog = g.GetComponent<Toggle>();
		EventTriggerListener.Get(go).onClick = hd;
	}
	
	public void hd(GameObject g){

		// Clicking the tab already selected reloads strangers (count 10) and leaves the search results.
		if(type == RelationTitle.找朋友 && RelationView.Instance.type == RelationTitle.找朋友){
			FriendCache.search = false;
			SceneController.friendStranger(10);
		}
		// Re-clicking 关注 fetches 10 strangers only when the 找朋友 cache is empty. The follow tab can
		// then fall back to recommendations without a fresh request each time.
		if(type == RelationTitle.关注 && RelationView.Instance.type == RelationTitle.关注){
			List<p_friend> li = Singleton<FriendCache>.Instance.getList(0,RelationTitle.找朋友);
			if(li.Count == 0){
				SceneController.friendStranger(10);
			}
		}
		// The argument g is never read, so RelationView can call hd(null) to open a tab from code.
		RelationView.Instance.show(type);
	}


	public void choose(){
		// Only the tab whose type equals the view's type ends up checked.
		tog.isOn = type == RelationView.Instance.type;
		// The badge appears only on the 粉丝 tab, and only while new_fans holds entries.
		red.SetActive(type == RelationTitle.粉丝 && Singleton<FriendCache>.Instance.list.new_fans.Count > 0);
	}

}
