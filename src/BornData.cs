/*
 * Holds a spawn point's key, position and timer.
 */
using UnityEngine;

public class BornData
{
 	public int key;
	public float lastTime;
	public Vector2 bornPos;
}
