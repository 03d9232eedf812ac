/*
 * Starts loading prefabs for items, heroes, monsters and platforms plus a map file, all tracked in
 * one shared url dictionary. InitEquip and InitPlat both add to it, so allEquipOk covers every
 * load started from either and turns true only after all of them finish.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadEquip  
{
	public static Dictionary<string , bool> url = new Dictionary<string,bool>();
	
	/// <summary>
	/// Item ids are prefixed with "item" before the prefab URL is built, e.g. "1101" becomes
	/// "item1101".
	/// </summary>
	public static void initItem(string id)
	{
		string temp = UrlConst.getPrefabUrl("item"+id);
		url[temp] = false;
		LoaderInfo.OnLoadComplete onLoadSuccessHandler = delegate(LoaderInfo info) {
			url[info.path] = true;
		};
		
		LoaderInfo loader = new LoaderInfo(temp , onLoadSuccessHandler , id);
		ResMgr.Load(loader);
	}

	/// <summary>
	/// Uses the id unchanged as the prefab name; InitPlat also routes platform prefabs through
	/// here.
	/// </summary>
	public static void initHero(string id)
	{
		string temp = UrlConst.getPrefabUrl(id);
		url[temp] = false;
		LoaderInfo.OnLoadComplete onLoadSuccessHandler = delegate(LoaderInfo info) {
			url[info.path] = true;
		};
		
		LoaderInfo loader = new LoaderInfo(temp , onLoadSuccessHandler , id);
		ResMgr.Load(loader);
	}

	public static void initText(string id)
	{
		// Builds its URL with GetAstarUrl instead of the prefab path, but shares the same
		// completion dictionary.
		string temp = UrlConst.GetAstarUrl(id);
		url[temp] = false;
		LoaderInfo.OnLoadComplete onLoadSuccessHandler = delegate(LoaderInfo info) {
			url[info.path] = true;
		};
		
		LoaderInfo loader = new LoaderInfo(temp , onLoadSuccessHandler , id);
		ResMgr.Load(loader);
	}

	public static void InitEquip()
	{
		initHero("player1");
		initHero("player2");
		initHero("monster1");
		initHero("monster2");
		initHero("monster3");

		initHero("monster11");
		initHero("monster12");
		initHero("monster13");
		initHero("monster14");
		initHero("monster15");

		initHero("testIcon");

		initText("map3");
	}

	/// <summary>
	/// If InitPlat is called after InitEquip's loads finished, its new false entries make
	/// allEquipOk false again until they complete.
	/// </summary>
	public static void InitPlat()
	{
		initItem("1101");
		initItem("1201");
		initItem("1301");
		
		initItem("11001");
		initItem("11002");
		initItem("11003");
		initItem("11004");
		
		initItem("11101");
		initItem("11102");

		initHero("plat2");
		initHero("plat3");
		initHero("plat9");

		initHero("plat2000");
		initHero("plat2001");
		initHero("plat2002");
		initHero("plat2003");
		
		initHero("plat2011");
		initHero("plat2012");
		initHero("plat2013");
		
		initHero("plat2021");
		initHero("plat2022");
		initHero("plat2023");

		initHero("plat2031");
		initHero("plat2032");
		initHero("plat2033");
	}
	
	public static bool allEquipOk
	{
		get
		{
			// An empty dictionary reads as not ready, so polling before either init call returns
			// false.
			if(url.Values.Count == 0) return false;
			foreach(bool b in url.Values)
			{
				if(!b) return false;
			}
			return true;
		}
	}
	
}
