/*
 * Starts loading a fixed list of effect assets by id and records each URL as pending until its
 * load completes. allEffectOk reports true once at least one effect was started and all started
 * loads have finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadEffect  
{
	public static Dictionary<string , bool> url = new Dictionary<string,bool>();
	
	public static void initEffect(string id)
	{
		string temp = UrlConst.getEffectsUrl(id);
		// Registering before ResMgr.Load means the entry exists even if the handler runs
		// synchronously.
		url[temp] = false;
		LoaderInfo.OnLoadComplete onLoadSuccessHandler = delegate(LoaderInfo info) {
			url[info.path] = true;
		};
		
		// The id is passed as the loader's extra argument alongside the URL.
		LoaderInfo loader = new LoaderInfo(temp , onLoadSuccessHandler , id);
		ResMgr.Load(loader);
	}
	
	public static void InitEffect()
	{
		initEffect("0");
		initEffect("1101");
		initEffect("1102");
		initEffect("1204");
		initEffect("1205");
		initEffect("6020");
		initEffect("7001");
		initEffect("8001");
		initEffect("8002");
		initEffect("9001");
		initEffect("9002");
		initEffect("10001");
		initEffect("10002");
		initEffect("10004");
		initEffect("10007");
		initEffect("10009");
		initEffect("10010");
		initEffect("10011");
		initEffect("10012");
		initEffect("10013");
		initEffect("10014");
		initEffect("10015");
		initEffect("10016");
		initEffect("10050");
		initEffect("10051");
	}
	
	public static bool allEffectOk
	{
		get
		{
			// Empty means InitEffect has not run yet, which is reported as not ready.
			if(url.Values.Count == 0) return false;
			foreach(bool b in url.Values)
			{
				if(!b) return false;
			}
			return true;
		}
	}
	
}
