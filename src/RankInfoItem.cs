/*
 * Fills one leaderboard row from a p_global_rank entry. The constructor scans every child,
 * including inactive ones, fills rank, nickname, icon and the division display, and collects the
 * rank1 to rank3 medal objects. The top-three medals then replace the numeric rank text. Clicking
 * the "btn" child asks SceneController for that player's stats by id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class RankInfoItem{
	public GameObject go;
	public Text t1;
	public Text t2;
	public Image img;
	public DivisionVo vo;
	private Dictionary<int,GameObject> dic = new Dictionary<int, GameObject>();
	private p_global_rank p;
	public RankInfoItem(GameObject g,int index,p_global_rank p){
		this.p = p;
		// The division is looked up by value1 as a string, the same value passed to DivisionView
		// below.
		vo = DivisionModel.instance(null).GetVo(p.value1.ToString());
		go = g;
		Transform[] ts = g.GetComponentsInChildren<Transform>(true);
		foreach(Transform t in ts){
			if(t.gameObject.name == "t1"){
				t1 = t.GetComponent<Text>();
				t1.text = p.rank.ToString();
			}
			if(t.gameObject.name == "t2"){
				t2 = t.GetComponent<Text>();
				t2.text = p.nickname;
			}
			if(t.gameObject.name == "icon"){
				IconTool.getIcon(t.gameObject.GetComponent<Image>(),p.icon);
			}
			if (t.gameObject.name == "t3"){
				// The key combines the view name with the row index, for example "RankView3" for
				// the fourth row, so each row gets its own key.
				DivisionView.show(t.gameObject,RankView.CLASS_NAME+index,new ArrayList(){p.value1});
			}
			// Dictionary.Add throws on a repeated key, so each medal name must appear once under
			// the row.
			if(t.gameObject.name == "rank1"){
				dic.Add(1,t.gameObject);
			}
			if(t.gameObject.name == "rank2"){
				dic.Add(2,t.gameObject);
			}
			if(t.gameObject.name == "rank3"){
				dic.Add(3,t.gameObject);
			}
			if(t.gameObject.name == "btn"){
				EventTriggerListener.Get(t.gameObject).onClick = hd;
			}
		}
		foreach(GameObject gog in dic.Values){
			gog.SetActive(false);
			
		}
		// Ranks 1 to 3 show their medal and hide the number, while rank 4 or above finds no key
		// and keeps t1 visible.
		if(dic.ContainsKey((int)p.rank)){ 
			dic[(int)p.rank].SetActive(true);
			t1.gameObject.SetActive(false);
		}
	}

	public void hd(GameObject g){
		SceneController.GetStatisInfo(p.id);
	}
}
