/*
 * Lays out friend cards horizontally for one RelationTitle. The constructor hides the "item"
 * template and finds the scroll "Content". update destroys the old cards, builds one
 * RelationInfoItem per entry that FriendCache.getList returns for the type, and widens Content to
 * fit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class RelationInfoPanel{
	public GameObject go;
	private GameObject item;
	private Text title;
	private GameObject b1;
	private GameObject Content;
	private List<RelationInfoItem> list = new List<RelationInfoItem>();

	public RelationInfoPanel(GameObject g){
		go = g;
		Transform[] ts = go.GetComponentsInChildren<Transform>(true);
		foreach(Transform t in ts){
			if(t.gameObject.name == "title"){
				title = t.GetComponent<Text>();
			}
			if(t.gameObject.name == "item"){
				item = t.gameObject;
				item.SetActive(false);
			}
			if(t.gameObject.name == "Content"){
				Content = t.gameObject;
			}
		}
	}
	
	public void update(RelationTitle type){
		foreach(RelationInfoItem item in list){
			GameObject.Destroy(item.go);
		}
		list.Clear();
		int index = 0;
		float width = 260;
		// The first argument is always 0 here, and the list comes from the cached data, so no
		// request is sent.
		List<p_friend> li = Singleton<FriendCache>.Instance.getList(0,type);
		for(index = 0; index < li.Count ; index++){
			// Cards are 260 apart on the second offset, so card 2 sits at 520.
			GameObject go = GoTool.copy(item, 0, width * index);
			RelationInfoItem rii = new RelationInfoItem(go,index);
			rii.update(li[index],type);
			list.Add(rii);
		}
		// Width grows with the count, for example 3 cards give 780 by 200; an empty list collapses
		// the width to 0.
		Content.GetComponent<RectTransform>().sizeDelta = new Vector2( li.Count*width,200);
	}
}
