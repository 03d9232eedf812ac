/*
 * Timing data for a special buff, plus a record of whether an effect was obtained.
 */
using UnityEngine;

public class SpeBuffData
{
	public int buffId;
	public int effectId;
	public int effectKey;
	public float LastTime; // cd时间
	public float cdTime; // 总时间

}


public class SpeBuffGetData{
    public int id;
    public int effectId;
    public bool get;
}
