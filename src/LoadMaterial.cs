/*
 * Loads the gray material once and keeps it in the static gray field.
 */
using UnityEngine;

public class LoadMaterial 
{
	public static Material gray = null;

	public static void Init()
	{
		ResMgr.Load(new LoaderInfo(UrlConst.getMaterialsUrl("gray") ,grayCb ) );
	}
	
	static void grayCb(LoaderInfo loaderInfo= null)
	{
		gray = loaderInfo.asset as Material;
	}

}
