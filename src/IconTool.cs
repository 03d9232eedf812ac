/*
 * Loads icon images from a local folder or, on Android, a resource server, and assigns them as
 * sprites to UI Images. Images loaded with selfUpdate are remembered so updateAllIcon can reload
 * each with the current user's icon. saveIcon fetches a URL and writes its bytes to icon.jpg.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IconTool  
{
	static List<Image> list = new List<Image>();
	public static void getIcon(Image img ,string icon,bool selfUpdate = false)
	{
		if(selfUpdate)
		{
			// An empty icon means the current user's icon, which updateAllIcon relies on.
			if(icon == string.Empty)
				icon = SceneController.user.icon;
			// Contains keeps repeated calls from registering the same Image twice.
			if(!list.Contains(img))
				list.Add(img);
		}
		LoaderInfo.OnLoadComplete onLoadSuccessHandler = delegate(LoaderInfo info) {
			// The Image may have been destroyed before loading finished.
			if(img != null)	
			{
				var face = info.www.texture;
				// Pivot Vector2.zero puts the sprite's origin at its bottom-left corner.
				img.sprite = Sprite.Create(face,new Rect(0,0,face.width,face.height),Vector2.zero);
			}
		};
		
		LoaderInfo loader = new LoaderInfo(string.Empty , onLoadSuccessHandler);
		loader.path = getUrl(icon);
		
		ResMgr.Load(loader);
	}
	
	public static string getUrl(string icon)
	{
		string url = "File://"+Application.dataPath+"/assistRes/icon/"+icon+".png";
		if(Global.isAndroid)
			url = Global.ResourcesServerPath+"icon/"+icon+".png";

		return url;
	}

	public static void updateAllIcon()
	{
		foreach(Image img in list)
		{
			if(img != null)
				getIcon(img ,string.Empty,true);
		}
	}

	public static void saveIcon(string url)
	{
		LoaderInfo.OnLoadComplete onLoadSuccessHandler = delegate(LoaderInfo info) {
			DownLoad.CreateFile(Global.getSDCardURL(string.Empty),"icon.jpg",info.www.bytes);
		};
		
		LoaderInfo loader = new LoaderInfo(string.Empty , onLoadSuccessHandler);
		loader.path = url;
		
		ResMgr.Load(loader);
	}
}
