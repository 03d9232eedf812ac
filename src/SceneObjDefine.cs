/*
 * Category codes and container names for scene objects. The main categories step by 10 from 1 to
 * 41. barDefine sits at 42, and itemEnergy at 12, next to the item code. Character sub-kinds use
 * 101 to 103.
 */
using UnityEngine;

public class SceneObjDefine {
    public static int charaDefine = 1;
    public static int itemDefine = 11;
    public static int effectDefine = 21;
    public static int platDefine = 31;
    public static int towerDefine = 41;
    public static int barDefine = 42;
	
	
	public static int charaAi = 101;
	public static int charaMonster = 102;
	public static int monster = 103;



    public static int itemEnergy = 12;


    /// <summary>
    /// energyName's value is the same as its field name, unlike the other names here.
    /// </summary>
    public static string energyName = "energyName";
    public static string monsterName = "monster";
    public static string charaName = "chara";
    public static string itemName = "Items";
    public static string effectName = "BaseEffect";
    public static string platName = "plat";
    public static string towerName = "tower";
}
