/*
 * Shows short image words at world positions on a UI layer and recycles them. AddInfoWord reuses a
 * finished entry or clones the wordCrt template found at construction, loads the named sprite from
 * the word atlas, and places it at the projected screen point. A scale animation then runs, and
 * its callback hides the entry and returns it to tempInfoWordList.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoWordPanel
{
	private  Transform _panel;
	private  Transform _createObj;
	List<InfoWordData> tempInfoWordList = new List<InfoWordData>();
	List<InfoWordData> infoWordList = new List<InfoWordData>();
	public InfoWordPanel(Transform panel)
	{
		_panel = panel;
		InitPanel ();
	}
	private void InitPanel()
	{
		// Passing true also searches inactive children, so the template can stay hidden; if
		// several children are named wordCrt, the last one visited wins.
		Transform[] childrens = _panel.GetComponentsInChildren<Transform>(true);
		foreach (Transform child in childrens) {
			if (child.name.Equals (_panel.name)) {
				continue;
			}
			if (child.name.Equals("wordCrt"))
			{
				_createObj = child;
				continue;
			}		
		}
	}
	// 添加 单个文字
	public void AddInfoWord(string name,Vector3 worldPos)
	{
		InfoWordData data = new InfoWordData ();

		if (tempInfoWordList.Count > 0) {
			data = tempInfoWordList [0];
			tempInfoWordList.RemoveAt (0);
		}else
		{
			data.trans = CreateUITransfom.GetUITransfom (_createObj, _panel, new Vector3 (0, 0, 0), new Vector3 (1, 1, 1), name );
			data.uiImage = data.uiImage = new UIImage( data.trans );	
		}
		data.url = name;
		string imgUI = UrlConst.getpackuiUrl ("word");
		Singleton<LoadAtlas>.GetInstance ().SetImgSprite (data.uiImage.image, imgUI,name);
		Vector3 scrPos = Camera.main.WorldToScreenPoint (worldPos);
		data.trans.position = scrPos;
		// The callback captures this data instance, so each animation returns exactly its own
		// entry to the pool.
		ObjScaleAction.CallBack cb = () =>{
			data.trans.gameObject.SetActive(false);
			tempInfoWordList.Add(data);	
		};
		data.trans.localScale = new Vector3 (3, 3, 3);
		ObjScaleAction.Get (data.trans.gameObject).SetScale(GameOverTextDefine.bigToSmall,10,1,true,0.5f,2,0,cb);
	}
}
public class WordName
{
	public static string perfectUrl = "word_perfect";
	public static string accurateUrl = "word_accurate";
	public static string blockUrl = "word_block";
}
public class InfoWordData
{
	public string url;
	public Transform trans;
	public UIImage uiImage;
}
