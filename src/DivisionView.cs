/*
 * Shows a division as a text label, an icon and a row of star slots, for the local player or for a
 * level passed in. loadComplete picks the source and calls Refresh. Refresh builds a DivisionData
 * and feeds it to the labels, setImg and setStar. initUI must run first, because Refresh writes to
 * the children it finds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DivisionView : BasePanel
{
	/**全局方法*/
	public static string CLASS_NAME = "DivisionView";

	/*** Class变量 */
	public Image img;
	private Text txt;

	private Text over;

	private GameObject s;

	List<GameObject> list = new List<GameObject>();

	public static string imgPath = "packui/public.ab";
	public static void show(GameObject parent,string type,ArrayList data = null){
		BasePanel.showPanel (new LoadPanelVo(CLASS_NAME, CLASS_NAME, Vector3.zero,false,true,true){ class_nameType = type},parent,true,data );
	}



	public bool self;
	private DivisionData temp;
	/// <summary>
	/// A null list selects the local player's division, and Refresh is hooked to
	/// SelfInfoData.divisionUpdate so it reruns when that changes. Otherwise list[0] must hold a
	/// boxed int level, and the panel shows that fixed level.
	/// </summary>
	public override void loadComplete(ArrayList list = null){
		if (list == null) {
			self = true;
			SelfInfoData.divisionUpdate += Refresh;
		} else {
			self = false;
			int lv = (int)list[0];
			temp = new DivisionData (lv);
		}
		Refresh ();
	}
	public override void initUI()
	{
		foreach (Transform t in this.gameObject.GetComponentsInChildren<Transform>(true))
		{
			if (t.name == "lvTxt")
			{
				txt = t.GetComponent<Text>();
			}
			else if (t.name == "overTxt")
			{
				over = t.GetComponent<Text>();
				over.gameObject.SetActive(false);
			}
			else if (t.name == "logo")
			{
				img = t.GetComponent<Image>();
			}
			else if (t.name == "item")
			{
				s = t.gameObject;
				s.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 刷新界面显示或数据
	/// </summary>
	public override void Refresh()
	{
		// The event can call Refresh after the panel's object is destroyed; Unity's overloaded ==
		// reports such an object as null, so the method stops.
		if(this == null){
			return;
		}else if(self){
			temp = new DivisionData (Singleton<SelfInfoModel> .GetInstance ().infoData.Division);
		}
		if (temp != null) {
			txt.text = temp.vo.division;
			if (temp.isOver) {
				over.text = temp.num.ToString ();
				over.gameObject.SetActive (true);
			} else {
				over.gameObject.SetActive (false);
			}
			setImg (temp.vo.lv, img);
			setStar (temp.star, temp.allStar);
		}

	}

	/// <summary>
	/// Copies the hidden item template until there is one slot per star in all; the copies are kept
	/// for later calls. Slots below all are shown and the rest hidden, and each slot lights its
	/// child "star" only when its index is below n. Example: n = 2, all = 5 shows five slots and
	/// lights slots 0 and 1.
	/// </summary>
	void setStar(int n, int all){
		for(int i = 0;i < all;i++){
			if (list.Count < i+1) {
				list.Add(GoTool.copy (s, 0, 35 * i, true));
			}
		}
		for(int i = 0;i < list.Count;i++){
			if(i < all){
				list[i].SetActive(true);		
			}else{
				list [i].SetActive (false);
			}
			GameObject g = list [i].transform.Find("star").gameObject;
			if(i < n ){
				g.SetActive (true);		
			}else{
				g.SetActive (false);
			}
		}
	}

	//设置图片
	public static void setImg(int lv,Image i){
		string start = "icon_division_";

		string path = "packui/public.ab";
		AssetBundle bundle = null;
		// Uses the first loader entry whose key contains the bundle path; if none is loaded, the
		// image is left unchanged. For example, lv 3 looks for an asset named icon_division_3.
		foreach(string s in UIMgr.loader.loaded.Keys){
			if(s.Contains(path)){
				bundle = UIMgr.loader.loaded [s].www.assetBundle;
				break;
			}
		}
		if (bundle == null) {
			return;
		}
		string abName = string.Empty;
		foreach(string s in bundle.GetAllAssetNames()){
			// The first asset whose file name equals the prefix plus the level is used. Matching is
			// by exact file name, not by substring.
			if(System.IO.Path.GetFileNameWithoutExtension(s) == start+lv){
				abName = s;
				break;
			}
		}
		if (abName == string.Empty) {
			return;
		}
		i.sprite = bundle.LoadAsset(abName) as Sprite;
	}
}
