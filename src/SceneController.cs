/*
 * Acts as the client-side message hub of a networked game: static sender methods build outgoing
 * c2s messages, and one instance handler dispatches every incoming s2c message to game and UI
 * singletons. Each sender follows the same steps: fetch a message object from ProtoMap by its id,
 * cast it with as, fill its fields (narrowing ints to short or byte where the wire needs it), and
 * pass it to NetMgr.Instance.send. The constructor registers s2c for a long list of response ids.
 * s2c then branches on m_ProtoId and updates models, scene managers, views and the SDK bridge. The
 * static playerName and user fields carry login and role state between senders and handlers, so
 * the login and account-info replies must arrive before reConnect or the SDK logging calls have
 * useful data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gets its single instance through the Singleton base, so constructing that instance is what wires
/// the network handlers.
/// </summary>
public class SceneController : Singleton<SceneController>
{
    private long LastTime;
    /// <summary>
    /// Counts position updates received for the local player; once it is above 50 the next own
    /// update resets it and clears Test.log, so the log is cleared on the 52nd own update and every
    /// 51st after that.
    /// </summary>
    public int posCount;
    /// <summary>
    /// Registration runs on construction, so incoming messages reach s2c only after the singleton
    /// instance has been created.
    /// </summary>
    public SceneController()
    {
        AddListener();
    }

    /// <summary>
    /// Set by C2SMatch and read when a game or team battle starts, where it is passed to
    /// SelfModel.LoginInfo and PrcController.PrcLogin.
    /// </summary>
    public static string playerName = string.Empty;
    /// <summary>
    /// Shared account and role record: sdkLogin copies ext and platformId into it, the login reply
    /// fills userName, uid and oauth_data, the account-info reply fills the role and server fields,
    /// and reConnect and sendLog read them back.
    /// </summary>
    public static SdkUser user = new SdkUser(string.Empty);

    /// <summary>
    /// Binds every listed response id to the same s2c method, which works out the message kind
    /// itself by comparing m_ProtoId. A new server message is handled only if its id is added here
    /// and a matching branch is added to s2c.
    /// </summary>
    protected virtual void AddListener()
    {
        NetMgr.addCMD(ProtoMap.m__game__match__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__game__start__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__start__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__game__finish__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__game__time__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__role__generate__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__role__leave__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__role__attribute__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__role__dead__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__role__change_nickname__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__item__apply_equip__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__item__enter_scene__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__item__pick_item__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__item__remove__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__item__drop__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__scene__enter_sight__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__scene__leave_sight__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__scene__update_pos__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__attack__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__skill__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__hit__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__buff__add__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__buff__remove__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__game__rank__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__game__rank_one__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__account__login__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__account__info__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__account__statistics__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__account__exp__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__system__heartbeat__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__mail__del__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__mail__mail_list__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__mail__new__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__mail__read__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__mail__send__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__chat__announcement__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__exercise__start__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__game__end_data__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__account__reconnect__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__scene__init_plat__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__scene__plat__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__scene__plat_effect__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__dead__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__role__proficiency__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__pre_time__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__select_gun__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__suggest__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__like__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__create_tower__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__attribute__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__bomb__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__teambattle__camp__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__finish__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__team__accept__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__team__create__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__team__dismiss__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__team__info__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__team__invite_reply__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__team__leave__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__team__match__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__team__push_invite__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__team__recommond__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__scene__init__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__account__icon__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__role__gamename__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__friend__add__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__friend__del__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__friend__follow__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__friend__search__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__friend__list__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__friend__stranger__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__robot__route__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__robot__lv__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__scene__turn__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__monster_crt__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__monster_dead__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__add_energy__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__eat_energy__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__skill_break__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__hit_shield__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__new_equip__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__join__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__init_bar__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__hit_bar__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__bar_destroy__s2c, s2c);
        NetMgr.addCMD(ProtoMap.m__fight__attack_fail__s2c, s2c);
        
        // Registered apart from the block above but routed through the same dispatcher.
        NetMgr.addCMD(ProtoMap.m__rank__put__s2c, s2c);
    }

    /// <summary>
    /// Empty, so nothing is unregistered and the bindings made in the constructor remain in place.
    /// </summary>
    protected virtual void RemoveListener()
    {
    }

    /// <summary>
    /// Sends the chosen icon id; it is also called from s2c with a random value when the server
    /// reports an empty icon.
    /// </summary>
    public static void setIcon(string icon)
    {
        // The as cast yields null if ProtoMap returns a message of another type, and the field
        // assignment below would then throw.
        m__account__set_icon__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__account__set_icon__c2s) as  m__account__set_icon__c2s;
        Pro.icon = icon;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Starts matchmaking and stores the name statically, because the start replies later hand
    /// playerName to SelfModel.LoginInfo.
    /// </summary>
    public static void C2SMatch(string name,int flag)
    {
        m__game__match__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__game__match__c2s) as m__game__match__c2s;
        playerName = name;
        Pro.name = name;
        // flag is narrowed to one byte; the match reply's flag values 1 and 2 select single and
        // team-vs mode in s2c.
        Pro.flag = (byte)flag;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Sends an init request with no fields filled.
    /// </summary>
    public static void C2SInit()
    {
        m__game__init__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__game__init__c2s) as m__game__init__c2s;
        NetMgr.Instance.send(Pro);
    }
	
	/// <summary>
	/// Team-battle counterpart of C2SInit, also sent with no fields filled.
	/// </summary>
	public static void C2SInitTeam()
	{
		m__teambattle__init__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__teambattle__init__c2s) as m__teambattle__init__c2s;
		NetMgr.Instance.send(Pro);
	}

    /// <summary>
    /// Reports a role's position, facing and state; the scene z coordinate travels in the message's
    /// y field.
    /// </summary>
    public static void C2SUpdatePos(int roleId, int posx, int posz, int dir, int state)
    {
        m__scene__update_pos__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__scene__update_pos__c2s) as m__scene__update_pos__c2s;
        Pro.role_id = roleId;
        Pro.x = posx;
        Pro.y = posz;
        // Direction goes out shifted by one, so a direction of 0 is sent as 1; the update-position
        // and turn handlers subtract one on the way back, keeping both ends in the same range. The
        // byte cast keeps only the low eight bits, so values from -1 to 254 round-trip unchanged.
        Pro.dir = (byte)(dir + 1);
        Pro.state = (byte)state;
        // Records the send time in milliseconds in UIMgr.temp for every position update, just
        // before the message leaves.
        UIMgr.temp.Enqueue(GlobalTimer.GetInstance().milliSecondNow());
        NetMgr.Instance.send(Pro);
    }
    
	/// <summary>
	/// Sends a turn for the given id, using the same plus-one direction shift as C2SUpdatePos; the
	/// turn handler undoes it with Pro.dir - 1.
	/// </summary>
	public static void C2SUpdateRotate(int targetId,int rotate)
	{
		m__scene__turn__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__scene__turn__c2s) as m__scene__turn__c2s;
		Pro.id = targetId;
        Pro.dir = (byte)(rotate+1);
		NetMgr.Instance.send(Pro);
	}

	/// <summary>
	/// Sends an attack; skillId and dir are narrowed to short and powerPercent to byte, so a
	/// strength of 0 to 255 survives intact. targetId defaults to -1 and powerPercent to 0 when
	/// callers omit them.
	/// </summary>
	public static void fightAttack(int roleId,int skillId,int dir,int x, int y,int powerPercent= 0,int targetId=-1)
	{
		m__fight__attack__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__attack__c2s) as m__fight__attack__c2s;
		Pro.role_id = roleId;
		Pro.skill_id = (short)skillId;
		Pro.dir = (short)dir;
		Pro.x = x;
		Pro.y = y;
		Pro.target_id = targetId;
		Pro.strength = (byte)powerPercent;
		NetMgr.Instance.send(Pro);
	}
    
    /// <summary>
    /// use goes out as a byte; the skill handler later treats only the value 1 as turning the
    /// special skill on.
    /// </summary>
    public static void UseSpecialSkill(int roleId,int skillId,int use)
    {
        m__fight__skill__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__skill__c2s) as m__fight__skill__c2s;
        Pro.role_id = roleId;
        Pro.skill_id = (short)skillId;
        Pro.is_use = (byte)use;
        NetMgr.Instance.send(Pro);
    }
    
    /// <summary>
    /// Sends a skill interruption for the role; the reply reaches CharaCtrs.BreakSkill.
    /// </summary>
    public static void SendBreakSkill(int roleId)
    {
        m__fight__skill_break__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__skill_break__c2s) as m__fight__skill_break__c2s;
        Pro.role_id = roleId;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Sends the item id together with the hit position.
    /// </summary>
    public static void HitItem(int itemKey, int posx, int posy)
    {
        m__item__hit__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__item__hit__c2s) as m__item__hit__c2s;
        Pro.x = posx;
        Pro.y = posy;
        Pro.item_id = itemKey;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Copies each key from the caller's list into the message's own items list, so the caller's
    /// list is left unchanged; an empty list sends a pick with no items.
    /// </summary>
    public static void PickItem(int roleId, List<int> itemKey)
    {
        m__item__pick_item__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__item__pick_item__c2s) as  m__item__pick_item__c2s;
        Pro.role_id = roleId;
        foreach (int k in itemKey)
        {
            Pro.items.Add(k);
        }
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Items the equip.
    /// </summary>
    /// <param name="roleId">Role identifier.</param>
    /// <param name="gunId">Gun identifier.</param>
    public static void ChangeGun(int roleId, int gunId)
    {
        // Requests an equipment change for the role; the gun id travels as the equipment id.
        m__fight__change_equip__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__change_equip__c2s) as m__fight__change_equip__c2s;
        Pro.role_id = roleId;
        // Narrowed to short, so gun ids above 32767 would not survive the cast.
        Pro.equip_id = (short)gunId;
        NetMgr.Instance.send(Pro);
    }
    
    /// <summary>
    /// Reports a hit on a target; type, back and strength are each narrowed to a byte and the skill
    /// id to short.
    /// </summary>
    public static void fightHit(int attackId,int targetId,int type,int skillId, int back, int powerPercent=0)
    {
        m__fight__hit__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__hit__c2s) as m__fight__hit__c2s;
        Pro.attacker_id = attackId;
        Pro.target_id = targetId;
        Pro.skill_id = (short)skillId;
        Pro.type = (byte)type;
        Pro.back = (byte)back;
        Pro.strength = (byte)powerPercent;
        NetMgr.Instance.send(Pro);
        
    }
	
	/// <summary>
	/// The tower id is narrowed to a byte and the skill id is sent in the gun_id field.
	/// </summary>
	public static void HitTower(int attackId,int targetId,int skillId,int powerPercent=0)
	{
		m__teambattle__hit_tower__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__teambattle__hit_tower__c2s) as m__teambattle__hit_tower__c2s;
		Pro.role_id = attackId;
		Pro.tower_id = (byte)targetId;
		Pro.gun_id = (short)skillId;
		Pro.strength = (byte)powerPercent;
		NetMgr.Instance.send(Pro);
	}
	
	/// <summary>
	/// Sends only the bar id; damage results come back through the hit-bar and bar-destroy
	/// messages.
	/// </summary>
	public static void HitBar(int targetId)
	{
		m__fight__hit_bar__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__hit_bar__c2s) as m__fight__hit_bar__c2s;
		Pro.bar_id = targetId;
		NetMgr.Instance.send(Pro);
	}
    
    /// <summary>
    /// Sends the shield effect.
    /// </summary>
    public static void SendShieldEffect(int atkId,int roleId, int skillId)
    {
        // Sends the attacker, the target and the skill id narrowed to short.
        m__fight__hit_shield__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__hit_shield__c2s) as m__fight__hit_shield__c2s;
        Pro.atk_id = atkId;
        Pro.target_id = roleId;
        Pro.skill_id = (short)skillId;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Starts server login from SDK user data; a null user sends nothing.
    /// </summary>
    public void sdkLogin(SdkUser u)
    {
        if (u == null)
        {
            return;
        }
        // ext and platformId are kept in the static user before sending, because reConnect resends
        // ext later; uid and userName are stored only once the login reply arrives.
        user.ext = u.ext;
        user.platformId = u.platformId;
        m__account__login__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__account__login__c2s) as m__account__login__c2s;
        Pro.uid = u.uid;
        Pro.uname = u.userName;
        Pro.plat_id = u.platformId;
        Pro.ext = u.ext;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Gets the info.
    /// </summary>
    public static void GetStatisInfo(int id)
    {
        // Requests statistics for the given account id; the reply is applied to the local profile
        // only when its id matches user.id.
        m__account__statistics__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__account__statistics__c2s) as m__account__statistics__c2s;
        Pro.id = id;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Gets the exp.
    /// </summary>
    public static void GetExpInfo()
    {
        // Requests level and experience, which the exp reply writes into SelfInfoModel; it is also
        // sent automatically after the account-info reply.
        m__account__exp__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__account__exp__c2s) as m__account__exp__c2s;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Mails the list.
    /// </summary>
    public static void mailList()
    {
        // Requests the whole mail list; the reply merges entries into MailData by mail id.
        m__mail__mail_list__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__mail__mail_list__c2s) as m__mail__mail_list__c2s;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Mails the read.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public static void mailRead(long id)
    {
        // Marks the mail as read on the server; the reply sets the local state and shows the
        // content.
        m__mail__read__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__mail__read__c2s) as m__mail__read__c2s;
        Pro.mail_id = id;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Mails the del.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public static void mailDel(long id)
    {
        // Asks for deletion; the local entry is removed only when the delete reply arrives.
        m__mail__del__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__mail__del__c2s) as m__mail__del__c2s;
        Pro.mail_id = id;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Mails the send.
    /// </summary>
    /// <param name="title">Title.</param>
    public static void mailSend(string con, string title, int toId)
    {
        // Sends a mail; the reply either closes the mail panel or shows the text the server
        // returns.
        m__mail__send__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__mail__send__c2s) as m__mail__send__c2s;
        Pro.content = con;
        Pro.title = title;
        Pro.receiver_id = toId;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Sends the end info.
    /// </summary>
    /// <param name="exp">Exp.</param>
    /// <param name="total_kill">Total_kill.</param>
    /// <param name="multi_kill">Multi_kill.</param>
    /// <param name="constant_kill">Constant_kill.</param>
    public static void SendEndInfo(int exp, int total_kill, int multi_kill, int constant_kill,byte champion = 0)
    {
        // Reports results of an exercise match; the three kill counts are narrowed to short and
        // champion is 0 unless the caller passes otherwise.
        m__exercise__finish__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__exercise__finish__c2s) as m__exercise__finish__c2s;
        Pro.exp = exp;
        Pro.total_kill = (short)total_kill;
        Pro.multi_kill = (short)multi_kill;
        Pro.constant_kill = (short)constant_kill;
        Pro.champion = champion;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Nicks the name.
    /// </summary>
    /// <param name="name">Name.</param>
    public static void nickName(string name)
    {
        // Requests a nickname change; the local name is updated only when the change reply
        // arrives.
        m__role__change_nickname__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__role__change_nickname__c2s) as m__role__change_nickname__c2s;
        Pro.nickname = name;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Sends the list itself as the message's client_info, not a copy. Differs from the private
    /// string sendLog below only by parameter type.
    /// </summary>
    public static void sendLog(List<p_client_info> list)
    {
        m__account__client_info__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__account__client_info__c2s) as m__account__client_info__c2s;
        Pro.client_info = list;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Resends the stored ext and role id so the server can restore the session; it sends nothing
    /// until the account-info reply has set user.roleId.
    /// </summary>
    public static void reConnect()
    {
        m__account__reconnect__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__account__reconnect__c2s) as m__account__reconnect__c2s;
        // roleId is string.Empty until the account-info reply fills it, so reconnecting before
        // that returns without sending.
        if (user.roleId == string.Empty)
        {
            return;
        }

        Pro.ext = user.ext;
        // int.Parse throws if roleId holds non-numeric text.
        Pro.role_id = int.Parse(user.roleId);
        // Carries NetMgr's current Unique value as the sequence number.
        Pro.proto_seq = NetMgr.Instance.Unique;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Clider the move.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="speedx">Speedx.</param>
    /// <param name="speedy">Speedy.</param>
    public static void CliderMove(int roleId, int key, int speedx, int speedy)
    {
        // Sends a platform key with two speed components, each narrowed to short.
        m__scene__jump_plat_effect__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__scene__jump_plat_effect__c2s) as m__scene__jump_plat_effect__c2s;
        Pro.role_id = roleId;
        Pro.key = key;
        Pro.speed_x = (short)speedx;
        Pro.speed_y = (short)speedy;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Plats the effect.
    /// </summary>
    public static void PlatEffect(int roleId, int key)
    {
        // Sends the role and platform key; the server's platform-effect reply goes to
        // PlatCtrs.SetPlatEffect.
        m__scene__plat_effect__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__scene__plat_effect__c2s) as m__scene__plat_effect__c2s;
        Pro.role_id = roleId;
        Pro.key = key;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Gets the proficiency.
    /// </summary>
    public static void GetProficiency()
    {
        // Requests gun proficiency; the reply goes into SelfInfoModel.AddGunUseList and refreshes
        // the gun-select view if it is open.
        m__role__proficiency__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__role__proficiency__c2s) as m__role__proficiency__c2s;
        NetMgr.Instance.send(Pro);
    }
    
    /// <summary>
    /// The select-gun reply's flag decides whether the choice is confirmed (above 0) or the
    /// selection view is refreshed (0).
    /// </summary>
    public static void SelectTeamGun(int gunId)
    {
        m__teambattle__select_gun__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__teambattle__select_gun__c2s) as m__teambattle__select_gun__c2s;
        Pro.gun_id = (short)gunId;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Sends the team talk.
    /// </summary>
    public static void SendTeamTalk(int roleId, int type)
    {
        // Only type is written into the message, narrowed to a byte; roleId is not placed in it.
        m__teambattle__suggest__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__teambattle__suggest__c2s) as  m__teambattle__suggest__c2s;
        Pro.type = (byte)type;
        NetMgr.Instance.send(Pro);
    }
    
    /// <summary>
    /// Hands the caller's list to the message directly, so later changes to that list before
    /// serialization would show up in it.
    /// </summary>
    public static void SendPraise(int roleId, List<int> list)
    {
        m__teambattle__like__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__teambattle__like__c2s) as  m__teambattle__like__c2s;
        Pro.role_id = roleId;
        Pro.ids = list;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// team_id defaults to 0 when the caller passes none.
    /// </summary>
    public static void teamInfo(int id = 0)
    {
        m__team__info__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__team__info__c2s) as m__team__info__c2s;
        Pro.team_id = id;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Sends the caller's id list as the invite targets; the reply is reported through the
    /// invite-reply branch.
    /// </summary>
    public static void teamInvite(List<int> ids)
    {
        m__team__invite__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__team__invite__c2s) as m__team__invite__c2s;
        Pro.target_ids = ids;
        NetMgr.Instance.send(Pro);
    }
    
    /// <summary>
    /// The join reply resets RelationBtn.hasSendInvite and shows a tip for each result code.
    /// </summary>
    public static void JoinGame(int id)
    {
        m__fight__join__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__join__c2s) as  m__fight__join__c2s;
        Pro.id = id;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// isAccept is passed through as a byte; the accept reply's result code chooses the tip shown.
    /// </summary>
    public static void teamAccept(int id, byte isAccept)
    {
        m__team__accept__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__team__accept__c2s) as m__team__accept__c2s;
        Pro.is_accept = isAccept;
        Pro.inviter_id = id;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Sends no fields; the leave reply is cast but not acted on.
    /// </summary>
    public static void teamLeave()
    {
        m__team__leave__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__team__leave__c2s) as m__team__leave__c2s;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// The operation code is narrowed to a byte.
    /// </summary>
    public static void teamMatch(int type)
    {
        m__team__match__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__team__match__c2s) as m__team__match__c2s;
        Pro.operate = (byte)type;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// The game-name reply is shown through loginView when that view exists.
    /// </summary>
    public static void SendGameName(string name)
    {
        m__role__gamename__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__role__gamename__c2s) as m__role__gamename__c2s;
        Pro.gamename = name;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Requests the friend list, which the reply stores whole in FriendCache.
    /// </summary>
    public static void friendList()
    {
        m__friend__list__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__friend__list__c2s) as m__friend__list__c2s;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Any operate value other than 2 is treated locally as a follow.
    /// </summary>
    public static void friendCare(int id, int operate = 1)
    {
        m__friend__follow__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__friend__follow__c2s) as m__friend__follow__c2s;
        Pro.id = id;
        Pro.operate = (byte)operate;
        NetMgr.Instance.send(Pro);
		// The relation is updated locally right after sending, without waiting for the server
		// reply.
		SdkTool.updateRelation(id,operate == 2 ? ChatData.RelationType_UNFOLLOW : ChatData.RelationType_FOLLOW); 
    }

    /// <summary>
    /// Asks for num strangers, 10 by default; the reply replaces FriendCache.stranger_list.
    /// </summary>
    public static void friendStranger(byte num = 10)
    {
        m__friend__stranger__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__friend__stranger__c2s) as m__friend__stranger__c2s;
        Pro.num = num;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Asks for num recommended teams, 10 by default; the reply replaces
    /// FriendCache.recommond_list.
    /// </summary>
    public static void teamFind(byte num = 10)
    {
        m__team__recommond__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__team__recommond__c2s) as m__team__recommond__c2s;
        Pro.num = num;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Searches by id and nickname; the reply sets FriendCache.search and stores the results.
    /// </summary>
    public static void friendFind(int id, string name)
    {
        m__friend__search__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__friend__search__c2s) as m__friend__search__c2s;
        Pro.id = id;
        Pro.nickname = name;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// The skill id is narrowed to short and strength to a byte, matching the other hit messages.
    /// </summary>
    public static void mosterHit(int id, int mosterId, int skillId, int strength)
    {
        m__fight__hit_monster__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__hit_monster__c2s) as m__fight__hit_monster__c2s;
        Pro.id = id;
        Pro.monster_id = mosterId;
        Pro.skill_id = (short)skillId;
        Pro.strength = (byte)strength;
        NetMgr.Instance.send(Pro);
    }

    /// <summary>
    /// Copies each energy id into the message's own list; the eat-energy reply removes those
    /// energies locally.
    /// </summary>
    public static void eatEnergy(int id, List<int> list)
    {
        m__fight__eat_energy__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__fight__eat_energy__c2s) as m__fight__eat_energy__c2s;
        Pro.role_id = id;
        foreach (int k in list)
        {
            Pro.energys.Add(k);
        }
        NetMgr.Instance.send(Pro);
    }
    
    /// <summary>
    /// Shares the log.
    /// </summary>
    public static void shareLog()
    {
        // Sends no fields.
        m__misc__share__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__misc__share__c2s) as m__misc__share__c2s;
        NetMgr.Instance.send(Pro);
    }
    
    public static void rankGet()
    {
        m__rank__get__c2s Pro = Singleton<ProtoMap>.Instance.GetProto(ProtoMap.m__rank__get__c2s) as m__rank__get__c2s;
        // The request type is fixed at 1; the rank-put reply stores the result in RankInfo.data.
        Pro.type = 1;

        NetMgr.Instance.send(Pro);
    }
    
    /// <summary>
    /// Dispatches each response by comparing m_ProtoId along one else-if chain, so only the first
    /// matching branch runs. Every branch casts pro to its concrete type; ids with no matching
    /// branch are ignored.
    /// </summary>
    protected void s2c(ProtoBase pro)
    {
       if (pro.m_ProtoId == ProtoMap.m__game__match__s2c)
       {
           m__game__match__s2c Pro = pro as m__game__match__s2c;
           SelfModel.GetInstance().RefreshId(Pro.role_id);
           // Match flag 1 opens the matching view in single mode and 2 in team-vs mode; any other
           // value hides it, and 3 also reports a name error when the login view exists.
           if (Pro.flag == 1)
           {
               loginView.SetTeamMatchVis(true, (int)ModeType.siglemode);
               loginView.InitGameName();
           }
           else if (Pro.flag == 2)
           {
               loginView.SetTeamMatchVis(true, (int)ModeType.teamvsmode);
               loginView.InitGameName();
           }
           else
           {
               if (Pro.flag == 3 && loginView.Instance)
               {
                    loginView.Instance.errorName();
               }
               loginView.SetTeamMatchVis(false, 0);
           }
       }
       else if(pro.m_ProtoId == ProtoMap.m__game__start__s2c)
       {
           m__game__start__s2c Pro = pro as m__game__start__s2c;
           // The player name stored by C2SMatch is handed to the model before the role id is
           // refreshed.
           SelfModel.GetInstance().LoginInfo(playerName);
           SelfModel.GetInstance().RefreshId(Pro.role_id);
           if (loginView.Instance != null)
           {
               loginView.Instance.EnterSceneHide();
           }
           
           // The game starts before the game and battle types are set and the scene is entered;
           // changing this order changes what GameStart sees in SelfModel.
           Singleton<GameController>.GetInstance().GameStart();
           
           SelfModel.GetInstance().SetGameType(SceneTypeDefine.freedom);
           SelfModel.GetInstance().SetBattleType(SceneTypeDefine.personal);
		   SceneCtrs.chooseScene = SceneDefine.scene;
           Singleton<EnterScene>.GetInstance().enter(SceneCtrs.chooseScene);
           // Uses the private string overload of sendLog; a personal start logs both entering the
           // game and a level-up, while a team start below logs only the entry.
           sendLog(SdkTool.LOG_ENTER_GAME);
           sendLog(SdkTool.LOG_ROLE_LEVEL_UP);
       }
       else if(pro.m_ProtoId == ProtoMap.m__teambattle__start__s2c)
       {
			m__teambattle__start__s2c Pro = pro as m__teambattle__start__s2c;
			SelfModel.GetInstance().LoginInfo(playerName);
			SelfModel.GetInstance().RefreshId(Pro.role_id);
			if (loginView.Instance != null)
			{
				loginView.Instance.EnterSceneHide();
			}
            
			Singleton<GameController>.GetInstance().GameStart();
            
			SelfModel.GetInstance().SetGameType(SceneTypeDefine.freedom);
			// Identical to the personal start except for the team battle type and the single log
			// call.
			SelfModel.GetInstance().SetBattleType(SceneTypeDefine.team);
           SceneCtrs.chooseScene = SceneDefine.scene;
			Singleton<EnterScene>.GetInstance().enter(SceneCtrs.chooseScene);
			sendLog(SdkTool.LOG_ENTER_GAME);
       }
       else if (pro.m_ProtoId == ProtoMap.m__game__finish__s2c)
       {

       }
       else if(pro.m_ProtoId == ProtoMap.m__game__time__s2c)
       {
           m__game__time__s2c Pro = pro as m__game__time__s2c;
           // Stores the server's seconds in SelfModel first, so the fight view refreshes from the
           // model value.
           SelfModel.GetInstance().NowTime = Pro.seconds;
           if (FightView.Instance != null)
           {
               FightView.Instance.RefreshTime(SelfModel.GetInstance().NowTime);
           }
       }
       else if(pro.m_ProtoId == ProtoMap.m__scene__enter_sight__s2c)
       {
          m__scene__enter_sight__s2c Pro = pro as  m__scene__enter_sight__s2c;
          // Model data is refreshed before the new roles, items, energies, monsters and bars are
          // added.
          if(SceneCtrs.instace)
          {
             SceneCtrs.instace.RefModelData();
          }
          CharaCtrs.GetInstance().AddCharaList(Pro.roles);
          ItemCtrs.GetInstance().AddItemList(Pro.items);
          // Energies go through the same item list call as items, with an extra argument of 1.
          ItemCtrs.GetInstance().AddItemList(Pro.energys, 1);
          TowerCtrs.GetInstance().AddTowerInfoList(Pro.monsters);
          TowerCtrs.GetInstance().AddTowerInfoList(Pro.bars);
       }
       else if(pro.m_ProtoId == ProtoMap.m__scene__leave_sight__s2c)
       {
          m__scene__leave_sight__s2c Pro = pro as  m__scene__leave_sight__s2c;
          // Removes every object that left sight, one kind at a time; items and energies are both
          // removed as itemDefine objects.
          foreach (int roleid in Pro.item_ids)
          {
              SceneMgr.GetInstance().RemoveObj(SceneObjDefine.itemDefine, roleid);
          }

          foreach (int id in Pro.energy_ids)
          {
              SceneMgr.GetInstance().RemoveObj(SceneObjDefine.itemDefine, id);
          }
          
          foreach (int roleid in Pro.role_ids)
          {
             SceneMgr.GetInstance().RemoveObj(SceneObjDefine.charaDefine,roleid);
          }

          foreach (int towerId in Pro.monster_ids)
          {
              SceneMgr.GetInstance().RemoveObj(SceneObjDefine.towerDefine, towerId);
          }

          foreach (int towerId in Pro.bar_ids)
          {
              // Bars are removed under SceneObjDefine.monster, while monsters above use
              // towerDefine.
              SceneMgr.GetInstance().RemoveObj(SceneObjDefine.monster, towerId);
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__scene__update_pos__s2c)
       {
          m__scene__update_pos__s2c Pro = pro as  m__scene__update_pos__s2c;
          // Only updates for the local player's own id advance posCount.
          if (Pro.role_id == Singleton<SelfModel>.GetInstance().GetMyId())
          {
              if (posCount > 50)
              {
                posCount = 0;
                Test.log = string.Empty;
              }
              posCount++;
          }
          // Wire coordinates are divided by GmDefine.posRate and the direction is shifted back by
          // one before the character is moved.
          CharaCtrs.GetInstance().RefreshCharaPos(Pro.role_id, Pro.x / GmDefine.posRate, Pro.y / GmDefine.posRate, Pro.dir - 1, Pro.state);

           
       }
       else if(pro.m_ProtoId == ProtoMap.m__role__generate__s2c)
       {
          m__role__generate__s2c Pro = pro as  m__role__generate__s2c;
           // A role whose AI controller is this client is added as an AI with argument 3; all
           // other roles are added as plain characters.
           if (Pro.role_info.ai_controller == Singleton<SelfModel>.GetInstance().GetMyId())
           {
               CharaCtrs.GetInstance().AddAiInfo(Pro.role_info, 3);
           }
           else
           {
               CharaCtrs.GetInstance().AddCharaInfo(Pro.role_info);
           }
           
       }
       else if(pro.m_ProtoId == ProtoMap.m__role__leave__s2c)
       {
          m__role__leave__s2c Pro = pro as m__role__leave__s2c;
          SceneMgr.GetInstance().RemoveObj(SceneObjDefine.charaDefine,Pro.role_id);
       }
       else if(pro.m_ProtoId == ProtoMap.m__role__attribute__s2c)
       {
          m__role__attribute__s2c Pro = pro as m__role__attribute__s2c;
          // Each attribute is applied to the character manager and, with the same number as blood,
          // to the tower manager, both under Pro.role_id.
          foreach (p_attr t in Pro.attr_list)
          {
              CharaCtrs.GetInstance().RefreshInfos(Pro.role_id, t.attr, t.num, Pro.exert_id);
              TowerCtrs.GetInstance().RefreshTowerInfo(Pro.role_id, AttrDefine.blood, t.num, Pro.exert_id);
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__role__dead__s2c)
       {
          m__role__dead__s2c Pro = pro as m__role__dead__s2c;
          // Death is recorded before kill counts, so KillNum runs after the dead role has been
          // handled.
          CharaCtrs.GetInstance().Dead(Pro.role_id, Pro.killer_id, Pro.gun_id);
          CharaCtrs.GetInstance().KillNum(Pro.role_id,Pro.killer_id, Pro.multi_kill,Pro.constant_kill);
       }
       else if(pro.m_ProtoId == ProtoMap.m__item__apply_equip__s2c)
       {
          m__item__apply_equip__s2c Pro = pro as  m__item__apply_equip__s2c;
          CharaCtrs.GetInstance().RefreshEquip(Pro.role_id,Pro.equip.id,Pro.equip.num);
       }
       else if(pro.m_ProtoId == ProtoMap.m__item__enter_scene__s2c)
       {
          m__item__enter_scene__s2c Pro = pro as  m__item__enter_scene__s2c;
          ItemCtrs.GetInstance().AddFlyItemInfo(Pro);
       }
       else if(pro.m_ProtoId == ProtoMap.m__item__pick_item__s2c)
       {
          m__item__pick_item__s2c Pro = pro as m__item__pick_item__s2c;
          foreach (int k in Pro.items)
          {
              // The pickup effect plays only when the item object and its baseObj are still
              // present in the scene.
              BaseItem item = SceneMgr.GetInstance().GetObj(SceneObjDefine.itemDefine, k) as BaseItem;
              if (item != null)
              {
                  if (item.baseObj != null)
                  {
                      EffectCtrs.GetInstance().CreateEffect(6020, SceneCtrs.effectObj, item.baseObj.transform.position, 0, 0, true, 1.2f,0,0);
                  }
              }
              // The picker is looked up for each picked key; removal happens even when the picker
              // is not in the scene.
              BaseChara character = SceneMgr.GetInstance().GetObj(SceneObjDefine.charaDefine, Pro.role_id) as BaseChara;
              ItemCtrs.GetInstance().RemoveItem(k,false,Pro.role_id);
              if (character == null)
              {
                  continue;
              }
              // The pickup sound plays only for a self-controlled character.
              if (character.isSelfControl)
              {
                  SoundMgr.play(AudioDefine.getItem, SceneCtrs.effectObj, false, SetSoundModel.GetInstance().effectSound);
              }
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__fight__attack__s2c)
       {
          m__fight__attack__s2c Pro = pro as  m__fight__attack__s2c;
          CharaCtrs.GetInstance().fightSkill(Pro.role_id, Pro.skill_id, Pro.dir, Pro.strength,Pro.target_id,Pro.x,Pro.y);
       }
       else if (pro.m_ProtoId == ProtoMap.m__buff__add__s2c)
       {
           m__buff__add__s2c Pro = pro as m__buff__add__s2c;
           CharaCtrs.GetInstance().AddBuff(Pro.role_id, Pro.buff_id);
       }
       else if (pro.m_ProtoId == ProtoMap.m__buff__remove__s2c)
       {
           m__buff__remove__s2c Pro = pro as m__buff__remove__s2c;
           CharaCtrs.GetInstance().RemoveBuff(Pro.role_id, Pro.buff_id);
       }
       else if(pro.m_ProtoId == ProtoMap.m__fight__hit__s2c)
       {
          m__fight__hit__s2c Pro = pro as  m__fight__hit__s2c;
          CharaCtrs.GetInstance().Hurt(Pro.target_id,Pro.skill_id,Pro.back, Pro.strength);
       }
       else if(pro.m_ProtoId == ProtoMap.m__fight__skill__s2c)
       {
          m__fight__skill__s2c Pro = pro as  m__fight__skill__s2c;
          // Only is_use equal to 1 counts as turning the special skill on; any other value turns
          // it off.
          bool useSpecial = Pro.is_use == 1 ? true : false;
          CharaCtrs.GetInstance().UseSpeSkill(Pro.role_id,Pro.skill_id, useSpecial);
       }
       else if(pro.m_ProtoId == ProtoMap.m__item__remove__s2c)
       {
          m__item__remove__s2c Pro = pro as m__item__remove__s2c;
          ItemCtrs.GetInstance().RemoveItem(Pro.item_id);
       }
       else if(pro.m_ProtoId == ProtoMap.m__item__drop__s2c)
       {
          m__item__drop__s2c Pro = pro as m__item__drop__s2c;
          // Dropped items are added with true and the drop position.
          ItemCtrs.GetInstance().AddItemInfo(Pro.item,true,Pro.x,Pro.y);
       }
       else if(pro.m_ProtoId == ProtoMap.m__game__rank__s2c)
       {
          m__game__rank__s2c Pro = pro as  m__game__rank__s2c;
          // Converts the full rank list into RankData entries in server order and hands them over
          // in one call.
          List<RankData> rankList = new List<RankData>();
          for (int i = 0; i < Pro.rank.Count; i++)
          {
              RankData data = new RankData();
              data.id = Pro.rank[i].id;
              data.name = Pro.rank[i].name;
              data.killNum = Pro.rank[i].num;
              data.rankId = Pro.rank[i].rank;
              rankList.Add(data);
          }
          RankModel.GetInstance().RefreshRank(rankList);
       }
       else if(pro.m_ProtoId == ProtoMap.m__game__rank_one__s2c)
       {
          m__game__rank_one__s2c Pro = pro as m__game__rank_one__s2c;
          // A single rank entry is wrapped in a one-element list and passed with false, unlike the
          // full list above.
          List<RankData> rankList = new List<RankData>();
          RankData data = new RankData();
          data.id = Pro.rank.id;
          data.name = Pro.rank.name;
          data.killNum = Pro.rank.num;
          data.rankId = Pro.rank.rank;
          rankList.Add(data);
          RankModel.GetInstance().RefreshRank(rankList,false);
       }
       else if(pro.m_ProtoId == ProtoMap.m__account__login__s2c)
       {
          m__account__login__s2c Pro = pro as  m__account__login__s2c;
          Test.log = Test.log + "login-->>>" + Pro.ret;
          
          // The SDK is told of the login result for every ret value; the login-finish log is sent
          // only when ret is 0.
          user.userName = Pro.uname;
          user.uid = Pro.uid;
          user.oauth_data = Pro.oauth_data;
          SdkTool.callSdk("severLoginBack", user.userName, user.uid, user.oauth_data);
          if (Pro.ret == 0)
          {
              sendLog(SdkTool.LOG_LOGIN_FINISH);
          }
          else
          {
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__account__info__s2c)
       {
          m__account__info__s2c Pro = pro as m__account__info__s2c;
           // The role id is kept both as the server's string and as a parsed int; int.Parse throws
           // if that string is not numeric.
           user.roleId = Pro.role_id;
           user.id = int.Parse(Pro.role_id);
           user.roleName = Pro.role_name;
           user.roleLevel = Pro.role_level;
           user.serverId = Pro.server_id;
           user.serverName = Pro.server_name;
           SelfInfoModel.GetInstance().infoData.SetRoleName(user.roleName);
           sendLog(SdkTool.LOG_SELECT_SERVER);
           sendLog(SdkTool.LOG_CREATE_ROLE);
           // Requests level and experience right after the account is known, so the exp reply
           // fills in the level data.
           GetExpInfo();
           
           loginView.InitGameName();
           var url = IconTool.getUrl(user.icon);
           // The link payload for accountInfo carries role level and server name; the chat login
           // payload below omits both.
           var cmd = SdkTool.link(user.uid, user.roleId, user.roleName, user.serverId, user.oauth_data, user.roleId, user.roleName, user.roleLevel, user.serverName, url, "2");
           SdkTool.callSdk("accountInfo", cmd);
           var cmd2 = SdkTool.link(user.uid, user.roleId, user.roleName, user.serverId, user.oauth_data, user.roleId, user.roleName, url, "2");
           SdkTool.callSdk("callChatSdk", ChatData.login, cmd2);
           SdkTool.callSdk("callChatSdk", ChatData.setConfig, SdkTool.link(ChatData.showTitleMenuButton, "false"));

           // Shows a fixed text tip, then hands control back to UIMgr.
           TipsView.showStr("登录成功！！");
           UIMgr.accountInfoBack();
       }
       else if(pro.m_ProtoId == ProtoMap.m__account__statistics__s2c)
       {
          m__account__statistics__s2c Pro = pro as m__account__statistics__s2c;
          Debug.Log(Pro.id + "+" + user.id);
          // Only statistics for the player's own id update and save the local profile; others are
          // only passed to the view.
          if (Pro.id == user.id)
          {
              SelfInfoModel.GetInstance().infoData.total_champion = Pro.total_champion;
              SelfInfoModel.GetInstance().infoData.total_game = Pro.total_game;
              SelfInfoModel.GetInstance().infoData.total_kill = Pro.total_kill;
              SelfInfoModel.GetInstance().infoData.most_kill = Pro.most_kill;
              SelfInfoModel.GetInstance().infoData.kill_same_lv_num = Pro.kill_same_lv_num;
              SelfInfoModel.GetInstance().infoData.max_score = Pro.max_score;
              SelfInfoModel.GetInstance().infoData.Division = Pro.division;
              SelfInfoModel.GetInstance().infoData.SaveInt();
          }

          // isNotRec is true when no statistics had been stored before; in that case the data is
          // kept but the panel is not opened, so only later replies open it.
          bool isNotRec = false;
          if (StatisView.data == null)
          {
              isNotRec = true;
          }
          StatisView.data = Pro;
          if (!isNotRec)
          {
              BasePanel.showPanel(BasePanel.makeLoadPanelVo(StatisView.CLASS_NAME), null);
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__account__exp__s2c)
       {
          m__account__exp__s2c Pro = pro as m__account__exp__s2c;
          // Level and experience are saved first, then the role level is copied into user as text
          // before the level-up log is sent.
          SelfInfoModel.GetInstance().infoData.level = Pro.lv;
          SelfInfoModel.GetInstance().infoData.exp = Pro.exp;
          SelfInfoModel.GetInstance().infoData.SaveInt();
          user.roleLevel = Pro.lv.ToString();
          sendLog(SdkTool.LOG_ROLE_LEVEL_UP);
          
          if (StatisView.Instance)
          {
              StatisView.Instance.SetRightData();
          }
          if (loginView.Instance)
          {
              loginView.Instance.SetHeadInfo();
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__system__heartbeat__s2c)
       {
          m__system__heartbeat__s2c Pro = pro as m__system__heartbeat__s2c;
          SelfInfoModel.GetInstance().serveTime = Pro.srv_time;
          // Round-trip time in milliseconds: a heartbeat sent at 10000 and answered at 10080 gives
          // a pingTime of 80.
          NetMgr.pingTime =(GlobalTimer.GetInstance().milliSecondNow() - NetMgr.sendHeartTime);
       }
       else if(pro.m_ProtoId == ProtoMap.m__mail__mail_list__s2c)
       {
          m__mail__mail_list__s2c Pro = pro as m__mail__mail_list__s2c;
          // Entries are written by id through the indexer, so a repeated id replaces the older
          // entry.
          foreach (p_mail_list m in Pro.mail_list)
          {
              MailVo vo = new MailVo();
              vo.l = m;
              MailData.Instance.dic[vo.l.id] = vo;
          }
          MailView.updateView();
       }
       else if(pro.m_ProtoId == ProtoMap.m__mail__new__s2c)
       {
          m__mail__new__s2c Pro = pro as  m__mail__new__s2c;
          MailVo vo = new MailVo();
          vo.l = Pro.new_mail;
          // Dictionary.Add throws if a mail with the same id is already stored, unlike the indexer
          // used for the full list.
          MailData.Instance.dic.Add(vo.l.id, vo);
          MailView.updateView();
       }
       else if(pro.m_ProtoId == ProtoMap.m__mail__del__s2c)
       {
          m__mail__del__s2c Pro = pro as m__mail__del__s2c;
          MailData.Instance.dic.Remove(Pro.mail_id);
          MailView.updateView();
       }
       else if(pro.m_ProtoId == ProtoMap.m__mail__read__s2c)
       {
          m__mail__read__s2c Pro = pro as m__mail__read__s2c;
          // A known mail is marked read and its full content kept in p; an unknown id only logs an
          // error, yet the view is still asked to show it.
          if (MailData.Instance.dic.ContainsKey(Pro.mail.id))
          {
              MailData.Instance.dic[Pro.mail.id].l.state = MailState.readed;
              MailData.Instance.dic[Pro.mail.id].p = Pro.mail;
              loginView.newMail();
          }
          else
          {
              Debug.LogError("m__mail__read__s2c-----"+Pro.mail.id);
          }
          if (MailView.Instance)
          {
              MailView.Instance.showContent(Pro.mail.id);
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__mail__send__s2c)
       {
          m__mail__send__s2c Pro = pro as m__mail__send__s2c;
          if (MailView.Instance)
          {
              // Flag 1 closes the mail panel; any other flag shows the content the server
              // returned.
              if (Pro.flag == 1)
              {
                  MailView.Instance.SetPanelActive(false);
              }
              else
              {
                  MailView.Instance.showSendInfo(Pro.content);
              }
          }

       }
       else if(pro.m_ProtoId == ProtoMap.m__chat__announcement__s2c)
       {
          m__chat__announcement__s2c Pro = pro as m__chat__announcement__s2c;
          ScrolData Scro = new ScrolData();
          // Id 0 means a custom text whose priority is set to the message's proto id; any other id
          // loads the entry from configuration.
          if (Pro.id == 0)
          {
              Scro.id = 0;
              Scro.priority = Pro.m_ProtoId;
              Scro.num = Pro.num;
              Scro.desc = Pro.content;
          }
          else
          {
              Scro.SetByConfig(Pro.id);
          }
          SelfInfoModel.GetInstance().AddScrolInfo(Scro);
       }
       else if(pro.m_ProtoId == ProtoMap.m__exercise__start__s2c)
       {
          m__exercise__start__s2c Pro = pro as m__exercise__start__s2c;
          if(loginView.Instance != null)
          {
             // The login link is closed before the exercise game type and scene are chosen.
             loginView.Instance.CloseLink(0);
          }
          SelfModel.GetInstance().SetGameType(SceneTypeDefine.frePrc);
		   SelfModel.GetInstance().SetBattleType(SceneTypeDefine.personal);
		   SceneCtrs.chooseScene = SceneDefine.scene;
          // Flags 1 to 3 use the round configuration of that number and fixed AI; 4 or more uses a
          // round clamped to the largest configured number with level-based AI. For example, flag
          // 7 with a maximum of 5 uses round 5; flag 0 changes neither value.
          if(Pro.flag < 4 && Pro.flag > 0)
          {
              // The AI count is one less than the round's max_amount, so a round with 10 gives 9.
              SelfModel.GetInstance().createAiNum = (RounddefModel.instance(null).GetVo((Pro.flag + string.Empty)).max_amount - 1);
              SelfModel.GetInstance().frePrcIdx = Pro.flag;
              SelfModel.GetInstance().isGetAiByLv = false;
              SelfModel.GetInstance().sceneId = RounddefModel.instance(null).GetVo((Pro.flag + string.Empty)).map_id;
          }
          else if(Pro.flag >= 4)
          {
              int roundNum = Pro.flag;
              if (roundNum > RounddefModel.instance(null).GetMaxNum())
              {
                  roundNum = RounddefModel.instance(null).GetMaxNum();
              }
              SelfModel.GetInstance().createAiNum = (RounddefModel.instance(null).GetVo((roundNum + string.Empty)).max_amount - 1);
              SelfModel.GetInstance().sceneId = RounddefModel.instance(null).GetVo((roundNum + string.Empty)).map_id;
              SelfModel.GetInstance().isGetAiByLv = true;
          }
          // The raw flag is stored unclamped even when the round number above was clamped.
          SelfModel.GetInstance().flag = Pro.flag;
          PrcController.GetInstance().PrcLogin(playerName, (int)ModeType.prcmode);
       }
       else if(pro.m_ProtoId == ProtoMap.m__game__end_data__s2c)
       {
           
       }
       else if(pro.m_ProtoId == ProtoMap.m__role__change_nickname__s2c)
       {
           m__role__change_nickname__s2c Pro = pro as m__role__change_nickname__s2c;
           // The new nickname goes into user and the saved profile before the head view is
           // refreshed.
           user.roleName = Pro.nickname;
           SelfInfoModel.GetInstance().infoData.SetRoleName(user.roleName);
           if (loginView.Instance)
           {
               loginView.Instance.SetHeadInfo();
           }
       }
       else if(pro.m_ProtoId == ProtoMap.m__account__reconnect__s2c)
       {
          m__account__reconnect__s2c Pro = pro as m__account__reconnect__s2c;
          // All scene objects are reset when the server confirms a reconnect.
          SceneMgr.GetInstance().ResetSceneObj();
       }
       else if(pro.m_ProtoId == ProtoMap.m__scene__init_plat__s2c)
       {

       }
       else if(pro.m_ProtoId == ProtoMap.m__scene__plat__s2c)
       {
          m__scene__plat__s2c Pro = pro as m__scene__plat__s2c;
          // Each platform entry is applied in list order.
          for (int i = 0; i < Pro.plat_list.Count; i++)
          {
             PlatCtrs.GetInstance().SetPlatMoveBySc(Pro.plat_list[i]);
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__scene__plat_effect__s2c)
       {
          m__scene__plat_effect__s2c Pro = pro as m__scene__plat_effect__s2c;
          
          PlatCtrs.GetInstance().SetPlatEffect(Pro);
          
       }
       else if(pro.m_ProtoId == ProtoMap.m__role__proficiency__s2c)
       {
          m__role__proficiency__s2c Pro = pro as m__role__proficiency__s2c;
          SelfInfoModel.GetInstance().AddGunUseList(Pro);
          if (SelectGunView.Instance)
          {
              SelectGunView.Instance.Refresh();
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__teambattle__pre_time__s2c)
       {
          m__teambattle__pre_time__s2c Pro = pro as m__teambattle__pre_time__s2c;
           SelfModel.GetInstance().SetTeamGunSelect(Pro.time);
       }
       else if(pro.m_ProtoId == ProtoMap.m__teambattle__select_gun__s2c)
       {
          m__teambattle__select_gun__s2c Pro = pro as m__teambattle__select_gun__s2c;
           // Flag 0 refreshes the selection view and marks no gun chosen; a positive flag marks a
           // gun chosen and passes the flag to the view; negative values change nothing.
           if (Pro.flag == 0)
           {
               if (SelectGunView.Instance)
               {
                   SelectGunView.Instance.Refresh();
               }
               SelfModel.GetInstance().isSelectTeamGun = false;
           }
           else if (Pro.flag > 0)
           {
               SelfModel.GetInstance().isSelectTeamGun = true;
               if (SelectGunView.Instance)
               {
                   SelectGunView.Instance.SetHasSelectGun(Pro.flag);
               }
           }
       }
       else if(pro.m_ProtoId == ProtoMap.m__teambattle__create_tower__s2c)
       {
          m__teambattle__create_tower__s2c Pro = pro as  m__teambattle__create_tower__s2c;
          TowerCtrs.GetInstance().AddTowerInfoList(Pro.tower_info);
       }
       else if(pro.m_ProtoId == ProtoMap.m__teambattle__attribute__s2c)
       {
          m__teambattle__attribute__s2c Pro = pro as m__teambattle__attribute__s2c;
          // The tower's hp is applied as blood, with the role id as the last argument.
          TowerCtrs.GetInstance().RefreshTowerInfo(Pro.tower_id, AttrDefine.blood, Pro.hp, Pro.role_id);
       }
       else if(pro.m_ProtoId == ProtoMap.m__teambattle__bomb__s2c)
       {
          m__teambattle__bomb__s2c Pro = pro as m__teambattle__bomb__s2c;
          TowerCtrs.GetInstance().DeadTower(Pro.tower_id);
       }
       else if(pro.m_ProtoId == ProtoMap.m__teambattle__camp__s2c)
       {
          m__teambattle__camp__s2c Pro = pro as m__teambattle__camp__s2c;
          SelfModel.GetInstance().SetMyZhenying(Pro.camp);
       }
       else if(pro.m_ProtoId == ProtoMap.m__teambattle__dead__s2c)
       {
          m__teambattle__dead__s2c Pro = pro as m__teambattle__dead__s2c;
          CharaCtrs.GetInstance().DeadTeam(Pro.role_id, Pro.last_killer, Pro.killers);
       }
       else if(pro.m_ProtoId == ProtoMap.m__fight__finish__s2c)
       {
          m__fight__finish__s2c Pro = pro as m__fight__finish__s2c;
           // The team result is stored and the level logged before the reward flag is set and the
           // scene ended.
           TeamBatModel.GetInstance().SetTeamEndInfo(Pro);
           user.roleLevel = Pro.lv.ToString();
           sendLog(SdkTool.LOG_ROLE_LEVEL_UP);
           SelfModel.GetInstance().GetWard = true;
           SceneCtrs.instace.EndScene();
       }
       else if(pro.m_ProtoId == ProtoMap.m__team__info__s2c)
       {
          m__team__info__s2c Pro = pro as m__team__info__s2c;
          // New-member tips are computed before the team info is replaced, so the previous member
          // set is still in place when they are compared.
          TeamModel.GetInstance().GetNewRoleTips(Pro.member);
          TeamModel.GetInstance().SetTeamInfo(Pro);
          TeamView.update();
          if (loginView.Instance)
          {
              loginView.Instance.SetGray();
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__team__invite_reply__s2c)
       {
          m__team__invite_reply__s2c Pro = pro as m__team__invite_reply__s2c;
          // Result 1 and 2 each show a fixed tip; 3 shows nothing; 4, 5 and 6 each show their own
          // tip; any other code shows nothing.
          if (Pro.result == 1)
          {
              TipsView.showStr("邀请成功");
          }
          else if (Pro.result == 2)
          {
              TipsView.showStr("对方已在队伍");
          }
          if (Pro.result == 3)
          {
              
          }
          if (Pro.result == 4)
          {
              TipsView.showStr("对方不在线");
          }
          if (Pro.result == 5)
          {
              TipsView.showStr("自己在队伍中导致建队失败邀请失败");
          }
          if (Pro.result == 6)
          {
              TipsView.showStr("自己在队伍中");
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__team__push_invite__s2c)
       {
          m__team__push_invite__s2c Pro = pro as m__team__push_invite__s2c;
          InviteModel.GetInstance().AddInviteMeBySc(Pro);
       }
       else if(pro.m_ProtoId == ProtoMap.m__team__accept__s2c)
       {
          m__team__accept__s2c Pro = pro as m__team__accept__s2c;
          // Only result 1 opens the team panel and refreshes it; results 2 to 5 each show a fixed
          // tip.
          if (Pro.result == 1)
          {
              TipsView.showStr("入队成功");
              BasePanel.showPanel(TeamView.loadPanelVo, null);
              if (TeamView.Instance)
              {
                  TeamView.Instance.RefreshTeamBySc(1);
              }
          }
          else if (Pro.result == 2)
          {
              TipsView.showStr("对方已经下线");
          }
          if (Pro.result == 3)
          {
              TipsView.showStr("自己已经在队伍中");
          }
          if (Pro.result == 4)
          {
              TipsView.showStr("队伍已解散");
          }
          if (Pro.result == 5)
          {
              TipsView.showStr("队伍已满人");
          }
       }
       else if(pro.m_ProtoId == ProtoMap.m__team__leave__s2c)
       {
          m__team__leave__s2c Pro = pro as m__team__leave__s2c;
       }
       else if(pro.m_ProtoId == ProtoMap.m__team__dismiss__s2c)
       {
          m__team__dismiss__s2c Pro = pro as m__team__dismiss__s2c;
          // The team view is hidden before the dismissal tip is shown.
          TeamView.HideView();
          TipsView.showStr("队伍解散");
       }
       else if(pro.m_ProtoId == ProtoMap.m__team__match__s2c)
       {
          m__team__match__s2c Pro = pro as m__team__match__s2c;
       }
       else if (pro.m_ProtoId == ProtoMap.m__system__errcode__s2c)
       {
           m__system__errcode__s2c Pro = pro as m__system__errcode__s2c;
           TipsView.showStr(Pro.words);
       }
       else if (pro.m_ProtoId == ProtoMap.m__scene__init__s2c)
       {
           m__scene__init__s2c Pro = pro as m__scene__init__s2c;
           SceneMgr.GetInstance().ResetSceneObj();
           SelfModel.GetInstance().sceneId = Pro.map_id;
           if (SceneCtrs.instace)
           {
               SceneCtrs.instace.RefModelData();
           }
           // Platforms are rebuilt only once per scene controller, guarded by hasResetPlat, while
           // objects and the scene id are reset on every init.
           if (SceneCtrs.instace && !SceneCtrs.instace.hasResetPlat)
           {
               PlatMapModel.GetInstance().RemoveAllInfo();
               PrcController.GetInstance().InitFirstPlat();
               PlatMapModel.GetInstance().RefreshAllPos();
               SceneCtrs.instace.hasResetPlat = true;
           }
       }
       else if (pro.m_ProtoId == ProtoMap.m__account__icon__s2c)
       {
           m__account__icon__s2c Pro = pro as m__account__icon__s2c;
           // An empty icon makes the client pick a random icon from 1 to 5, since Random.Range
           // excludes its int upper bound, and send it with setIcon.
           if (Pro.icon != string.Empty)
           {
                user.icon = Pro.icon;
                if (loginView.Instance)
                {
                    loginView.Instance.SetHeadImg();
                }
           }
           else
           {
               var ran = UnityEngine.Random.Range(1,6);
               setIcon(ran.ToString());
           }
       }
       else if (pro.m_ProtoId == ProtoMap.m__teambattle__suggest__s2c)
       {
           m__teambattle__suggest__s2c Pro = pro as m__teambattle__suggest__s2c;
           CharaCtrs.GetInstance().SendTeamTalk(Pro.role_id, Pro.type);
       }
       else if (pro.m_ProtoId == ProtoMap.m__teambattle__like__s2c)
       {
           m__teambattle__like__s2c Pro = pro as m__teambattle__like__s2c;
           TeamBatModel.GetInstance().AddEvalueNum(Pro.role_id);
       }
       else if (pro.m_ProtoId == ProtoMap.m__role__gamename__s2c)
       {
           m__role__gamename__s2c Pro = pro as m__role__gamename__s2c;
          
            if(loginView.Instance)
            {
                loginView.Instance.RefreshGameName(Pro.gamename);
            }
       }
       else if (pro.m_ProtoId == ProtoMap.m__friend__add__s2c)
       {
           m__friend__add__s2c Pro = pro as m__friend__add__s2c;
          
           Debug.Log("-------------------"+Pro.friend_info.nickname);
           // The friend id is passed separately to the cache along with the info and relation
           // type.
           FriendCache.Instance.addList(Pro.friend_info,Pro.type,Pro.friend_info.id);
			loginView.updateRed();
           RelationView.update();
           TeamView.update();
       }
       else if (pro.m_ProtoId == ProtoMap.m__friend__del__s2c)
       {
           m__friend__del__s2c Pro = pro as m__friend__del__s2c;
          // A deletion goes through the same cache call as an addition, with null info and the
          // removed id.
          FriendCache.Instance.addList(null, Pro.type, Pro.id);
          RelationView.update();
       }
       else if (pro.m_ProtoId == ProtoMap.m__friend__follow__s2c)
       {
           m__friend__follow__s2c Pro = pro as m__friend__follow__s2c;
           // Return code 11 shows the follow tip and 21 the unfollow tip; other codes show
           // nothing.
           if (Pro.ret == 11)
           {
               TipsView.showStr("关注成功");
           }
           if (Pro.ret == 21)
           {
               TipsView.showStr("取消关注成功");
           }
       }
       else if (pro.m_ProtoId == ProtoMap.m__friend__search__s2c)
       {
           m__friend__search__s2c Pro = pro as m__friend__search__s2c;
			FriendCache.search = true;
           FriendCache.Instance.searchList = Pro.search_list;
           RelationView.update();
       }
       else if (pro.m_ProtoId == ProtoMap.m__friend__list__s2c)
       {
           m__friend__list__s2c Pro = pro as m__friend__list__s2c;
           FriendCache.Instance.list = Pro;
			loginView.updateRed();
           RelationView.update();
       }
       else if (pro.m_ProtoId == ProtoMap.m__friend__stranger__s2c)
       {
           m__friend__stranger__s2c Pro = pro as m__friend__stranger__s2c;
            TipsView.showStr("陌生人" + Pro.stranger_list.Count);

           // GetRange over the whole list stores a shallow copy, so the cache keeps its own list
           // object.
           FriendCache.Instance.stranger_list = Pro.stranger_list.GetRange(0,Pro.stranger_list.Count);
           RelationView.update();
           TeamView.update();
       }
       else if (pro.m_ProtoId == ProtoMap.m__team__recommond__s2c)
       {
           m__team__recommond__s2c Pro = pro as m__team__recommond__s2c;
           // Stored as a shallow copy of the received list, as with strangers.
           FriendCache.recommond_list = Pro.recommond_list.GetRange(0, Pro.recommond_list.Count);

           TeamView.update();
       }
       else if (pro.m_ProtoId == ProtoMap.m__robot__route__s2c)
       {
           m__robot__route__s2c Pro = pro as m__robot__route__s2c;
           CharaCtrs.GetInstance().SetRoute(Pro.robot_id, Pro.route_key);
       }
       else if (pro.m_ProtoId == ProtoMap.m__robot__lv__s2c)
       {
           m__robot__lv__s2c Pro = pro as m__robot__lv__s2c;
           CharaCtrs.GetInstance().SetAiLv(Pro.robot_id, Pro.lv);
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__add_energy__s2c)
       {
           m__fight__add_energy__s2c Pro = pro as m__fight__add_energy__s2c;
           foreach (p_energy p in Pro.energys)
           {
               ItemCtrs.GetInstance().AddItemInfo(p, Pro.type, Pro.x, Pro.y);
           }
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__eat_energy__s2c)
       {
           m__fight__eat_energy__s2c Pro = pro as m__fight__eat_energy__s2c;

           // The eat sound plays only when the eater is the local player; each energy is then
           // removed with the eater's id.
           if (SelfModel.GetInstance().GetMyId() == Pro.role_id)
           {
               SoundMgr.PlayAudio(AudioDefine.audionItem);
           }
           
           foreach (int id in Pro.energys)
           {
               ItemCtrs.GetInstance().RemoveEnergy(id,Pro.role_id);
           }
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__monster_crt__s2c)
       {
           m__fight__monster_crt__s2c Pro = pro as m__fight__monster_crt__s2c;
           foreach (p_monster p in Pro.monsters)
           {
               TowerCtrs.GetInstance().AddTowerInfo(p);
           }
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__monster_dead__s2c)
       {
           m__fight__monster_dead__s2c Pro = pro as m__fight__monster_dead__s2c;
           TowerCtrs.GetInstance().DeadTower(Pro.monster_id);
       }
       else if (pro.m_ProtoId == ProtoMap.m__scene__turn__s2c)
       {
           m__scene__turn__s2c Pro = pro as m__scene__turn__s2c;
           // Shifts the direction back by one, undoing the offset added by C2SUpdateRotate.
           CharaCtrs.GetInstance().RefreshCharaRotate(Pro.id, Pro.dir - 1);
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__skill_break__s2c)
       {
           m__fight__skill_break__s2c Pro = pro as m__fight__skill_break__s2c;
           CharaCtrs.GetInstance().BreakSkill(Pro.role_id);
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__hit_shield__s2c)
       {
           m__fight__hit_shield__s2c Pro = pro as m__fight__hit_shield__s2c;
           CharaCtrs.GetInstance().HitShield(Pro.target_id, Pro.skill_id, Pro.is_parry);
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__new_equip__s2c)
       {
           m__fight__new_equip__s2c Pro = pro as m__fight__new_equip__s2c;
           CharaCtrs.GetInstance().AddEquipTemp(Pro.role_id, Pro.equip_id);
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__join__s2c)
       {
           m__fight__join__s2c Pro = pro as m__fight__join__s2c;
           // The pending-invite flag is cleared for every join reply; ret 1 to 5 each show a fixed
           // tip.
           RelationBtn.hasSendInvite = false;
           if (Pro.ret == 1)
           {
               TipsView.showStr("加入成功");
           }
           else if (Pro.ret == 2)
           {
               TipsView.showStr("不在线");
           }
           if (Pro.ret == 3)
           {
               TipsView.showStr("没在房间");
           }
           if (Pro.ret == 4)
           {
               TipsView.showStr("房间已满");
           }
           if (Pro.ret == 5)
           {
               TipsView.showStr("即将结束");
           }
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__init_bar__s2c)
       {
           m__fight__init_bar__s2c Pro = pro as m__fight__init_bar__s2c;
           foreach (p_bar p in Pro.bars)
           {
               TowerCtrs.GetInstance().AddTowerInfo(p);
           }
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__bar_destroy__s2c)
       {
           m__fight__bar_destroy__s2c Pro = pro as m__fight__bar_destroy__s2c;
           TowerCtrs.GetInstance().DeadTower(Pro.bar_id);
       }
       else if (pro.m_ProtoId == ProtoMap.m__fight__attack_fail__s2c)
       {
           m__fight__attack_fail__s2c Pro = pro as m__fight__attack_fail__s2c;
           CharaCtrs.GetInstance().AttackFail(Pro.role_id);
       }
       else if (pro.m_ProtoId == ProtoMap.m__rank__put__s2c)
       {
           m__rank__put__s2c Pro = pro as m__rank__put__s2c;
		   // The whole rank reply is stored before the rank view is refreshed.
		   RankInfo.data = Pro;
           Debug.Log("//////////"+Pro.rank_list.Count);
		   RankView.update();
       }
    }

    /// <summary>
    /// Forwards the log type with the user's uid, role and server fields to the SDK, so values sent
    /// depend on which login and account replies have already arrived.
    /// </summary>
    private void sendLog(string type)
    {
        SdkTool.callSdk("log", type,user.uid,user.roleId,user.roleName,user.roleLevel,user.serverId,user.serverName);
    }

    /// <summary>
    /// Ses the role info.
    /// </summary>
    protected void S2CRoleInfo(ProtoBase pro)
    {
      
    }

    
}
