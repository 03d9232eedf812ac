/*
 * Polls the keyboard once per GlobalTimer update and exposes the result as per-frame flags that
 * movement and combat code read through the getter methods. GetKeyManager clears every flag with
 * ResetKey and sets it again from Input, so a getter only reflects the most recent poll. Left and
 * right presses also drive a double-tap counter that IsClickTwo reads. GetKeyMoveRote merges
 * keyboard keys and FightView.arrow touch buttons into a direction of -1, 0 or +1 and passes it
 * through GetMoveType, which can hold the previous direction for a while after input stops.
 * SetClickFan works on the state GetMoveType leaves behind.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class KeyCtrs  :Singleton<KeyCtrs> {
	/// <summary>
	/// Pressed state per KeyDefine key. Every key the getters read is inserted by ResetKey in the
	/// constructor, so their lookups find an entry.
	/// </summary>
	private Dictionary<KeyCode,bool> _keyList;
	/// <summary>
	/// Last of left or right pressed, matched against the next tap to detect a double tap; reset to
	/// KeyDefine.nullCode once the window lapses with neither key held.
	/// </summary>
	public KeyCode lastKeyDownCode=KeyDefine.nullCode;
	private Vector2 goVec=new Vector2();
	public int clickKeyCount;
	public bool isInCode;
	/// <summary>
	/// Seconds since the first tap of the current tap series. Later taps do not reset it, so every
	/// tap in a series must fall within GmDefine.clickTwoTime of the first.
	/// </summary>
	public float keyDwonLastTime;
	private bool powerKey;
	/// <summary>
	/// Last non-zero direction GetMoveType produced, or one set by SetClickFan; GetMoveType never
	/// sets it back to 0.
	/// </summary>
	public int keepMoveType;
	public float lastMoveTime;
	public BaseChara controlChara;
	public float keepAddSpeedTime;
	public int clickFanCount;
	public bool isKeepAddSpeed;
	private bool startChangeMoveType;
	public bool isPrint;
	/// <summary>
	/// The key table is filled before the subscription, so the getters work at once. The
	/// GlobalTimer instance must exist when this singleton is first built.
	/// </summary>
	public KeyCtrs(){
		this._keyList=new Dictionary<KeyCode,bool>();
		this.keyDwonLastTime=0.0f;
		this.clickKeyCount=0;
		ResetKey();
//		监听
		SingletonMonoBehaviour<GlobalTimer>.Instance.update+=GetKeyManager;
	}
	private void ResetKey(){
		this._keyList[KeyDefine.up]=false;
		this._keyList[KeyDefine.down]=false;
		this._keyList[KeyDefine.left]=false;
		this._keyList[KeyDefine.right]=false;
		this._keyList[KeyDefine.normalAttack]=false;
		this._keyList[KeyDefine.getGoods]=false;
		this._keyList[KeyDefine.jump]=false;
		this._keyList[KeyDefine.skill1]=false;
		this._keyList[KeyDefine.skill2]=false;
		this._keyList[KeyDefine.changeEquip]=false;
		this._keyList[KeyDefine.breakCode]=false;
		powerKey=false;
	}
	/// <summary>
	/// Held keys (directions, skills, break) stay true while down. Jump, pick-up, normal attack and
	/// equip change are true only on the frame they are pressed.
	/// </summary>
	private void GetKeyManager(float dt){
		ResetKey();
		this.isInCode=false;
		if(Input.GetKey(KeyDefine.up)){
			this._keyList[KeyDefine.up]=true;
		}
		if(Input.GetKey(KeyDefine.down)){
			this._keyList[KeyDefine.down]=true;
		}
		if(Input.GetKey(KeyDefine.left)){
			this._keyList[KeyDefine.left]=true;
			this.isInCode=true;
		}
		if(Input.GetKey(KeyDefine.right)){
			this._keyList[KeyDefine.right]=true;
			this.isInCode=true;
		}
		keyDwonLastTime+=dt;
		KeyCode clickKeyCode=KeyDefine.nullCode;
		// If both keys are pressed in the same frame, right wins because it is checked last.
		if(Input.GetKeyDown(KeyDefine.left)){
			clickKeyCode=KeyDefine.left;
		}
		if(Input.GetKeyDown(KeyDefine.right)){
			clickKeyCode=KeyDefine.right;
		}
		if(clickKeyCode!=KeyDefine.nullCode){
			// Example with a window of 0.3: right at t=0 sets the count to 1 and the timer to 0,
			// and right again at t=0.2 makes the count 2. A left press at that point would restart
			// the count at 1.
			if(clickKeyCode==lastKeyDownCode && clickKeyCount>0 && keyDwonLastTime<GmDefine.clickTwoTime){
				clickKeyCount++;
			}else{
				clickKeyCount=1;
				this.keyDwonLastTime=0.0f;
			}
			this.lastKeyDownCode=clickKeyCode;
		}else{
			// With no new press, the tap series expires once the window has passed and neither
			// direction is held.
			if(keyDwonLastTime>GmDefine.clickTwoTime && !isInCode){
				lastKeyDownCode=KeyDefine.nullCode;
			}
		}
		if(Input.GetKeyDown(KeyDefine.jump)){
			this._keyList[KeyDefine.jump]=true;
		}

		if(Input.GetKeyDown(KeyDefine.getGoods)){
			this._keyList[KeyDefine.getGoods]=true;
		}

		if(Input.GetKeyDown(KeyDefine.normalAttack)){
			this._keyList[KeyDefine.normalAttack]=true;
		}
		if(Input.GetKeyUp(KeyDefine.normalAttack)){
			this.powerKey=true;
		}
		if(Input.GetKey(KeyDefine.skill1)){
			this._keyList[KeyDefine.skill1]=true;
		}
		if(Input.GetKey(KeyDefine.skill2)){
			this._keyList[KeyDefine.skill2]=true;
		}
		if(Input.GetKeyDown(KeyDefine.changeEquip)){
			this._keyList[KeyDefine.changeEquip]=true;
		}
		if(Input.GetKey(KeyDefine.breakCode)){
			this._keyList[KeyDefine.breakCode]=true;
		}
		if(Input.GetKeyDown(KeyCode.F3)){
			isPrint=!isPrint;
		}
	}
	/// <summary>
	/// Up is not counted as movement, but any true touch arrow is.
	/// </summary>
	public bool getIsKeyMoving(){
		if(this._keyList[KeyDefine.down]){
			return true;
		}
		if(this._keyList[KeyDefine.left]){
			return true;
		}
		if(this._keyList[KeyDefine.right]){
			return true;
		}
		foreach (bool isDown in FightView.arrow.Values){
			if(isDown){
				return true;
			}
		}
		return false;
	}
//	键盘移动切换
	public int GetKeyMoveRote(float dt){
		// GetMoveType dereferences controlChara.charaData, so this check has to come first.
		if(!IsHasContro()){
			return 0;
		}
		int keyMoveType=0;
		// Left wins over right when both are active. The down_l and down_r touch buttons also
		// count as horizontal input.
		if(this._keyList[KeyDefine.left]||FightView.arrow[BtnDefine.left]||FightView.arrow[BtnDefine.down_l]){
			keyMoveType--;
		}else if(this._keyList[KeyDefine.right]||FightView.arrow[BtnDefine.right]||FightView.arrow[BtnDefine.down_r]){
			keyMoveType++;
		}
		int getType=GetMoveType(keyMoveType,dt);
		return getType;
	}
	/// <summary>
	/// Acts only while the last GetMoveType call set isKeepAddSpeed; otherwise it resets the count
	/// and returns false. Each rotate that differs from the character's moveRotateSc is counted and
	/// restarts the hold timer, while a matching one resets the count. On the second differing
	/// call, rotate becomes the kept direction and the pending change ends.
	/// </summary>
	public bool SetClickFan(int rotate){
		bool isAddSpeed=false;
		if(isKeepAddSpeed){
			if(rotate!=controlChara.moveRotateSc){
				clickFanCount++;
				this.keepAddSpeedTime=0.0f;
			}else{
				clickFanCount=0;
			}
			isAddSpeed=true;
		}else{
			clickFanCount=0;
		}

		if(clickFanCount>=2){
			keepMoveType=rotate;
			clickFanCount=0;
			startChangeMoveType=false;
		}
		return isAddSpeed;
	}
//	键盘移动切换
	private int GetMoveType(int keyMoveType,float dt){
		int outType=keyMoveType;
		// Cleared on each call, so SetClickFan only ever sees the flag from the latest call.
		isKeepAddSpeed=false;
		this.keepAddSpeedTime+=dt;
		this.lastMoveTime+=dt;
		if(controlChara.charaData.addSkillSpeed>0.0f){
			if(keepMoveType!=0){
				if(keyMoveType!=keepMoveType){
					this.startChangeMoveType=true;
				}else if(!startChangeMoveType){
					this.keepAddSpeedTime=0.0f;
				}
				if(startChangeMoveType){
					if(keepAddSpeedTime>GmDefine.songshouAddSpeedCd){
						controlChara.UseSkill1(false);
						this.startChangeMoveType=false;
					}else{
						outType=keepMoveType;
						isKeepAddSpeed=true;
					}
				}
			}
		}else{
			if(keepMoveType!=0){
				if(keyMoveType==0){
					if(lastMoveTime<GmDefine.songshouCd){
						outType=keepMoveType;
					}
				}else{
					this.lastMoveTime=0.0f;
				}
			}
		}
		if(outType!=0){
			this.keepMoveType=outType;
		}
		return outType;
	}
	private void JudgeAddSpeed(int keyMoveType,float dt){
		if(keyMoveType==0 && controlChara.charaData.addSkillSpeed>0.0f){
			this.keepAddSpeedTime+=dt;
			if(keepAddSpeedTime>GmDefine.songshouCd){
				controlChara.UseSkill1(false);
			}
		}else{
			this.keepAddSpeedTime=0.0f;
		}
	}
	public bool IsHasContro()
	{
		if(controlChara==null || controlChara.charaData==null){
			// Looks up the local player's character by its own id. The as-cast yields null if the
			// object is not a PlayerChara, and the next check catches that.
			controlChara=Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine,Singleton<SelfModel>.GetInstance().GetMyId()) as PlayerChara;
		}
		if(controlChara==null || controlChara.charaData==null){
			return false;
		}
		return true;
	}
	public int GetMoveDown(){
		// The keyboard down key is only checked once FightView.arrow has entries.
		if(FightView.arrow.Values.Count==0){
			return 0;
		}
		if(this._keyList[KeyDefine.down]||FightView.arrow[BtnDefine.down]||FightView.arrow[BtnDefine.down_l]||FightView.arrow[BtnDefine.down_r]){
			return 1;
		}
		return 0;
	}
	public int GetMoveUp(){
		if(this._keyList[KeyDefine.jump]){
			return 1;
		}
		return 0;
	}
	public bool GetAttack(){
		if(this._keyList[KeyDefine.normalAttack]){
			return true;
		}
		return false;
	}
	/// <summary>
	/// True only on the poll in which normal attack was released.
	/// </summary>
	public bool GetAttackUp(){
		return powerKey;
	}
	public bool GetItem(){
		if(this._keyList[KeyDefine.getGoods]){
			return true;
		}
		return false;
	}
	public bool IsUseSkill1(){
		if(this._keyList[KeyDefine.skill1])
		{
			return true;
		}
		return false;
	}
	public bool IsUseSkill2(){
		if(this._keyList[KeyDefine.skill2]){
			return true;
		}
		return false;
	}
	public bool IsClickTwo()
	{
		// Stays true as long as lastKeyDownCode is kept, which includes holding a direction past
		// the window.
		if(lastKeyDownCode!=KeyDefine.nullCode && clickKeyCount>1)
		{
			return true;
		}
		return false;
	}
	public bool GetKyeBreak()
	{
		if(this._keyList[KeyDefine.breakCode])
		{
			return true;
		}
		return false;
	}
	public bool GetChangeEquip(){
		if(this._keyList[KeyDefine.changeEquip])
		{
			return true;
		}
		return false;
	}
	public void Print(string name){
		if(isPrint){
			Debug.Log(name);
		}
	}
}
