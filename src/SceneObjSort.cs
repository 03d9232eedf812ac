/*
 * Holds one static sorting value, 99, used for effects.
 */
using UnityEngine;

public class SceneObjSort
{
	public static int effectSort = 99;
}
