/*
 * Drives one spawned effect object. The constructor loads the object from the data's url. Once it
 * is loaded, InitObjData records its base scales and collects child objects for visibility
 * toggling. Each tick first counts the lifetime of a self-destroying effect and asks EffectCtrs to
 * remove it once that time is passed. It then moves the effect by effectType: either steering at a
 * tracked object, or falling onto ground and platform colliders with a horizontal drift and an
 * optional bounce. Last, it shows or hides the collected children by camera range. RefreshGoTarget
 * or SetMoveByClider must run first to supply the target, speed and angle the tick reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseEffect : BaseObj
{
	public EffectData effectData;
    /**地图上的这个半径，检测是否站住 */
	protected float k_GroundedRadius = 0.4f;
    //一个是否在地面上判断的值 不能被外界更改
    protected bool m_Collider;
	/// <summary>
	/// True while resting on nowObj; moveTo then snaps height each tick, and GetAddPlatSpeed adds
	/// platform drift only while this is set.
	/// </summary>
	protected bool m_InGrounded;

	/// <summary>
	/// Reset to null at the start of each ground check and reassigned to the chosen support, so it
	/// only names a collider found this tick.
	/// </summary>
	protected GameObject nowObj;

	//要围绕旋转的目标点
	private Vector3 _movePos;
	//围绕旋转的轨迹点
	private Vector3 _looktarGet;
	//围绕物体
	private GameObject _moveTarGet;
	//轨迹运动的速度
	private float _moveSpeed;
	//围绕点的距离
	private float runUpSpeed;


	/// <summary>
	/// In Move, angles strictly between 0 and 180 give positive x speed; every other value,
	/// including 0, gives negative.
	/// </summary>
	private float _angle;

	/// <summary>
	/// Seconds counted since creation or since SetEffectWaitDestroy last reset it.
	/// </summary>
	private float _lastTime;

	public bool isSkillEffect;
	public SkillEffData skillEffectData;


	//隐藏的粒子
	private List<GameObject> _hideObj;

	/// <summary>
	/// Scale the root is set to whenever child particle scaling is applied or reset.
	/// </summary>
	private float startScale = 1f;

	/// <summary>
	/// Base scale captured at load, from the root ParticleCtrls or else the root's local y scale;
	/// SetEffectScale multiplies it and ResetScale restores it.
	/// </summary>
	private float effectScale;
	private ParticleCtrls particleScale;
	/// <summary>
	/// Base ParticleScale of the first descendant, other than a same-named root, that carries
	/// ParticleCtrls.
	/// </summary>
	private float effectChildrenScale;
	private ParticleCtrls childrenScale;

	public BaseEffect (BaseData addData)
	{
		// addData must be an EffectData: the cast yields null otherwise and the url read below
		// would throw.
		effectData = addData as EffectData;
		baseData = addData;

		_lastTime = 0;
		_moveSpeed = 0;
		_hideObj = new List<GameObject> ();

		// baseObj is touched only in the InitObjData callback, once the object for the url exists.
		AddObjByUrl (effectData.url, InitObjData);
	}

	private void InitObjData ()
	{
		baseObj.SetActive (true);
		AddHideObj ();
		particleScale = baseObj.GetComponent<ParticleCtrls> ();
		if (particleScale != null) {
			effectScale = particleScale.ParticleScale;
		} else {
			effectScale = baseObj.transform.localScale.y;
		}



		// Includes inactive children and the root itself, which the name check skips; only the
		// first match in hierarchy order is kept.
		Transform[] children = baseObj.GetComponentsInChildren<Transform> (true);
		foreach (Transform transform in children) {
			if (transform.GetComponent<ParticleCtrls> () && transform.name != baseObj.name) {
				childrenScale = transform.GetComponent<ParticleCtrls> ();
				effectChildrenScale = childrenScale.ParticleScale;
				break;
			}
		}
	}


	private void RefreshInfos ()
	{
	}


    protected override void OnTick(float dt) {
        /**过期自己移除*/
        if (effectData.detroyBySelf) {
            // Removal happens on the first tick after the count exceeds the limit. With a limit of
            // 1 and dt 0.4 the count goes 0.4, 0.8, 1.2, and the fourth tick removes the effect.
            // The return also skips movement and visibility.
            if (_lastTime > effectData.effectAllTime) {
                
                // waitDestroy is false, so the controller resets scale and unregisters at once;
                // the 0.5 wait is not used on that path.
                EffectCtrs.GetInstance().RemoveEffect(effectData.key,false, 0.5f);
                return;
            } else {
                _lastTime += dt;
            }
        }
        /**一直待在镖内移动*/
        if (effectData.effectType == EffectDefine.moveToTarget) {
            // Stays still until RefreshGoTarget supplies a target; returning here also skips
            // OnHideTick for this tick.
            if (_moveTarGet == null) {
                return;
            }
            MoveToTarget(dt);
        }
        if (effectData.effectType == MoveType.jump) {
            //跳能跳地图 也能跳方块
            MoveCliderJump(dt);
        }
        if (effectData.effectType == MoveType.boomcar) {
            MoveClider(dt);
        }

        OnHideTick(dt);

    }
    /**
     * 子弹不管能不能移动 都要设置子弹是否已经失去作用
     */
    protected override void ClearData() {
        // After this, SetMoveByClider and AddHideObj return early.
        effectData = null;
    }

    /**
     * 刷新当前追踪的目标
     */
    public void RefreshGoTarget(GameObject obj, float speed) {
        // A null target leaves the previous target and speed in place.
        if (obj == null) {
            return;
        }
        _moveTarGet = obj;
        _moveSpeed = speed;

    }

    /**
     * 飞镖持续移动状态
     */
    private void MoveToTarget(float dt) {
        // Faces the target, then steps along its own forward axis by speed times dt. At speed 5
        // and dt 0.02 that is 0.1 units per tick.
        _looktarGet = new Vector3();
        _looktarGet.x = _moveTarGet.transform.position.x;
        _looktarGet.y = _moveTarGet.transform.position.y;
        _looktarGet.z = _moveTarGet.transform.position.z;
        baseObj.transform.LookAt(_looktarGet);
        Vector3 forwardMy = baseObj.transform.forward;
        //根据物品朝向进行移动，不会产生滑步效果
        baseObj.transform.position += forwardMy * (_moveSpeed) * dt;
        // Arrival is checked after the step, so the effect can be removed on the tick it reaches
        // the target.
        GetNearTarget();
    }
    /**
     * 检测是否接近目标
     */
    private void GetNearTarget() {
        // Only x and y are compared; depth is ignored.
        Vector2 pos = new Vector2(baseObj.transform.position.x, baseObj.transform.position.y);
        Vector2 pos1 = new Vector2(_moveTarGet.transform.position.x, _moveTarGet.transform.position.y);
        // The arrival radius is half the target's Collider2D width, so the target needs one. A
        // width of 1 removes the effect once the centres are within 0.5.
        float bv = _moveTarGet.GetComponent<Collider2D>().bounds.size.x / 2;

        float d = Vector2.Distance(pos, pos1);
        if (d < bv) {
            EffectCtrs.GetInstance().RemoveEffect(effectData.key, false, 0.5f);
        }
    }

    /**判断地板碰撞地上一次是否移动到平台*/
    private void CliderGroud (float dt) {
        m_Collider = false;
        int nearIsPlatFrom = -1;
        int nowIndex = -1;
        nowObj = null;
        // The probe radius grows with vertical speed so a fast fall cannot skip a surface. Speed
        // -10 at dt 0.02 gives a radius of 0.3.
        float realSpeed = Mathf.Abs ((runUpSpeed) * dt);
        k_GroundedRadius = realSpeed + 0.1f;
        if (k_GroundedRadius < 0.1f) {
            //给与初始值
            k_GroundedRadius = 0.1f;
        }
        // Uses 3D colliders; the two layer bits are combined with OR into one mask.
        Collider[] arrColliders = Physics.OverlapSphere(baseObj.transform.position, k_GroundedRadius, 1 << LayerMask.NameToLayer(LayerDefine.ground) | 1 << LayerMask.NameToLayer(LayerDefine.lider));
        // The first foreign collider becomes both the candidate and nowObj; any later collider
        // that GetChangeSlider prefers over the current candidate replaces it.
        for (int i = 0; i < arrColliders.Length; i++) {
            if (arrColliders[i].gameObject != baseObj) {
                m_Collider = true;
                if (nearIsPlatFrom == -1) {
                    nearIsPlatFrom = i;
                    //发现没有接触物体
                    if (nowObj == null) {
                        nowObj = arrColliders[nearIsPlatFrom].gameObject;
                    }


                }

                if (arrColliders[i].gameObject == nowObj) {
                    //触碰到了nowobj
                    nowIndex = i;
                }

                if (nowObj != null && GetChangeSlider(arrColliders[nearIsPlatFrom].gameObject, arrColliders[i].gameObject, false)) {
                    nearIsPlatFrom = i;
                }
            }

        }
        // One final comparison pits the candidate against the collider matching nowObj, which is
        // the first one found, this time with changNow true.
        if (nearIsPlatFrom >= 0 && nowIndex >= 0) {
            if (GetChangeSlider(arrColliders[nearIsPlatFrom].gameObject, arrColliders[nowIndex].gameObject, true)) {
                nearIsPlatFrom = nowIndex;
            }

        }

        // With no overlap nowObj stays null and m_Collider false, so moveTo applies free fall.
        if (nearIsPlatFrom >= 0) {
            nowObj = arrColliders[nearIsPlatFrom].gameObject;
        }
    }
    /**
         结果为是否
         needChangeObj 一直在行驶物品
         目前碰撞的是哪个
         changNow 是否检测当前物体的值 如果是当前物体大于行驶物品值

         地板高度大于等于行驶物品等于的时候

         要转化的物品高度为前置点
         只要当前点  大于  这个物品 可以被转化为当前物品

         而只有当前点是离玩家近点   当前点  小于等于 这个物品的时候是可以被转化为当前物品的
     */

    private bool GetChangeSlider(GameObject needChangeObj, GameObject selectObj, bool changNow = false) {
        // Returns true when selectObj should replace needChangeObj as the support. Both objects
        // need a BoxCollider.
        int needChangeTagIndex = 0;
        int selectTagIndex = 0;

        //如果这两个物体相等
        if (needChangeObj == selectObj) {
            return false;
        }

        // Top surface is centre y plus half the box height.
        float needChangeHigh = needChangeObj.GetComponent<BoxCollider>().bounds.size.y / 2 + needChangeObj.transform.position.y;
        float selectTagHigh = selectObj.GetComponent<BoxCollider>().bounds.size.y / 2 + selectObj.transform.position.y;

        // The effect is more than 0.2 below the candidate's top but no more than 0.1 below the
        // selected top. Candidate top 2, selected top 1, effect at 1.0 gives true.
        if (baseObj.transform.position.y < needChangeHigh - 0.2f) {
            if (baseObj.transform.position.y > selectTagHigh - 0.1f) {
                return true;
            }
        }

        // The selected surface is too far above the effect to stand on.
        if (baseObj.transform.position.y < selectTagHigh - 0.2f) {
            return false;
        }

        // Falls back to ranking by position of the tag in LayerDefine.tagSort; a tag not found
        // keeps index 0.
        for (int j = 0; j < LayerDefine.tagSort.Length; j++) {
            if (needChangeObj.tag == LayerDefine.tagSort[j]) {
                needChangeTagIndex = j;
                break;
            }
        }
        //怪物和角色并列 import 怪物1和怪物2
        if (needChangeTagIndex >= 3) {
            needChangeTagIndex = 2;
        }

        //判断选中Tag值
        for (int j = 0; j < LayerDefine.tagSort.Length; j++) {
            if (selectObj.tag == LayerDefine.tagSort[j]) {
                selectTagIndex = j;
                break;
            }
        }
        //怪物和角色并列 import 怪物1和怪物2
        if (selectTagIndex >= 3) {
            selectTagIndex = 2;
        }


        //如果TAGINDEX 小于 CHAGEINDEX
        if (needChangeTagIndex <= selectTagIndex) {
            //返回
            return true;
        }
        return false;
    }


	/// <summary>
	/// Three cases: already resting, landing this tick, or airborne under gravity. Floor and x
	/// clamps follow only the airborne path, because the first two return early.
	/// </summary>
	private void moveTo(float dt) {
        //子弹移动到平台上
        if (m_Collider && m_InGrounded && runUpSpeed == 0) {
                    float h = nowObj.GetComponent<BoxCollider>().bounds.size.y / 2 + nowObj.transform.position.y;
                    baseObj.transform.position = new Vector3(baseObj.transform.position.x, h, SceneObjPosDefine.effect);

                    Move(dt);

                    return;

        }
        //如果没有碰撞到物体 是正向运动 
        m_InGrounded = false;
        if (m_Collider && runUpSpeed <= 0) {

                    float groundHeight = nowObj.GetComponent<BoxCollider>().bounds.size.y / 2 + nowObj.transform.position.y;
                    // The landing band runs from 0.2 below the top to the probe radius above it.
                    // Top 1 and radius 0.3 accept y from 0.8 to 1.3.
                    if ((baseObj.transform.position.y >= groundHeight - 0.2f) && (baseObj.transform.position.y <= groundHeight + k_GroundedRadius)) {
                        runUpSpeed = 0;
                        m_InGrounded = true;
                        baseObj.transform.position = new Vector3(baseObj.transform.position.x, groundHeight, SceneObjPosDefine.effect);
                        Move(dt);
                        return;
                    }
           

        }
        //最大向下限
        if (runUpSpeed > -GmDefine.maxSpeed) {
            runUpSpeed -= GmDefine.jumpGri * dt;
        } else {
            runUpSpeed = -GmDefine.maxSpeed;
        }
        Move(dt);

        //如果残留物到达0米以下 回到起始的默认地板上
        if (baseObj.transform.position.y < 0) {
            runUpSpeed = 0;
            m_InGrounded = true;
            //如果记录上一级的物体使为空
            if (nowObj == null) {
                baseObj.transform.position = new Vector3(baseObj.transform.position.x, 0.5f, SceneObjPosDefine.effect);
            } else {
                float groundHeight1 = nowObj.GetComponent<BoxCollider>().bounds.size.y / 2 + nowObj.transform.position.y;
                baseObj.transform.position = new Vector3(baseObj.transform.position.x, groundHeight1, SceneObjPosDefine.effect);
            }

        }


        
        

        // An effect that strays past the horizontal range by more than moveRedc is put back 0.5
        // inside the edge.
        if (baseObj.transform.position.x < MoveBetween.moveMinX - MoveBetween.moveRedc) {
            baseObj.transform.position = new Vector3(MoveBetween.moveMinX + 0.5f,  baseObj.transform.position.y, SceneObjPosDefine.effect);
        } else if (baseObj.transform.position.x > MoveBetween.movex + MoveBetween.moveRedc) {
            baseObj.transform.position = new Vector3(MoveBetween.movex- 0.5f ,  baseObj.transform.position.y, SceneObjPosDefine.effect);
        }
    }

    /**根据移动而移动*/
    private void Move (float dt) {
        // _angle picks the sign of the horizontal speed: 90 gives +speed, while 0 or 270 give
        // -speed. The vertical speed is applied over the same dt.
        float getX = 0;
            if (_angle > 0 && _angle < 180) {
                getX = _moveSpeed;
            } else {
                getX = -_moveSpeed;
            }
            // Type 1 is horizontal, so only moveXType platforms add drift here.
            getX = GetAddPlatSpeed(getX, 1);
        		baseObj.transform.position += new Vector3(getX, runUpSpeed, 0) * dt;
    }



    private float GetAddPlatSpeed(float xSpeed, int speedType) {
        float getX = xSpeed;
        //nowObj为可控制的平台
        if (nowObj == null || !m_InGrounded) {
            return getX;
        }
        // Drift applies only when grounded on an object the scene manager holds as a platform with
        // data.
        BasePlatObj targetPlat = Singleton<SceneMgr>.GetInstance().GetObjByObject(SceneObjDefine.platDefine, nowObj) as BasePlatObj;
        if (targetPlat == null || targetPlat.platData == null) {
            return getX;
        }

        // Drift is moveRotate times parm1: moveRotate -1 with parm1 2 subtracts 2.
        if (targetPlat.platData.platVo.type == PlatDefine.moveXType && speedType == 1) {
            //这种平台只能横向移动
            getX += targetPlat.moveRotate * targetPlat.platData.platVo.parm1;
        } else
        if (targetPlat.platData.platVo.type == PlatDefine.moveYType && speedType == 2) {
            getX += targetPlat.moveRotate * targetPlat.platData.platVo.parm1;
        }

        return getX;

    }


    /**刷新技能运动值 根据轨迹运动编码标识
         angle 轨迹运动角度
         speed 轨迹运动速度
         moveType 轨迹运动类型
     */
    public void SetMoveByClider(float angle,float speed,int moveType) {
        // Returns silently once ClearData has run.
        if (effectData == null) {
            return;
        }

        // Overwrites effectType, so the next OnTick chooses its move branch from moveType.
        effectData.effectType = moveType;

        _angle = angle;
        _moveSpeed = speed;
    }
    /**轨迹拖曳运动*/
    private void MoveCliderJump(float dt) {
        // The ground check must come first, since moveTo reads m_Collider and nowObj.
        CliderGroud(dt);
        moveTo(dt);
        // Each touchdown launches it upward with _moveSpeed, the same value Move uses for
        // horizontal speed, so it bounces repeatedly.
        if (m_InGrounded) {
            runUpSpeed = _moveSpeed;
        }


    }

    /**拖曳运动*/
    private void MoveClider(float dt) {
        // Same as the jump path but without relaunch, so it lands and then slides.
        CliderGroud(dt);
        moveTo(dt);
    }

	/**将子弹粒子效果隐藏*/
	private void AddHideObj ()
	{
		if (effectData == null) {
			return;
		}
		// Includes inactive children; the root and any object with a LineRenderer are skipped.
		Transform[] children = baseObj.transform.GetComponentsInChildren<Transform> (true);
		foreach (Transform child in children) {
			//mini字幕类型跳过
			if (child.gameObject == baseObj || child.GetComponent<LineRenderer>()) {
				continue;
			}

			//沙子效果长方形 备选隐藏


			if (effectData.url.Equals (UrlConst.getEffectsUrl (1202 + ""))
				|| effectData.url.Equals (UrlConst.getEffectsUrl (1203 + ""))) {
			} else {
				//vcd技能的 曼妙旅途 和 烟花之夜
				child.gameObject.SetActive (true);
				// Only children of urls other than the two compared above are activated and
				// recorded; for those two nothing is collected and OnHideTick never toggles them.
				_hideObj.Add (child.gameObject);
			}

		}
	}

	/**隐藏子弹*/
	private void HideAllObj (bool isHide)
	{
		// true activates; only objects whose state differs are touched.
		for (int i = 0; i < _hideObj.Count; i++) {
			if (_hideObj [i].gameObject.activeSelf != isHide) {
				_hideObj [i].gameObject.SetActive (isHide);
			}
		}
	}

	/**屏幕内显示 屏幕内不显示所有粒子*/
	private void OnHideTick (float dt)
	{
		if (baseObj == null) {
			return;
		}
		// The visibility box is the player audio dimensions plus margins of 5 and 3.
		bool isInLookRange = CharaCtrs.GetInstance ().IsInCamRange (baseObj, AudioDefine.playerAudioLength + 5, AudioDefine.playerAudioWidth + 3);

		if (isInLookRange) {
			HideAllObj (true);

		} else {
			HideAllObj (false);
		}
	}
	//每个技能攻击一定的话题度 会有残影可留下 技能效果的

	public void SetSkillEffect (bool isSkillEff = false, SkillEffData data = null)
	{

		// Calling with no arguments clears both fields.
		isSkillEffect = isSkillEff;
		skillEffectData = data;
	}

	/**特效缩放*/
	public void SetEffectScale (float scale)
	{
		if (baseObj == null) {
			return;
		}
		// Final size is scale times effectScale. A base of 0.8 and scale 2 gives 1.6 on both
		// ParticleCtrls and transform.
		if (particleScale != null) {
			particleScale.ParticleScale = scale * effectScale;
			baseObj.transform.localScale = new Vector3 (scale * effectScale, scale * effectScale, scale * effectScale);
		} else {
			baseObj.transform.localScale = new Vector3 (effectScale * scale, effectScale * scale, effectScale * scale);
		}

	}
	/**子特效缩放*/
	public void SetChildrenScale (float scale)
	{
		// Has no baseObj null check, so it must run after load; the root is set to startScale and
		// the child is scaled from its own base.
		baseObj.transform.localScale = new Vector3 (startScale, startScale, startScale);
		if (childrenScale != null) {
			childrenScale.ParticleScale = effectChildrenScale * scale;
		}
	}

	/**重制缩放*/
	public void ResetScale ()
	{
		if (particleScale != null) {
			particleScale.ParticleScale = effectScale;
			baseObj.transform.localScale = new Vector3 (effectScale, effectScale, effectScale);
		} else {
			baseObj.transform.localScale = new Vector3 (effectScale, effectScale, effectScale);
		}

		// When a child ParticleCtrls exists this assignment comes last, so the root ends at
		// startScale rather than effectScale.
		if (childrenScale != null) {
			childrenScale.ParticleScale = effectChildrenScale;
			baseObj.transform.localScale = new Vector3 (startScale, startScale, startScale);
		}
	}

	/**给子弹设置为等待销毁*/
	public void SetEffectWaitDestroy (float waitTime)
	{
		// Enables self-removal and restarts the count, so OnTick removes the effect waitTime
		// seconds from now.
		effectData.detroyBySelf = true;
		effectData.effectAllTime = waitTime;
		_lastTime = 0;

	}


	/**开启特效动画模式*/
	public void StartAnimator (string name)
	{
		if (baseObj == null) {
			return;
		}
		Transform[] children = baseObj.transform.GetComponentsInChildren<Transform> (true);

		foreach (Transform child in children) {

			// Activates each Animator child and restarts the named state on layer 0 from
			// normalized time 0.
			if (child.GetComponent<Animator> ()) {
				child.gameObject.SetActive (true);
				child.GetComponent<Animator> ().Play (name, 0, 0);
			}

		}
	}
}
