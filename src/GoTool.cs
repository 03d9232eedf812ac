/*
 * Static helpers for finding a named descendant, cloning an object beside its source, and nudging
 * local positions.
 */
using UnityEngine;

public class GoTool  
{
	public static GameObject getChildByName(GameObject go,string name)
	{
		GameObject result = null;
		// Includes inactive children and go itself; the loop never breaks, so the last match in
		// traversal order wins.
		foreach(Transform t in go.transform.GetComponentsInChildren<Transform>(true))
		{
			if(t.name == name)
				result = t.gameObject;
		}
		return result;
	}

	public static GameObject copy(GameObject tar,float offY = 0,float offX = 0,bool saveScale = false)
	{
		GameObject cell = GameObject.Instantiate(tar) as GameObject;
		// The clone joins the source's parent, so offsets apply in that parent's local space.
		cell.transform.SetParent(tar.transform.parent);
		if(saveScale)
			cell.transform.localScale = tar.transform.localScale;
		else
			cell.transform.localScale = Vector3.one;
		cell.transform.localPosition = tar.transform.localPosition + Vector3.up*offY + Vector3.right*offX;
		// The clone is activated even if the source was inactive.
		cell.SetActive(true);
		return cell;
	}

	public static void setPos(GameObject go ,float xOff,float yOff,float zOff = 0)
	{
		go.transform.localPosition += new Vector3(xOff,yOff,zOff);
	}


}
