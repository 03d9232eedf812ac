/*
 * Layer names and numbers, and an ordered list of tags.
 */
using UnityEngine;

public class LayerDefine
{
	public static string role = "role";
	public static string ground = "ground";
	public static string lider = "lider";
	public static int roleInt = 9;
	public static int liderInt = 11;


	/// <summary>
	/// Filled from TagDefine when this class is first used, in the order slider, ground, Untagged,
	/// movex. Assigning those fields later does not change this array.
	/// </summary>
	public static string[] tagSort = {
		TagDefine.slider,
		TagDefine.ground,
		TagDefine.untagged,
		TagDefine.movex
	};
}
