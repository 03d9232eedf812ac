/*
 * One world chat message with its display object and a timer that starts at 0.
 */
using UnityEngine;

public class WorldTalkData {
	public int id;
	public string desc;
	public GameObject talkObj;
	public float talkLastTime;
	public WorldTalkData(){
		talkLastTime=0.0f;
	}
}
