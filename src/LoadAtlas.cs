/*
 * Assigns sprites and materials once their asset bundles finish loading through ResMgr.
 * SetImgSprite takes the named sprite, found by linear search in LoadSpriteRes, or the bundle's
 * first asset when no name is given, then activates the image. RefreshMaterial replaces a
 * MeshRenderer's materials with the loaded assets in the order of names.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class LoadAtlas : Singleton<LoadAtlas>
{
	// 设置图片
	public void SetImgSprite(Image img,string url,string name = "")
	{
		LoaderInfo.OnLoadComplete complete = delegate(LoaderInfo info){	
			Sprite spr = null;
			if (name.Equals (string.Empty)) {
				spr = info.www.assetBundle.LoadAsset<Sprite> (info.www.assetBundle.GetAllAssetNames () [0]);	
			}else
			{
				spr = LoadSpriteRes (info.www.assetBundle, name);
			}

			// Unity's overloaded null check also skips an image destroyed while the bundle was
			// loading.
			if (img != null) {
				img.sprite = spr;
				img.gameObject.SetActive(true);
			}
		};
		ResMgr.Load (new LoaderInfo (url, complete));
	}
	// 加载uiAtlas图片
	public Sprite LoadSpriteRes(AssetBundle bundle,string name)
	{
		Sprite[] sprites = bundle.LoadAllAssets<Sprite> ();
		for (int i = 0; i < sprites.Length; i++) {		
			if (sprites [i].name.Equals (name)) {			
				return sprites [i];				
			}
		}
		return null;
	}
	public void RefreshMaterial(GameObject obj ,List<string> names)
	{
		ResMgr.listComplete complete = delegate(List<LoaderInfo> list){
			Material[] materials = new Material[list.Count];
			for (int i = 0; i < list.Count; i++) {
				materials [i] = list [i].asset as Material; 
			}
			obj.GetComponent<MeshRenderer>().materials = materials;
		};
		ResMgr.LoadList (names, complete);
	}
}
