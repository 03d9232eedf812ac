using System;

//KillscoreVo

[Serializable]
public class KillscoreVo : IConfig<string>
{	
	public string key;   //key = number

	public int number;        //击杀数
	public int timeout;        //连杀间隔
	public int score;        //连杀弹窗显示时间
	public string name1;        //连杀称号
	public int display;        //连杀奖励
	/// <summary>
	/// SelfModel.JudgeHasExp treats zero here as no experience for that kill streak.
	/// </summary>
	public int score2;        //击杀获得经验值
	
	public string GetKey()
	{
		return key;
	}
}
