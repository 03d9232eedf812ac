/*
 * Two code sets for items: where an item goes (1, 2 and 4) and what kind it is (1 to 5), plus an
 * equipment change cooldown of 8.
 */
using UnityEngine;

public class ItemDefine {
	public static int getItem=1;
	public static int packItem=2;
	public static int equip =4;
	
	public static int itemEquip = 1;
	public static int itemBlood = 2;
	public static int itemGunNum = 3;
	public static int itemEnergy = 4;
	public static int itemBloodPin = 5;
	
	
	public static float equipChangeCd = 8;

}
