/*
 * Scene name strings for drive, login, the guide line, the main scene and five numbered scenes,
 * plus team map id 11.
 */
using UnityEngine;

public class SceneDefine
{
	public static string drive = "drive";
	public static string login = "login";
	public static string guid2d = "guideline";
	public static string scene2d = "mainscene";
	public static string scene = "scene";
	public static string scene2 = "scene2";
	public static string scene3 = "scene3";
	public static string scene4 = "scene4";
	public static string scene5 = "scene5";
	public static int teamMapId = 11;
}
