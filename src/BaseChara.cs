/*
 * Runs one networked platformer character. It loads the character's object from a URL, wires up
 * skill, buff and equip managers, and on each physics tick probes for ground and ceiling
 * colliders, builds horizontal and vertical velocity from platform types, knockback and frozen
 * states, moves the object and reports its position to GameController. The local player's own
 * character, AI characters and monsters send position, flip, jump and skill messages. Other
 * characters are driven by RefreshPos and RefreshRotate, with SetTongbu walking them toward the
 * last reported x. OnTick advances the frozen, hurt, death-respawn and visibility timers, and
 * FixTick runs the collision probes before moveTo so that nowObj and m_InGrounded are current when
 * the move is applied.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;
/// <summary>
/// 角色类
/// </summary>
public class BaseChara : BaseObj
{
	public bool isSelfControl = false;
	public bool isSelfTeam = false;
	protected int actionType;
	protected LayerMask m_WhatIsGround = -513;
	protected LayerMask m_WhatIslider = 2048;
	/// <summary>
	/// Starting value only: CliderGroud recomputes it every FixTick, and moveTo uses it as the
	/// upper tolerance when deciding whether the character has landed.
	/// </summary>
	protected float k_GroundedRadius = 0.2f;
	/// <summary>
	/// Recomputed every FixTick by CliderCeil; GetLiderObj reuses the last value for its head
	/// probe.
	/// </summary>
	protected float k_CeilingRadius = 0.2f;

	protected bool m_FacingRight = true;
	protected Vector3 moveDirection;
	protected Vector2 moveVec2Direction;
	public CharaData charaData;
	public CharaAction _action;
	public SkillCtrs _skillMgr;
	public SpecialSkillCtrs _specSkillCtrs;
	public BuffCtrs _buffMgr;
	public EquipCtrs _equipMgr;
	public SkeletonAnimation anim;
	public Animator _animator;

	protected Transform m_GroundCheck;
	/// <summary>
	/// True when the ground probe touched any collider other than the character's own object this
	/// tick.
	/// </summary>
	protected bool m_Collider;
	/// <summary>
	/// Set by moveTo on landing and by GoBack at the floor; cleared by moveTo whenever the landing
	/// test fails and by RefreshPos when dropping through a platform.
	/// </summary>
	public bool m_InGrounded;
	protected Transform m_CeilingCheck;
	protected bool m_CeilCollider;
	/// <summary>
	/// Jump allowance: SetMove sends a jump only while this is 1 and decrements it; moveTo restores
	/// it to 1 on landing unless a sent jump is still waiting for its echo (isSendJump).
	/// </summary>
	public int Jcount = 1;
	public BoxCollider boxCollider;

	protected bool isGoUp = false;
	protected bool isGoDown = false;
	/// <summary>
	/// Vertical speed in units per second, positive upward; gravity in moveTo lowers it and clamps
	/// it at -GmDefine.maxSpeed.
	/// </summary>
	protected float runUpSpeed = 0;
	/// <summary>
	/// Horizontal speed applied in the last Move; ice platforms carry it over as momentum, and
	/// JudgeClider uses its sign to aim jump pads.
	/// </summary>
	protected float runLastXSpeed = 0;
	/// <summary>
	/// Horizontal input sign, multiplied by moveSpeed; set from RefreshPos and forced to 0 on death
	/// or by ClearDeadInfo.
	/// </summary>
	public int moveRotateSc = 0;
	protected int moveDownSc = 0;
	protected int moveUpSc = 0;
	/// <summary>
	/// nowObj is the collider chosen by CliderGroud this tick; lastObj is the one the character
	/// last landed on, and moveTo snaps straight onto the surface while both are the same object.
	/// </summary>
	public GameObject nowObj;
	protected GameObject lastObj;
	protected GameObject downObj;

	protected Transform bodyObj;
	public Transform effectParent;
	/// <summary>
	/// Knockback state: while rigor is true the character is pushed at rigorSpeed * rigorRote for
	/// rigorCdTime seconds, then rigorReduce lets rigorSpeed decay at GmDefine.rigorGri per second.
	/// </summary>
	protected bool rigor = false;
	protected bool rigorReduce = false;
	protected float rigorSpeed = 0;
	protected float rigorCdTime = 0;
	protected float rigorLastTime = 0;
	protected float rigorRote = 0;
	/// <summary>
	/// Voice throttle: PlayAudio sets isPlayAudio, CharaAudioUpdate clears it after
	/// AudioDefine.audioCdTime, and while pauseAudio is true PlayAudio returns at once.
	/// </summary>
	protected bool isPlayAudio = false;
	protected float audioTime = 0;
	protected bool pauseAudio = true;

	/// <summary>
	/// Previous and current jump pad, portal and button objects; JudgeClider compares them so each
	/// one fires only on the first tick of contact.
	/// </summary>
	protected GameObject isJumpLastObj;
	protected GameObject isJumpNowObj;
	protected BasePlatObj isPartolLastObj;
	protected BasePlatObj isPartolNowObj;

	protected GameObject isButtonLastObj;
	protected GameObject isButtonNowObj;
	public GameObject sliderObj;
	protected BasePlatObj isMudPlat = null;
	/// <summary>
	/// Catch-up target for characters moved by messages: isGoTruePos is 1 to walk right toward
	/// truePos.x, -1 to walk left, 0 for none.
	/// </summary>
	protected Vector2 truePos;
	protected int isGoTruePos = 0;

	/// <summary>
	/// Set when a jump is sent; cleared when the jump echo arrives in RefreshPos or after 3 seconds
	/// in OnTickDelay, and while set a landing does not restore Jcount.
	/// </summary>
	protected bool isSendJump = false;
	protected float sendJumpLast = 0;
	public int AddSpeedRotate = 0;
	public float deadTime = 0;
	/// <summary>
	/// Countdown until the next periodic posXY broadcast in Move.
	/// </summary>
	private float lastPosTime;
	/// <summary>
	/// 技能有cd
	/// </summary>
	public float useSkill1Cd = GmDefine.seatSkill1Cd;
	/// <summary>
	/// Starts equal to the cooldown so UseSkill1 is allowed on the first try; OnTickDelay adds dt
	/// to this and to sendSkill1Time each tick.
	/// </summary>
	public float useSkillLastTime = GmDefine.seatSkill1Cd;
	public float sendSkill1Time = GmDefine.sendSkillCd;

	/// <summary>
	/// addData must be a CharaData: the object URL is read from it, and CallBackData, which works
	/// on baseObj, is handed to AddObjByUrl to finish setup.
	/// </summary>
	public void InitAllData(BaseData addData)
	{
		charaData = addData as CharaData;
		baseData = addData;
		RefreshInfos();
		AddObjByUrl(charaData.url, CallBackData);
	}
	private void RefreshInfos()
	{
		// Marks the local player's own character by matching its key with the SelfModel id and
		// copies its zhenying into PlayerData.
		if (charaData.key == Singleton<SelfModel>.GetInstance().GetMyId())
		{
			isSelfControl = true;
			pauseAudio = true;
			Singleton<SelfModel>.GetInstance().PlayerData.zhenying = charaData.zhenying;
            LoadingView.SetInitScene(false);
		}
	}
    /// <summary>
    /// While this static stays true, RefreshMaterial returns at once and no materials are loaded.
    /// </summary>
    public static bool d2 = true;
	private void RefreshMaterial()
	{
        if (d2) return;
		// The face material follows the dead state; the body material depends on whether the
		// character is the player's own or in the same zhenying. The list order matters because
		// lcb assigns the materials in the same order.
		string faceMater = charaData.isDead ? Mater.face_die : Mater.face_normal;
		string bodyMater = (charaData.key == Singleton<SelfModel>.GetInstance().GetMyId() || isMyZhenying()) ? Mater.body_self : Mater.body_other;
		List<string> urlList = new List<string>();
		urlList.Add(UrlConst.getMaterialsUrl(bodyMater));
		urlList.Add(UrlConst.getMaterialsUrl(faceMater));
		ResMgr.LoadList(urlList, lcb);
	}
	private void lcb(List<LoaderInfo> list)
	{
		// Builds the material array in loaded order and puts it on the SkinnedMeshRenderer of the
		// child named "nvjing", so index 0 is the body material and index 1 the face material.
		Material[] material = new Material[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			material[i] = list[i].asset as Material;
		}
		this.baseObj.transform.Find("nvjing").GetComponent<SkinnedMeshRenderer>().materials = material;
	}
    //加载角色	
    private void CallBackData()
	{
		RefreshMaterial();

		// Order matters: the collider is enabled and the subclass hook runs before InitObjData
		// creates the managers, and the minimap marker is added last, from the loaded object's
		// position.
		baseObj.GetComponent<BoxCollider>().enabled = true;
		InitCharaData();
		InitObjData();
		AddMiniMap();
	}

	/// <summary>
	/// Caches child transforms and components of baseObj and builds the four managers before
	/// InitBuff, InitEquip and InitSkill use them; setLv reads _equipMgr, so it must come after.
	/// </summary>
	public void InitObjData()
	{
		_animator = baseObj.GetComponent<Animator>();
		var carlo = baseObj.transform.Find("body");
		if (carlo != null)
			anim = carlo.GetComponent<SkeletonAnimation>();
		_action = new CharaAction(this);
		actionType = ActionType.idle;
		moveDirection = Vector3.zero;
		m_GroundCheck = baseObj.transform.Find("GroundCheck");
		m_CeilingCheck = baseObj.transform.Find("CeilingCheck");
		bodyObj = baseObj.transform.Find("body");
		effectParent = baseObj.transform.Find("effect");
		boxCollider = baseObj.GetComponent<BoxCollider>();

		_skillMgr = new SkillCtrs(this);
		_specSkillCtrs = new SpecialSkillCtrs(this);
		_buffMgr = new BuffCtrs(this);
		_equipMgr = new EquipCtrs(this);
		InitBuff();
		InitEquip();
		InitSkill();
		baseObj.SetActive(true);
		if (charaData != null)
		{
			// Both branches apply the same flipRotate, so the stored facing is applied only when
			// zhenying is blue or red.
			if (charaData.zhenying == ZhenyingDefine.blue)
				ChangeFlip(charaData.flipRotate);
			else if (charaData.zhenying == ZhenyingDefine.red)
				ChangeFlip(charaData.flipRotate);
		}
		setLv(charaData.lv);
		if (isSelf)
			SoundMgr.PlayAudio(AudioDefine.audionStart);
	}
	/// <summary>
	/// Scales the object by roleVo.size / 100 (size 120 gives 1.2). For the player's own character,
	/// the camera, the backObj5 scale and playerAudioLength scale by roleVo.camera / 100; camera
	/// 150 gives a camera size 1.5 times larger and a length of 11 * 1.5 = 16.5.
	/// </summary>
	public void setLv(int lv)
	{
		this.charaData.udpateLv(lv);
		int itemId = this._equipMgr._isEquipData.itemId;
		this.baseObj.transform.localScale = Vector3.one * (float)this.charaData.roleVo.size / 100f;
		if (this.charaData.key == Singleton<SelfModel>.GetInstance().GetMyId())
		{
			AudioDefine.playerAudioLength = 11f * (float)this.charaData.roleVo.camera / 100f;
			SceneCtrs.changeCameraSize(SceneCtrs.cameraSize * (float)this.charaData.roleVo.camera / 100f);
			SceneCtrs.backObj5.transform.localScale = Vector3.one * (float)this.charaData.roleVo.camera / 100f;
		}
	}
	/// <summary>
	/// The marker colour is chosen in the order own, same zhenying, enemy; the returned key is kept
	/// in minimapKey so that ClearDeadInfo can remove it.
	/// </summary>
	private void AddMiniMap()
	{
		string pic = "player1";
		Vector3 color;
		color = new Vector3();
		if (charaData == null)
			return;
		if (isSelfControl)
		{
			color = DiffColor.myColor;
		}
		else if (isMyZhenying())
		{
			color = DiffColor.myTeamColor;
		}
		else
		{
			color = DiffColor.direnColor;
		}
		this.minimapKey = Singleton<MiniMapModel>.GetInstance().AddMiniMap(SceneObjDefine.charaDefine, pic, this.baseObj.transform.position.x, this.baseObj.transform.position.y, color);
	}
	private void InitSkill()
	{
		if (charaData._skillList == null)
			return;
		for (int i = 0; i < charaData._skillList.Count; i++)
		{
			this._skillMgr.AddSkill(charaData._skillList[i]);
		}
	}
	private void InitBuff()
	{
		if (charaData._buffList == null)
			return;
		for (int i = 0; i < charaData._buffList.Count; i++)
		{
			// Buffs from the saved data are added with killerId -1 and skill id 1202, the same
			// defaults that AddBuff uses.
			this._buffMgr.AddBuff(charaData._buffList[i].buffId, -1, 1202);
		}
	}
	private void InitEquip()
	{
		if (charaData._equipList == null)
			return;
		for (int i = 0; i < charaData._equipList.Count; i++)
		{
			this._equipMgr.AddEquip(charaData._equipList[i]);
		}
		// Marks an equip as active only after every saved equip has been added.
		this._equipMgr.SetIsEquip(true);
	}
	/// <summary>
	/// Empty hooks for subclasses: InitCharaData runs once from CallBackData, and OnCharaTick runs
	/// every OnTick.
	/// </summary>
	protected virtual void InitCharaData()
	{
	}
	protected virtual void OnCharaTick(float dt)
	{
	}
	/// <summary>
	/// Does nothing once ClearData has set charaData to null. Otherwise it advances the data, then
	/// the frozen timers, the subclass hook, hurt, death-respawn and visibility, in that order.
	/// </summary>
	protected override void OnTick(float dt)
	{
		if (charaData == null)
			return;
		charaData.Update(dt);
		OnTickDelay(dt);
		OnCharaTick(dt);
		OnHurtTick(dt);
		OnDeadTick(dt);
		OnHideTick(dt);
	}
	/// <summary>
	/// JudgeClider runs before CliderGroud, so the pad and button objects it sees come from the
	/// previous tick's probe, while moveTo uses the fresh nowObj. A dead character still falls and
	/// keeps its flip but skips the action, audio and minimap updates.
	/// </summary>
	protected override void FixTick(float dt)
	{
		JudgeClider(dt);
		CliderGroud(dt);
		CliderCeil(dt);
		moveTo(dt);
		ChangeFlip(charaData.flipRotate);
		if (charaData.isDead == true)
		{
			return;
		}
		_action.update(dt);
		_action.SetActionByType(actionType, false);
		CharaAudioUpdate(dt);
		RefreshMiniMapPos();
	}
	protected override void ClearData()
	{
		// ClearDeadInfo must run before charaData is nulled, because BreakAllfrozen writes frozen
		// fields on charaData.
		ClearDeadInfo();
		charaData = null;
		if (_skillMgr != null)
		{
			_skillMgr.DestroyEffect();
		}
		if (_equipMgr != null)
		{
			_equipMgr.AddTempObj();
		}
	}
	/// <summary>
	/// Respawn timer: in team battles a non-monster respawns after SelfModel.teamSelectTime and
	/// monsters are never respawned; otherwise players wait ConfigDefine.deadCd and monsters
	/// monsterDeadCd. deadTime is reset to 0 on respawn and dt is still added afterwards on that
	/// same tick.
	/// </summary>
	protected void OnDeadTick(float dt)
	{
		if (charaData != null && charaData.isDead == true)
		{
			if (Singleton<GameController>.GetInstance().IsTeamBattle())
			{
				if (deadTime >= Singleton<SelfModel>.GetInstance().teamSelectTime && charaData.charaType != SceneObjDefine.charaMonster)
				{
					Singleton<CharaCtrs>.GetInstance().ReBorn(charaData);
					deadTime = 0;
				}
			}
			else
			{
				if (deadTime >= ConfigDefine.deadCd && charaData.charaType != SceneObjDefine.charaMonster)
				{
					Singleton<CharaCtrs>.GetInstance().ReBorn(charaData);
					deadTime = 0;
				}
				else if (deadTime >= ConfigDefine.monsterDeadCd && charaData.charaType == SceneObjDefine.charaMonster)
				{
					Singleton<CharaCtrs>.GetInstance().ReBorn(charaData);
					deadTime = 0;
				}
			}
			deadTime = deadTime + dt;
		}
	}
	protected void OnHurtTick(float dt)
	{
		if (charaData != null && charaData.isHurt == true)
		{
			// The hurt state lasts until isHurtLastTime reaches isHurtCdTime; on the next tick
			// ResetHurtInfo ends it.
			if (charaData.isHurtCdTime > charaData.isHurtLastTime)
			{
				charaData.isHurtLastTime += dt;
			}
			else
			{
				charaData.ResetHurtInfo(false);
			}
		}
	}
	/// <summary>
	/// Skipped during IsGuid. The player's own equip object is always shown; other characters show
	/// theirs only inside the camera range widened by 3 units beyond the audio length and width.
	/// </summary>
	protected void OnHideTick(float dt)
	{
		if (this.baseObj == null)
		{
			return;
		}
		if (Singleton<GameController>.GetInstance().IsGuid())
		{
			return;
		}
		if (isSelfControl)
		{
			if (_equipMgr.equipObj != null)
				_equipMgr.SetEquipObjVis(true);
			return;
		}
		bool isInRange = Singleton<CharaCtrs>.GetInstance().IsInCamRange(this.baseObj, AudioDefine.playerAudioLength + 3f, AudioDefine.playerAudioWidth + 3f);
		if (isInRange == true)
		{
			if (_equipMgr.equipObj != null)
				_equipMgr.SetEquipObjVis(true);
		}
		else
		{
			if (_equipMgr.equipObj != null)
				_equipMgr.SetEquipObjVis(false);
		}
	}
	/// <summary>
	/// 移动
	/// </summary>
	/// <param name="dt"></param>
	private void moveTo(float dt)
	{
		// Each tick this picks one of three outcomes: a direct snap onto the same surface, a
		// landing on a newly found surface, or a free fall under gravity. Every path ends in Move.
		float moveZ = SceneObjPosDefine.chara;
		if (isSelfControl)
			moveZ = SceneObjPosDefine.isMy;
		// Touching a slider ceiling while rising cancels the upward speed, so the fall starts on
		// this tick.
		if (m_CeilCollider && runUpSpeed > 0)
		{
			runUpSpeed = 0;
		}
		// Fast path while the character is still standing on the object it landed on: snap to the
		// top face, which is the centre y plus half the collider height (height 1 at y 2 gives
		// 2.5).
		if (m_Collider == true && m_InGrounded == true && runUpSpeed == 0 && lastObj == nowObj)
		{
			float playerPosY = ((BoxCollider)nowObj.GetComponent<BoxCollider>()).bounds.size.y / 2 + nowObj.transform.position.y;
			baseObj.transform.position = new Vector3(baseObj.transform.position.x, playerPosY, moveZ);
			this.Move(dt);
			return;
		}
		// Airborne until the landing test below succeeds.
		m_InGrounded = false;

		// Landing is only checked when not rising. The feet must be within 0.05 below the top face
		// and k_GroundedRadius above it; a slider-tagged object also accepts 0.3 below the top
		// face when x lies inside its width.
		if (m_Collider == true && runUpSpeed <= 0)
		{
			float playerPosY = ((BoxCollider)nowObj.GetComponent<BoxCollider>()).bounds.size.y / 2 + nowObj.transform.position.y;
			float sliderLeft = -((BoxCollider)nowObj.GetComponent<BoxCollider>()).bounds.size.x / 2 + nowObj.transform.position.x;
			float sliderRight = ((BoxCollider)nowObj.GetComponent<BoxCollider>()).bounds.size.x / 2 + nowObj.transform.position.x;
			if ((baseObj.transform.position.y >= playerPosY - 0.05f && baseObj.transform.position.y <= playerPosY + k_GroundedRadius) || (nowObj.tag == TagDefine.slider && baseObj.transform.position.y >= playerPosY - 0.3f && baseObj.transform.position.y <= playerPosY + k_GroundedRadius && baseObj.transform.position.x >= sliderLeft && baseObj.transform.position.x <= sliderRight))
			{
				runUpSpeed = 0;
				charaData.ResetOtherInfo();
				m_InGrounded = true;
				lastObj = nowObj;
				baseObj.transform.position = new Vector3(baseObj.transform.position.x, playerPosY, moveZ);
				this.Move(dt);
				// Restores the single jump on landing, except while a sent jump is still waiting
				// for its echo.
				if (Jcount < 1 && !isSendJump)
					Jcount = 1;
				return;
			}
		}

		// Gravity: for example runUpSpeed 2, jumpGri 20 and dt 0.02 give 2 - 0.4 = 1.6. Once the
		// speed reaches -maxSpeed it is held there.
		if (runUpSpeed > -GmDefine.maxSpeed)
			runUpSpeed = runUpSpeed - GmDefine.jumpGri * dt;
		else
		{
			runUpSpeed = -GmDefine.maxSpeed;
		}
		this.Move(dt);
	}
	//移动
	public void Move(float dt)
	{
		float addX = 0;
		if (charaData == null)
			return;
		if (charaData.isDead == true)
		{
			moveRotateSc = 0;
		}
		// While the vertical move is frozen, vertical speed is zeroed on every Move call.
		if (GetMoveYControl() == true)
		{
			runUpSpeed = 0;
		}
		if (charaData.frozen_shunyi == true)
		{
			float shunyiSpeed = charaData.frozen_shunyiDirY;
			float shunyiSpeedx = charaData.frozen_shunyiDirX;
			// Facing counts as positive when the y rotation is strictly between 0 and 180, which
			// Flip produces as 90 for a positive state. A dash direction of 0 to 180 pushes
			// forward along that facing and any other pushes backward; the vertical speed is
			// replaced by the dash's vertical part.
			if (charaData.frozen_shunyiDir >= 0 && charaData.frozen_shunyiDir <= 180)
			{
				if (baseObj.transform.localRotation.eulerAngles.y > 0 && baseObj.transform.localRotation.eulerAngles.y < 180)
				{
					addX = addX + Mathf.Abs(shunyiSpeedx);
				}
				else
				{
					addX = addX - Mathf.Abs(shunyiSpeedx);
				}
			}
			else
			{
				if (baseObj.transform.localRotation.eulerAngles.y > 0 && baseObj.transform.localRotation.eulerAngles.y < 180)
				{
					addX = addX - Mathf.Abs(shunyiSpeedx);
				}
				else
				{
					addX = addX + Mathf.Abs(shunyiSpeedx);
				}
			}
			runUpSpeed = shunyiSpeed;
		}
		// During knockback, input is ignored and only the push is added; once rigorCdTime has
		// passed, the decay phase starts on the next call.
		if (rigor == true)
		{
			addX = addX + (rigorSpeed * rigorRote);
			rigorLastTime = rigorLastTime + dt;
			if (rigorLastTime > rigorCdTime)
			{
				rigorReduce = true;
				rigor = false;
			}
		}
		else if (rigorReduce == true)
		{
			// Decay phase: if input and push point the same way and together reach moveSpeed, only
			// the input speed is used. With moveSpeed 5, input 1, rigorSpeed 2 and rigorRote 1 the
			// total is 7, so it is capped to 5; with rigorRote -1 the result is 5 - 2 = 3.
			rigorSpeed = rigorSpeed - dt * GmDefine.rigorGri;
			if (rigorSpeed <= 0)
			{
				// On the tick the push decays to zero or below, the normal platform-adjusted input
				// speed is used instead.
				rigorReduce = false;
				addX = addX + this.GetCliderMoveRotate(moveRotateSc, dt);
			}
			else
			{
				var moveAllSpeed = charaData.moveSpeed * moveRotateSc + rigorSpeed * rigorRote;
				if (moveRotateSc * rigorRote > 0 && Mathf.Abs(moveAllSpeed) >= charaData.moveSpeed)
				{
					addX = addX + (charaData.moveSpeed * moveRotateSc);
				}
				else
				{
					addX = addX + (charaData.moveSpeed * moveRotateSc + rigorSpeed * rigorRote);
				}
			}
		}

		else
		{
			addX = addX + this.GetCliderMoveRotate(moveRotateSc, dt);
		}
		// Standing on a horizontally moving platform adds its velocity, moveRotate * parm1.
		addX = GetAddPlatSpeed(addX, 1);
		{
			// A slider beside or at head height blocks movement toward its centre, while movement
			// away from it is kept.
			sliderObj = GetLiderObj();
			if (sliderObj != null)
			{
				if (baseObj.transform.position.x > sliderObj.transform.position.x && addX < 0)
				{
					addX = 0;
				}
				else if (baseObj.transform.position.x < sliderObj.transform.position.x && addX > 0)
				{
					addX = 0;
				}
			}
		}
		// Animation priority: idle or run from input, then up or down from vertical speed, and the
		// stunned state overrides both.
		if (moveRotateSc == 0 && charaData.isDead == false)
		{
			actionType = ActionType.idle;
		}
		else if (charaData.isDead == false)
		{
			actionType = ActionType.run;
		}
		if (runUpSpeed > 0 && !charaData.isDead)
		{
			actionType = ActionType.up;
		}
		else if (runUpSpeed < 0 && charaData.isDead == false)
		{
			actionType = ActionType.down;
		}
		if (GetNoControl() == true)
		{
			actionType = ActionType.yun;
		}
		runLastXSpeed = addX;
		Vector3 dir = new Vector3(addX, runUpSpeed, 0);
		dir = SetTongbu(dir);
		baseObj.transform.position = baseObj.transform.position + dir * dt;
		GoBack();
		// The player's own character, AI characters and monsters broadcast an absolute position
		// every GmDefine.posTime / 10 seconds.
		lastPosTime -= dt;
		if (isSelfControl || charaData.charaType == SceneObjDefine.charaAi || charaData.charaType == SceneObjDefine.charaMonster)
			if (lastPosTime <= 0)
			{
				lastPosTime = GmDefine.posTime / 10;
				SendPosChange(charaData.key, baseObj.transform.position.x, baseObj.transform.position.y, 0, UpDownType.posXY);
			}
	}
	//通过判断
	private Vector3 SetTongbu(Vector3 v)
	{
		float xSpeed = v.x;
		if (!IsNoControl())
		{
			return v;
		}
		if (xSpeed == 0 && isGoTruePos != 0)
		{
			if (truePos.x < baseObj.transform.position.x && isGoTruePos == 1)
			{
				isGoTruePos = 0;
			}
			else if (truePos.x > baseObj.transform.position.x && isGoTruePos == -1)
			{
				isGoTruePos = 0;
			}
			else
			{
				if (isGoTruePos == 1)
					xSpeed = charaData.moveSpeed;
				else
					xSpeed = -charaData.moveSpeed;
				v = new Vector3(xSpeed, runUpSpeed, 0);
				if (actionType == ActionType.idle)
				{
					actionType = ActionType.run;
				}
				return v;
			}
		}
		else
		{
			isGoTruePos = 0;
		}
		return v;
	}
	/// <summary>
	/// 在空中的移动速度
	/// </summary>
	/// <param name="moveRotate"></param>
	/// <param name="dt"></param>
	/// <returns></returns>
	private float GetCliderMoveRotate(int moveRotate, float dt)
	{
		float speed = 0;
		if (nowObj == null || m_InGrounded == false)
		{
			if (lastObj != null)
			{
				BasePlatObj plat = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, lastObj) as BasePlatObj;
				if (plat != null && plat.platData != null)
				{
					if (plat.platData.platVo.type == PlatDefine.iceType)
					{
						return runLastXSpeed;
					}
					else if (plat.platData.platVo.type == PlatDefine.mudType)
					{
						speed = charaData.moveSpeed * moveRotate;
						speed = speed * plat.platData.platVo.parm1 / 10000f;
						return speed;
					}
				}
			}
			return charaData.moveSpeed * moveRotate;
		}

		BasePlatObj platObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, nowObj) as BasePlatObj;
		if (platObj == null || platObj.platData == null)
		{
			return charaData.moveSpeed * moveRotate;
		}
		else
		{
			if (platObj.platData.platVo.type == PlatDefine.iceType)
			{
				float addSpeed = platObj.platData.platVo.parm1;
				// Coasting on ice with no input: runLastXSpeed 3, parm1 10 and dt 0.1 give 2, and
				// the speed is clamped so it never crosses zero.
				if (moveRotate == 0)
				{
					if (runLastXSpeed > 0)
					{
						speed = runLastXSpeed - addSpeed * dt;
						if (speed < 0)
							speed = 0;
					}
					else if (runLastXSpeed < 0)
					{
						speed = runLastXSpeed + addSpeed * dt;
						if (speed > 0)
							speed = 0;
					}
				}
				else
				{
					// Accelerating on ice adds parm1 * dt in the input direction and clamps the
					// result to plus or minus moveSpeed.
					speed = runLastXSpeed + addSpeed * dt * moveRotate;
					if (speed > charaData.moveSpeed)
					{
						speed = charaData.moveSpeed;
					}
					else if (speed < -charaData.moveSpeed)
					{
						speed = -charaData.moveSpeed;
					}
				}
				return speed;
			}
			else if (platObj.platData.platVo.type == PlatDefine.mudType)
			{
				speed = charaData.moveSpeed * moveRotate;
				speed = speed * platObj.platData.platVo.parm1 / 10000f;
				return speed;
			}
			else
			{
				return charaData.moveSpeed * moveRotate;
			}
		}
	}
	/// <summary>
	/// 跳跃上升力度
	/// </summary>
	/// <param name="upSpeed"></param>
	/// <returns></returns>
	private float GetCliderUp(float upSpeed, int type = 1)
	{
		float speed = upSpeed;
		if (type == 2)
		{
			if (isMudPlat == null || isMudPlat.platData == null)
			{
				return speed;
			}
			else
			{
				speed = speed * isMudPlat.platData.platVo.parm2 / 10000f;
				return speed;
			}
		}
		isMudPlat = null;
		if (nowObj == null || m_InGrounded == false)
		{
			return speed;
		}
		BasePlatObj platObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, nowObj) as BasePlatObj;

		if (platObj == null || platObj.platData == null)
		{
			return speed;
		}
		else
		{
			if (platObj.platData.platVo.type == PlatDefine.mudType)
			{
				speed = speed * platObj.platData.platVo.parm2 / 10000f;
				isMudPlat = platObj;
				return speed;
			}
			else
			{
				return speed;
			}
		}
	}
	/// <summary>
	/// 台子有变化的
	/// </summary>
	/// <param name="xSpeed"></param>
	/// <param name="speedType"></param>
	/// <returns></returns>
	private float GetAddPlatSpeed(float xSpeed, int speedType)
	{
		float speed = xSpeed;
		if (nowObj == null || m_InGrounded == false)
		{
			return speed;
		}
		BasePlatObj platObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, nowObj) as BasePlatObj;

		if (platObj == null || platObj.platData == null)
		{
			return speed;
		}
		else
		{
			if (platObj.platData.platVo.type == PlatDefine.moveXType && speedType == 1)
			{
				speed = speed + (platObj.moveRotate * platObj.platData.platVo.parm1);
			}
			else if (platObj.platData.platVo.type == PlatDefine.moveYType && speedType == 2)
			{
				speed = speed + (platObj.moveRotate * platObj.platData.platVo.parm1);
			}

			return speed;
		}
	}
	/// <summary>
	/// Returns the vertically moving platform the character stands on, or null; CliderGroud uses it
	/// to widen its probe.
	/// </summary>
	private BasePlatObj GetIsChangePlat()
	{
		if (nowObj == null || m_InGrounded == false)
		{
			return null;
		}
		BasePlatObj platObj = GetIsChangePlatByObj(nowObj);
		return platObj;

	}
	private BasePlatObj GetIsChangePlatByObj(GameObject obj)
	{
		BasePlatObj platObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, obj) as BasePlatObj;

		if (platObj == null || platObj.platData == null)
		{
			return null;
		}
		else
		{

			if (platObj.platData.platVo.type == PlatDefine.moveYType)
			{
				return platObj;
			}
			else
			{
				return null;
			}
		}
	}
	/// <summary>
	/// A jump pad's launch vector is (parm1 * rotate, parm2); any other object gives (0, 0).
	/// </summary>
	private Vector2 GetCliderJump(GameObject obj, int rotate)
	{
		Vector2 speed = new Vector2(0, 0);
		BasePlatObj platObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, obj) as BasePlatObj;

		if (platObj == null || platObj.platData == null)
		{
			return speed;
		}
		else
		{
			if (platObj.platData.platVo.type == PlatDefine.jumpType)
			{
				speed.x = platObj.platData.platVo.parm1 * rotate;
				speed.y = platObj.platData.platVo.parm2;
				return speed;
			}
		}
		return speed;
	}
	public BasePlatObj GetCliderJumpObj(GameObject obj)
	{
		BasePlatObj platObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, obj) as BasePlatObj;

		if (platObj == null || platObj.platData == null)
		{
			return null;
		}
		else
		{
			if (platObj.platData.platVo.type == PlatDefine.jumpType)
			{
				return platObj;
			}
		}
		return null;
	}
	/// <summary>
	/// Below y 0, the character is put on the floor: at y 0.5 with no ground object, or on top of
	/// nowObj. Past either horizontal bound plus moveRedc, it is moved back 0.5 inside that bound.
	/// </summary>
	private void GoBack()
	{
		float moveZ = SceneObjPosDefine.chara;
		if (isSelfControl)
			moveZ = SceneObjPosDefine.isMy;
		if (baseObj.transform.position.y < 0)
		{
			runUpSpeed = 0;
			m_InGrounded = true;
			if (nowObj == null)
			{
				baseObj.transform.position = new Vector3(baseObj.transform.position.x, 0.5f, moveZ);
			}
			else
			{
				float playerPosY = ((BoxCollider)nowObj.GetComponent<BoxCollider>()).bounds.size.y / 2 + nowObj.transform.position.y;
				baseObj.transform.position = new Vector3(baseObj.transform.position.x, playerPosY, moveZ);
			}
		}

		if (baseObj.transform.position.x < MoveBetween.moveMinX - MoveBetween.moveRedc)
		{
			baseObj.transform.position = new Vector3(MoveBetween.moveMinX + 0.5f, baseObj.transform.position.y, moveZ);
		}
		else if (baseObj.transform.position.x > MoveBetween.movex + MoveBetween.moveRedc)
		{
			baseObj.transform.position = new Vector3(MoveBetween.movex - 0.5f, baseObj.transform.position.y, moveZ);
		}
	}
	/// <summary>
	/// 翻转
	/// </summary>
	/// <param name="state"></param>
	private void Flip(int state)
	{
		if (state > 0)
		{
			Vector3 r;
			r = new Vector3();
			r.x = 0;
			r.y = 90;
			r.z = 0;
			baseObj.transform.rotation = Quaternion.Euler(r);
		}
		else if (state < 0)
		{
			Vector3 r;
			r = new Vector3();
			r.x = 0;
			r.y = 270;
			r.z = 0;
			baseObj.transform.rotation = Quaternion.Euler(r);
		}
	}

	/// <summary>
	/// The probe radius is this tick's vertical travel plus 0.1, so a fast fall cannot skip a thin
	/// platform (runUpSpeed -10 and dt 0.02 give 0.3). Standing on a vertically moving platform
	/// widens it by parm1 * dt.
	/// </summary>
	private void CliderGroud(float dt)
	{
		m_Collider = false;
		nowObj = null;
		isJumpNowObj = null;
		isButtonNowObj = null;
		BasePlatObj platObj = GetIsChangePlat();
		float addRadiu = 0.1f;
		if (platObj != null)
		{
			addRadiu = addRadiu + platObj.platData.platVo.parm1 * dt;
		}
		k_GroundedRadius = Mathf.Abs(runUpSpeed * dt) + addRadiu;
		if (k_GroundedRadius < addRadiu)
		{
			k_GroundedRadius = addRadiu;
		}
		int cliderIdx = -1;
		int cliderIdx2 = -1;
		// Only the ground and lider layers are probed, around the feet position.
		Collider[] colliders = Physics.OverlapSphere(baseObj.transform.position, k_GroundedRadius, (1 << LayerMask.NameToLayer(LayerDefine.ground)) | (1 << LayerMask.NameToLayer(LayerDefine.lider)));
		for (int i = 0; i < colliders.Length; i++)
		{
			if (colliders[i].gameObject != baseObj)
			{
				m_Collider = true;
				// If several pads or buttons overlap, the last one in collider order becomes the
				// current one.
				if (GetIsJumpClider(colliders[i].gameObject) == true)
				{
					isJumpNowObj = colliders[i].gameObject;
				}
				if (GetIsButtonClider(colliders[i].gameObject) == true)
				{
					isButtonNowObj = colliders[i].gameObject;
				}
				// nowObj was cleared at the top of this method, so it becomes the first hit and
				// cliderIdx2 always marks that first hit; later hits replace the candidate
				// whenever GetChangeSlider prefers them.
				if (cliderIdx == -1)
				{
					cliderIdx = i;
					if (nowObj == null)
					{
						nowObj = colliders[cliderIdx].gameObject;
					}
				}
				if (colliders[i].gameObject == nowObj)
				{
					cliderIdx2 = i;
				}
				if (nowObj != null && GetChangeSlider(colliders[cliderIdx].gameObject, colliders[i].gameObject) == true)
				{
					cliderIdx = i;
				}
			}
		}
		if (cliderIdx >= 0)
		{
			if (cliderIdx2 >= 0)
			{
				// Final comparison against the first hit; it can send the choice back to it.
				if (GetChangeSlider(colliders[cliderIdx].gameObject, colliders[cliderIdx2].gameObject, true) == true)
				{
					cliderIdx = cliderIdx2;
				}
			}

			nowObj = colliders[cliderIdx].gameObject;
		}
	}
	/// <summary>
	/// Decides whether selectObj should replace needChangeObj as the surface. Being more than 0.2
	/// below the current candidate's top but no more than 0.1 below the other's top switches to the
	/// other; being more than 0.2 below the other's top never switches. Otherwise tag rank in
	/// LayerDefine.tagSort decides, with ranks capped at 2 and tags not in the list counted as 0;
	/// an equal or later rank wins.
	/// </summary>
	private bool GetChangeSlider(GameObject needChangeObj, GameObject selectObj, bool changNow = false)
	{
		int idx = 0;
		int idx2 = 0;
		if (needChangeObj == selectObj)
		{
			return false;
		}
		float posy = ((BoxCollider)needChangeObj.GetComponent<BoxCollider>()).bounds.size.y / 2 + needChangeObj.transform.position.y;
		float posy2 = ((BoxCollider)selectObj.GetComponent<BoxCollider>()).bounds.size.y / 2 + selectObj.transform.position.y;
		if (baseObj.transform.position.y < posy - 0.2f)
		{
			if (baseObj.transform.position.y > posy2 - 0.1f)
			{
				return true;
			}
		}
		if (baseObj.transform.position.y < posy2 - 0.2f)
		{
			return false;
		}

		for (int i = 0; i < LayerDefine.tagSort.Length; i++)
		{
			if (needChangeObj.tag == LayerDefine.tagSort[i])
			{
				idx = i;
				break;
			}
		}
		if (idx >= 3)
		{
			idx = 2;
		}
		for (int i = 0; i < LayerDefine.tagSort.Length; i++)
		{
			if (selectObj.tag == LayerDefine.tagSort[i])
			{
				idx2 = i;
				break;
			}
		}
		if (idx2 >= 3)
		{
			idx2 = 2;
		}
		if (idx <= idx2)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Sets m_CeilCollider when a slider-tagged collider's bottom face lies within the radius of
	/// the ceiling check; the radius grows with vertical speed the same way as the ground probe.
	/// </summary>
	private void CliderCeil(float dt)
	{
		m_CeilCollider = false;

		k_CeilingRadius = Mathf.Abs(runUpSpeed * dt) + 0.1f;
		if (k_CeilingRadius < 0.1f)
		{
			k_CeilingRadius = 0.1f;
		}
		Collider[] colliders = Physics.OverlapSphere(m_CeilingCheck.position, k_CeilingRadius, 1 << LayerMask.NameToLayer(LayerDefine.lider));
		for (int i = 0; i < colliders.Length; i++)
		{
			if (colliders[i].gameObject != baseObj)
			{
				//上面的平台
				if (colliders[i].gameObject.tag == TagDefine.slider)
				{
					float ceilY = Mathf.Abs(colliders[i].gameObject.transform.position.y - ((BoxCollider)colliders[i].gameObject.GetComponent<BoxCollider>()).bounds.size.y / 2 - m_CeilingCheck.position.y);
					if (ceilY < k_CeilingRadius)
					{
						m_CeilCollider = true;
					}
				}
			}
		}
	}

	private bool GetIsJumpClider(GameObject obj)
	{
		BasePlatObj platObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, obj) as BasePlatObj;
		if (platObj == null || platObj.platData == null)
		{
			return false;
		}
		if (platObj.platData.platVo.type == PlatDefine.jumpType)
		{
			return true;
		}
		return false;
	}
	private bool GetIsButtonClider(GameObject obj)
	{
		BasePlatObj platObj = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, obj) as BasePlatObj;
		if (platObj == null || platObj.platData == null)
		{
			return false;
		}
		if (platObj.platData.platVo.type == PlatDefine.btnType)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Only the player's own character, AI characters and monsters handle pads, portals and buttons
	/// here; for other characters these events come from messages.
	/// </summary>
	private void JudgeClider(float dt)
	{
		if (!isSelfControl && charaData.charaType != SceneObjDefine.charaAi && charaData.charaType != SceneObjDefine.charaMonster)
		{
			return;
		}
		bool isSame = false;
		if (isJumpNowObj != null && isJumpLastObj != null)
		{
			if (isJumpNowObj == isJumpLastObj)
			{
				isSame = true;
			}
		}
		isJumpLastObj = isJumpNowObj;
		int jumpRotate = 1;
		// A pad fires on the first tick of contact with it. It aims by the sign of the last
		// horizontal speed, or by facing when standing still.
		if (!isSame && isJumpNowObj != null)
		{
			if (runLastXSpeed < 0)
				jumpRotate = -1;
			else if (runLastXSpeed == 0)
			{
				if (baseObj.transform.localRotation.eulerAngles.y > 0 && baseObj.transform.localRotation.eulerAngles.y < 180)
				{
					jumpRotate = 1;
				}
				else
				{
					jumpRotate = -1;
				}
			}

			Vector2 speed = GetCliderJump(isJumpNowObj, jumpRotate);
			if (isSelfControl || charaData.charaType == SceneObjDefine.charaAi || charaData.charaType == SceneObjDefine.charaMonster)
			{
				BasePlatObj plat = GetCliderJumpObj(isJumpNowObj);
				// The player's own character launches at once through CliderMove, while AI
				// characters and monsters only report; the launch values are truncated to int.
				if (isSelfControl)
					CliderMove((int)speed.x, (int)speed.y);
				Singleton<GameController>.GetInstance().CliderMove(charaData.key, plat.platData.key, (int)speed.x, (int)speed.y);
			}
		}
		isPartolNowObj = GetCliderPartolObj();
		if (isPartolNowObj != null)
		{
			// A portal is reported only when its key differs from the previous portal's key.
			if (isPartolLastObj == null || isPartolLastObj.platData == null || isPartolLastObj.platData.key != isPartolNowObj.platData.key)
			{
				if (isSelfControl || charaData.charaType == SceneObjDefine.charaAi || charaData.charaType == SceneObjDefine.charaMonster)
					Singleton<GameController>.GetInstance().CliderPartol(charaData.key, isPartolNowObj.platData.key);
			}
		}
		isPartolLastObj = isPartolNowObj;
		JudgeIsBtnObj();
	}
	private void JudgeIsBtnObj()
	{
		// Same first-contact logic as jump pads, applied to buttons.
		bool isSame = false;
		if (isButtonNowObj != null && isButtonLastObj != null)
		{
			if (isButtonNowObj == isButtonLastObj)
			{
				isSame = true;
			}
		}
		isButtonLastObj = isButtonNowObj;
		if (!isSame && isButtonNowObj != null)
		{
			if (isSelfControl || charaData.charaType == SceneObjDefine.charaAi || charaData.charaType == SceneObjDefine.charaMonster)
			{
				BasePlatObj plat = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, isButtonNowObj) as BasePlatObj;

				Singleton<GameController>.GetInstance().CliderBtn(charaData.key, plat.platData.key);
			}
		}
	}
	/// <summary>
	/// 判断是否传送
	/// </summary>
	/// <returns></returns>
	private BasePlatObj GetCliderPartolObj()
	{
		Dictionary<int, BaseObj> platList = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.platDefine);
		if (platList == null)
		{
			return null;
		}
		Vector2 charaPos = new Vector2();
		charaPos.x = baseObj.transform.position.x;
		charaPos.y = baseObj.transform.position.y + this.boxCollider.bounds.size.y / 2;
		Vector2 partolPos;
		foreach (BasePlatObj platObj in platList.Values)
		{
			if (platObj.platData == null || platObj.baseObj == null || platObj.platData.platVo.type != PlatDefine.portalType)
			{
				continue;
			}
			partolPos = new Vector2();
			partolPos.x = platObj.baseObj.GetComponent<BoxCollider>().bounds.center.x;
			partolPos.y = platObj.baseObj.GetComponent<BoxCollider>().bounds.center.y;
			if (Vector2.Distance(charaPos, partolPos) <= GmDefine.myWidth)
			{
				return platObj;
			}
		}
		if (isPartolLastObj != null)
		{
			Vector2 partolPosOld = new Vector2();
			partolPosOld.x = isPartolLastObj.baseObj.GetComponent<BoxCollider>().bounds.center.x;
			partolPosOld.y = isPartolLastObj.baseObj.GetComponent<BoxCollider>().bounds.center.y;

			if (Vector2.Distance(charaPos, partolPosOld) <= GmDefine.myHighWidth)
			{
				return isPartolLastObj;
			}
		}
		return null;
	}
	/// <summary>
	/// Finds a slider beside the character: first, near the feet, one whose top is more than 0.2
	/// above the feet; then, near the ceiling check, one whose vertical extent covers the head
	/// height within k_CeilingRadius. Move uses the result to block movement toward it.
	/// </summary>
	private GameObject GetLiderObj()
	{
		Collider[] colliders = Physics.OverlapSphere(baseObj.transform.position, 0.2f, 1 << LayerMask.NameToLayer(LayerDefine.lider));
		for (int i = 0; i < colliders.Length; i++)
		{
			if (colliders[i].gameObject != baseObj)
			{
				if (colliders[i].gameObject.tag == TagDefine.slider)
				{
					float playerY = baseObj.transform.position.y - (colliders[i].gameObject.transform.position.y + ((BoxCollider)colliders[i].gameObject.GetComponent<BoxCollider>()).bounds.size.y / 2);
					if (playerY < -0.2f)
					{
						return colliders[i].gameObject;
					}
				}
			}
		}
		Collider[] hits = Physics.OverlapSphere(m_CeilingCheck.position, k_CeilingRadius, 1 << LayerMask.NameToLayer(LayerDefine.lider));
		for (int j = 0; j < hits.Length; j++)
		{
			if (hits[j].gameObject != baseObj)
			{
				//上面的平台
				if (hits[j].gameObject.tag == TagDefine.slider)
				{
					float playerY = (m_CeilingCheck.position.y - (hits[j].gameObject.transform.position.y - ((BoxCollider)hits[j].gameObject.GetComponent<BoxCollider>()).bounds.size.y / 2));
					float playerY2 = (m_CeilingCheck.position.y - (hits[j].gameObject.transform.position.y + ((BoxCollider)hits[j].gameObject.GetComponent<BoxCollider>()).bounds.size.y / 2));
					if (playerY > k_CeilingRadius)
					{
						if (playerY2 < k_CeilingRadius)
						{
							return hits[j].gameObject;
						}
					}
				}
			}
		}
		return null;
	}
	/// <summary>
	/// 移动方向设置
	/// </summary>
	/// <param name="moveR"></param>
	/// <param name="moveD"></param>
	/// <param name="moveU"></param>
	public void SetMove(int moveR, int moveD, int moveU)
	{
		// Input is ignored while stunned or while waiting for a sent skill.
		if (GetNoControl() == true || GetSkillCsControl() == true)
		{
			return;
		}
		// moveD is overwritten with 0, so this method never produces the down type.
		moveD = 0;
		int type = UpDownType.stop;
		float x = baseObj.transform.position.x;
		float y = baseObj.transform.position.y;
		//允许跳空后运动才能下上
		if (m_InGrounded && runUpSpeed == 0 && moveD == 1)
		{
			type = UpDownType.down;
		}
		// A jump needs the full allowance (Jcount 1) and is cancelled while jumping is frozen.
		if (Jcount == 1 && moveU == 1)
		{
			type = UpDownType.up;
		}
		if (GetJumpControl() == true && type != UpDownType.stop)
		{
			type = UpDownType.stop;
		}
		// The facing change is sent only when the direction is not frozen.
		if (GetDireControl() == true || GetNoControl() == true || GetSkillCsControl() == true)
		{

		}
		else
		{
			SendFlipChange(charaData.key, moveR);
		}
		// The jump allowance is spent before the echo comes back, and isSendJump keeps a landing
		// from restoring it until then.
		if (type == UpDownType.up)
		{
			Jcount--;
			isSendJump = true;
			sendJumpLast = 0;
		}

		if (isSelfControl || charaData.charaType == SceneObjDefine.charaAi || charaData.charaType == SceneObjDefine.charaMonster)
			SendPosChange(charaData.key, x, y, moveR, type);
	}
	/// <summary>
	/// True for characters whose movement comes only from messages: not the player's own, not AI
	/// and not a monster.
	/// </summary>
	private bool IsNoControl()
	{
		if (!isSelfControl && charaData.charaType != SceneObjDefine.charaAi && charaData.charaType != SceneObjDefine.charaMonster)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 刷新移动
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <param name="moveR"></param>
	/// <param name="UpDown"></param>
	public void RefreshPos(float x, float y, int moveR, int UpDown)
	{
		if (UpDown == UpDownType.posXY)
		{
			if (IsNoControl())
			{
				Vector3 pos = baseObj.transform.position;
				float mChange = Mathf.Abs(baseObj.transform.position.x - x);
				float mChangeY = Mathf.Abs(baseObj.transform.position.y - y);

				if (mChange >= GmDefine.posDistanceX)
				{
					pos.x = x;
					isGoTruePos = 0;
				}
				if (mChangeY >= GmDefine.posDistanceY)
				{
					pos.x = x;
					pos.y = y;
					isGoTruePos = 0;
				}
				baseObj.transform.position = pos;
			}
			return;
		}
		// For a stopped message-driven character, a reported x more than 0.1 seconds of travel
		// away sets a catch-up direction; with moveSpeed 5 the threshold is 0.5. Inside the
		// threshold, truePos is still updated but the previous direction is kept.
		if (IsNoControl() && moveR == 0)
		{
			if (x - baseObj.transform.position.x > charaData.moveSpeed * 0.1f)
			{
				isGoTruePos = 1;
			}
			else if (x < baseObj.transform.position.x - charaData.moveSpeed * 0.1f)
			{
				isGoTruePos = -1;
			}
			truePos = new Vector2(x, y);
		}
		else
		{
			isGoTruePos = 0;
		}
		moveRotateSc = moveR;
		// The jump echo clears isSendJump. Message-driven characters spend their allowance here,
		// since the others already did in SetMove, and both branches set the same mud-adjusted
		// jump speed.
		if (UpDown == UpDownType.up)
		{
			isSendJump = false;
			if (!isSelfControl && charaData.charaType != SceneObjDefine.charaAi && charaData.charaType != SceneObjDefine.charaMonster)
			{
				Jcount--;
			}
			if (Jcount == 0)
			{
				runUpSpeed = GmDefine.jumpSpeed;
				runUpSpeed = GetCliderUp(runUpSpeed);
			}
			else
			{
				runUpSpeed = GmDefine.jumpSpeed;
				runUpSpeed = GetCliderUp(runUpSpeed);
			}
			if (isSelf)
				SoundMgr.PlayAudio(AudioDefine.audionJump);
		}
		//没边际的空中
		else if (UpDown == UpDownType.down && nowObj != null && nowObj.tag != TagDefine.ground && nowObj.tag != TagDefine.slider)
		{
			BasePlatObj platObj = GetIsChangePlatByObj(nowObj);
			float g = 0.1f;
			if (platObj != null)
			{
				if (platObj.moveRotate == -1)
				{
					runUpSpeed = -platObj.platData.platVo.parm1;
					g = platObj.platData.platVo.parm1 * Time.deltaTime + g;
				}
			}
			baseObj.transform.position = new Vector3(baseObj.transform.position.x, baseObj.transform.position.y - g, baseObj.transform.position.z);
			m_InGrounded = false;
		}
	}
    //刷新朝向
    public void RefreshRotate(int rotate)
	{
		if (rotate != 0)
			ChangeFlip(rotate);
	}
	/// <summary>
	/// Start at -99 so that the first movement message always goes out.
	/// </summary>
	private int last_moveRotate = -99;
	private int last_moveType = -99;
	/// <summary>
	/// 发送移动
	/// </summary>
	/// <param name="targetId"></param>
	/// <param name="moveRotate"></param>
	public void SendPosChange(int targetId, float x, float y, int moveRotate, int moveType)
	{
		if (moveType == UpDownType.posXY)
		{
		}
		else
		{
			if (last_moveType == moveType && last_moveRotate == moveRotate)
				return;
			last_moveType = moveType;
			last_moveRotate = moveRotate;
		}
		Singleton<GameController>.GetInstance().sendPos(targetId, x, y, moveRotate, moveType);
	}
	private int lastFlipRotate = 0;
	/// <summary>
	/// Zero and repeated directions are ignored; the player's own character turns at once, before
	/// the message is sent.
	/// </summary>
	public void SendFlipChange(int targetId, int getFlipRotate)
	{
		if (getFlipRotate == 0)
		{
			return;
		}
		if (lastFlipRotate == getFlipRotate)
		{
			return;
		}
		lastFlipRotate = getFlipRotate;
		if (isSelfControl)
		{
			RefreshRotate(getFlipRotate);
		}
		Singleton<GameController>.GetInstance().SendRotate(targetId, getFlipRotate);
	}
	/// <summary>
	/// Stores the direction in charaData so FixTick reapplies it every tick.
	/// </summary>
	public void ChangeFlip(int state)
	{
		charaData.flipRotate = state;
		this.Flip(charaData.flipRotate);
	}
	public void AddSkillByEquip(GunVo gunvo)
	{
		this._skillMgr.AddSkillByEquip(gunvo);
	}
	public void AddSkillById(int id)
	{
		this._skillMgr.AddSkillById(id);
	}
	public SkillData GetSkill(int skillId)
	{
		return this._skillMgr.GetSkill(skillId);
	}
	/// <summary>
	/// UseSkillByEquip fires the active equip and UseItem fires the item-type gun; both are blocked
	/// while stunned.
	/// </summary>
	public void UseSkillByEquip(bool judgePower = true)
	{
		if (GetNoControl() == true)
		{
			return;
		}
		var equipData = this._equipMgr.GetIsEquip();
		UseSkillByData(equipData, judgePower);
	}
	public void UseItem(bool judgePower = true)
	{
		if (GetNoControl() == true)
		{
			return;
		}
		var equipData = this._equipMgr.GetEquipByType(GunDefine.itemGun);
		UseSkillByData(equipData, judgePower);
	}
	/// <summary>
	/// Converts the charge time to a percent clamped to 1 to 100; with maxPower 2 and powerLastTime
	/// 1.5 it is 75. It fires with judgePower false, so the charge checks in UseSkillByData are
	/// skipped.
	/// </summary>
	public void UseSkillByPower()
	{
		if (_equipMgr._isPower && _equipMgr._ispowerEquip != null)
		{
			float maxPower = _equipMgr._ispowerEquip.gunVo.charge / GmDefine.configPercent;
			int lastPower = (int)(_equipMgr._ispowerEquip.powerLastTime * 100 / maxPower);
			if (lastPower > 100)
			{
				lastPower = 100;
			}
			else if (lastPower < 1)
			{
				lastPower = 1;
			}
			UseSkillByData(_equipMgr._ispowerEquip, false, lastPower);
		}
	}
	public void UseSkillByData(EquipData equipData, bool judgePower = true, int powerPercent = 0)
	{
		if (charaData == null || charaData.isDead == true)
			return;
		if (equipData == null)
		{
			return;
		}
		//无充能武器直接用
		int ret = _equipMgr.IsCanUse(equipData);
		//不在装备中
		if (ret == 1)
		{
			//直接使用子弹
		}
		//cd不足
		else if (ret == 2)
		{
			return;
		}
		//数量不足
		else if (ret == 3)
		{
			return;
		}
		//表面上的技能id
		int getSkillId = GetSkillIdByGunVo(equipData.gunVo);
		//是否可以使用技能判定
		var nextSkillId = this._skillMgr.GetNextSkillId(getSkillId);
		// The base skill id depends on the air and speed state. It is refused while the action is
		// frozen and the next stage would be the same skill, or while a sent skill is still
		// pending; otherwise the next stage is fired.
		if ((this.GetSkillControl() == true && getSkillId == nextSkillId) || this.GetSkillCsControl() == true)
		{
			return;
		}
		getSkillId = nextSkillId;
		// With judgePower, a skill that cannot be used resets the charge, and an equip that
		// GetIsPower reports true for does not fire here, leaving the release to UseSkillByPower.
		if (judgePower == true)
		{
			//有充能的判定
			int idArr = this._skillMgr.IsCanUse(getSkillId);
			//不可以发射
			if (idArr != 1)
			{
				_equipMgr.ResetPowerData();
				return;
			}
			//如果是充能中的子弹可以额外发射
			bool isPower = _equipMgr.GetIsPower(equipData);

			if (isPower)
			{
				return;
			}
		}
		SendSkillToCs(getSkillId, powerPercent);
	}
	/// <summary>
	/// Fires the shield skill of the active equip, whose id is bullet_id * 10 + skillShield; only
	/// the stun, dead, no-equip and pending-skill checks apply.
	/// </summary>
	public void UseSkillTwo()
	{
		if (GetNoControl() == true)
		{
			return;
		}
		var equipData = this._equipMgr.GetIsEquip();
		if (charaData == null || charaData.isDead == true)
		{
			return;
		}
		if (equipData == null)
		{
			return;
		}
		//表面上的技能id
		int getSkillId = GetSkill2ByGunVo(equipData.gunVo);
		if (this.GetSkillCsControl() == true)
		{
			return;
		}
		SendSkillToCs(getSkillId);
	}
	/// <summary>
	/// 发消息
	/// </summary>
	/// <param name="skillId"></param>
	private void SendSkillToCs(int skillId, int powerPercent = 0)
	{
		int ret = this._skillMgr.IsCanUse(skillId);
		if (ret == 1)
		{
			float dir = baseObj.transform.rotation.eulerAngles.y;
			if (this.isSelfControl || charaData.charaType == SceneObjDefine.charaAi || charaData.charaType == SceneObjDefine.charaMonster)
			{
				this._skillMgr.UseRefSkillCd(skillId);
				Vector2 initPos = new Vector2(0, 0);
				if (this.isSelfControl && !IsUseBySc(skillId))
				{
					SkillVo vo = SkillModel.instance(null).GetVoBySkillId(skillId);
					float frozenActionTime = GmDefine.sendSkillCd;
					SetFrozen_actionCs(true, frozenActionTime);
					initPos = GetSkillPos();
				}
				Singleton<GameController>.GetInstance().SkillTo(this, skillId, dir, powerPercent, -1, initPos.x, initPos.y);
			}
		}
		else if (ret == 4)
		{
			if (ToolDefine.isInGame == false)
				Debug.Log("消耗不足");
		}
		_equipMgr.ResetPowerData();
	}
	/// <summary>
	/// Starts (use true) or breaks (use false) the seat 1 special skill, rate-limited by
	/// useSkill1Cd. A request still marked as pending is given up after sendSkillCd, so a lost
	/// reply cannot block it for good.
	/// </summary>
	public bool UseSkill1(bool use)
	{
		//装备
		if (this.useSkillLastTime < this.useSkill1Cd)
		{
			return false;
		}
		if (this.sendSkill1Time >= GmDefine.sendSkillCd)
		{
			charaData.isUseSkill1ToS = false;
		}
		if (charaData == null)
		{
			return false;
		}
		if (use == true)
		{
			if (charaData.isUseSkill1ToS == false)
			{
				if (this.GetMoveControl() == true)
				{
					return false;
				}
				if (charaData.isUsingSkill1 == true)
				{
					return false;
				}
				UseSkillByClickTwo();
				this.useSkillLastTime = 0;
				this.sendSkill1Time = 0;
				return true;
			}
		}
		else
		{
			if (charaData.isUseSkill1ToS == false)
			{
				//判断当前是否有这个发射器
				if (charaData.isUsingSkill1 == false)
				{
					return false;
				}
				this._specSkillCtrs.BreakSkillByIdx(SpeSkillDefine.seat1);
				this.useSkillLastTime = 0;
				this.sendSkill1Time = 0;
				this.AddSpeedRotate = 0;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 使用技能2
	/// </summary>
	public void UseSkillByClickTwo()
	{
		SpecialSkillData ssvo = _specSkillCtrs.GetSpeSkillByIdx(SpeSkillDefine.seat1);
		if (ssvo == null)
		{
			return;
		}
		if (this._skillMgr.GetUseMpBySkill(ssvo.bulletVo) == false)
			return;
		this.UseSpecialSkill(ssvo.skillVo.skill_id, true);
		charaData.isUseSkill1ToS = true;
	}
	/// <summary>
	/// 执行特殊技能
	/// </summary>
	public void UseSpecialSkill(int skillId, bool use)
	{
		if (this.isSelfControl || charaData.charaType == SceneObjDefine.charaAi || charaData.charaType == SceneObjDefine.charaMonster)
		{
			Singleton<GameController>.GetInstance().UseSpecialSkill(charaData.key, skillId, use);
		}
	}
	/// <summary>
	/// The skill id is bullet_id * 10 plus the state type; for example, bullet_id 301 gives 3010
	/// plus the type constant.
	/// </summary>
	private int GetSkillIdByGunVo(GunVo gunvo)
	{
		int skillId = 0;
		int skillType = GetSkillType();
		skillId = gunvo.bullet_id * 10 + skillType;
		return skillId;
	}
	/// <summary>
	/// Priority: airborne at max speed, then airborne, then max speed on the ground, then the
	/// default.
	/// </summary>
	private int GetSkillType()
	{
		int skillType = SkillVoDefine.type1;
		if (this.m_InGrounded == false && charaData.isMaxSpeed == true)
		{
			skillType = SkillVoDefine.type4;
			return skillType;
		}
		else if (this.m_InGrounded == false)
		{
			skillType = SkillVoDefine.type2;
			return skillType;
		}
		else if (charaData.isMaxSpeed == true)
		{
			skillType = SkillVoDefine.type3;
			return skillType;
		}
		return skillType;
	}
	private int GetSkill2ByGunVo(GunVo gunvo)
	{
		int skillId = 0;
		skillId = gunvo.bullet_id * 10 + SkillVoDefine.skillShield;
		return skillId;
	}
	/// <summary>
	/// 延时效果
	/// </summary>
	/// <param name="dt"></param>
	private void OnTickDelay(float dt)
	{
		if (charaData == null)
		{
			return;
		}
		if (isSendJump == true)
		{
			sendJumpLast = sendJumpLast + dt;
			// Gives up waiting for a jump echo after 3 seconds, so that landing can restore Jcount
			// again.
			if (sendJumpLast > 3)
			{
				isSendJump = false;
			}
		}
		if (charaData.frozen_action == true)
		{
			charaData.frozen_actionLast = charaData.frozen_actionLast + dt;
			charaData.frozen_action = this.GetTime(charaData.frozen_actionLast, charaData.frozen_actionCd);
		}
		if (charaData.frozen_actionCs == true)
		{
			charaData.frozen_actionCsLast = charaData.frozen_actionCsLast + dt;
			charaData.frozen_actionCs = this.GetTime(charaData.frozen_actionCsLast, charaData.frozen_actionCsCd);
		}
		if (charaData.frozen_move == true)
		{
			charaData.frozen_moveLast = charaData.frozen_moveLast + dt;
			charaData.frozen_move = this.GetTime(charaData.frozen_moveLast, charaData.frozen_moveCd);
		}
		if (charaData.frozen_moveY == true)
		{
			charaData.frozen_moveYLast = charaData.frozen_moveYLast + dt;
			charaData.frozen_moveY = this.GetTime(charaData.frozen_moveYLast, charaData.frozen_moveYCd);
		}
		if (charaData.frozen_direction == true)
		{
			charaData.frozen_directionLast = charaData.frozen_directionLast + dt;
			charaData.frozen_direction = this.GetTime(charaData.frozen_directionLast, charaData.frozen_directionCd);
		}
		if (charaData.interruption == true)
		{
			charaData.interruptionLast = charaData.interruptionLast + dt;
			charaData.interruption = this.GetTime(charaData.interruptionLast, charaData.interruptionCd);
		}
		if (charaData.frozen_shunyiStart == true)
		{
			charaData.frozen_shunyiStartLast = charaData.frozen_shunyiStartLast + dt;
			charaData.frozen_shunyiStart = this.GetTime(charaData.frozen_shunyiStartLast, charaData.frozen_shunyiStartCd);
			if (charaData.frozen_shunyiStart == false)
			{
				charaData.frozen_shunyi = true;
			}
		}
		if (charaData.frozen_shunyi == true)
		{
			charaData.frozen_shunyiLast = charaData.frozen_shunyiLast + dt;
			charaData.frozen_shunyi = this.GetTime(charaData.frozen_shunyiLast, charaData.frozen_shunyiCd);
		}
		if (charaData.sendFrozen == true)
		{
			charaData.sendFrozenLast = charaData.sendFrozenLast + dt;
			charaData.sendFrozen = this.GetTime(charaData.sendFrozenLast, charaData.sendFrozenCd);
		}
		this.useSkillLastTime += dt;
		this.sendSkill1Time += dt;
	}
	/// <summary>
	/// True while the elapsed time is below the limit; a limit of 0 ends the state on its first
	/// tick.
	/// </summary>
	private bool GetTime(float setTime1, float setTime2)
	{
		if (setTime1 < setTime2)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Each setter restarts its elapsed time at 0 along with setting the flag and duration.
	/// </summary>
	public void SetFrozen_actionCs(bool vis, float time)
	{
		charaData.frozen_actionCs = vis;
		charaData.frozen_actionCsLast = 0;
		charaData.frozen_actionCsCd = time;
	}
	private void SetFrozen_action(bool vis, float time)
	{
		charaData.frozen_action = vis;
		charaData.frozen_actionLast = 0;
		charaData.frozen_actionCd = time;
	}
	private void SetFrozen_move(bool vis, float time)
	{
		charaData.frozen_move = vis;
		charaData.frozen_moveLast = 0;
		charaData.frozen_moveCd = time;
	}
	private void SetFrozen_moveY(bool vis, float time)
	{
		charaData.frozen_moveY = vis;
		charaData.frozen_moveYLast = 0;
		charaData.frozen_moveYCd = time;
	}
	private void SetFrozen_direction(bool vis, float time)
	{
		charaData.frozen_direction = vis;
		charaData.frozen_directionLast = 0;
		charaData.frozen_directionCd = time;
	}
	private void SetInterruption(bool vis, float time)
	{
		charaData.interruption = vis;
		charaData.interruptionLast = 0;
		charaData.interruptionCd = time;
	}

	/// <summary>
	/// Always clears any running dash. Config values are divided by configPercent, and the
	/// direction is measured in degrees from straight up: the horizontal part is speed * sin and
	/// the vertical part is speed * cos, so 90 is a purely horizontal dash and 0 is straight up.
	/// </summary>
	private void SetFrozen_shunyiStart(bool vis, SkillVo skillVo)
	{
		charaData.frozen_shunyiStart = vis;
		charaData.frozen_shunyiStartLast = 0;

		charaData.frozen_shunyi = false;
		charaData.frozen_shunyiLast = 0;
		if (skillVo == null)
			return;
		charaData.frozen_shunyiStartCd = skillVo.pmove_parm3 / GmDefine.configPercent;
		charaData.frozen_shunyiCd = skillVo.pmove_parm2 / GmDefine.configPercent;
		charaData.frozen_shunyiSpeed = skillVo.pmove_parm1 / GmDefine.configPercent;
		charaData.frozen_shunyiDir = skillVo.pmove_direction;
		charaData.frozen_shunyiDirX = charaData.frozen_shunyiSpeed * Mathf.Sin(skillVo.pmove_direction * Mathf.PI / 180);
		charaData.frozen_shunyiDirY = charaData.frozen_shunyiSpeed * Mathf.Cos(skillVo.pmove_direction * Mathf.PI / 180);
	}
	public void SetSendFrozen(bool vis, float time)
	{
		charaData.sendFrozen = vis;
		charaData.sendFrozenLast = 0;
		charaData.sendFrozenCd = time;
	}
	public Vector2 GetSkillPos()
	{
		return this._skillMgr._skillEffMgr.skillStartPos;
	}
	/// <summary>
	/// Always false here, so in SendSkillToCs the player's own character takes the action lock and
	/// start position for every skill.
	/// </summary>
	public bool IsUseBySc(int bulletId)
	{
		return false;
	}
	/// <summary>
	/// Only target-type guns look for the nearest character ahead within gun length, using facing
	/// (y below 180 means positive); the result is -1 when there is none.
	/// </summary>
	private int GetGoTargetId(GunVo gunVo)
	{
		if (gunVo.subtype == GunDefine.targetType)
		{
			int checkDir = 1;
			if (this.baseObj.transform.rotation.eulerAngles.y < 180)
			{
				checkDir = 1;
			}
			else
			{
				checkDir = -1;
			}
			BaseChara chara = Singleton<CharaCtrs>.GetInstance().GetLookNearRangeChara(this.baseObj, gunVo.length / GmDefine.configPercent, 2, checkDir, true);
			if (chara != null && chara.charaData != null)
			{
				return chara.charaData.key;
			}
		}
		return -1;
	}
	public void InterruptSkill()
	{
	}
	/// <summary>
	/// Runs a confirmed skill: it clears the pending-skill lock set in SendSkillToCs and counts a
	/// hit.
	/// </summary>
	public void UseSkillById(int skillId, float direction, int powerPercent = 0, int targetId = -1, float posx = 0, float posy = 0)
	{
		SetFrozen_actionCs(false, 0);
		this._skillMgr.UseSkill(skillId, direction, powerPercent, targetId, posx, posy);
		charaData.hit++;
	}
	/// <summary>
	/// Only bigGun skills set the action and the five frozen timers. A looping action lasts as long
	/// as the action freeze, and frozen timers are not reset when a second stage starts during a
	/// frozen action. A dash move starts the windup, and any seat 1 special skill is broken.
	/// </summary>
	public void SetFrozenInfo(int skillId)
	{
		BulletVo bullet = BulletModel.instance(null).GetVo(skillId + "");
		GunVo vo = GunModel.instance(null).GetVo(bullet.equip_id + "");
		SkillVo skillVo = SkillModel.instance(null).GetVoBySkillId(skillId);
		float frozenAction = skillVo.frozen_action / GmDefine.configPercent;//技能前摇僵直		
		float frozenMove = skillVo.frozen_move / GmDefine.configPercent;//移动僵直
		float frozenMoveY = skillVo.frozen_move_y / GmDefine.configPercent;//移动僵直
		float frozenDir = skillVo.frozen_direction / GmDefine.configPercent;//转身僵直
		float frozenInterruption = skillVo.interruption / GmDefine.configPercent;
		var sendMove = skillVo.pmove_type;
		if (vo.type == GunDefine.bigGun)
		{
			string actionId = skillVo.action_id;
			bool once = false;
			float actionSpeed = skillVo.action_speed / GmDefine.configPercent;
			var circle = skillVo.action_cycle == 1 ? true : false;
			var resetIdle = true;
			float actionDuration = skillVo.action_duration / GmDefine.configPercent;
			bool isResetFrozen = false;
			if (GetSkillControl())
			{
				isResetFrozen = false;//第二段技能不需要设置
			}
			else
			{
				isResetFrozen = true;
			}
			if (circle)
			{
				actionDuration = frozenAction;
			}
			this._action.RefreshAction(actionId, once, actionSpeed, circle, resetIdle, actionDuration, isResetFrozen);
			this.SetFrozen_action(true, frozenAction);
			this.SetFrozen_move(true, frozenMove);
			this.SetFrozen_moveY(true, frozenMoveY);
			this.SetFrozen_direction(true, frozenDir);
			this.SetInterruption(true, frozenInterruption);
			if (isSelf)
			{
				SoundMgr.playSelfSound(AudioDefine.sex + "-" + bullet.role_attack);
			}
			if (sendMove == SpeSkillDefine.moveTypeShunyi)
			{
				this.SetFrozen_shunyiStart(true, skillVo);
			}
			this.UseSkill1(false);
		}
	}
	/// <summary>
	/// 增加武器
	/// </summary>
	/// <param name="equipData"></param>
	public void AddEquip(EquipData equipData)
	{
		this._equipMgr.AddEquip(equipData);
		this._equipMgr.SetIsEquip(true);
		this._equipMgr.RefreshClip(equipData.gunVo.bullet_id);
	}
	/// <summary>
	/// Knockback: the push is bulletVo.retreat scaled by the charge table's percent, so retreat 8
	/// at 50 gives 4, and it lasts retreat_time / configPercent seconds. It points away from
	/// attackRote 1 (toward -1) and otherwise toward +1, and knock is added to the vertical speed.
	/// </summary>
	public  void HurtRigor(int skillId, int attackRote, int powerPercent = 0)
	{
		this.rigor = true;
		SkillData skillDatas = new SkillData(skillId, 1);
		float rigorRate = 100;
		float knockRate = 100;
		if (powerPercent != 0)
		{
			WeaponchargeVo weaponVo = WeaponchargeModel.instance(null).GetlimitVo(powerPercent);
			rigorRate = weaponVo.retreat_percent;
			knockRate = weaponVo.knock_percent;
		}
		this.rigorSpeed = skillDatas.bulletVo.retreat * rigorRate / 100;
		this.rigorCdTime = skillDatas.bulletVo.retreat_time / GmDefine.configPercent;
		this.rigorLastTime = 0;
		if (attackRote == 1)
		{
			this.rigorRote = -1;
		}
		else
		{
			this.rigorRote = 1;
		}
		this.runUpSpeed = runUpSpeed + skillDatas.bulletVo.knock * knockRate / 100;
		this.actionType = ActionType.attacked;
		this._action.SetActionByType(this.actionType, false);
		if (isSelf)
		{
			BulletVo bullet = BulletModel.instance(null).GetVo(skillId + "");
			playSound(bullet.sound_hit);
			playSound( AudioDefine.sex + "-" + bullet.role_hit);
		}
	}
	/// <summary>
	/// Evaluated on every read from baseData.key, with the same test as RefreshInfos.
	/// </summary>
	public bool isSelf
	{
		get
		{
			return this.baseData.key == Singleton<SelfModel>.GetInstance().GetMyId();
		}
	}
	/// <summary>
	/// Jump pad launch reuses the knockback state for jumpcliderCd seconds, and the vertical speed
	/// is replaced rather than added.
	/// </summary>
	public void CliderMove(int speedX, int speedY)
	{
		this.rigor = true;
		this.rigorSpeed = Mathf.Abs(speedX);
		this.rigorCdTime = PlatDefine.jumpcliderCd;
		this.rigorLastTime = 0;
		if (speedX < 0)
		{
			this.rigorRote = -1;
		}
		else
		{
			this.rigorRote = 1;
		}
		this.runUpSpeed = speedY;
	}
	/// <summary>
	/// Plays effect 10007 at the start and the arrival points. Setting both portal fields to the
	/// arrival portal keeps JudgeClider from reporting it again right away.
	/// </summary>
	public void PartolToPos(float posx, float posy, int partolId)
	{
		if (baseObj == null)
		{
			return;
		}
		Vector2 startPos;
		startPos = new Vector2();
		startPos.x = baseObj.transform.position.x;
		startPos.y = baseObj.transform.position.y + this.boxCollider.size.y / 2;
		Singleton<EffectCtrs>.GetInstance().CreateEffect(10007, SceneCtrs.effectObj, new Vector3(startPos.x, startPos.y, 0), 0, 0, true);

		this.baseObj.transform.position = new Vector3(posx, posy, this.baseObj.transform.position.z);
		var plat = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.platDefine, partolId);
		if (plat as BasePlatObj == null)
		{
			return;
		}
		this.isPartolNowObj = plat as BasePlatObj;
		this.isPartolLastObj = plat as BasePlatObj;
		Vector2 initPos;
		initPos = new Vector2();
		initPos.x = baseObj.transform.position.x;
		initPos.y = baseObj.transform.position.y + this.boxCollider.size.y / 2;
		Singleton<EffectCtrs>.GetInstance().CreateEffect(10007, SceneCtrs.effectObj, new Vector3(initPos.x, initPos.y, 0), 0, 0, true);
	}

	public void AddBuff(int buffId, int killerId = -1, int skillId = 1202)
	{
		_buffMgr.AddBuff(buffId, killerId, skillId);
	}
	public void RemoveBuff(int buffId)
	{
		_buffMgr.RemoveBuff(buffId);
	}
	/// <summary>
	/// 发消息
	/// </summary>
	public void SendChangeEquip()
	{
		// The temporary equip is cleared before the change request is sent.
		EquipData tempEquip = _equipMgr.GetTempEquip();
		if (tempEquip == null)
			return;
		_equipMgr.ClearTempEquip();
		Singleton<GameController>.GetInstance().ChangeGun(charaData.key, tempEquip.itemId);
	}
	//播放音效
	private void CharaAudioUpdate(float dt)
	{
		// Ends the voice cooldown once audioTime passes audioCdTime, allowing the next PlayAudio.
		if (pauseAudio == false && isPlayAudio == true)
		{
			if (audioTime > AudioDefine.audioCdTime)
			{
				isPlayAudio = false;
				audioTime = 0;
				return;
			}
			audioTime = audioTime + dt;
		}
	}
	/// <summary>
	/// Plays with a rate percent chance: Random.Range(0, 100) gives 0 to 99, so rate 30 means 30
	/// percent. The clip number is 1 to vo.number, and the name is built as sex-idx-number.
	/// </summary>
	public void PlayAudio(int idx)
	{
		if (pauseAudio == true || isPlayAudio == true || this.baseObj == null)
		{
			return;
		}
		SoundVo vo = SoundModel.instance(null).GetVo(idx + "");
		int rate = vo.rate;
		int cmp = UnityEngine.Random.Range(0, 100);
		if (cmp < rate)
		{
			int all = vo.number;
			int number = UnityEngine.Random.Range(0, all) + 1;
			SoundMgr.play(AudioDefine.sex + "-" + idx + "-" + number, this.baseObj, false, Singleton<SetSoundModel>.GetInstance().yuyinSound);
			isPlayAudio = true;
		}
	}
	public void playSound(string name)
	{
		SoundMgr.play(name, this.baseObj, false, Singleton<SetSoundModel>.GetInstance().yuyinSound);
	}
	public void RefreshMiniMapPos()
	{
		if (isSelfControl)
		{
			Singleton<MiniMapModel>.GetInstance().RefreshMiniPos(this.baseObj.transform.position);
		}
	}
	/// <summary>
	/// 清空死亡信息
	/// </summary>
	public void ClearDeadInfo()
	{
		moveRotateSc = 0;
		if (isSelfControl)
		{
			_equipMgr.ResetData();
		}
		BreakAllfrozen();
		_buffMgr.RemoveAllBuff();
		Singleton<MiniMapModel>.GetInstance().RemoveMiniMap(this.minimapKey);
	}
	/// <summary>
	/// 冰控制
	/// </summary>
	/// <returns></returns>
	public bool GetNoControl()
	{
		if (charaData != null)
		{
			if (charaData.iceControl == true || charaData.yunxuan == true || charaData.isSelectGun == true || charaData.sendFrozen == true)
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// 动作控制
	/// </summary>
	/// <returns></returns>
	public bool GetSkillControl()
	{
		if (charaData != null && charaData.frozen_action == true)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 动作控制
	/// </summary>
	/// <returns></returns>
	public bool GetSkillCsControl()
	{
		if (charaData != null && charaData.frozen_actionCs == true)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 移动控制
	/// </summary>
	/// <returns></returns>
	public bool GetMoveControl()
	{
		if (charaData != null && charaData.frozen_move == true)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 上下控制
	/// </summary>
	/// <returns></returns>
	public bool GetMoveYControl()
	{
		if (charaData != null && charaData.frozen_moveY == true)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 跳控制
	/// </summary>
	/// <returns></returns>
	public bool GetJumpControl()
	{
		if (charaData != null && charaData.frozen_moveY == true)
		{
			return true;
		}
		if (this._skillMgr.nowSkillData != null && this._skillMgr.nowSkillData.skillVo.skill_type == SkillVoDefine.type0 && charaData.frozen_action == true)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 改变方向控制
	/// </summary>
	/// <returns></returns>
	public bool GetDireControl()
	{
		if (charaData != null && charaData.frozen_direction == true)
		{
			return true;
		}
		return false;

	}
	/// <summary>
	/// 不可打断
	/// </summary>
	/// <returns></returns>
	public bool IsNotInInterrupt()
	{
		if (charaData != null && charaData.frozen_action == true && charaData.interruption == false)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 发送终止技能
	/// </summary>
	public void SendBreakAllFrozen()
	{
		if (charaData == null || charaData.isDead == true)
		{
			return;
		}
		if (!IsNotInInterrupt())
		{
			Singleton<GameController>.GetInstance().SendBreakSkill(charaData.key);
		}
	}
	/// <summary>
	/// 停止所有冻结
	/// </summary>
	public void BreakAllfrozen(bool resetCd = true)
	{

		this.SetFrozen_action(false, 0);
		this.SetFrozen_direction(false, 0);
		this.SetFrozen_move(false, 0);
		this.SetFrozen_moveY(false, 0);
		this.SetInterruption(false, 0);
		this.SetFrozen_shunyiStart(false, null);
		if (resetCd)
		{
			this._skillMgr.ResetAllCd();
		}
		this._skillMgr.ClearSkillTemp();
		this._skillMgr._skillEffMgr.ClearSkillTemp();
		this._action.BreakAction();
	}
	public void EndFrozen()
	{
		this.SetFrozen_action(false, 0);
		this.SetFrozen_direction(false, 0);
		this.SetFrozen_move(false, 0);
		this.SetFrozen_moveY(false, 0);
		this.SetInterruption(false, 0);
		this.SetFrozen_shunyiStart(false, null);
		this._skillMgr._skillEffMgr.ClearSkillTemp();
		this._action.BreakAction();
	}
	/// <summary>
	/// 是否同一组
	/// </summary>
	/// <returns></returns>
	public bool IsSameZhenYing(BaseChara judgeChara)
	{
		if (charaData == null || judgeChara.charaData == null)
		{
			return false;
		}
		if (this.charaData.zhenying == 0)
		{
			return false;
		}
		if (judgeChara.charaData.zhenying == 0)
		{
			return false;
		}
		if (judgeChara.charaData.zhenying == this.charaData.zhenying)
		{
			return true;
		}
		return false;
	}
	public bool IsSameZhenyingTower(BaseTowerObj judgeTower)
	{
		if (charaData == null || judgeTower.towerData == null)
		{
			return false;
		}
		if (this.charaData.zhenying == 0)
		{
			return false;
		}
		if (judgeTower.towerData.zhenying == 0)
		{
			return false;
		}
		if (judgeTower.towerData.zhenying == this.charaData.zhenying)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 检查是否队友
	/// </summary>
	/// <returns></returns>
	public bool isMyZhenying()
	{
		if (charaData == null)
		{
			return false;
		}
		BaseChara myChara = Singleton<CharaCtrs>.GetInstance().GetChara(Singleton<SelfModel>.GetInstance().GetMyId());
		if (myChara == null)
		{
			if (Singleton<SelfModel>.GetInstance().PlayerData.zhenying == charaData.zhenying && charaData.zhenying != 0)
			{
				return true;
			}
			return false;
		}
		if (myChara.charaData == null)
		{
			return false;
		}
		if (myChara.charaData.zhenying == charaData.zhenying && charaData.zhenying != 0)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 死亡
	/// </summary>
	public void Dead()
	{
		if (isSelfControl)
		{
			UIMgr.setGray(true);
			Singleton<SelfModel>.GetInstance().teamSelectTime = 10;
			Singleton<SelfModel>.GetInstance().selectGunTime = 10;
		}
		RefreshMaterial();
		actionType = ActionType.die;
		_action.SetActionByType(actionType, true);
		ClearDeadInfo();
		PlayAudio(AudioDefine.audionDead);
		if (this.baseObj != null)
		{
			this.boxCollider.enabled = false;
		}
	}
}
