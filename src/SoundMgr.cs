/*
 * Plays sound clips on AudioSources, either loaded from Resources at once or fetched by URL
 * through ResMgr and played when the load completes.
 */
using UnityEngine;

public class SoundMgr {

	public static AudioSource source;
	
	public static AudioSource play(string clipName,GameObject go,bool isLoop=false,float volume=1f){
		
		// The object's existing AudioSource is reused, so a new clip replaces the one it was
		// playing.
		AudioSource audioSource = go.GetComponent<AudioSource>();
		if(audioSource==null){
			audioSource = go.AddComponent<AudioSource>();
		}
		audioSource.volume = volume;
		playSound(clipName,isLoop,audioSource);
		return audioSource;
	}
	public static AudioSource playSound(string clipName, bool isLoop = false, AudioSource audio = null,bool useLocalSound=false)
	{
		AudioSource tempSource = audio;
		// Without a given source the shared static source is used.
		if (tempSource == null)
		{
			tempSource = source;
		}
		LoaderInfo.OnLoadComplete complateCall = delegate(LoaderInfo info)
		{
			// The source may be gone by the time the load finishes.
			if(tempSource==null)
			{
				return;
			}
			tempSource.clip = info.asset as AudioClip;
			tempSource.loop = isLoop;
			tempSource.playOnAwake = false;
			tempSource.Play();
		};
			if (useLocalSound)
			{	
				tempSource.clip = Resources.Load("Sound/"+clipName) as AudioClip;
				tempSource.loop = isLoop;
				tempSource.playOnAwake = false;
				tempSource.Play();
			}
			else if (clipName != string.Empty)
			{
				ResMgr.Load(new LoaderInfo(UrlConst.getSoundUrl(clipName), complateCall));
			}
		// Returned before a URL load finishes, so its clip may still be the previous one.
		return tempSource;
	}
	
	public static void PlayAudio(int idx)
	{
		SoundVo vo = SoundModel.instance(null).GetVo(idx+"");
		int rate = vo.rate;
		// Range(0, 100) on ints gives 0 to 99, so rate acts as a percent chance; the variant
		// number runs from 1 to number.
		int v = Random.Range(0, 100);
		if (v < rate)
		{
			int lenth = vo.number;
			int li = Random.Range(0, lenth) + 1;
			playSelfSound(AudioDefine.sex + "-" + idx + "-" + li);
		}
	}
	
	/// <summary>
	/// 播放自身的语音
	/// </summary>
	/// <param name="name">语音名字"男-3-1"</param>
	public static void playSelfSound(string name)
	{
		if(name==string.Empty){
			return;
		}
		
		// Voice lines play on the player's own character at the voice volume setting.
		BaseChara chara=CharaCtrs.GetInstance().GetChara(SelfModel.Instance.GetMyId());
		if(chara==null){
			return ;
		}
		SoundMgr.play(name,chara.baseObj,false,SetSoundModel.GetInstance().yuyinSound);
	}
}
