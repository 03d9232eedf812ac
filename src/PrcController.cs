/*
 * Runs match logic locally for the Prc game modes, building the same role, item, platform, tower
 * and rank data that the CharaCtrs, ItemCtrs, PlatCtrs, TowerCtrs and RankModel singletons take
 * in. ResetAllPrcInfo(true), called from PrcLogin, hooks update onto GlobalTimer. Each frame,
 * update advances timers that spawn fly-in packages and AI, age spawn points, end multi-kill
 * windows, apply ticking buffs and send moving platforms their next leg. Setup runs through
 * PrcRoleInfo or PrcTeamInfo, which build the map with InitFirstPlat before any role asks for a
 * spawn point. Callbacks such as Hurt, HitTower, GetItem, Dead and CliderPartol work out each
 * result here and push it to those singletons. Ids for roles, items, platforms and towers all come
 * from counters on this object, which stay until ResetAllPrcInfo sets them back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One shared instance holds every counter and timer below, so a new match only starts clean after
/// ResetAllPrcInfo has run.
/// </summary>
public class PrcController : Singleton<PrcController> {
	/// <summary>
	/// Seconds since the last fly-in package. It is zeroed only when a package is actually spawned,
	/// so while the item cap holds it keeps growing, and a package appears on the first frame the
	/// cap frees up.
	/// </summary>
	private float refreshItemTime;
	/// <summary>
	/// Seconds since the last extra AI. AddNextAi zeroes it only when it really adds one, so once
	/// the AI cap is reached the timer keeps growing.
	/// </summary>
	private float refreshAiTime;
    /// <summary>
    /// Running id for every item made here: packages, drops, picked-up copies and map items. It is
    /// pre-incremented, so the first id after a reset is 1.
    /// </summary>
    private int PrcGoodNum;
    /// <summary>
    /// Last platform key handed out by GetOnePlat. InitFirstPlat reads it ahead of time to work out
    /// the keys of a platform pair before creating them.
    /// </summary>
    public int PrcPlatNum;
    /// <summary>
    /// Starts at 1, and AddNextAi stops once it reaches SelfModel.createAiNum. For example, with
    /// createAiNum 4, AddNextAi adds three AI (2, 3, 4) and then does nothing.
    /// </summary>
    private int PrcAiNum = 1;
    /// <summary>
    /// Last generated role id. AddPrcPlayerId raises it before each use, so generated ids start at
    /// 2 and skip the local player's id.
    /// </summary>
    private int PrcPlayerNum = 1;
    //开启创造ai
    public bool createAi;

    /// <summary>
    /// Used as the loop counter by PrcTeamInfo and set back to 0 by ResetAllPrcInfo.
    /// </summary>
    public int teamAi;
    //开启创造物品
    public bool createItem = true;
    //出生位置刷新时间
    private Dictionary<int,float> bornTime = new Dictionary<int,float>();
    
    /// <summary>
    /// Set back to 10 by ResetAllPrcInfo.
    /// </summary>
    public float selectTime = 10f;

    //战队出生动态刷新
    //key,出生时间
    private Dictionary<int, BornData> bornDataList = new Dictionary<int, BornData>();

    public PrcController() {
        
    }

    public int[] item_getList = { 1101, 1301, 1401, 4001 };

    /// <summary>
    /// Next tower id, starting at 201. AddPrcTower post-increments it and casts it to byte.
    /// </summary>
    public int towerNum = 201;

    /// <summary>
    /// Per-frame entry point, registered on GlobalTimer only by ResetAllPrcInfo(true). Spawning
    /// runs first, then spawn-point aging, kill-window expiry, buff ticks and platform moves. Each
    /// step reads shared singletons rather than the results of the others.
    /// </summary>
    public void update( float dt ) {
        ItemUpdate( dt );
        AiUpdate( dt );
        UpdateBornPos( dt );
        UpdateKillInfo( dt );
        UpdateBuffInfo( dt );
        UpdateTeamBattle( dt );
        PlatUpdate( dt );
    }

    /// <summary>
    /// Spawns at most one fly-in package per itemCreateTime interval. It holds off while the count
    /// from GetFlySinItemNum is at least the number of characters in the scene. For example, with 3
    /// characters and 3 such items it returns and keeps the timer running.
    /// </summary>
    private void ItemUpdate( float dt ) {
        if(createItem == false) {
            return;
        }

        refreshItemTime += dt;
        //按照时间间隔创造物品
        if(refreshItemTime > PrcDefine.itemCreateTime) {
            //除去飞行的食物和其他单位
            int itemNum = Singleton<ItemCtrs>.GetInstance().GetFlySinItemNum();
            int playerNum = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine).Count;
            if(itemNum >= playerNum) {
                return;
            }

            // The timer is zeroed only after a package is created, so a capped frame retries on
            // the next frame rather than waiting a whole interval.
            PrcOutPackAge();
            refreshItemTime = 0f;
        }
    }

    /// <summary>
    /// Once aiCreateTime has passed it asks AddNextAi to add one AI. It runs only while createAi is
    /// set, which ResetAllPrcInfo turns on only for free practice.
    /// </summary>
    private void AiUpdate( float dt ) {
        if(createAi == false) {
            return;
        }

        refreshAiTime += dt;
        
        if(refreshAiTime > PrcDefine.aiCreateTime) {
            AddNextAi();
        }
    }

    //如果ai没满 则添加一个ai
    public void AddNextAi()
    {
        // The cap comes from SelfModel.createAiNum. PrcAiNum never goes down during a match, so
        // once the cap is reached no further AI come from this path.
        if(PrcAiNum >= Singleton<SelfModel>.GetInstance().createAiNum) {
            return;
        }
        PrcAiNum += 1;
        // PrcOneAiInfo(1) keeps randomLevel at true, so the new AI's level is rolled from the
        // AigenerateModel probability table, not fixed at 1.
        Singleton<PrcController>.GetInstance().PrcOneAiInfo(1);
        refreshAiTime = 0f;
    }

    private void UpdateBornPos( float dt ) {
        // bornTime maps a fixed spawn slot index to seconds since that slot was used. The keys are
        // copied into an array first, because the loop both writes and removes entries, which
        // enumerating the dictionary itself does not allow.
        int[] keys = new int[bornTime.Count];
        bornTime.Keys.CopyTo( keys,0 );
        foreach(int i in keys)
        {
            bornTime[i] += dt;
            // Once a slot has been idle longer than bornPosTime it is dropped, and GetBornPos
            // treats it as free again.
            if(bornTime[i] > PrcDefine.bornPosTime)
            {
                bornTime.Remove(i);
            }
        }

        if(bornDataList.Count > 0) {
            // The lastTime of each config spawn point grows without limit, and GetBornPos treats
            // any point at bornPosTime or above as free. The assignment inside foreach compiles
            // only because BornData is a reference type, so the change stays on the stored object.
            foreach(BornData data in bornDataList.Values) {
                data.lastTime += dt;
            }
        }
    }

    private void UpdateKillInfo( float dt ) {
        // Without a multi-kill running, the window is killCdTime. With one running, the window is
        // the timeout of the KillscoreModel row for the next kill count, divided by configPercent.
        float cdtime = PrcDefine.killCdTime;
        int multikill = Singleton<SelfModel>.GetInstance().multi_kill;
        if(multikill > 0) {
            // The row index is capped at maxKillNum. For example, with maxKillNum 5 and multi_kill
            // 7, multikill becomes 4 and row "5" is read.
            if(multikill > KillDefine.maxKillNum - 1) {
                multikill = KillDefine.maxKillNum - 1;
            }
            cdtime = KillscoreModel.instance().GetVo( (multikill + 1) + string.Empty ).timeout / GmDefine.configPercent;
        }
        // Once killTimes passes the window, the streak counter and its timer are cleared.
        // killTimes is incremented after this check, so a cleared timer starts the next frame at
        // dt. Dead zeroes it on every kill by the local player.
        if(Singleton<SelfModel>.GetInstance().killTimes > cdtime) {
            Singleton<SelfModel>.GetInstance().multi_kill = 0;
            Singleton<SelfModel>.GetInstance().killTimes = 0f;
        }

        Singleton<SelfModel>.GetInstance().killTimes += dt;
    }

    //UPdate所有人的buff信息
    private void UpdateBuffInfo(float dt)
    {
        // Walks every character in the scene. It handles buff 1002 first, then the reduction buffs
        // in JudgeBuffReduce. Characters whose charaData or baseObj is not set are skipped.
        Dictionary<int, BaseObj> objs = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.charaDefine);
        if (null == objs)
        {
            return;
        }

        foreach(BaseChara item in objs.Values)
        {
            if(item.charaData == null || item.baseObj == null)
            {
                continue;
            }

            BuffData heroBuff = item._buffMgr.GetBuffById(1002);
            // Buff 1002 is stripped when its holder is dead, at full hp or flagged as hurt. The
            // character skips the rest of the loop only when there was such a buff to remove;
            // without one it still goes through JudgeBuffReduce.
            if (item.charaData.isDead || item.charaData.hp >= item.charaData.maxHp || item.charaData.isHurt)
            {
                if (heroBuff != null)
                {
                    item._buffMgr.RemoveBuff(1002);
                    continue;
                }
            }

            //判断是否拾xing
            if(heroBuff != null && heroBuff.isGet)
            {
                // A getBlood buff heals by parm2 on each tick that sets isGet, capped at maxHp.
                // For example, hp 90, parm2 20 and maxHp 100 give 100.
                if(heroBuff.buffVo.type == BuffDefine.getBlood)
                {
                    int playerblood = item.charaData.hp + heroBuff.buffVo.parm2;
                    if(playerblood > item.charaData.maxHp)
                    {
                        playerblood = item.charaData.maxHp;
                    }
                    Singleton<CharaCtrs>.GetInstance().RefreshInfos(item.charaData.key, AttrDefine.blood, playerblood, 0);
                }
                // The flag is cleared so the heal is applied once per tick, not on every frame
                // until the next tick.
                heroBuff.ResetGetInfo(false);
            }

            JudgeBuffReduce(item);
        }
    }

    //判断是否受到约束
    private void JudgeBuffReduce(BaseChara chara)
    {
        // Bleed runs first so that a kill from it is already handled. The slow and control checks
        // then only clear attributes whose buffs have gone.
        JudgeRedBlood(chara);

        JudgeRedSpeed(chara);

        JudgeNoControl(chara);
    }

    //判断是否受到流血
    private void JudgeRedBlood(BaseChara chara)
    {
        // For a dead character, every bleed buff is removed. Otherwise each bleed whose tick flag
        // is set takes parm2 hp and then clears the flag. The list is walked from the end.
        List<BuffData> list = chara._buffMgr.GetBuffByType(BuffDefine.reduceBlood);
        for(int i = list.Count - 1; i >= 0; i--)
        {
            if(chara.charaData.isDead)
            {
                chara._buffMgr.RemoveBuff(list[i].buffId);
                continue;
            }
            if(list[i].isGet)
            {
                int playerblood = chara.charaData.hp - list[i].buffVo.parm2;
                // Dead is called only when hp would go below zero, and hp is then floored at 0.
                // For example, hp 10 with parm2 10 gives exactly 0 without a Dead call, while hp 5
                // calls Dead with the buff's killerId and skillId.
                if(playerblood < 0)
                {
                    playerblood = 0;
                    Dead(chara.charaData.key, list[i].killerId, list[i].skillId);
                }
                Singleton<CharaCtrs>.GetInstance().RefreshInfos(chara.charaData.key, AttrDefine.blood, playerblood, list[i].killerId);
                list[i].ResetGetInfo(false);
            }
        }
    }

    //判断是否受到减速
    private void JudgeRedSpeed(BaseChara chara)
    {
        List<BuffData> list = chara._buffMgr.GetBuffByType(BuffDefine.reduceSpeed);
        // With no slow buff left, the speed reduction is set back to 0. This is resent every frame
        // while the character has none.
        if (list.Count <= 0)
        {
            Singleton<CharaCtrs>.GetInstance().RefreshInfos(chara.charaData.key, AttrDefine.speed, 0, 0);
        }
    }

    //判断是否挂止行
    private void JudgeNoControl(BaseChara chara)
    {
        // Works the same way as the slow check: iceControl and yunxuan are each set back to 0 on
        // every frame that the character has no buff of that type.
        List<BuffData> icelist = chara._buffMgr.GetBuffByType(BuffDefine.icecontrol);
        if (icelist.Count <= 0)
        {
            Singleton<CharaCtrs>.GetInstance().RefreshInfos(chara.charaData.key, AttrDefine.iceControl, 0, 0);
        }

        List<BuffData> yunxuanlist = chara._buffMgr.GetBuffByType(BuffDefine.yunxuan);
        if (yunxuanlist.Count <= 0)
        {
            Singleton<CharaCtrs>.GetInstance().RefreshInfos(chara.charaData.key, AttrDefine.yunxuan, 0, 0);
        }
    }

    //按照战队进行
    private void UpdateTeamBattle(float dt) {
        if( !Singleton<GameController>.GetInstance().IsTeamBattle() ) {
            return;
        }
    }

    //按照key获取位置
    private Vector2 GetTeamBornPos(int zhenying) {
        // Picks a team spawn point from the config spawn points. It orders them by ascending x
        // with pairwise swaps, then gives zhenying 1 the left half and zhenying 2 the right half.
        // Any other value gets index 0.
        Vector2 pos = Vector2.zero;
        //i:X,j:Z

        int[] keys = new int[bornDataList.Count];
        bornDataList.Keys.CopyTo(keys,0);
        List<BornData> list = new List<BornData>();
        for(int i = 0; i < keys.Length; i++) {
            list.Add(bornDataList[keys[i]]);
        }

        //根据出生点进行排序
        //冒泡排序
        for(int i = 0; i < list.Count; i++) {
            for(int j = i + 1; j < list.Count; j++) {
                if(list[j].bornPos.x < list[i].bornPos.x) {
                    BornData value = list[i];
                    BornData value2 = list[j];
                    list[j] = value;
                    list[i] = value2;
                }
            }
        }

        int totalNum = list.Count;
        int index = 0;
        if(zhenying == 1) {
            // For example, with 6 points zhenying 1 truncates a float roll over 0 to 3. Zhenying 2
            // uses the integer Random.Range(3, 6), which excludes its top, so it gets indexes 3 to
            // 5.
            index = (int)Random.Range( 0f, (float)(totalNum / 2) );
        }
        else if(zhenying == 2) {
            index = Random.Range( totalNum / 2, totalNum );
        }
        return list[index].bornPos;
    }

    //getbornpos
    private Vector2 GetBornPos()
    {
        // Returns a spawn position in map units, which callers multiply by posRate. Guide mode,
        // team battle and maps without config spawn points use fixed slots spaced posxx apart. Any
        // other map cycles through the BornData points from InitFirstPlat.
        Vector2 pos = Vector2.zero;
        float xx = 8f;//x最大值
        int posxx = 7;//逻辑上地图x长度
        int startpos = 4;///上一个空缺
        
        // Guide mode uses its own slot count, spacing and starting x in place of the defaults 8, 7
        // and 4.
        if(Singleton<GameController>.GetInstance().IsGuid()) {
            xx = LearnDefine.learnPosMaxId;
            posxx = 10;
            startpos = 58;
        }

        //guid和战队功能不动态刷新
        if( Singleton<GameController>.GetInstance().IsGuid() || bornDataList.Count == 0 || Singleton<GameController>.GetInstance().IsTeamBattle() ) {
            // Picks a random slot, then steps forward with wrap-around past slots used within
            // bornPosTime. If every slot is busy, the loop comes back to the first pick and that
            // slot is reused.
            int ran = (int)Random.Range(0, xx);       //获取随机数
            int retrand = ran;//获取具体位置
            if(bornTime.ContainsKey(retrand))
            {
                retrand = (retrand + 1) % (int)xx;//防止该点已经存在或者和自己相同，向后偏移一个
                while (bornTime.ContainsKey(retrand) && retrand != ran)
                {
                    retrand = (retrand + 1) % (int)xx;//向后偏移，防止向后偏移后该点已经存在或者和自己相同
                }
            }
            // The chosen slot's timer is restarted, so UpdateBornPos keeps it reserved for another
            // bornPosTime.
            if (bornTime.ContainsKey(retrand))//如果仍然存在那么说明向后偏移的点已经存在
            {
                bornTime[retrand] = 0f;//该点清零
            }
            else
            {
                bornTime.Add(retrand, 0f);
            }
            // For example, with the defaults, slot 3 gives x = 3 * 7 + 4 = 25, and y is always 20.
            pos.x = retrand * posxx + startpos;
            pos.y = 20f;
            return pos;
        }
        else {
            //动态刷新
            int[] keys = new int[bornDataList.Count];
            bornDataList.Keys.CopyTo(keys,0);
            // Starts at a random entry, in dictionary key order, and steps forward with
            // wrap-around to the first point whose lastTime has reached bornPosTime. If none has,
            // it falls back to the starting entry.
            int index = (int)Random.Range(0, (float)keys.Length);
            int retindex = index;
            if(bornDataList[keys[retindex]].lastTime < PrcDefine.bornPosTime) {
                retindex = (retindex + 1) % (keys.Length);
                while((bornDataList[keys[retindex]].lastTime < PrcDefine.bornPosTime) && retindex != index) {
                    retindex = (retindex + 1) % (keys.Length);//避免获取的是上一个位置
                }
            }
            // The chosen point's age is zeroed so the next few calls prefer other points.
            bornDataList[keys[retindex]].lastTime = 0f;
            return bornDataList[keys[retindex]].bornPos;
        }
    }

    /// <summary>
    /// Loads the player's data into SelfModel, enters the choose scene, then resets all counters
    /// with restart true. That reset hooks update and sets createAi and createItem from the
    /// GameController mode at that moment.
    /// </summary>
    public void PrcLogin(string name, int id = 1) {
        //玩家全部数据进行初始化
        Singleton<SelfModel>.GetInstance().LoginInfo(name);
        Singleton<SelfModel>.GetInstance().RefreshId(id);

        //场景进入选场景状态
        Singleton<EnterScene>.GetInstance().enter(SceneCtrs.chooseScene);

        ResetAllPrcInfo(true);
    }

    //单人：A*地图、平台、自己、排行榜和第一个ai
    public void PrcRoleInfo() {
        // The map goes in first, because InitFirstPlat fills bornDataList, and GetNewRole's
        // GetBornPos uses those points for the local player. Then the player's rank entry is added
        // and the first AI is created.
        SceneCtrs.instace.RefModelData();
        InitFirstPlat();
        int myId = Singleton<SelfModel>.GetInstance().GetMyId();
        Singleton<CharaCtrs>.GetInstance().AddCharaInfo( GetNewRole( 1,true,myId ) );
        AddNewRankById( myId,Singleton<SelfModel>.GetInstance().GetMyName() );
        InitFirstAi();
    }

    //战队：自己在蓝方，平台里带两方基地塔（AddPrcTower），再两方补满ai
    public void PrcTeamInfo() {
        // The local player is put on blue before the map is built. GetNewRole still uses up a
        // normal spawn point, and its position is then replaced by a team spawn point on the blue
        // side.
        InitMyZhenying( (byte)ZhenyingDefine.blue );
        SceneCtrs.instace.RefModelData();
        InitFirstPlat();
        p_role_info role = GetNewRole( 1,true,Singleton<SelfModel>.GetInstance().GetMyId() );
        role.camp = (byte)ZhenyingDefine.blue;
        Vector2 teamPos = GetTeamBornPos( role.camp );
        // x and y are truncated to whole map units before scaling. For example, a point at 12.7
        // becomes 12 * posRate.
        role.x = (int)teamPos.x * (int)GmDefine.posRate;
        role.y = (int)teamPos.y * (int)GmDefine.posRate;
        Singleton<CharaCtrs>.GetInstance().AddCharaInfo( role );
        // AI are created alternately, starting with red: with maxTeamAi 5 that gives red, blue,
        // red, blue, red.
        for(teamAi = 0; teamAi < PrcDefine.maxTeamAi; teamAi++) {
            CreateTeamAi( (byte)(teamAi % 2 == 0 ? ZhenyingDefine.red : ZhenyingDefine.blue) );
        }
    }

    private void InitMyZhenying(byte zhenying)
    {
        Singleton<SelfModel>.GetInstance().SetMyZhenying(zhenying);
    }

    private void CreateTower() {
    }

    /// <summary>
    /// Registers one tower with TowerCtrs. Its id is the current towerNum, cast to byte, and its hp
    /// is cast to short. Coordinates are passed as they come from InitFirstPlat.
    /// </summary>
    private void AddPrcTower(int hp,byte camp,int x,int y) {
        p_tb_tower info = new p_tb_tower();
        info.tower_id = (byte)towerNum++;
        info.hp = (short)hp;
        info.camp = camp;
        info.x = x;
        info.y = y;
        Singleton<TowerCtrs>.GetInstance().AddTowerInfo( info );
    }

    /// <summary>
    /// Creates one team AI on the given camp. Unless isRandom is false, its level is rolled the
    /// same way as in PrcOneAiInfo. Unlike PrcOneAiInfo, it adds no rank entry.
    /// </summary>
    private void CreateTeamAi(byte camp,bool isRandom = true) {
        p_role_info roleInfo = GetNewRole( 1 );
        int aiLevel = 1;
        if(isRandom) {
            int level = Singleton<SelfInfoModel>.GetInstance().infoData.level;
            int realPrcLv = GetFrePrcLv(level);
            // probability[0] holds AI levels and probability[1] the matching weights, read as
            // cumulative bands over 0-99. For example, weights 50, 30, 20 with levels 1, 2, 3 turn
            // a roll of 65 into level 2, since 50 <= 65 < 80. A roll beyond the weight total
            // leaves the level at 1.
            List<List<int>> percent = AigenerateModel.instance().GetlimitVo( realPrcLv ).probability;
            int ran = Random.Range( 0, 100 );
            int tempCount = 0;
            for(int i = 0;i < percent[1].Count;i++) {
                if(percent[1][i] + tempCount > ran && ran >= tempCount) {
                    aiLevel = percent[0][i];
                    break;
                }
                tempCount += percent[1][i];
            }
        }
        if(Singleton<GameController>.GetInstance().IsFreePrc()) {
            // In free practice, names come from CreatenameModel. Other modes show the level
            // followed by the AI name.
            roleInfo.name = CreatenameModel.instance().getName( 0 );
        }
        else {
            roleInfo.name = aiLevel + "级" + AiDefine.AiName;
        }
        roleInfo.camp = camp;
        if( Singleton<GameController>.GetInstance().IsTeamBattle() ) {
            // In team battle, the spawn from GetNewRole is replaced by a point on this camp's
            // half.
            Vector2 teamPos = GetTeamBornPos( roleInfo.camp );
            roleInfo.x = (int)teamPos.x * (int)GmDefine.posRate;
            roleInfo.y = (int)teamPos.y * (int)GmDefine.posRate;
        }
        Singleton<CharaCtrs>.GetInstance().AddAiInfo( roleInfo,aiLevel );
    }

    /// <summary>
    /// The first AI's level is the lv_ai of the table row for the player's level, read directly
    /// without GetFrePrcLv. randomLevel is false, so no roll follows.
    /// </summary>
    public void InitFirstAi() {
        int level = Singleton<SelfInfoModel>.GetInstance().infoData.level;
        int aiLevel = AigenerateModel.instance().GetlimitVo( level ).lv_ai;
        Singleton<PrcController>.GetInstance().PrcOneAiInfo(aiLevel,false);
    }

    /// <summary>
    /// Free practice and guide mode use table row 0 unless SelfModel.isGetAiByLv is set. Every
    /// other case uses the player's own level as the row.
    /// </summary>
    private int GetFrePrcLv(int lv) {
        int realPrcLv = lv;
        if(Singleton<GameController>.GetInstance().IsFreePrc() && !Singleton<SelfModel>.GetInstance().isGetAiByLv) {
            realPrcLv = 0;
        }
        else if(Singleton<GameController>.GetInstance().IsGuid() && !Singleton<SelfModel>.GetInstance().isGetAiByLv) {
            realPrcLv = 0;
        }
        return realPrcLv;
    }

    /// <summary>
    /// Builds one AI role, rolls its level from the probability bands when randomLevel is set,
    /// names it and hands it to CharaCtrs. It then adds a rank entry with zero kills under the same
    /// role id.
    /// </summary>
    public void PrcOneAiInfo(int level = 1,bool randomLevel = true)
    {
        p_role_info roleInfo = GetNewRole(level);
        int aiLevel = level;
        if(randomLevel) {
            int lv = Singleton<SelfInfoModel>.GetInstance().infoData.level;
            int realPrcLv = GetFrePrcLv( lv );
            List<List<int>> percent = AigenerateModel.instance().GetlimitVo( realPrcLv ).probability;
            int ran = Random.Range( 0, 100 );
            int tempCount = 0;
            for(int i = 0;i < percent[1].Count;i++) {
                if(percent[1][i] + tempCount > ran && ran >= tempCount) {
                    aiLevel = percent[0][i];
                    break;
                }
                tempCount += percent[1][i];
            }
        }
        if(Singleton<GameController>.GetInstance().IsFreePrc()) {
            roleInfo.name =  CreatenameModel.instance().getName(0);
        }
        else {
            roleInfo.name = aiLevel + "级" + AiDefine.AiName;
        }
        Singleton<CharaCtrs>.GetInstance().AddAiInfo(roleInfo,aiLevel);

        // The rank entry uses the role id from GetNewRole, so later kill updates in Dead find it
        // by that id.
        RankData rankInfo = new RankData();
        rankInfo.id = roleInfo.role_id;
        rankInfo.name = roleInfo.name;
        rankInfo.killNum = 0;
        Singleton<RankModel>.GetInstance().AddRankInfo(rankInfo, true);
    }

    public void AddNewRankById(int roleId,string name) {
        RankData rankInfo = new RankData();
        rankInfo.id = roleId;
        rankInfo.name = name;
        rankInfo.killNum = 0;
        Singleton<RankModel>.GetInstance().AddRankInfo( rankInfo,true );
    }


    /// <summary>
    /// Raises the generated id and steps over the local player's id. For example, with my id 3 and
    /// PrcPlayerNum 2, the result is 4.
    /// </summary>
    private void AddPrcPlayerId() {
        PrcPlayerNum += 1;
        if(Singleton<SelfModel>.GetInstance().GetMyId() == PrcPlayerNum) {
            PrcPlayerNum += 1;
        }
    }

    /// <summary>
    /// Uses up one generated id and one spawn point even for the local player. In that case the id
    /// is replaced by isMyId, and callers that move the role elsewhere still leave the spawn point
    /// marked as used.
    /// </summary>
    public p_role_info GetNewRole(int level = 1, bool isMy = false,int isMyId = 1)
    {
        AddPrcPlayerId();

        p_role_info role = new p_role_info();
        role.role_id = PrcPlayerNum;
        if(isMy) {
            role.role_id = isMyId;
            role.name = Singleton<SelfModel>.GetInstance().PlayerData.name;
        }
        else {
            role.name = "玩家" + PrcPlayerNum;
        }
        role.job = 1;
        role.camp = 0;

        Vector2 pos = Vector2.zero;
        pos = GetBornPos();
       
        // Spawn coordinates are truncated to whole map units, then scaled by posRate into the
        // integer units the role message carries.
        role.x = (int)pos.x * (int)GmDefine.posRate;
        role.y = (int)pos.y * (int)GmDefine.posRate;
        role.hp = 100;
        role.lv = 1;
        List<p_equip_info> equip_list = new List<p_equip_info>();

        //玩家初始化先放入基础枪
        p_equip_info save1 = new p_equip_info();
        save1.id = 3001;
        save1.num = 10000;
        p_equip_info save2 = new p_equip_info();
        save2.id = 2001;
        save2.num = 10000;

        // Outside guide mode, a third weapon is drawn from the item list of the highest round.
        if(!Singleton<GameController>.GetInstance().IsGuid()) {
            int maxrount = (int)RounddefModel.instance().GetMaxNum();
            List<int> idx = RounddefModel.instance().GetListBySceneId( maxrount );
            p_equip_info save3 = new p_equip_info();
            int rann = (int)UnityEngine.Random.Range( 0,idx.Count );
            save3.id = (short)idx[rann];
            // Item 4001 is not handed out as the starting third weapon, so the next entry in the
            // round list (the first after the last) is taken instead.
            if(save3.id == 4001) {
                save3.id = (short)idx[(rann + 1) % idx.Count];
            }
            // The clip size is looked up for the drawn weapon before the override below. So the
            // lookup happens in every non-guide mode, though only team battle keeps it.
            GunVo gunvo = GunModel.instance().GetVo( save3.id + string.Empty );
            save3.num = (short)gunvo.clip;

            //非战队模式全部使用基础枪
            if(!Singleton<GameController>.GetInstance().IsTeamBattle()) {
                save3.id = 1101;
                save3.num = 10000;
            }

            equip_list.Add(save3);
        }

        p_equip_info save4 = new p_equip_info();
        save4.id = 4001;
        save4.num = 1;
        // In guide mode only, the role carries items 3001 and 2001 with 10000 each, plus one 4001.
        // Other modes get only the weapon chosen above.
        if(Singleton<GameController>.GetInstance().IsGuid()) {
            equip_list.AddRange(new[] { save1, save2, save4 });
        }

        role.equip_list = equip_list;

        List<short> buffList = new List<short>();
        // Every new role starts with buff 1001.
        buffList.Add((short)1001);
        role.buff_list = buffList;

        return role;
    }

    /// <summary>
    /// Builds a role on camp 101 with a single weapon and ammo count taken from the arguments. It
    /// uses an id and a spawn point just like GetNewRole, and adds no buffs.
    /// </summary>
    public p_role_info GetNewMonster(int gunId = 1101, int num = 50)
    {
        AddPrcPlayerId();

        p_role_info role = new p_role_info();
        role.role_id = PrcPlayerNum;
        role.name = "玩家" + PrcPlayerNum;
        role.job = 1;
        role.camp = 101;

        Vector2 pos = Vector2.zero;
        pos = GetBornPos();

        role.x = (int)pos.x * (int)GmDefine.posRate;
        role.y = (int)pos.y * (int)GmDefine.posRate;
        role.hp = 100;
        role.lv = 1;

        List<p_equip_info> equip_list = new List<p_equip_info>();
        p_equip_info save1 = new p_equip_info();
        save1.id = (short)gunId;
        save1.num = (short)num;
        equip_list.Add( save1 );

        role.equip_list = equip_list;
        return role;
    }

    //初始物品数据获取
    public void PrcGoodInfo()
    {
        // Creates totalNum items, here 1. Each is a random entry from the full item list with a
        // count of 10 to 99, since the integer Random.Range excludes its top. It is placed at map
        // point (27, 25), with extra items stepping one unit right.
        List<p_item_info> list = new List<p_item_info>();
        //添加物品
        int totalNum = 1;
        List<ItemVo> item = ItemModel.instance().GetList();
        for(int i = 0; i < totalNum; i++) {
            p_item_info save = new p_item_info();
            save.id = PrcGoodNum += 1;
            save.item_id = (short)item[UnityEngine.Random.Range(0, item.Count)].id;
            save.type = (byte)ItemDefine.getItem;
            save.num = (short)UnityEngine.Random.Range(10, 100);

            int disx = (short)UnityEngine.Random.Range(1, 10);
            save.x = 27 * (int)GmDefine.posRate + i * (int)GmDefine.posRate;

            save.y = 25 * (int)GmDefine.posRate;
            list.Add( save );
        }

        Singleton<ItemCtrs>.GetInstance().AddItemList(list);
    }

    /// <summary>
    /// Places an item at coordinates already in message units; InitFirstPlat passes the raw
    /// birth_site values. Each call takes a new item id.
    /// </summary>
    public void AddRefreshItem(int itemId,int num,int posx,int posy)
    {
        p_item_info save = new p_item_info();
        save.id = PrcGoodNum += 1;
        save.item_id = (short)itemId;
        save.type = (byte)ItemDefine.getItem;
        save.num = (short)num;

        save.x = posx;
        save.y = posy;
        Singleton<ItemCtrs>.GetInstance().AddItemInfo(save, false);
    }
    //死亡物品
    public void PrcOutItem(int attackedId)
    {
        // Drops the victim's bigGun-type equipment as a ground item holding its remaining count.
        // It returns without a drop when there is no such equipment or the count is 0 or less.
        BaseChara chara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, attackedId) as BaseChara;

        EquipData equip = chara._equipMgr.GetEquipByType(GunDefine.bigGun);
        if(equip == null) {
            return;
        }

        int num = equip.itemNum;
        if(num <= 0) {
            return;
        }
        p_item_info save = new p_item_info();
        save.id = PrcGoodNum += 1;
        save.item_id = (short)equip.itemId;
        save.type = (byte)ItemDefine.getItem;
        save.num = (short)num;

        // The drop is raised by half the collider height above the character's transform position.
        // Both axes are then scaled by posRate.
        float yOffset = chara.baseObj.GetComponent<Collider>().bounds.size.y / 2;
        
        save.x = (int)(chara.baseObj.transform.position.x * GmDefine.posRate);
        save.y = (int)((chara.baseObj.transform.position.y + yOffset) * GmDefine.posRate);
        Singleton<ItemCtrs>.GetInstance().AddItemInfo(save, false);
    }


    /// <summary>
    /// Builds one random package and hands it to ItemCtrs as a flying item.
    /// </summary>
    public void PrcOutPackAge() {
        m__item__enter_scene__s2c info = GetOnePackAge();
        Singleton<ItemCtrs>.GetInstance().AddFlyItemInfo( info );
    }

    /// <summary>
    /// Chooses the round whose item list feeds the package. Free practice uses SelfModel.flag
    /// capped at the highest round, guide mode uses flag as it is, and every other mode uses the
    /// highest round.
    /// </summary>
    public m__item__enter_scene__s2c GetOnePackAge() {
        m__item__enter_scene__s2c info = new m__item__enter_scene__s2c();
        info.item.id = PrcGoodNum += 1;
        int maxRoute = (int)RounddefModel.instance().GetMaxNum();
        if(Singleton<GameController>.GetInstance().IsFreePrc()) {
            maxRoute = Singleton<SelfModel>.GetInstance().flag;
            if(maxRoute > (int)RounddefModel.instance().GetMaxNum()) {
                maxRoute = (int)RounddefModel.instance().GetMaxNum();
            }
        }
        else if(Singleton<GameController>.GetInstance().IsGuid()) {
            maxRoute = Singleton<SelfModel>.GetInstance().flag;
        }

        List<int> idx = RounddefModel.instance().GetListBySceneId( maxRoute );
        info.item.item_id = (short)idx[UnityEngine.Random.Range( 0,idx.Count)];
        info.item.type = (byte)ItemDefine.packItem;
        ItemVo temp = ItemModel.instance().GetVo( info.item.item_id + string.Empty );
        // The package count is the item's configured number.
        info.item.num = (short)temp.number;

        // x is drawn between moveMinX + 1 and movex, and y between 0 and 80% of movey. Both are
        // truncated to short before scaling by posRate. dir is 3 or 4, because the integer
        // Random.Range excludes 5.
        info.item.x = (int)GmDefine.posRate * (short)(UnityEngine.Random.Range(MoveBetween.moveMinX + 1f, (MoveBetween.movex)));
        //固定位置掉落
        info.item.y = (int)GmDefine.posRate * (short)(UnityEngine.Random.Range(0, MoveBetween.movey * 0.8f ));
        info.dir = (byte)UnityEngine.Random.Range( 3, 5 );
        return info;
    }


    //======================地图=============================
    public void InitFirstPlat() {
        int sceneId = Singleton<SelfModel>.GetInstance().sceneId;
        sceneId = 3;
        List<SceneVo> list = SceneModel.instance().GetListByScene( SceneCtrs.chooseScene,sceneId );

        //plat
        for(int i = 0; i < list.Count; i++) {
            // Config coordinates are stored in thousandths, so 12500 becomes 12.5 world units.
            Vector3 birth = new Vector3( list[i].birth_site[0] / 1000f,list[i].birth_site[1] / 1000f,list[i].birth_site[2] / 1000f );
            Vector3 destina = new Vector3(0f,0f,0f);
            // A destination needs at least x and y; z defaults to 0. Without one, the destination
            // stays at the origin.
            if(list[i].destination != null && list[i].destination.Count >= 2) {
                destina = new Vector3( list[i].destination[0] / 1000f,list[i].destination[1] / 1000f,list[i].destination.Count > 2 ? list[i].destination[2] / 1000f : 0f );
            }
            
            PlatVo platVo = PlatModel.instance().GetVo( list[i].plat_id + string.Empty );
            //传送阵功能
            if(platVo.type == PlatDefine.portalType) {
                //两个传送阵对应同一个数据，partolid是彼此互相的id  index 
                int partolId = PrcPlatNum + 1;
                // The two portals point at each other's keys. For example, with PrcPlatNum 4,
                // partolId is 5: the first portal gets key 5 and partolId 6, and the one at the
                // destination gets key 6 and partolId 5.
                PrcOutPlat( list[i].plat_id,list[i].birth_site[0] / 1000f,list[i].birth_site[1] / 1000f,list[i].birth_site[2] / 1000f,birth,destina,partolId + 1 );
                PrcOutPlat( list[i].plat_id,destina.x,destina.y,destina.z,birth,destina,partolId );
            }
            else if(platVo.type == PlatDefine.btnDoorType) {
                int partolId = PrcPlatNum + 1;
                // The button gets the next key and points at the key after it. The platform from
                // parm1 is then created at the destination with that following key and points back
                // at the button.
                PrcOutPlat( list[i].plat_id,list[i].birth_site[0] / 1000f,list[i].birth_site[1] / 1000f,list[i].birth_site[2] / 1000f,birth,destina,partolId + 1 );

                PlatVo movePlatVo = PlatModel.instance().GetVo( list[i].plat_id + string.Empty );
                PrcOutPlat( movePlatVo.parm1 ,destina.x,destina.y,destina.z,birth,destina,partolId );
            }
            else if(platVo.type == PlatDefine.bornPos) {
                // Spawn-point entries create no platform. They only register a BornData keyed by
                // num, which must be unique per scene, since Dictionary.Add throws on a duplicate
                // key. lastTime starts at bornPosTime, so the point is free straight away.
                BornData data = new BornData();
                data.key = list[i].num;
                data.lastTime = PrcDefine.bornPosTime;
                data.bornPos = birth;
                bornDataList.Add( data.key , data );
            }
            else if((platVo.type == PlatDefine.blueTowerType) || (platVo.type == PlatDefine.redTowerType)) {
                // Towers take hp from parm2 and camp from parm1, and are placed at the raw
                // birth_site values, not divided by 1000.
                AddPrcTower( platVo.parm2,(byte)platVo.parm1, list[i].birth_site[0], list[i].birth_site[1]);
            }
            else {
                // Any other platform is created with partolId -1. An item-type platform also gets
                // its item parm1, with that item's configured number, at the same raw coordinates.
                PrcOutPlat( list[i].plat_id,list[i].birth_site[0] / 1000f,list[i].birth_site[1] / 1000f,list[i].birth_site[2] / 1000f,birth,destina );
                if(platVo.type == PlatDefine.itemType) {
                    ItemVo itemvo = ItemModel.instance().GetVo( platVo.parm1 + string.Empty );
                    int iNum = itemvo.number;
                    AddRefreshItem( platVo.parm1, iNum,list[i].birth_site[0], list[i].birth_site[1] );
                }
            }
        }

        // SetScenePos runs only when the scene object exists, since a destroyed Unity object tests
        // false here.
        if(SceneCtrs.instace) {
            SceneCtrs.instace.SetScenePos();
        }

        //和地图初始化相关功能整理
        Singleton<PlatCtrs>.GetInstance().RefreshTeamInfo();
    }

    public void PrcOutPlat(int id,float worldX,float worldy,float worldz,Vector3 birthPos,Vector3 destinaPos,int partolId = -1) {
        PlatData info = GetOnePlat( id,worldX,worldy,worldz,birthPos,destinaPos,partolId );
        Singleton<PlatCtrs>.GetInstance().AddPlatInfo(info);
    }

    public PlatData GetOnePlat(int id,float worldX,float worldy,float worldz,Vector3 birthPos,Vector3 destinaPos,int partolId) {
        PlatData data = new PlatData(id);
        // Keys are pre-incremented, so after a reset the first platform is key 1. The key is cast
        // to short.
        data.key = (short)(PrcPlatNum += 1);
        data.worldPosx = worldX;
        data.worldPosy = worldy;
        data.worldPosz = worldz;
        data.birthPos = birthPos;
        data.destinaPos = destinaPos;
        data.partolId = partolId;
        return data;
    }

    //地图更新
    private void PlatUpdate(float dt) {
        // Goes through every platform in the scene that has baseData, so moving platforms get
        // their next leg as soon as they stop.
        Dictionary<int, BaseObj> objs = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.platDefine);
        if(null == objs) {
            return;
        }

        foreach(BasePlatObj item in objs.Values) {
            if(item.baseData == null) {
                continue;
            }
            SetPlatPos( item );
        }
    }

    //设置移动平台
    private void SetPlatPos(BasePlatObj obj) {
        // Only stopped platforms of the moveX or moveY types get a command. A platform at start
        // state is sent toward its target with its birth position; one at end state is sent back
        // with its destination. Positions are scaled by configPercent, and other types receive
        // nothing.
        if(obj.platData.isMoving) {
            return;
        }

        int posx = 0;
        int posy = 0;
        if(obj.platData.moveState == PlatDefine.startState) {
            posx = (int)(obj.platData.birthPos.x * GmDefine.configPercent);
            posy = (int)(obj.platData.birthPos.y * GmDefine.configPercent);
            if(obj.platData.platVo.type == PlatDefine.moveXType) {
                //到达最后准备移动
                SetPlatMoving( obj.platData.key,posx,posy,PlatDefine.moveTargetState );
            }
            else if(obj.platData.platVo.type == PlatDefine.moveYType) {
                //到达最后准备移动
                SetPlatMoving( obj.platData.key,posx,posy,PlatDefine.moveTargetState );
            }
        }
        else if(obj.platData.moveState == PlatDefine.endState) {
            posx = (int)(obj.platData.destinaPos.x * GmDefine.configPercent);
            posy = (int)(obj.platData.destinaPos.y * GmDefine.configPercent);
            if(obj.platData.platVo.type == PlatDefine.moveXType) {
                //到达最后准备移动
                SetPlatMoving( obj.platData.key,posx,posy,PlatDefine.moveStartState );
            }
            else if(obj.platData.platVo.type == PlatDefine.moveYType) {
                SetPlatMoving( obj.platData.key,posx,posy,PlatDefine.moveStartState );
            }
        }
    }

    //发送信息给服务器
    public void SetPlatMoving(int key,int posx,int posy,int dir)
    {
        // Packs the key, current position and state constant, carried in dir as a byte, into a
        // p_plat and hands it to PlatCtrs.SetPlatMoveBySc.
        p_plat data = new p_plat();
        data.key = key;
        data.x_now = posx;
        data.y_now = posy;
        data.dir = (byte)dir;
        Singleton<PlatCtrs>.GetInstance().SetPlatMoveBySc( data );
    }

    //==============u3d回调===========================
    public void PrcUpdatePos( int targetId,float x,float y,int moveRotate,int moveType ) {
        // Incoming coordinates are in message units, so they are divided by posRate before
        // CharaCtrs gets them.
        Singleton<CharaCtrs>.GetInstance().RefreshCharaPos( targetId,x / GmDefine.posRate,y / GmDefine.posRate,moveRotate,moveType );
    }

    public void PrcUpdateRotate( int targetId,  int rotate) {
        Singleton<CharaCtrs>.GetInstance().RefreshCharaRotate( targetId,rotate );
    }

    public void fightSkill(int playerId,int skillId,int angle,int powerPercent = 0,int targetId = -1) {
        Singleton<CharaCtrs>.GetInstance().fightSkill( playerId,skillId,angle,powerPercent,targetId );
    }

    public void UseSpecialSkill(int playerId,int skillId,int use) {
        // Only a value of exactly 1 means use; any other value ends the skill.
        bool isuse = use == 1 ? true:false;
        Singleton<CharaCtrs>.GetInstance().UseSpeSkill( playerId,skillId,isuse );
    }

    public void SendBreakSkill(int playerId) {
        Singleton<CharaCtrs>.GetInstance().BreakSkill( playerId );
    }

    public void Hurt( int killerId, int attackedId, int skillId, int attackRote, int powerPercent = 0) {
        // Damage is the bullet's damage, scaled by the charge percent when powerPercent is not 0.
        // For example, damage 40 at percent 150 gives 60.
        BaseChara chara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, attackedId) as BaseChara;
        BulletVo vo = BulletModel.instance().GetVo(skillId + string.Empty);
        WeaponchargeVo voback = WeaponchargeModel.instance().GetlimitVo(powerPercent);
        int hp = vo.damage;
        //根据强度调整伤害
        if(powerPercent != 0) {
            hp = (int)((float)hp *(float)voback.percent / 100f);
        }
        int lastHp = chara.charaData.hp - hp;
        // On a lethal hit, the hurt is reported first, then Dead runs with the bullet's equip_id
        // as the kill weapon, and hp 0 is pushed last. A non-lethal hit rolls skill buffs before
        // the hurt is reported.
        if(lastHp <= 0) {
            //先发射子弹信息
            Singleton<CharaCtrs>.GetInstance().Hurt(attackedId, skillId, attackRote, powerPercent);
            lastHp = 0;
            Dead(attackedId, killerId, vo.equip_id);
        }
        else {
            JudgeSkillBuff(attackedId, skillId, killerId);
            Singleton<CharaCtrs>.GetInstance().Hurt(attackedId, skillId, attackRote, powerPercent);
        }

        Singleton<CharaCtrs>.GetInstance().RefreshInfos(attackedId, AttrDefine.blood,lastHp, killerId);
    }

    //判断自身是否产生buff技能
    private void JudgeSkillBuff(int playerId,int skillId,int killerId)
    {
        // Only skills with a BulleteffectVo can add buffs. A single roll below factor1, out of
        // 0-99, applies the whole buff list; for example, factor1 30 triggers on rolls 0 to 29.
        BulleteffectVo voback = BulleteffectModel.instance().GetVoOrNull(skillId + string.Empty);
        if (null == voback)
        {
            return;
        }

        int ran = UnityEngine.Random.Range(0,100);
        BaseChara chara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, playerId) as BaseChara;
        if(chara == null) {
            return;
        }
        if(ran < voback.factor1) {
            for(int i = 0; i < voback.buff_id.Count; i++) {
                BuffData setData = chara._buffMgr.GetBuffById( voback.buff_id[i] );
                // A buff already stacked to its number limit is swapped for its max_buff_id,
                // passing killer -1 and skill 1202. When max_buff_id is 0, nothing happens for
                // that buff.
                if( setData != null && setData.getSameNum >= setData.buffVo.number) {
                    if(setData.buffVo.max_buff_id != 0) {
                        Singleton<CharaCtrs>.GetInstance().RemoveBuff( playerId,voback.buff_id[i] );
                        Singleton<CharaCtrs>.GetInstance().AddBuff( playerId,setData.buffVo.max_buff_id,-1,1202 );
                        JudgeSkillRed( playerId,setData.buffVo.max_buff_id,setData,killerId );
                    }
                }
                else {
                    //如果处于冷却时间的情况下，也不在获取
                    if(chara._buffMgr.IsBuffNextCd(voback.buff_id[i])) {
                        continue;
                    }
                    Singleton<CharaCtrs>.GetInstance().AddBuff( playerId,voback.buff_id[i],killerId,skillId );
                    JudgeSkillRed( playerId,voback.buff_id[i],setData,killerId );
                }
            }
        }
    }

    //判断自身buff
    private void JudgeSkillRed(int playerId,int buffId,BuffData buffData ,int killerId)
    {
        // Sends the stat change for a just-added buff. Slow uses integer math, so 2 stacks with
        // parm1 150 give 2 * 150 / 100 = 3. Ice and yunxuan just set their flag to 1.
        BuffVo buffVo = BuffModel.instance().GetVo(buffId + string.Empty);
        if(buffVo.type == BuffDefine.reduceSpeed) {
            int number = 1;
            // With no earlier BuffData, for a first application, one stack is assumed.
            if(buffData != null) {
                number = buffData.getSameNum;
            }

            int reduceSpeed = number * buffVo.parm1 / 100;
            Singleton<CharaCtrs>.GetInstance().RefreshInfos( playerId,AttrDefine.speed,reduceSpeed,killerId );
        }
        else if(buffVo.type == BuffDefine.icecontrol) {
            Singleton<CharaCtrs>.GetInstance().RefreshInfos( playerId,AttrDefine.iceControl,1,killerId );
        }
        else if(buffVo.type == BuffDefine.yunxuan) {
            Singleton<CharaCtrs>.GetInstance().RefreshInfos( playerId,AttrDefine.yunxuan,1,killerId );
        }
    }

    //判断是否拿到物品
    public void HitItem(int playerId,int key)
    {
        // Copies the hit item's id and count into a new ground item at its current world position,
        // scaled by posRate, and then removes the original. The copy takes a new item id.
        BaseItem item = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.itemDefine, key) as BaseItem;
        p_item_info save = new p_item_info();
        save.id = PrcGoodNum += 1;
        int intctype = item.itemData.itemId;
        save.item_id = (short)intctype;
        save.type = (byte)ItemDefine.getItem;
        save.num = (short)item.itemData.itemNum;

        save.x = (int)(item.baseObj.transform.position.x * GmDefine.posRate);
        save.y = (int)(item.baseObj.transform.position.y * GmDefine.posRate);
        Singleton<ItemCtrs>.GetInstance().AddItemInfo(save, false);
        ClearItem( key );
    }

    //如果塔被击中
    public void HitTower( int killerId,int targetId, int skillId, int powerPercent = 0) {
        // Uses the same damage and charge math as Hurt. When hp reaches 0, DeadTower runs before
        // the hp refresh.
        BaseTowerObj tower = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.towerDefine, targetId) as BaseTowerObj;

        BulletVo vo = BulletModel.instance().GetVo(skillId + string.Empty);
        WeaponchargeVo voback = WeaponchargeModel.instance().GetlimitVo(powerPercent);
        int hp = vo.damage;
        //根据强度调整伤害
        if(powerPercent != 0) {
            hp = (int)((float)hp * (float)voback.percent / 100f);
        }
        int lastHp = tower.towerData.hp - hp;
        if(lastHp <= 0) {
            lastHp = 0;
            DeadTower( targetId, killerId, skillId );
        }
        Singleton<TowerCtrs>.GetInstance().RefreshTowerInfo( targetId, AttrDefine.blood,lastHp, killerId);
    }

    //死亡
    public void DeadTower(int attackedId,int killderId,int skillId) {
        Singleton<TowerCtrs>.GetInstance().DeadTower( attackedId,killderId,skillId );
    }

    //======================物品操作=============================

    public void CliderMove( int playerId, int speedX,int speedY ) {
        Singleton<CharaCtrs>.GetInstance().CliderMove( playerId,speedX,speedY );
    }

    public void CliderPartol(int id,int platKey)
    {
        // Finds the platform the character touched by key, then looks up its partner through
        // partolId. The character is sent to the partner's world position, scaled by
        // configPercent.
        Dictionary<int, BaseObj> objs = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.platDefine);
        if(null == objs) {
            return;
        }

        foreach(BasePlatObj item in objs.Values) {
            if(item.platData == null) {
                continue;
            }
            if(item.platData.key == platKey) {
                BasePlatObj moveObj = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.platDefine,item.platData.partolId) as BasePlatObj;
                if(moveObj == null || moveObj.baseObj == null) {
                    return;
                }
                int posx = (int)(moveObj.baseObj.transform.position.x*GmDefine.configPercent);
                int posy = (int)(moveObj.baseObj.transform.position.y * GmDefine.configPercent);

                // The guide step is checked before the move is sent.
                JudgeLearnEvent();
                Singleton<CharaCtrs>.GetInstance().CliderPartol(posx,posy, moveObj.platData.key, id );
            }
        }
    }

    private void JudgeLearnEvent() {
        if(Singleton<LearnController>.GetInstance().IsGoBattle) {
            Singleton<LearnController>.GetInstance().SetGoBattle();
        }
    }

    public void CliderBtn(int id,int platKey)
    {
        // Finds the button platform by key and asks PlatCtrs to flip the open state of the
        // platform its partolId points to.
        Dictionary<int, BaseObj> objs = Singleton<SceneMgr>.GetInstance().GetList(SceneObjDefine.platDefine);
        if (null == objs)
        {
            return;
        }

        foreach(BasePlatObj item in objs.Values) {
            if(item.platData == null) {
                continue;
            }
            if(item.platData.key == platKey) {
                BasePlatObj moveObj = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.platDefine,item.platData.partolId) as BasePlatObj;
                if(moveObj == null || moveObj.baseObj == null) {
                    return;
                }

                //向服务器发送消息
                Singleton<PlatCtrs>.GetInstance().CliderBtn( moveObj.platData.key ,!moveObj.platData.isOpen );
            }
        }
    }

    //死亡
    public void Dead(int attackedId,int killerId,int killGunId) {
        // The victim's weapon is dropped before CharaCtrs handles the death, so the equipment is
        // still there to read. When the victim is a monster, streak, score and rank updates are
        // skipped.
        PrcOutItem(attackedId);
        Singleton<CharaCtrs>.GetInstance().Dead( attackedId, killerId,killGunId);
        BaseChara attackChara = Singleton<CharaCtrs>.GetInstance().GetChara( attackedId );

        if(attackChara != null && attackChara.charaData != null) {
            //主车被杀，连杀无效
            if(attackChara.charaData.charaType == SceneObjDefine.charaMonster) {
                return;
            }
        }

        // Local player's death: the constant and multi kill counters go back to 0.
        if(attackedId == Singleton<SelfModel>.GetInstance().GetMyId()) {
            Singleton<SelfModel>.GetInstance().constant_kill = 0;
            Singleton<SelfModel>.GetInstance().multi_kill = 0;
        }

        //如果击杀者是自己
        if(killerId == Singleton<SelfModel>.GetInstance().GetMyId()) {
            Singleton<SelfModel>.GetInstance().killTimes = 0f;
            // Next streak values for a kill by the local player. They are stored only after
            // scoring, below.
            int multiKill =  Singleton<SelfModel>.GetInstance().multi_kill + 1;
            int constantKill = Singleton<SelfModel>.GetInstance().constant_kill + 1;

            Singleton<SelfModel>.GetInstance().total_kill += 1;
            Singleton<SelfModel>.GetInstance().SetMaxKill( Singleton<SelfModel>.GetInstance().total_kill,multiKill,constantKill );
            // SetKillGetExp must run before the new counts are stored, because it compares them
            // with the stored ones. Storing first would make them equal and skip the bonuses.
            SetKillGetExp( multiKill,constantKill );
            Singleton<CharaCtrs>.GetInstance().KillNum( attackedId,killerId, multiKill, constantKill, 100);
            Singleton<SelfModel>.GetInstance().multi_kill = multiKill;
            Singleton<SelfModel>.GetInstance().constant_kill = constantKill;
        }

        //合并更新排行榜信息
        m__game__rank_one__s2c value = new m__game__rank_one__s2c();
        // The killer's rank goes up by one kill. A killer with no rank entry is added from its
        // scene character with a count of 1.
        RankData killerInfo = Singleton<RankModel>.GetInstance().GetRankDataById( killerId );
        value.rank.id = killerId;
        if(killerInfo == null) {
            BaseChara chara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, killerId) as BaseChara;
            value.rank.name = chara.charaData.name;
            value.rank.num = 1;
        }
        else {
            value.rank.name = killerInfo.name;
            value.rank.num = (short)(killerInfo.killNum + 1);
        }

        List<RankData> list = new List<RankData>();
        RankData info = new RankData();
        info.id = value.rank.id;
        info.name = value.rank.name;
        info.killNum = value.rank.num;
        list.Add( info);

        Singleton<RankModel>.GetInstance().RefreshRank( list,false );
    }

    //设定击杀奖励分数
    public void SetKillGetExp( int multiKill, int constantKill ) {
        // Counts are capped at maxKillNum so the score table row always exists. For example, with
        // maxKillNum 5 and a stored multi_kill of 5, a sixth kill is capped to 5, matches the
        // stored value and earns no multi bonus.
        if(multiKill > KillDefine.maxKillNum) {
            multiKill = KillDefine.maxKillNum;
        }

        if(constantKill > KillDefine.maxKillNum) {
            constantKill = KillDefine.maxKillNum;
        }

        int expSum = Singleton<SelfModel>.GetInstance().getKillExp;
        //单次击杀
        expSum += KillscoreModel.instance().GetVo( "1" ).score;

        if(multiKill > 1 && multiKill != Singleton<SelfModel>.GetInstance().multi_kill) {
            expSum += KillscoreModel.instance().GetVo( multiKill + string.Empty ).score;
        }

        //连续击杀
        if(constantKill > 1 && constantKill != Singleton<SelfModel>.GetInstance().constant_kill) {
            expSum += KillscoreModel.instance().GetVo( constantKill + string.Empty ).score2;
        }

        Singleton<SelfModel>.GetInstance().getKillExp = expSum;
    }

    //拿到物品
    public void GetItem(int playerId,int key) {
        // An item of type 1 adds its count to each equipment id listed in effect. For example, 30
        // ammo plus a pickup of 20 gives 50, and equipment not yet held starts at the pickup
        // count. It then plays effect 6020 where the item was.
        BaseItem item = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.itemDefine, key) as BaseItem;
        ItemVo vo = ItemModel.instance().GetVo( item.itemData.itemId + string.Empty );
        if(vo.type == 1) {
            BaseChara chara = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, playerId) as BaseChara;
            for(int i = 0; i < vo.effect.Count; i++) {
                EquipData data = chara._equipMgr.GetEquipByItemID(vo.effect[i]);
                m__item__apply_equip__s2c value = new m__item__apply_equip__s2c();
                p_equip_info info = new p_equip_info();
                if(data != null) {
                    info.num = (short)(data.itemNum + item.itemData.itemNum);
                }
                else {
                    info.num = (short)item.itemData.itemNum;
                }
                info.id = (short)vo.effect[i];
                value.equip = info;
                value.role_id = playerId;
                RefreshEquip( value );
            }
            Singleton<EffectCtrs>.GetInstance().CreateEffect( 6020,SceneCtrs.effectObj,item.baseObj.transform.position,0f,0,true,1.2f );
        }

        BaseChara self = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, playerId) as BaseChara;
        // The pickup sound plays only for the character under local control, and only while
        // FightView exists.
        if(self.isSelfControl && FightView.Instance)
        {
            SoundMgr.play(AudioDefine.getItem, FightView.Instance.gameObject, false, Singleton<SetSoundModel>.GetInstance().effectSound);
        }

        ClearItem(key);
    }

    //移除物品
    public void ClearItem( int key ) {
        Singleton<ItemCtrs>.GetInstance().RemoveItem(key, false);
    }

    public void RefreshEquip( m__item__apply_equip__s2c info) {
        Singleton<CharaCtrs>.GetInstance().RefreshEquip( info.role_id, info.equip.id, info.equip.num);
    }

    public void PrcReBorn(CharaData data) {
        // GetNewRole supplies a fresh spawn and starting kit. It also uses up a generated id,
        // which is replaced by the dead character's key, name and camp.
        p_role_info role = GetNewRole(1);
        role.role_id = data.key;
        role.name = data.name;
        role.camp = (byte)data.zhenying;
        
        if(Singleton<GameController>.GetInstance().IsTeamBattle()) {
            Vector2 teamPos = GetTeamBornPos( role.camp );
            role.x = (int)teamPos.x * (int)GmDefine.posRate;
            role.y = (int)teamPos.y * (int)GmDefine.posRate;
        }

        // AI come back at their stored aiLv. The local player also gets bonus packages for its
        // first rebornNum rebirths.
        if(data.charaType == SceneObjDefine.charaAi) {
            Singleton<CharaCtrs>.GetInstance().AddAiInfo(role,data.aiLv);
        }
        else {
            Singleton<CharaCtrs>.GetInstance().AddCharaInfo( role ); 
            if(role.role_id == Singleton<SelfModel>.GetInstance().GetMyId() && Singleton<SelfModel>.GetInstance().rebornNum < PrcFreeDefine.rebornNum) {
                Singleton<SelfModel>.GetInstance().rebornNum += 1;
                PrcFreOutPackAge( role.x,role.y );
            }
        }
    }

    //在复活玩家周围生成子弹
    public void PrcFreOutPackAge( int posx,int posy, bool enter = false ) {
        // Runs only in free practice with frePrcIdx 1 to 3. Indexes 1 and 2 drop two packages, one
        // flying right from the left and one flying left from the right. Index 3 drops one package
        // flying in a random direction 3 or 4.
        if(Singleton<SelfModel>.GetInstance().frePrcIdx > 0 && Singleton<SelfModel>.GetInstance().frePrcIdx <= 3 && Singleton<GameController>.GetInstance().IsFreePrc()) {
            if(Singleton<SelfModel>.GetInstance().frePrcIdx == 1 || Singleton<SelfModel>.GetInstance().frePrcIdx == 2) {
                m__item__enter_scene__s2c info = PrcFreOutGun( posx,posy, PrcFreeDefine.firstPrcGun, enter, (byte)FlyRotate.right, -1 );
                Singleton<ItemCtrs>.GetInstance().AddFlyItemInfo( info );

                m__item__enter_scene__s2c infor = PrcFreOutGun( posx,posy, PrcFreeDefine.firstPrcGun, enter, (byte)FlyRotate.left, 1 );
                Singleton<ItemCtrs>.GetInstance().AddFlyItemInfo( infor );
            }
            else if(Singleton<SelfModel>.GetInstance().frePrcIdx == 3) {
                byte rotate = (byte)UnityEngine.Random.Range(3, 5);
                int flyRotate = -1;
                // roteX is the side the package starts on: -1 puts it left of the player, and 1
                // puts it right, for packages flying left.
                if(rotate == FlyRotate.left) {
                    flyRotate = 1;
                }
                m__item__enter_scene__s2c info = PrcFreOutGun( posx,posy, PrcFreeDefine.firstPrcGun, false, rotate, flyRotate);
                Singleton<ItemCtrs>.GetInstance().AddFlyItemInfo( info );
            }
            
        }
    }

    /// <summary>
    /// Starts from a normal random package, which uses an item id, and places it beside and below
    /// the player. For example, posx 1000, roteX -1, posxDisX 3 and posRate 100 give x 700. With
    /// enter set, the item becomes gunId with that gun's configured number.
    /// </summary>
    public m__item__enter_scene__s2c PrcFreOutGun( int posx, int posy,int gunId, bool enter = false, byte dir = 4,int roteX = -1) {
        m__item__enter_scene__s2c info = GetOnePackAge();
        info.item.x = posx + roteX * (int)PrcFreeDefine.posxDisX * (int)GmDefine.posRate;
        info.item.y = posy - (int)PrcFreeDefine.posxDisY * (int)GmDefine.posRate;
        info.dir = dir;

        if(enter) {
            info.item.item_id = (short)gunId;
            ItemVo vo = ItemModel.instance().GetVo( info.item.item_id + string.Empty );
            info.item.num = (short)vo.number;
        }
        return info;
    }

    //根据上下左右重置位置
    public void PrcResetPos( GameObject baseObj, int flyRotate) {
        // Once an object is more than 2 units past either side, more than 5 above movey, or below
        // -5, it is moved to the edge it flies away from: up goes to y -2, down to movey + 5, left
        // to movex + 2 and right to moveMinX - 2. z is kept.
        if(baseObj.transform.position.x - MoveBetween.movex > 2f || baseObj.transform.position.x < (MoveBetween.moveMinX - 2f) 
            || baseObj.transform.position.y - MoveBetween.movey > 5f || baseObj.transform.position.y < -5f) {
            Vector2 flypos = new Vector2();
            if(flyRotate == FlyRotate.up) {
                flypos = new Vector2(baseObj.transform.position.x ,-2f);
            }
            else if(flyRotate == FlyRotate.down) {
                flypos = new Vector2(baseObj.transform.position.x , MoveBetween.movey + 5f );
            }
            else if(flyRotate == FlyRotate.left) {
                flypos = new Vector2(MoveBetween.movex + 2 , baseObj.transform.position.y  );
            }
            else if(flyRotate == FlyRotate.right) {
                flypos = new Vector2(MoveBetween.moveMinX - 2f , baseObj.transform.position.y);
            }
            baseObj.transform.position = new Vector3( flypos.x,flypos.y,baseObj.transform.position.z );
        }
    }

    //提交选中的枪支
    public void SelectTeamGun(int roleId,int gunId) {
        // The chosen team gun gets 10000 ammo. The selection view gets state 1 when its timer has
        // run out, otherwise state 2.
        int num = 10000;
        Singleton<CharaCtrs>.GetInstance().RefreshEquip( roleId,gunId,num );
        Singleton<SelfModel>.GetInstance().isSelectTeamGun = true;

        if(SelectGunView.Instance) {
            if(SelectGunView.Instance.lastTime <= 0f) {
                SelectGunView.Instance.SetHasSelectGun( 1 );
            }
            else {
                SelectGunView.Instance.SetHasSelectGun( 2 );
            }
        }
    }

    public void SelectTimeOver() {
        Singleton<SelfModel>.GetInstance().SetTeamGunSelect( 0 );
    }

    public void PrcSendTeamTalk(int roleId,int type) {
        Singleton<CharaCtrs>.GetInstance().SendTeamTalk( roleId,type );
    }

    //游戏结束
    public void GameOver() {
        // End info goes out before the scene is torn down, and the reset without restart then
        // unhooks update.
        Singleton<GameController>.GetInstance().SendEndInfo();
        SceneCtrs.instace.EndScene();
        ResetAllPrcInfo();
    }

    //重置参数
    public void ResetAllPrcInfo( bool restart = false ) {
        // Sets all counters back to their starting values and clears the config spawn points.
        refreshItemTime = 0f;
        refreshAiTime = 0f;
        PrcPlayerNum = 1;
        PrcGoodNum = 0;
        PrcPlatNum = 0;
        PrcAiNum = 1;
        teamAi = 0;
        towerNum = 201;
        selectTime = 10f;
        bornDataList.Clear();
        // Removing before adding keeps update registered at most once, even when reset runs twice.
        // Removing a handler that is not registered does nothing in C#.
        SingletonMonoBehaviour<GlobalTimer>.GetInstance().update -= update;
        // createAi and createItem change only on restart: AI only in free practice, and packages
        // in every mode but team battle.
        if(restart) {
            SingletonMonoBehaviour<GlobalTimer>.GetInstance().update += update;
            if(Singleton<GameController>.GetInstance().IsFreePrc()) {
                createAi = true;
            }
            else {
                createAi = false;
            }

            if(Singleton<GameController>.GetInstance().IsTeamBattle()) {
                createItem = false;
            }
            else {
                createItem = true;
            }
        }
    }
}
