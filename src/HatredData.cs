/*
 * One entry in AiData's hatred list: the character and how long the entry has been held.
 */
using UnityEngine;

public class HatredData 
{
   	public BaseChara chara;
	public float lastTime;
}
