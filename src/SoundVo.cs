using System;

//SoundVo

[Serializable]
public class SoundVo : IConfig<string>
{	
	/// <summary>
	/// Looked up by this string; id stays a plain data column.
	/// </summary>
	public string key;   //key = id

	public int id;        //音效编码
	public int number;        //多少人触发语音
	public int rate;        //播放概率
	
	public string GetKey()
	{
		return key;
	}
}
