/*
	aifresh.xml
	auto generate
	don't modify this file
*/
using UnityEngine;
using System.Collections.Generic;

public class AifreshModel : BaseModel
{
	static AifreshModel _instance;
	public AifreshModel(WWW www = null)
	{
		this.InitData<AifreshVo>(www);
	}
	/// <summary>
	/// Builds the model only on the first call; a www passed to any later call is ignored, and the
	/// stored instance is returned unchanged.
	/// </summary>
	public static AifreshModel instance(WWW www = null)
	{
		if (_instance == null)
		{
			_instance = new AifreshModel(www);
		}
		return _instance;
	}
	public AifreshVo GetVo(string key)
	{
		return this.__GetVo<AifreshVo>(key) as AifreshVo;
	}
}

[System.Serializable]
public class AifreshVo : IConfig<string>
{
	public string key;
	public int fresh_amount;
	public int max_amount;
	public int map_id;
	public List<int> gun_list;

	/// <summary>
	/// Returns the key field, the value this row exposes through IConfig&lt;string&gt;.
	/// </summary>
	public string GetKey()
	{	
		return this.key;
	}
}
