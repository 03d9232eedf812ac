/*
 * Keeps three volume levels in PlayerPrefs as ints scaled by 1000 and mirrors them as floats. The
 * constructor loads them: when no gameSound key exists it sets 0.5 and saves 500, while missing
 * effect and voice levels stay at 1 without being saved. SetSound updates one level and writes it
 * back.
 */
using UnityEngine;

public class SetSoundModel : Singleton<SetSoundModel> {

	public float gameSound;
	public float effectSound;
	public float yuyinSound;
	public SetSoundModel()
	{
		gameSound=1;
		effectSound=1;
		yuyinSound=1;
		if(PlayerPrefs.HasKey("gameSound"))
		{
			gameSound=(float)PlayerPrefs.GetInt("gameSound")/1000;
		}
		else
		{
			gameSound=0.5f;
			PlayerPrefs.SetInt("gameSound",500);
		}
		if(PlayerPrefs.HasKey("effectSound"))
		{
			effectSound=(float)PlayerPrefs.GetInt("effectSound")/1000;
		}
		if(PlayerPrefs.HasKey("yuyinSound"))
		{
			yuyinSound=(float)PlayerPrefs.GetInt("yuyinSound")/1000;
		}
	}
	
	/// <summary>
	/// 设置音量(type游戏音乐、2游戏音效、3语音)
	/// </summary>
	public void SetSound(int type,float num)
	{
		// The cast truncates, e.g. 0.3336 is stored as 333 and reads back as 0.333.
		int numInt = (int)(num*1000);
		if(SoundDefine.gameType==type)
		{
			gameSound=num;
			// Only game music is applied immediately, to the AudioSource on the UI object when one
			// is present; a type matching no constant changes nothing.
			if(UIMgr.UI!=null&&UIMgr.UI.gameObject!=null&&UIMgr.UI.gameObject.GetComponent<AudioSource>())
			{
				UIMgr.UI.gameObject.GetComponent<AudioSource>().volume=gameSound;
			}
			PlayerPrefs.SetInt("gameSound", numInt);
		}
		if(SoundDefine.effectType==type)
		{
			effectSound=num;
			PlayerPrefs.SetInt("effectSound", numInt);
		}
		if(SoundDefine.yuyinType==type)
		{
			yuyinSound=num;
			PlayerPrefs.SetInt("yuyinSound", numInt);
		}
	}
}
