using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

/// <summary>
/// 基础塔类型
/// </summary>
public class BaseTowerObj : BaseObj
{
    protected TowerAction _action;//怪物动作类  
    public Animator _animator;
    private TowerAct act;//运动状态  
    public TowerData towerData = null;
    public BoxCollider boxCollider;
    public bool isStartEffect = false;
    public float towerEffectTime = 0f;
    public float boomRandomCd = 0f;
    public float boomLastTime = 0f;
    public SkeletonAnimation anim;
    //隐藏对象
    List<GameObject> _hideObj;
    float idleTime;
    float dieTime;


    /// <summary>
    /// Prefab choice: a monsterVo picks "monster"+model, otherwise the side decides between plat 13
    /// (own team) and plat 14. InitObjData runs only once the prefab has loaded, so baseObj is null
    /// until then.
    /// </summary>
    public BaseTowerObj(BaseData addData)
    {
        towerData = addData as TowerData;
        baseData = addData;
        _hideObj = new List<GameObject>();


        if (towerData.monsterVo != null)
        {
            towerData.url = UrlConst.getPrefabUrl("monster" + towerData.monsterVo.model);
        }
        else
        {
            if (IsMyTeamTower())
            {
                towerData.url = UrlConst.getPrefabUrl("plat" + 13);
            }
            else
            {
                towerData.url = UrlConst.getPrefabUrl("plat" + 14);
            }
        }

        AddObjByUrl(towerData.url, InitObjData);
    }

    void InitObjData()
    {
        Vector3 pos = new Vector3();
        pos.x = baseData.worldPosx;
        // Spawns up to 5 units above its server height; OnTick then lowers it 0.3 per tick until
        // it lands, so a 5-unit lift takes about 17 ticks and ends in a jump.
        pos.y = baseData.worldPosy + Random.Range(0f, 5f);
        pos.z = baseData.worldPosz;
        baseObj.transform.localPosition = pos;
        baseObj.SetActive(true);

        _animator = GetAnimator<Animator>();
        if (_animator != null)
        {
            _action = new TowerAction(this);
        }

        // The first SkeletonAnimation found in the hierarchy drives every setAction call; with
        // none, setAction does nothing and the idle/jump/die cycle never runs.
        anim = GetAnimator<SkeletonAnimation>();
        if (anim != null)
        {
            anim.AnimationName = MonsterAction.idle;
        }

        boxCollider = baseObj.GetComponent<BoxCollider>();

        InitTowerData();
        ResetTownColor();

        AddHideObj();
        AddMiniMap();
        RefreshViewInfo();
    }

    void AddHideObj()
    {
        if (towerData == null)
        {
            return;
        }
        // Collects every child except the root and any object holding an Animator, so HideAllObj
        // never switches the animated parts.
        Transform[] trsAll = baseObj.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform trsOne in trsAll)
        {
            if (trsOne.gameObject == baseObj || trsOne.GetComponent<Animator>())
            {
                continue;
            }
            trsOne.gameObject.SetActive(true);
            _hideObj.Add(trsOne.gameObject);
        }
    }

    void HideAllObj(bool isHide)
    {
        for (int i = 0; i < _hideObj.Count; i++)
        {
            if (_hideObj[i].gameObject.activeSelf != isHide)
            {
                _hideObj[i].gameObject.SetActive(isHide);
            }
        }
    }

    void OnHideTick(float dt)
    {
        if (baseObj == null)
        {
            return;
        }

        // Children are shown only while the object is within the camera range plus 3 units on each
        // axis.
        bool isIn = Singleton<CharaCtrs>.GetInstance().IsInCamRange(baseObj, AudioDefine.playerAudioLength + 3f, AudioDefine.playerAudioWidth + 3f);
        if (isIn)
        {
            HideAllObj(true);
        }
        else
        {
            HideAllObj(false);
        }
    }

    T GetAnimator<T>()
    {
        Transform[] trsAll = baseObj.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform trsOne in trsAll)
        {
            if (trsOne.GetComponent<T>() == null)
            {
                continue;
            }
            return trsOne.GetComponent<T>();
        }
        return default(T);
    }

    void AddMiniMap()
    {
        string url = "plat" + 13;
        if (IsMyTeamTower())
        {
            url = "plat" + 13;
        }
        else
        {
            url = "plat" + 14;
        }
        Vector3 color = new Vector3();

        if (towerData == null)
        {
            return;
        }
        if (IsMyTeamTower())
        {
            color = DiffColor.myTeamColor;

        }
        else
        {
            color = DiffColor.direnColor;

        }

        minimapKey = Singleton<MiniMapModel>.GetInstance().AddMiniMap(SceneObjDefine.towerDefine, url,
            baseObj.transform.position.x, baseObj.transform.position.y, color);


    }

    /// <summary>
    /// True only when the camp matches the local player's and is non-zero, so camp 0 counts as
    /// enemy for everyone. Uses the character's camp when it exists, else the camp stored in
    /// PlayerData; a character without charaData counts as enemy.
    /// </summary>
    public bool IsMyTeamTower()
    {
        BaseChara charctrs = Singleton<CharaCtrs>.GetInstance().GetChara(Singleton<SelfModel>.GetInstance().GetMyId()) as BaseChara;
        // 获取人物为null的时候
        if (charctrs == null)
        {
            if (Singleton<SelfModel>.GetInstance().PlayerData.zhenying ==
               towerData.zhenying && towerData.zhenying != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            if (charctrs.charaData == null)
            {
                return false;
            }
            if (charctrs.charaData.zhenying ==
            towerData.zhenying && towerData.zhenying != 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

    void InitTowerData()
    {
        if (towerData == null)
        {
            return;
        }

        if (towerData.isCanAttack)
        {
            if (baseObj != null)
            {
                baseObj.layer = LayerDefine.roleInt;
            }
            if (towerData.monsterVo != null && towerData.monsterVo.type == MonsterTypeDefine.sliderType)
            {
                // A slider monster gets its own layer instead of the role layer set just above.
                baseObj.layer = LayerDefine.liderInt;
            }
        }

    }

    void RefreshViewInfo()
    {
        if (towerData == null)
        {
            return;
        }
        if (towerData.isJidi)
        {
            RefreshViewBlood();
        }
    }


    protected override void OnTick(float dt)
    {
        OnUpdateAtkColor(dt);
        OnUpdateAnimator(dt);
        OnUpdateEffect(dt);


#if UNITY_EDITOR
        if (Input.GetKey(KeyCode.F2) && IsMyTeamTower())
        {
            Dead();
        }

        if (Input.GetKey(KeyCode.F1) && !IsMyTeamTower())
        {
            Dead();
        }

#endif
        // Landing step: once the drop passes the server height, snap exactly onto it and play
        // jump.
        if (baseObj.transform.localPosition.y - baseData.worldPosy > 0)
        {
            GoTool.setPos(baseObj, 0f, -0.3f, 0f);
            if (baseObj.transform.localPosition.y - baseData.worldPosy <= 0f)
            {
                baseObj.transform.localPosition = new Vector3(baseData.worldPosx, baseData.worldPosy, baseData.worldPosz);
                setAction(MonsterAction.jump);
            }
        }



        // Each timer fires once on the tick it crosses zero and keeps counting down below zero
        // after that, so it stays quiet until setAction sets it again.
        if (dieTime > 0 && dieTime - dt <= 0)
        {

            // Removal comes one second after the die animation starts, the time setAction gives
            // dieTime.
            Singleton<SceneMgr>.GetInstance().RemoveObj(SceneObjDefine.towerDefine, towerData.key);
        }

        if (idleTime > 0 && idleTime - dt <= 0)
        {
            if (anim != null)
            {
                // After a hit (shouji) the next loop is angry_idle for 5 seconds; otherwise
                // Random.Range(0,5) gives 0-4, so about one idle end in five turns into a jump.
                if (anim.AnimationName == MonsterAction.shouji)
                {
                    setAction(MonsterAction.angry_idle);
                }
                else
                {
                    if (Random.Range(0, 5) == 4)
                    {
                        setAction(MonsterAction.jump);
                    }
                    else
                    {
                        setAction(MonsterAction.idle);
                    }
                }
            }
        }
        dieTime -= dt;
        idleTime -= dt;
    }

    /// <summary>
    /// 更新攻击变换颜色
    /// </summary>
    /// <param name="dt"></param>
    private void OnUpdateAtkColor(float dt)
    {
        if (!towerData.isStartColor)
        {
            return;
        }
        towerData.colorLastTime += dt;
        if (towerData.colorLastTime > TownDefine.attackColorCd)
        {
            ResetTownColor();
            towerData.isStartColor = false;
            return;
        }
    }

    /// <summary>
    /// 更新动作
    /// </summary>
    /// <param name="dt"></param>
    private void OnUpdateAnimator(float dt)
    {
        if (_action != null)
        {
            act = TowerAct.idle;
            _action.updateActionMove(act);
        }
    }

    /// <summary>
    /// Once die is playing no other animation is accepted, and the idle timer is cleared so the
    /// cycle stops.
    /// </summary>
    public void setAction(string act)
    {
        if (anim == null)
        {
            return;
        }
        if (anim.AnimationName == MonsterAction.die)
        {
            idleTime = 0f;
            return;
        }
        if (act == MonsterAction.die)
        {
            dieTime = 1f;
            anim.loop = false;
        }
        else
        {
            anim.loop = true;
            if (act == MonsterAction.angry_idle)
            {
                idleTime = 5;
            }
            else
            {
                // The next idle choice waits one full length of the new animation; FindAnimation
                // must find the name in the skeleton data.
                idleTime = anim.state.Data.SkeletonData.FindAnimation(act).Duration;
            }
        }
        anim.AnimationName = act;
    }


    /// <summary>
    /// 在死亡的时候更新效果
    /// </summary>
    /// <param name="dt"></param>
    void OnUpdateEffect(float dt)
    {
        if (!isStartEffect)
        {
            return;
        }
        towerEffectTime -= dt;
        // Explosions come at random gaps of 0 to 0.3 s until towerEffectTime reaches zero.
        if (boomLastTime >= boomRandomCd)
        {
            boomLastTime = 0;
            boomRandomCd = Random.Range(0f, 0.3f);
            SetBoomTower();
        }
        if (towerEffectTime <= 0)
        {
            //如果是队伍战死亡，那么结束战斗
            isStartEffect = false;
            // The scene ends only when the team battle is marked as over; otherwise the explosions
            // just stop.
            if (Singleton<SelfModel>.GetInstance().isTeamEnd == true)
            {
                Singleton<SelfModel>.GetInstance().isTeamBatTowerEnd = true;
                SceneCtrs.instace.EndScene();
            }
        }
        boomLastTime += dt;
    }

    /// <summary>
    /// 爆炸
    /// </summary>
    private void SetBoomTower()
    {
        // Picks a random spot inside the collider's x/y size around the object's position.
        // Random.Range accepts the bounds in either order.
        float maxPosx = baseObj.transform.position.x + boxCollider.size.x / 2;
        float minPosx = baseObj.transform.position.x - boxCollider.size.x / 2;
        float effectPosX = Random.Range(maxPosx, minPosx);

        float maxPosy = baseObj.transform.position.y + boxCollider.size.y / 2;
        float minPosy = baseObj.transform.position.y - boxCollider.size.y / 2;

        float effectPosY = Random.Range(maxPosy, minPosy);

        Vector3 pos = new Vector3();
        pos.x = effectPosX;
        pos.y = effectPosY;
        pos.z = 0;

        Singleton<EffectCtrs>.GetInstance().CreateEffect(8002, SceneCtrs.effectObj, pos, 0, 0, true, 0.5f, 0f, 0f);
    }

    #region 攻击颜色渐变
    //重置颜色
    private void ResetTownColor()
    {
        // Colors are used as given, so 255 is far above the 0-1 Color range; tints are only fully
        // white or fully red.
        SetTownColor(new Vector3(255f, 255f, 255f));
    }


    private void SetTownColor(Vector3 color)
    {
        Transform[] trsAll = baseObj.transform.GetComponentsInChildren<Transform>(true);

        foreach (Transform trsOne in trsAll)
        {
            if (trsOne.GetComponent<SpriteRenderer>())
            {
                trsOne.GetComponent<SpriteRenderer>().color = new Color(color.x, color.y, color.z, 1); ;
            }
        }
    }

    /// <summary>
    /// Turns the tower red and restarts the timer; OnUpdateAtkColor restores white after
    /// TownDefine.attackColorCd. Only towers with isAttackColor react.
    /// </summary>
    public void SetAttackColor(bool changeColor = true)
    {
        if (towerData == null || baseObj == null)
        {
            return;
        }
        ///被攻击时会变成红色的
        if (!towerData.isAttackColor)
        {
            return;
        }
        towerData.colorLastTime = 0;
        towerData.isStartColor = true;
        SetTownColor(new Vector3(255f, 0f, 0f));

    }
    #endregion



    #region 怪物血量设置
    /// <summary>
    /// 更新怪物血量
    /// </summary>
    public void RefreshViewBlood()
    {
        if (!towerData.isJidi)
        {
            return;
        }
        // hp as a percent of maxHp, e.g. 300 of 1200 gives 25; maxHp must be non-zero.
        float bloodLength = ((float)towerData.hp / (float)towerData.maxHp) * 100;
        if (TeamBataView.Instance)
        {
            if (IsMyTeamTower())
            {
                TeamBataView.Instance.SetBlueBlood(bloodLength);
            }
            else
            {
                TeamBataView.Instance.SetRedBlood(bloodLength);
            }

        }

    }
    #endregion

    /// <summary>
    /// 怪物死亡
    /// </summary>
    public void Dead()
    {
        // A base never plays die: it starts explosions and the camera turn and stays in the scene.
        // A slider is removed at once; anything else plays die and goes away one second later.
        if (towerData.isJidi)
        {
            towerEffectTime = TownDefine.boomTime;
            isStartEffect = true;
            boomRandomCd = 0f;
            boomLastTime = 0;
            SetLookToTower();

            return;
        }

        if (towerData.monsterVo != null && towerData.monsterVo.type == MonsterTypeDefine.sliderType)
        {
            Singleton<SceneMgr>.GetInstance().RemoveObj(SceneObjDefine.towerDefine, towerData.key);
            return;
        }

        setAction(MonsterAction.die);
    }

    /// <summary>
    /// Points the camera at this base and ends the team battle; losing your own base shows a defeat
    /// (SetEnd false), an enemy base a win.
    /// </summary>
    public void SetLookToTower()
    {
        Singleton<CharaCtrs>.GetInstance().SetSelectGun(true);
        if (baseObj != null)
        {
            SceneCtrs.instace.camelTarget = baseObj.transform;
        }
        SceneCtrs.instace.EndTeamBattle();
        if (IsMyTeamTower())
        {
            TeamBataView.SetEnd(false);
        }
        else
        {
            TeamBataView.SetEnd(true);
        }
    }

}
