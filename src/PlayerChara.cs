/*
 * Per-tick character logic. A self-controlled character reads keyboard or touch stick into
 * movement flags, then handles attack, pickup, skill, break and equip-change input; other
 * characters defer to UpdateOtherTeam. Every tick then updates equipment cooldowns, skills and
 * buffs. It also recomputes moveSpeed from the equipped gun, control states, skill-1 acceleration
 * and speed reduction, adding or removing two speed buffs to match.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerChara : BaseChara
{
	//控制类型 1 按键 2 摇杆
	private int _controMoveType;

	//左右方向
	public int moveRotate;
	//蹲下
	public int moveDown;
	//上跳
	public int moveUp;
	//角色宽度
	private float playerBounds;
	public float joyS = 2;
	public float joyV = 90;
	/// <summary>
	/// Set each ControUseSkill to whether the second-click input fired.
	/// </summary>
	public bool isClickKey;
	//如果用摇杆 则无法使用键盘 要阻止按键的时候使用技能1
	public bool isClickArow;
	//角色用技能获得的移动值
	private float preM;

	/// <summary>
	/// Keys of items already sent for pickup, so items still in range on later ticks are not
	/// claimed again.
	/// </summary>
	private List<int> lastItem = new List<int> ();

	public PlayerChara ()
	{


	}

	protected override void InitCharaData ()
	{

		baseObj.SetActive (true);
		// Width is read once at init and needs a BoxCollider.
		playerBounds = baseObj.GetComponent<BoxCollider> ().bounds.size.x;
		if (!isSelfControl) {
			InitOtherData ();
		}
	}
	//角色的更新方法
	protected override void OnCharaTick (float dt)
	{

		// Without data, even cooldowns, skills and buffs are skipped.
		if (charaData == null) {
			return;
		}
		// A dead character skips input, but skills, buffs and speed still update.
		if (!charaData.isDead) {
			if (isSelfControl) {

				UpdateSelfControl (dt);
			} else {


				UpdateOtherTeam (dt);
			}
		}

		UpdateEquip (dt);

		_skillMgr.UpdateSkill (dt);

		_buffMgr.UpdateBuff (dt);

		RefreshPlayerData (dt);

	}
	//键盘更新角色
	private void UpdateSelfControl (float dt)
	{
		ControMove (dt);
		ControAttack ();
		ControGetItem ();
		ControUseSkill ();
		ControlBreak ();
		ControlChange ();
	}


	protected virtual void InitOtherData ()
	{
	}
	//队友会更新怪物
	protected virtual void UpdateOtherTeam (float dt)
	{
	}



	/**
     * 更新装备冷却
     */
	private void UpdateEquip (float dt)
	{ 
		if (charaData.isDead)
			return;
		_equipMgr.UpdateCd (dt);
	}

	/**次刷新状态 只要是主角刷新速度 添加移动速度加成效果
	 */
	private void RefreshPlayerData (float dt)
	{
		// An AI using skill 1 stops it when its facing differs from a nonzero AddSpeedRotate.
		if (charaData.charaType == SceneObjDefine.charaAi && charaData.isUsingSkill1 && charaData.flipRotate != AddSpeedRotate && AddSpeedRotate != 0) {
				UseSkill1 (false);
		}
		//持枪改变移动速度
		if (_equipMgr._isEquipData == null) {
			charaData.moveSpeed = GmDefine.speed;

		} else {
			charaData.moveSpeed = _equipMgr._isEquipData.gunVo.speed / 100f;
		}

		//如果状态是被控制状态 移动速度为0

		if (GetNoControl () || GetMoveControl () || GetSkillCsControl ()) {

			charaData.moveSpeed = 0;
			return;
		} 
		//buff影响速度
		charaData.speGetList.Clear ();

		//如果技能1要加速 也不达到最大值 就继续加速 反之 其他速度影响移动
		SpeBuffGetData speBuffGetData = new SpeBuffGetData ();
		speBuffGetData.id = 10009;
		speBuffGetData.effectId = 10009;

		SpeBuffGetData speBuffGetData1 = new SpeBuffGetData ();
		speBuffGetData1.id = 10010;
		speBuffGetData1.effectId = 10010;





		//角色使用技能1提高的速度 到达最大时间
		if (charaData.isUsingSkill1) {
			// Adds addSkillSpeed times dt while base plus skill speed is below the cap. Base 3,
			// cap 6, rate 2 and dt 0.5 add 1 per tick, so the total can pass the cap by one step.
			if (charaData.addSkillSpeed > 0 && charaData.moveSpeed + charaData.nowSkillSpeed < charaData.addSkillMaxSpeed) {
				charaData.nowSkillSpeed += charaData.addSkillSpeed * dt;
				speBuffGetData.get = true;
				speBuffGetData1.get = false;
				charaData.isMaxSpeed = false;
			} else if (charaData.addSkillSpeed > 0 && charaData.moveSpeed + charaData.nowSkillSpeed >= charaData.addSkillMaxSpeed) {
				speBuffGetData.get = false;
				speBuffGetData1.get = true;

				charaData.isMaxSpeed = true;
			}
		} else {
			//将技能速度置为0
			if (charaData.nowSkillSpeed > 0) {
				charaData.nowSkillSpeed = 0;
			}
			speBuffGetData.get = false;
			speBuffGetData1.get = false;
			charaData.isMaxSpeed = false;

		}
		charaData.speGetList.Add (speBuffGetData);
		charaData.speGetList.Add (speBuffGetData1);

		AddSpeedBuff (charaData.speGetList);


		// Final speed is (base + skill) times (1 - reduceSpeed/100), floored at 0. 4 + 1 with 20
		// reduction gives 4.
		charaData.moveSpeed = charaData.moveSpeed + charaData.nowSkillSpeed;
		//减少速度的效果
		charaData.moveSpeed = charaData.moveSpeed * (1 - charaData.reduceSpeed / 100f);
		if (charaData.moveSpeed < 0) {
			charaData.moveSpeed = 0;
		}


	}

	/// <summary>
	/// Adds a buff only when absent and removes it only when present, so repeated ticks never
	/// duplicate it.
	/// </summary>
	private void AddSpeedBuff (List<SpeBuffGetData> speGetList)
	{
			for (int i = 0; i < speGetList.Count; i++) {
			if (speGetList [i].get) {
				if (!_buffMgr.IsHasSpeId (speGetList [i].id)) {
					_buffMgr.AddSpeBuff (speGetList [i].id, speGetList [i].effectId);
				}
			} else {
				if (_buffMgr.IsHasSpeId (speGetList [i].id)) {
					_buffMgr.RemoveSpeBuff (speGetList [i].id);
				}
			}
		}
	}




	/**
     * 控制角色移动
     * 控制方式分为摇杆触控和键盘
     */
	private void ControMove (float dt)
	{
		// Cleared each tick, so no input means no horizontal move or crouch.
		moveRotate = 0;
		moveDown = 0;



		_controMoveType = GetMoveControType ();

		switch (_controMoveType) {
		case 1: 
			GetMoveByKey (dt);
			break;
		case 2:
			GetMoveByStick ();
			break;
		}
		//触控 跳跃 筛查完触控再 判断键盘的跳跃按键
		if (moveUp == 0) {
			moveUp = KeyCtrs.GetInstance ().GetMoveUp ();
		}

		// moveUp is zeroed right after, so a jump is consumed in one tick.
		SetMove (moveRotate, moveDown, moveUp);
		//接收一次跳跃后 销毁跳跃
		moveUp = 0;

	}



	/**
     * 控制角色攻击和使用道具
     */
	private void ControAttack ()
	{
		if (KeyCtrs.GetInstance ().GetAttack ()) {
			UseSkillByEquip ();
		}
		if (KeyCtrs.GetInstance ().GetAttackUp ()) {
			UseSkillByPower ();
		}
		if (KeyCtrs.GetInstance ().GetItem ()) {
			UseItem ();
		}
	}

	private int GetMoveControType ()
	{
		// Keyboard movement wins over the stick; with neither, the key path still runs and reads
		// neutral input.
		if (KeyCtrs.GetInstance ().getIsKeyMoving ()) {
			return 1;
		} else if (TouchStickCtrs.GetInstance ().GetIsLeftMove ()) {
			return 2;
		} else {
			return 1;
		}
	}

	private void GetMoveByKey (float dt)
	{
		//移动
		moveRotate = KeyCtrs.GetInstance ().GetKeyMoveRote (dt);
		//判断按键是否有蹲下
		moveDown = KeyCtrs.GetInstance ().GetMoveDown ();
	}

	private void GetMoveByStick ()
	{
		moveVec2Direction = TouchStickCtrs.GetInstance ().GetMoving ();
		moveRotate = 0;
		moveDown = 0;

		// The sideways dead zone is 0, or 0.4 while the stick points down. (0.3, -0.8) gives
		// moveRotate 0 and moveDown 1.
		float can = 0;
			//向下不能倾斜
			if (moveVec2Direction.y < 0) {
			can = 0.4f;
			}

			if (moveVec2Direction.x > can) {
				moveRotate = 1;
			} else if (moveVec2Direction.x < -can) {
				moveRotate = -1;
			}
        	//如果摇杆 在下面 超过0.5就是蹲下
        	if (moveVec2Direction.y < -0.5)
			{
            	moveDown = 1;
        	}
    	}

	public void ControGetItem ()
	{

		Vector2 rangePos;
		rangePos = new Vector2 ();
		rangePos.x = baseObj.transform.position.x;
		rangePos.y = baseObj.transform.position.y;

		if (boxCollider == null) {
			return;
		}
		// The box centre is raised by half the scaled collider height; its size is twice the
		// unscaled collider size.
		rangePos.y += boxCollider.size.y * Mathf.Abs (baseObj.transform.localScale.y) / 2;

		SceneMgr.SetRangeIcon (boxCollider.size.x * 2, boxCollider.size.y * 2, new Vector3 (rangePos.x, rangePos.y, 0), baseObj.transform);


		//取到范围内所有物品

		List<BaseItem> itemList = ItemCtrs.GetInstance().GetNearRangeItem(rangePos,boxCollider.size.x*2,boxCollider.size.y*2);

		List<BaseItem> nowItemList = new List<BaseItem> ();

		//取出 瞬间内可撞到金币的数量
		foreach (BaseItem _item in itemList) {
			if (!lastItem.Contains (_item.itemData.key)) {
				nowItemList.Add (_item);
			}
		}
		if (nowItemList.Count == 0) {
			return;
		}
		//只有自己或者ai能获取金币
		if (isSelfControl || charaData.charaType == SceneObjDefine.charaAi) {
			foreach (BaseItem _item in nowItemList) {
				lastItem.Add (_item.itemData.key);
			}
			GameController.GetInstance().GetItem(charaData.key,nowItemList);
		}
	}
	//按键技能
	public void ControUseSkill ()
	{
		// Returns whenever ToolDefine.isInGame is true.
		if (ToolDefine.isInGame)
			return;
		
		if (_specSkillCtrs == null) {
			return;
		}
		bool isClickTwo = KeyCtrs.GetInstance().IsClickTwo ();
		// Holding the second click keeps skill 1 on; releasing it turns skill 1 off unless
		// isClickArow is set.
		if (isClickTwo) {
			isClickKey = true;
			UseSkill1 (true);
		} else {
			isClickKey = false;
			if (!isClickArow) {
				UseSkill1 (false);
			}
		}
		bool isUseSkill2 = KeyCtrs.GetInstance().IsUseSkill2 ();
		if (isUseSkill2) {
			UseSkillTwo ();
		}
	}



	/**控制使用破冰技能*/
	public void ControlBreak ()
	{
		bool isBreak = KeyCtrs.GetInstance().GetKyeBreak ();
		if (isBreak) {
			
			SendBreakAllFrozen();
		}
	}

	/**请求换枪*/

	public void ControlChange ()
	{
		bool isChange = KeyCtrs.GetInstance ().GetChangeEquip ();
		if (isChange) {
			SendChangeEquip();
		}
	}
	//空中按键使用 云朵技能
	public void UseSkillInSky(){
		EquipData equipData = _equipMgr.GetIsEquip ();
		// Only auto guns fire. Facing is 1 for y rotations under 180, else -1, and the gun fires
		// only if a character is found within the gun's length and width divided by configPercent.
		if (equipData.gunVo.is_auto == 1 && baseObj != null) {
			var dirget = baseObj.transform.rotation.eulerAngles.y;
			int rote = 0; 
			if (dirget < 180) {
				rote = 1;
			} else {
				rote = -1;
			}
			BaseChara findChara = CharaCtrs.GetInstance ().GetLookNearRangeChara (baseObj, equipData.gunVo.length / GmDefine.configPercent, equipData.gunVo.width / GmDefine.configPercent, rote);
			if (findChara != null) {
				UseSkillByEquip ();
			}
		}
	}
		
}
