/*
 * Drives a single pickup in the scene frame by frame, choosing a motion mode from its ItemData
 * flags. The constructor rewrites flyGroud data into a gush, which is a delayed arc from a born
 * point to a landing point. It then requests the model with InitObjData as the completion
 * callback. FixTick routes each frame to one of four modes: homing toward a character when
 * isGoTarget is set, the arc while gush is set, gravity with ground snapping for flyGroud, or wavy
 * flight and a rise off screen for flySin. noEat marks the item as not collectable, and ItemCtrs
 * queries skip any item that carries it.
 */
using System;
using UnityEngine;

public class BaseItem : BaseObj
{
    /// <summary>
    /// Set by CliderGroud when any ground or lider collider other than this object overlaps the
    /// probe sphere; moveTo reads it.
    /// </summary>
    protected bool m_Collider;
    /// <summary>
    /// Probe radius. CliderGroud recomputes it every tick from runUpSpeed, and moveTo uses it as
    /// the upper tolerance for landing.
    /// </summary>
    protected float k_GroundedRadius = 0.4f;
    protected LayerMask m_WhatIsGround = ~(1 << 9);
    /// <summary>
    /// True while resting on nowObj. moveTo sets and clears it, and GetAddPlatSpeed adds platform
    /// speed only while it holds.
    /// </summary>
    protected bool m_InGrounded;
    /// <summary>
    /// Vertical speed in world units per second, negative while falling; moveTo caps it at
    /// -GmDefine.maxSpeed.
    /// </summary>
    protected float runUpSpeed;
    /// <summary>
    /// Ground object chosen by CliderGroud this tick, or null when nothing overlaps.
    /// </summary>
    protected GameObject nowObj;

    public ItemData itemData;
    private float flySinXSpeed;
    private float flySinYSpeed;
    /// <summary>
    /// Seconds of wavy flight, used by MoveSin to pick the phase of the sideways wobble.
    /// </summary>
    private float flySinTime;
    public GameObject flySinItemPack;
    /// <summary>
    /// Child named item on the loaded model; the pack model is parented under it.
    /// </summary>
    private Transform flySinLock;
    public bool isFlyToSky;

    /// <summary>
    /// Seconds since construction, accumulated in FixTick. A gush item waits until this passes 1.
    /// </summary>
    public float bornTime = 0;
    /// <summary>
    /// Random arc flight time in seconds, between 0.5 and 1. RefreshInfos also uses it for the size
    /// and side of the landing offset.
    /// </summary>
    public float bornT = UnityEngine.Random.Range(0.5f, 1f);
    public bool isGoTarget;
    public BaseChara targetObj;
    /// <summary>
    /// Arc velocity, set once when a gush starts; bornEnergy then takes GmDefine.jumpGri per second
    /// off speedY.
    /// </summary>
    float speedX = 0;
    float speedY = 0;

    /// <summary>
    /// RefreshInfos runs before the model is requested so that a flyGroud item already carries gush
    /// when InitObjData decides whether to show it.
    /// </summary>
    public BaseItem(BaseData addData)
    {
        itemData = addData as ItemData;
        baseData = addData;
        RefreshInfos();
        AddObjByUrl(itemData.url, InitObjData);
        if (itemData.flySin)
        {
            flySinXSpeed = GmDefine.itemSpeed;
            flySinYSpeed = GmDefine.itemSinUpSpeed;
        }
    }
    /// <summary>
    /// Requests the flyUrl model from SceneMgr; CreatPackCallBack attaches it when loading
    /// completes.
    /// </summary>
    private void CreateItemPack()
    {
        ObjInfo.OnLoadComplete OnLoadComplete = delegate (GameObject obj) {
            CreatPackCallBack(obj);
        };

        ObjInfo objInfo = new ObjInfo(itemData.flyUrl, OnLoadComplete);
        SceneMgr.GetInstance().GetResObject(objInfo);
    }

    /// <summary>
    /// Attaches the loaded pack under flySinLock at zero local position and rotation, and names it
    /// itemgun so a later InitObjData can find it and hand it back. Does nothing if ClearData has
    /// already run.
    /// </summary>
    private void CreatPackCallBack(GameObject obj)
    {
        Vector3 rotateV = new Vector3();
        rotateV.x = 0;
        rotateV.y = 0;
        rotateV.z = 0;
        Quaternion quaternion = Quaternion.Euler(rotateV);
        Vector3 pos = Vector3.zero;

        if (itemData == null)
        {
            return;
        }

        flySinItemPack = obj;
        flySinItemPack.transform.parent = flySinLock;
        flySinItemPack.transform.localPosition = pos;
        flySinItemPack.transform.localRotation = quaternion;
        flySinItemPack.name = "itemgun";
    }
    /// <summary>
    /// Completion callback for the model load. For flySin it enables the collider, hands any
    /// itemgun child left on the model to SceneMgr.AddHasObject under flyUrl, and requests a fresh
    /// pack.
    /// </summary>
    private void InitObjData()
    {
        if (itemData.flySin)
        {
            baseObj.GetComponent<BoxCollider>().enabled = true;
            flySinLock = baseObj.transform.Find("item");
            flySinItemPack = GoTool.getChildByName(baseObj, "itemgun");
            if (flySinItemPack != null)
            {
                SceneMgr.GetInstance().AddHasObject(flySinItemPack, itemData.flyUrl);
                flySinItemPack = null;
            }
            CreateItemPack();
        }
        // A gush item stays hidden and not collectable; FixTick shows it when the one second delay
        // ends.
        if (itemData.gush)
        {
            itemData.noEat = true;
            return;
        }
        baseObj.SetActive(true); 
    }
    /// <summary>
    /// Turns a flyGroud item into a gush arc. The current position becomes the born point, and the
    /// landing point moves up by 2*bornT and sideways by 2*bornT, to the left when bornT is below
    /// 0.75. Example: position (10, 3) with bornT 0.6 gives born (10, 3) and landing (8.8, 4.2).
    /// </summary>
    private void RefreshInfos()
    {
        if (itemData.flyGroud)
        {
            itemData.bornX = itemData.worldPosx;
            itemData.bornY = itemData.worldPosy;
            int plusDouble = (bornT < 0.75f) ? -1 : 1;
            itemData.worldPosx = itemData.bornX + plusDouble * 2 * bornT;
            itemData.worldPosy = itemData.bornY + 2 * bornT;
            itemData.gush = true;
            itemData.flyGroud = false;
        }
    }

    /// <summary>
    /// Homing takes priority over every other mode. A gush item runs nothing else for as long as
    /// gush stays set.
    /// </summary>
    protected override void FixTick(float dt)
    {
        bornTime += dt;
        if (isGoTarget)
        {
            GoToTarget(dt);
            return;
        }

        if (itemData.gush)
        {
            // True only on the tick where bornTime crosses 1. speedY is chosen so that y = bornY +
            // speedY*t - jumpGri*t*t/2 reaches the landing height at t = bornT. Example: landing
            // 1.2 above born, bornT 0.6 and jumpGri 10 give speedY = 2 + 3 = 5.
            if (bornTime - dt <= 1 && bornTime >= 1)
            {
                baseObj.transform.position = new Vector3(itemData.bornX, itemData.bornY);
                speedX = (itemData.worldPosx - itemData.bornX) / bornT;
                speedY = (itemData.worldPosy - itemData.bornY) / bornT + 0.5f * GmDefine.jumpGri * bornT;
                baseObj.SetActive(true);
            }
            if (baseObj.activeSelf)
            {
                bornEnergy(dt);
            }
            return;
        }

        // CliderGroud runs first because moveTo reads the m_Collider and nowObj values it sets.
        if (itemData.flyGroud)
        {
            CliderGroud(dt);
            moveTo(dt);
        }
        else if (itemData.flySin)
        {
            // RemovePackItem sets isFlyToSky when the item is taken.
            if (isFlyToSky)
            {
                MoveToSky(dt);
            }
            else
            {
                MoveSin(dt);
            }
        }
    }
    /// <summary>
    /// Advances the arc one step, or stops once the next step would reach or pass the landing x. On
    /// arrival, clearing noEat makes the item collectable. The position is not snapped, and later
    /// ticks find the same bracket again, so the item stays put.
    /// </summary>
    private void bornEnergy(float dt)
    {
        bool isArrvived = rearch(baseObj.transform.position.x, itemData.worldPosx, baseObj.transform.position.x + speedX * dt);
        if (isArrvived)
        {
            if (itemData.noEat)
            {
                itemData.noEat = false;
                if (itemData.flyGroud)
                {
                    itemData.gush = false;
                }
            }
        }
        else
        {
            speedY = speedY - GmDefine.jumpGri * dt;
            baseObj.transform.position += new Vector3(speedX * dt, speedY * dt, 0);
        }
    }
    /// <summary>
    /// True when t lies between x1 and x2 inclusive, in either order. For example, rearch(2, 1.5,
    /// 1) and rearch(1, 1.5, 2) are both true.
    /// </summary>
    private bool rearch(float x1, float t, float x2)
    {
        if (x1 >= t && t >= x2)
        {
            return true;
        }
        else if (x1 <= t && t <= x2)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Homes toward the target's x and its y raised by half its collider height, at
    /// GmDefine.energySpeed per second. The item is removed on arrival, judged by
    /// TranSlate.isInBetweem with 0.5 and 0.5. It is also removed as soon as the target or its
    /// object is gone.
    /// </summary>
    private void GoToTarget(float dt)
    {
        if (targetObj == null || targetObj.baseObj == null)
        {
            ItemCtrs.GetInstance().RemoveItem(itemData.key, true);
            return;
        }
        Vector3 targetPos = new Vector3();
        targetPos.x = targetObj.baseObj.transform.position.x;
        targetPos.y = targetObj.baseObj.transform.position.y + targetObj.boxCollider.bounds.size.y / 2;
        bool isArrived = TranSlate.isInBetweem(baseObj.transform.position, targetPos, 0.5f, 0.5f);
        if (isArrived)
        {
            ItemCtrs.GetInstance().RemoveItem(itemData.key, true);
            return;
        }
        float angle = Vec3ChangeAngle(baseObj.transform.position, targetPos);
        Vector3 offset = new Vector3();
        float hudu = 0.017453292f * angle;      //0.017453292f  = 1/360*2*pi
        // The angle runs clockwise from up, so sin gives the x and cos the y of a unit heading. A
        // target straight to the right (90) yields (1, 0).
        offset.x = Mathf.Sin(hudu);
        offset.y = Mathf.Cos(hudu);

        baseObj.transform.position = baseObj.transform.position + offset * GmDefine.energySpeed * dt;
    }
    /// <summary>
    /// Returns the clockwise angle in degrees from up to the direction from pos1 to pos2, from 0 up
    /// to 360. Vector2.Angle alone gives only 0 to 180, so a target to the left is mirrored: 90
    /// becomes 270.
    /// </summary>
    public static float Vec3ChangeAngle(Vector3 pos1, Vector3 pos2)
    {
        float angle = Vector2.Angle(new Vector2(pos2.x - pos1.x, pos2.y - pos1.y), Vector2.up);
        if (pos2.x - pos1.x < 0)
        {
            angle = 360 - angle;
        }
        return angle;
    }
    /// <summary>
    /// CreatPackCallBack checks for this null, so a pack that finishes loading afterwards is not
    /// attached.
    /// </summary>
    protected override void ClearData()
    {
        itemData = null;
    }
    /// <summary>
    /// Probes for ground with a sphere sized to this tick's vertical movement plus 0.1, so the
    /// probe reaches as far as the item moves. It starts from the first overlapping collider other
    /// than itself and lets GetChangeSlider replace the choice during the scan. The last check then
    /// compares the winner with that first collider.
    /// </summary>
    private void CliderGroud(float dt)
    {
        m_Collider = false;
        int ObjIndex = -1;
        int selectObjIndex = -1;
        nowObj = null;
        float clearRanage = 0.1f;
        k_GroundedRadius = Mathf.Abs(runUpSpeed * dt) + clearRanage;
        if (k_GroundedRadius < clearRanage)
        {
            k_GroundedRadius = clearRanage;
        }
        Collider[] cols = Physics.OverlapSphere(baseObj.transform.position, k_GroundedRadius, 1 << LayerMask.NameToLayer(LayerDefine.ground) | 1 << LayerMask.NameToLayer(LayerDefine.lider));
        for (int i = 0; i < cols.Length; i++)
        {
            if (cols[i].gameObject != baseObj)
            {
                m_Collider = true;
                if (ObjIndex == -1)
                {
                    ObjIndex = i;
                    if (nowObj == null)
                    {
                        nowObj = cols[ObjIndex].gameObject;
                    }
                }
                if (cols[i].gameObject == nowObj)
                {
                    selectObjIndex = i;

                }
                if (nowObj != null && GetChangeSlider(cols[ObjIndex].gameObject, cols[i].gameObject))
                {
                    ObjIndex = i;
                }
            }
        }
        if (ObjIndex >= 0)
        {
            if (selectObjIndex >= 0)
            {
                if (GetChangeSlider(cols[ObjIndex].gameObject, cols[selectObjIndex].gameObject, true))
                {
                    ObjIndex = selectObjIndex;
                }
            }
            nowObj = cols[ObjIndex].gameObject;
        }
    }
    /// <summary>
    /// Decides whether selectObj should replace needChangeObj as ground. Each top surface is taken
    /// as position y plus half the box height. The candidate wins when the item is over 0.2 below
    /// the current top but no more than 0.1 below the candidate top. It loses when the item is over
    /// 0.2 below the candidate top. Otherwise the index in LayerDefine.tagSort decides: indices
    /// above 2 count as 2, an unlisted tag counts as 0, and ties switch.
    /// </summary>
    private bool GetChangeSlider(GameObject needChangeObj, GameObject selectObj, bool changNow = false)
    {
        int sortA = 0;
        int sortB = 0;
        if (needChangeObj == selectObj)
        {
            return false;
        }
        float y1 = needChangeObj.GetComponent<BoxCollider>().bounds.size.y / 2 + needChangeObj.transform.position.y;
        float y2 = selectObj.GetComponent<BoxCollider>().bounds.size.y / 2 + selectObj.transform.position.y;

        if (baseObj.transform.position.y < y1 - 0.2f)//小于最大调整值
        {
            if (baseObj.transform.position.y > y2 - 0.1f)
            {
                return true;
            }
        }
        if (baseObj.transform.position.y < y2 - 0.2f)//小于最大调整值
        {
            return false;
        }
        for (int i = 0; i < LayerDefine.tagSort.Length; i++)
        {
            if (needChangeObj.tag == LayerDefine.tagSort[i])
            {
                sortA = i;
                break;
            }
        }
        if (sortA >= 3)
        {
            sortA = 2;
        }
        for (int i = 0; i < LayerDefine.tagSort.Length; i++)
        {
            if (selectObj.tag == LayerDefine.tagSort[i])
            {
                sortB = i;
                break;
            }
        }
        if (sortB >= 3)
        {
            sortB = 2;
        }
        if (sortA <= sortB)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Resting items are snapped to the top of nowObj and carried by it. A falling item touching
    /// ground lands when it is between 0.2 below and k_GroundedRadius above that top. Otherwise
    /// gravity applies; speed can pass -maxSpeed by one tick of gravity before the next tick clamps
    /// it.
    /// </summary>
    private void moveTo(float dt)
    {
        if (m_Collider == true && m_InGrounded == true && runUpSpeed == 0)
        {
            float y = nowObj.GetComponent<BoxCollider>().bounds.size.y / 2 + nowObj.transform.position.y;
            baseObj.transform.position = new Vector3(baseObj.transform.position.x, y, SceneObjPosDefine.item);
            Move(dt);
            return;
        }

        m_InGrounded = false;
        if (m_Collider == true && runUpSpeed <= 0)
        {
            float y = nowObj.GetComponent<BoxCollider>().bounds.size.y / 2 + nowObj.transform.position.y;
            if (baseObj.transform.position.y >= y - 0.2f && baseObj.transform.position.y <= y + k_GroundedRadius)
            {
                runUpSpeed = 0;
                m_InGrounded = true;
                baseObj.transform.position = new Vector3(baseObj.transform.position.x, y, SceneObjPosDefine.item);
                Move(dt);
                return;
            }
        }
        if (runUpSpeed > -GmDefine.maxSpeed)
        {
            runUpSpeed = runUpSpeed - GmDefine.jumpGri * dt;
        }
        else
        {
            runUpSpeed = -GmDefine.maxSpeed;
        }
        Move(dt);
        // Falling below y 0 counts as landing: the item is placed on top of nowObj, or at height
        // 0.5 when there is none.
        if (baseObj.transform.position.y < 0)
        {
            runUpSpeed = 0;
            m_InGrounded = true;
            if (nowObj == null)
            {
                baseObj.transform.position = new Vector3(baseObj.transform.position.x, 0.5f, SceneObjPosDefine.item);
            }
            else
            {
                float y = nowObj.GetComponent<BoxCollider>().bounds.size.y / 2 + nowObj.transform.position.y;
                baseObj.transform.position = new Vector3(baseObj.transform.position.x, y, SceneObjPosDefine.item);
            }
        }
        // Once the item is more than moveRedc outside either MoveBetween edge, it is placed 0.5
        // inside that edge.
        if (baseObj.transform.position.x < MoveBetween.moveMinX - MoveBetween.moveRedc)
        {
            baseObj.transform.position = new Vector3(MoveBetween.moveMinX + 0.5f, baseObj.transform.position.y, SceneObjPosDefine.item);
        }else if (baseObj.transform.position.x > MoveBetween.movex + MoveBetween.moveRedc)
        {
            baseObj.transform.position = new Vector3(MoveBetween.movex - 0.5f, baseObj.transform.position.y, SceneObjPosDefine.item);
        }
    }
    /// <summary>
    /// Horizontal motion comes only from a carrying platform; vertical motion comes from
    /// runUpSpeed.
    /// </summary>
    private void Move(float dt)
    {

        float addPlatSpeed = GetAddPlatSpeed(0, 1);
        baseObj.transform.position = baseObj.transform.position + new Vector3(addPlatSpeed, runUpSpeed, 0) * dt;
    }
    /// <summary>
    /// Adds the platform's moveRotate times parm1 to xSpeed when the item is grounded on a
    /// BasePlatObj whose type matches speedType: moveXType for 1, moveYType for 2. Every other case
    /// returns xSpeed unchanged.
    /// </summary>
    private float GetAddPlatSpeed(float xSpeed, int speedType)
    {
        float speedX = xSpeed;
        if (nowObj == null || m_InGrounded == false)
        {
            return speedX;
        }
        BasePlatObj obj = SceneMgr.GetInstance().GetObjByObject(SceneObjDefine.platDefine, nowObj) as BasePlatObj;
        if (obj == null || obj.platData == null)
        {
            return speedX;
        }
        if (obj.platData.platVo.type == PlatDefine.moveXType && speedType == 1)
        {
            speedX = speedX + obj.moveRotate * obj.platData.platVo.parm1;
        }
        else if (obj.platData.platVo.type == PlatDefine.moveYType && speedType == 2)
        {
            speedX = speedX + obj.moveRotate * obj.platData.platVo.parm1;
        }
        return speedX;
    }
    /// <summary>
    /// The item travels at flySinXSpeed along flyRotate while its sideways speed is pushed one way,
    /// then the other, by itemSinUpGri. With itemSinT of 4, whole seconds 0 and 1 give phases 1 and
    /// 2, which are at most 2, so the speed drops. Seconds 2 and 3 raise it. Up and right move in
    /// the positive direction, and any other direction moves in the negative.
    /// </summary>
    private void MoveSin(float dt)
    {
        Vector3 nowPos = new Vector3();
        nowPos.z = SceneObjPosDefine.item;
        flySinTime += dt;
        if (((int)flySinTime % GmDefine.itemSinT + 1) <= (int)GmDefine.itemSinT / 2)
        {
            flySinYSpeed = flySinYSpeed - dt * GmDefine.itemSinUpGri;
        }
        else
        {
            flySinYSpeed = flySinYSpeed + dt * GmDefine.itemSinUpGri;
        }
        int dir = -1;
        if (itemData.flyRotate == FlyRotate.up || itemData.flyRotate == FlyRotate.right)
        {
            dir = 1;
        }
        if (itemData.flyRotate == FlyRotate.left || itemData.flyRotate == FlyRotate.right)
        {
            nowPos.x = baseObj.transform.position.x + flySinXSpeed * dt * dir;
            nowPos.y = baseObj.transform.position.y + flySinYSpeed * dt;
        }
        else
        {
            nowPos.x = baseObj.transform.position.x + flySinYSpeed * dt;
            nowPos.y = baseObj.transform.position.y + flySinXSpeed * dt * dir;
        }
        baseObj.transform.position = nowPos;
        GameController.GetInstance().MoveBtweenPos(baseObj, itemData.flyRotate);
    }
    /// <summary>
    /// Rises at flySinXSpeed until above MoveBetween.moveMaxy, then asks ItemCtrs to remove it at
    /// once. A pack still attached is handed back to SceneMgr.
    /// </summary>
    private void MoveToSky(float dt)
    {
        Vector3 nowPos = baseObj.transform.position;
        nowPos.y = nowPos.y + flySinXSpeed * dt;
        baseObj.transform.position = nowPos;
        if (baseObj.transform.position.y > MoveBetween.moveMaxy)
        {
            isFlyToSky = false;
            ItemCtrs.GetInstance().RemoveItem(itemData.key, true);
        }
        if (flySinItemPack != null)
        {
            SceneMgr.GetInstance().AddHasObject(flySinItemPack, itemData.flyUrl);
            flySinItemPack = null;
            Debug.Log("故障检测飘动物体");
        }
    }
    /// <summary>
    /// Starts the exit of a flySin item: returns its pack, makes it not collectable, disables its
    /// collider and switches FixTick to MoveToSky. ItemCtrs.RemoveItem reads isFlyToSky right after
    /// and leaves removal to MoveToSky. Other items are unchanged.
    /// </summary>
    public void RemovePackItem()
    {
        if (itemData.flySin)
        {
            if (flySinItemPack != null)
            {
                SceneMgr.GetInstance().AddHasObject(flySinItemPack, itemData.flyUrl);
                flySinItemPack = null;
            }
            itemData.noEat = true;
            baseObj.GetComponent<BoxCollider>().enabled = false;
            isFlyToSky = true;
        }
    }

    /// <summary>
    /// Switches the item to homing on targetChara and stops it from being collectable. A null
    /// target makes the next GoToTarget remove the item.
    /// </summary>
    public void SetGoTarget(BaseChara targetChara)
    {
        isGoTarget = true;
        itemData.noEat = true;
        if (baseObj.GetComponent<BoxCollider>())
        {
            baseObj.GetComponent<BoxCollider>().enabled = false;
        }
        targetObj = targetChara;
    }
}
