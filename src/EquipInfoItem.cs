/*
 * Wraps one UI list entry tied to an id. The constructor finds its named child objects and hooks
 * clicks. A click stores the id as the current model, both in memory and in PlayerPrefs, then
 * refreshes EquipView. choose shows which marker fits the current selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EquipInfoItem
{
	public GameObject go;
	public Text t1;
	public Text t2;
	public GameObject i2;
	public GameObject i1;
	public GameObject red;
	public Image img;
	public p_friend vo;
	public string id;

	List<GameObject> temp=new List<GameObject>() ;

	public EquipInfoItem (GameObject g,string p)
	{
		go = g;
		id = p;
		EventTriggerListener.Get (go).onClick = hd;
		// Passing true also searches inactive children, so markers hidden at start are still
		// found.
		foreach (Transform item in g.GetComponentsInChildren<Transform>(true))
		{
			if (item.gameObject.name == "t1") 
			{
				t1 = item.GetComponent<Text> ();
			}
			else if (item.gameObject.name == "t2") 
			{
				t2 = item.GetComponent<Text> ();
			}
			else if (item.gameObject.name == "I1") 
			{
				i1=item.gameObject;
			}
			else if (item.gameObject.name == "I2") 
			{
				i2=item.gameObject;
			}
		}
	}
	public void hd(GameObject g){
		PlayerModel.myModel=id;
		PlayerPrefs.SetString ("roleObj" , id);
		EquipView.update();
	}

	public void choose(){
		// Exactly one marker is active: i2 when this entry is selected, i1 otherwise. This relies
		// on the constructor having found children named I1 and I2.
		i1.SetActive(PlayerModel.myModel!=id);
		i2.SetActive(PlayerModel.myModel==id);

	}
}
