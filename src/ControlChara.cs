/*
 * Caches the local player's character, fetching it again by own id whenever the cache is null or
 * lacks charaData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlChara {

	private static BaseChara myChara;

	public static BaseChara GetChara(){
		if (myChara == null || myChara.charaData==null) {
			myChara = SceneMgr.GetInstance ().GetObj (SceneObjDefine.charaDefine,Singleton<SelfModel>.GetInstance().GetMyId()) as PlayerChara;
		}
		return myChara;
	}

}
