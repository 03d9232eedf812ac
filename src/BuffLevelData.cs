/*
 * Holds only a buff ID, for a character's buff list.
 */
using UnityEngine;

public class BuffLevelData
{
	public int buffId;

}
