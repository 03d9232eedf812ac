/*
 * Builds the leaderboard list from RankInfo.data. The constructor finds the title, the "item" row
 * template (hidden so it only serves as a copy source) and the scroll "Content". update destroys
 * the previous rows, copies the template once per entry and sizes Content to fit.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class RankInfoPanel{
	public GameObject go;
	private GameObject item;
	private Text title;
	private GameObject b1;
	private GameObject Content;
	private List<RankInfoItem> list = new List<RankInfoItem>();
	
	public RankInfoPanel(GameObject g){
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
	
	public void update(){
		foreach(RankInfoItem item in list){
			// Old rows are destroyed before rebuilding, so repeated updates do not stack
			// duplicates.
			GameObject.Destroy(item.go);
		}
		list.Clear();
		int index = 0;
		float height = 130;
		// At most 20 rows are shown; a 35-entry list yields 20 rows, and a 5-entry list yields 5.
		int i = Mathf.Min(20,RankInfo.data.rank_list.Count);
		for(index = 0; index < i ; index++){
			// Each copy sits 130 lower than the previous, so row 3 is placed at -390.
			GameObject go = GoTool.copy(item, -height * index);
			RankInfoItem rii = new RankInfoItem(go,index,RankInfo.data.rank_list[index]);
			list.Add(rii);
		}
		// Content height matches the rows, for example 20 rows give 2600, so the scroll range ends
		// at the last row.
		Content.GetComponent<RectTransform>().sizeDelta = new Vector2(0,i * height);
	}
}
