/*
 * State of one spawned spark effect: ids, timing values, effect instance and start position.
 */
using UnityEngine;

public class SparkEffectData {
	public int key;
	public int effctId;
	public float sparkEffectCd;
	public float sparkEffectTime;
	public BaseEffect baseEffect;
	public Vector2 startPos;
	public SparkEffectData(){
	}
}
