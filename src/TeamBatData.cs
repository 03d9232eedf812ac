/*
 * One player's end-of-battle scoreboard row. TeamBatModel fills it, derives all_damage and mvp,
 * and raises evlueNum as praises arrive.
 */
using UnityEngine;

public class TeamBatData {
	public int role_id;
	public string name;
	public int camp;
	public int kill_num;
	public int dead_num;
	public int all_damage;
	public int human_damage;
	public int base_damage;
	public short max_multi_kill;
	public short max_constant_kill;
	public bool mvp;//是否mvp
	public string icon;
	public int evlueNum;
	public int exp;
	public int energy;
	public int rankId;

	public TeamBatData(){
	}
}
