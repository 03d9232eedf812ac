/*
 * Loads background textures and the shared word atlas, tracking texture URLs as pending until
 * loaded. allTextureOk checks only the textures started through initTexture.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadTexture  
{
	public static Dictionary<string , bool> url = new Dictionary<string,bool>();
	
	public static void initTexture(string id)
	{
		string temp = UrlConst.getTexturesUrl(id);
		url[temp] = false;
		LoaderInfo.OnLoadComplete onLoadSuccessHandler = delegate(LoaderInfo info) {
			url[info.path] = true;
		};
		
		LoaderInfo loader = new LoaderInfo(temp , onLoadSuccessHandler , id);
		ResMgr.Load(loader);
	}
	
	public static void InitTexture()
	{
		string temp = UrlConst.getpackuiUrl("word");
		
		// This atlas load goes through LoadAtlas and is not registered in url, so allTextureOk
		// does not wait for it.
		Singleton<LoadAtlas>.GetInstance().SetImgSprite(null, temp, "");  //装载通用大图
		initTexture("_backImg2");
	}

	public static void InitUiRes()
	{
		initTexture("_backImg");
	}

	public static bool allTextureOk
	{
		get
		{
			// Returns false until at least one texture has been registered.
			if(url.Values.Count == 0) return false;
			foreach(bool b in url.Values)
			{
				if(!b) return false;
			}
			return true;
		}
	}
	
}
