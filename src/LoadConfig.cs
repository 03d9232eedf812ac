/*
 * Starts loading each config file through ResMgr and hands the downloaded data to the matching
 * model's parse callback. url tracks every started load, false until its completion handler runs,
 * so allConfigOk can report when all configs are in.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadConfig  
{
	/// <summary>
	/// Keyed by full config URL; a repeated initConfig for the same name resets its entry to false.
	/// </summary>
	public static Dictionary<string , bool> url = new Dictionary<string,bool>();
	public delegate BaseModel loadCallBack(WWW www);
	
	public static void initConfig(string voName ,loadCallBack callBack)
	{
		string temp = UrlConst.getConfigUrl(voName);
		url[temp] = false;
		LoaderInfo.OnLoadComplete onLoadSuccessHandler = delegate(LoaderInfo info) {
			// Looks up by info.path, which must equal the URL registered above for the entry to be
			// cleared.
			url[info.path] = true;
			// The flag is set before parsing, so allConfigOk can turn true while a callback is
			// still running or if it throws.
			callBack(info.www);
		};
		
		LoaderInfo loader = new LoaderInfo(temp,onLoadSuccessHandler);
		ResMgr.Load(loader);
	}
	
	/// <summary>
	/// All loads start at once; completion order depends on ResMgr, not on this call order.
	/// </summary>
	public static void InitModel()
	{
		initConfig("CreatenameVo",CreatenameModel.instance);
		
		initConfig("BulletVo",BulletModel.instance);
		initConfig("GunVo",GunModel.instance);
		initConfig("ItemVo",ItemModel.instance);
		
		
		initConfig("KillscoreVo",KillscoreModel.instance);
		initConfig("BuffVo",BuffModel.instance);
		
		initConfig("AicontrolVo",AicontrolModel.instance);
		initConfig("SoundVo",SoundModel.instance);
		initConfig("LvVo",LvModel.instance);
		
		initConfig("AigenerateVo",AigenerateModel.instance);
		initConfig("MonsterdefVo",MonsterdefModel.instance);
		initConfig("ScrolVo",ScrolModel.instance);
		initConfig("WeaponchargeVo",WeaponchargeModel.instance);
		initConfig("PlatVo",PlatModel.instance);
		initConfig("SceneVo",SceneModel.instance);
		initConfig("BulleteffectVo",BulleteffectModel.instance);
		
		initConfig("RounddefVo",RounddefModel.instance);
		initConfig("AirouteVo",AirouteModel.instance);
		initConfig("SkillVo",SkillModel.instance);
		
		initConfig("ActiondefVo",ActiondefModel.instance);
		initConfig("RoleVo",RoleModel.instance);
		initConfig("BulletlvVo",BulletLvModel.instance);
		initConfig("ShieldVo",ShieldModel.instance);
		initConfig("FloorVo",FloorModel.instance);
		initConfig("DivisionVo",DivisionModel.instance);

	}
	
	public static bool allConfigOk
	{
		get
		{
			// Returns false before InitModel has run, so an empty dictionary never reads as
			// finished.
			if(url.Values.Count == 0) return false;
			foreach(bool b in url.Values)
			{
				// A load that never completes keeps its entry false, so this stays false.
				if(!b) return false;
			}
			return true;
		}
	}
}
