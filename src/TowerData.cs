/*
 * Holds a tower's health values and state flags, along with the color fields and timer for its
 * color change.
 */
using UnityEngine;

public class TowerData  :BaseData{
	public int townId;
	public int townType;
	public int zhenying;
	public bool isJidi;
	public int hp;
	public int maxHp;
	public bool isWudi;
	public bool isDead;
	public bool isAttackColor;
	public Vector3 changeColor;
	public float colorLastTime;
	public bool isStartColor;
	public MonsterdefVo monsterVo;
	public bool isCanAttack;
	public TowerData(int monsterId=0){
		// Defaults to TownDefine.towerMaxHp; a non-zero monsterId replaces it with that monster's
		// configured hp. hp itself is not set here.
		this.maxHp=TownDefine.towerMaxHp;
		if(monsterId!=0){
			this.monsterVo=MonsterdefModel.instance().GetVo(monsterId+"");
			this.maxHp=monsterVo.hp;
		}
		isAttackColor=true;
		this.changeColor=new Vector3(255,0,0);
		this.colorLastTime=0.0f;
		this.isStartColor=false;
		isCanAttack=true;
	}
}
