/*
 * Maps integer protocol IDs to message classes and defines those message classes, each deriving
 * from ProtoBase and setting its own ID in m_ProtoId. ProtoMap fills a dictionary from its static
 * ID fields once, in its constructor, and GetProto turns a received ID into a new message object
 * by reflection, or null when the ID is not registered. Each message class shown here overrides
 * exactly one of two methods. A write override emits the base data, then the ID, then each field
 * in declaration order; a read override fills the fields in declaration order after base.read. The
 * order and width of each field in those methods is the wire layout, so sender and receiver must
 * agree field by field.
 */
using System.Collections.Generic;

/// <summary>
/// Derives from Singleton&lt;ProtoMap&gt;; apart from the static ID fields, its state is one
/// dictionary, written only by the constructor and read only by GetProto.
/// </summary>
public class ProtoMap : Singleton<ProtoMap>
{
    // KEY - ProtoID    Value - Proto Type    
    private Dictionary<int, System.Type> m_DicProtoType;

    /// <summary>
    /// Inside ProtoMap a bare name such as m__role__dead__s2c resolves to the static int field of
    /// that name, because members of the enclosing class are found before top-level types; inside
    /// typeof(...) only a type is allowed, so the same name means the class. Each line therefore
    /// maps a number to a type, for example 12004 to typeof(m__role__dead__s2c).
    /// </summary>
    public ProtoMap()
    {
        m_DicProtoType = new Dictionary<int, System.Type>();

        // Assignment through the indexer adds or replaces, so a repeated ID would silently
        // overwrite the earlier type instead of throwing as Add would.
        m_DicProtoType[m__fight__attack_fail__s2c] = typeof(m__fight__attack_fail__s2c);
        m_DicProtoType[m__role__dead__s2c] = typeof(m__role__dead__s2c);
        m_DicProtoType[m__item__enter_scene__s2c] = typeof(m__item__enter_scene__s2c);
        m_DicProtoType[m__scene__init__s2c] = typeof(m__scene__init__s2c);
        m_DicProtoType[m__role__proficiency__s2c] = typeof(m__role__proficiency__s2c);
        m_DicProtoType[m__scene__plat_effect__c2s] = typeof(m__scene__plat_effect__c2s);
        m_DicProtoType[m__item__drop__s2c] = typeof(m__item__drop__s2c);
        m_DicProtoType[m__teambattle__bomb__s2c] = typeof(m__teambattle__bomb__s2c);
        m_DicProtoType[m__account__login__s2c] = typeof(m__account__login__s2c);
        m_DicProtoType[m__teambattle__hit_tower__c2s] = typeof(m__teambattle__hit_tower__c2s);
        m_DicProtoType[m__friend__stranger__s2c] = typeof(m__friend__stranger__s2c);
        m_DicProtoType[m__item__pick_item__s2c] = typeof(m__item__pick_item__s2c);
        m_DicProtoType[m__friend__list__s2c] = typeof(m__friend__list__s2c);
        m_DicProtoType[m__mail__send__c2s] = typeof(m__mail__send__c2s);
        m_DicProtoType[m__game__end_data__s2c] = typeof(m__game__end_data__s2c);
        m_DicProtoType[m__mail__read__c2s] = typeof(m__mail__read__c2s);
        m_DicProtoType[m__teambattle__init__c2s] = typeof(m__teambattle__init__c2s);
        m_DicProtoType[m__friend__search__s2c] = typeof(m__friend__search__s2c);
        m_DicProtoType[m__fight__skill_break__c2s] = typeof(m__fight__skill_break__c2s);
        m_DicProtoType[m__mail__mail_list__s2c] = typeof(m__mail__mail_list__s2c);
        m_DicProtoType[m__team__info__s2c] = typeof(m__team__info__s2c);
        m_DicProtoType[m__fight__finish__s2c] = typeof(m__fight__finish__s2c);
        m_DicProtoType[m__account__reconnect__s2c] = typeof(m__account__reconnect__s2c);
        m_DicProtoType[m__team__leave__c2s] = typeof(m__team__leave__c2s);
        m_DicProtoType[m__game__init__c2s] = typeof(m__game__init__c2s);
        m_DicProtoType[m__fight__init_bar__s2c] = typeof(m__fight__init_bar__s2c);
        m_DicProtoType[m__friend__stranger__c2s] = typeof(m__friend__stranger__c2s);
        m_DicProtoType[m__mail__del__s2c] = typeof(m__mail__del__s2c);
        m_DicProtoType[m__friend__follow__s2c] = typeof(m__friend__follow__s2c);
        m_DicProtoType[m__account__exp__s2c] = typeof(m__account__exp__s2c);
        m_DicProtoType[m__fight__add_energy__s2c] = typeof(m__fight__add_energy__s2c);
        m_DicProtoType[m__role__gamename__s2c] = typeof(m__role__gamename__s2c);
        m_DicProtoType[m__misc__share__c2s] = typeof(m__misc__share__c2s);
        m_DicProtoType[m__scene__update_pos__c2s] = typeof(m__scene__update_pos__c2s);
        m_DicProtoType[m__teambattle__camp__s2c] = typeof(m__teambattle__camp__s2c);
        m_DicProtoType[m__game__time__c2s] = typeof(m__game__time__c2s);
        m_DicProtoType[m__game__match__s2c] = typeof(m__game__match__s2c);
        m_DicProtoType[m__fight__change_equip__c2s] = typeof(m__fight__change_equip__c2s);
        m_DicProtoType[m__game__rank__s2c] = typeof(m__game__rank__s2c);
        m_DicProtoType[m__role__attribute__s2c] = typeof(m__role__attribute__s2c);
        m_DicProtoType[m__fight__hit_shield__s2c] = typeof(m__fight__hit_shield__s2c);
        m_DicProtoType[m__fight__hit__s2c] = typeof(m__fight__hit__s2c);
        m_DicProtoType[m__system__heartbeat__s2c] = typeof(m__system__heartbeat__s2c);
        m_DicProtoType[m__item__hit__c2s] = typeof(m__item__hit__c2s);
        m_DicProtoType[m__scene__enter_sight__s2c] = typeof(m__scene__enter_sight__s2c);
        m_DicProtoType[m__teambattle__relive__s2c] = typeof(m__teambattle__relive__s2c);
        m_DicProtoType[m__robot__route__s2c] = typeof(m__robot__route__s2c);
        m_DicProtoType[m__team__match__c2s] = typeof(m__team__match__c2s);
        m_DicProtoType[m__team__invite_reply__s2c] = typeof(m__team__invite_reply__s2c);
        m_DicProtoType[m__teambattle__dead__s2c] = typeof(m__teambattle__dead__s2c);
        m_DicProtoType[m__exercise__finish__c2s] = typeof(m__exercise__finish__c2s);
        m_DicProtoType[m__fight__new_equip__s2c] = typeof(m__fight__new_equip__s2c);
        m_DicProtoType[m__mail__read__s2c] = typeof(m__mail__read__s2c);
        m_DicProtoType[m__teambattle__suggest__s2c] = typeof(m__teambattle__suggest__s2c);
        m_DicProtoType[m__friend__search__c2s] = typeof(m__friend__search__c2s);
        m_DicProtoType[m__exercise__start__s2c] = typeof(m__exercise__start__s2c);
        m_DicProtoType[m__team__leave__s2c] = typeof(m__team__leave__s2c);
        m_DicProtoType[m__role__generate__s2c] = typeof(m__role__generate__s2c);
        m_DicProtoType[m__scene__turn__s2c] = typeof(m__scene__turn__s2c);
        m_DicProtoType[m__game__rank_one__s2c] = typeof(m__game__rank_one__s2c);
        m_DicProtoType[m__scene__update_pos__s2c] = typeof(m__scene__update_pos__s2c);
        m_DicProtoType[m__game__finish__s2c] = typeof(m__game__finish__s2c);
        m_DicProtoType[m__system__errcode__s2c] = typeof(m__system__errcode__s2c);
        m_DicProtoType[m__fight__join__c2s] = typeof(m__fight__join__c2s);
        m_DicProtoType[m__teambattle__like__s2c] = typeof(m__teambattle__like__s2c);
        m_DicProtoType[m__fight__skill__c2s] = typeof(m__fight__skill__c2s);
        m_DicProtoType[m__game__start__s2c] = typeof(m__game__start__s2c);
        m_DicProtoType[m__role__change_nickname__c2s] = typeof(m__role__change_nickname__c2s);
        m_DicProtoType[m__rank__get__c2s] = typeof(m__rank__get__c2s);
        m_DicProtoType[m__fight__eat_energy__c2s] = typeof(m__fight__eat_energy__c2s);
        m_DicProtoType[m__game__match__c2s] = typeof(m__game__match__c2s);
        m_DicProtoType[m__team__recommond__c2s] = typeof(m__team__recommond__c2s);
        m_DicProtoType[m__item__apply_equip__s2c] = typeof(m__item__apply_equip__s2c);
        m_DicProtoType[m__fight__join__s2c] = typeof(m__fight__join__s2c);
        m_DicProtoType[m__team__push_invite__s2c] = typeof(m__team__push_invite__s2c);
        m_DicProtoType[m__fight__hit_bar__c2s] = typeof(m__fight__hit_bar__c2s);
        m_DicProtoType[m__account__client_info__c2s] = typeof(m__account__client_info__c2s);
        m_DicProtoType[m__buff__add__s2c] = typeof(m__buff__add__s2c);
        m_DicProtoType[m__role__proficiency__c2s] = typeof(m__role__proficiency__c2s);
        m_DicProtoType[m__scene__plat_effect__s2c] = typeof(m__scene__plat_effect__s2c);
        m_DicProtoType[m__mail__new__s2c] = typeof(m__mail__new__s2c);
        m_DicProtoType[m__mail__del__c2s] = typeof(m__mail__del__c2s);
        m_DicProtoType[m__fight__skill_break__s2c] = typeof(m__fight__skill_break__s2c);
        m_DicProtoType[m__account__info__s2c] = typeof(m__account__info__s2c);
        m_DicProtoType[m__item__pick_item__c2s] = typeof(m__item__pick_item__c2s);
        m_DicProtoType[m__friend__list__c2s] = typeof(m__friend__list__c2s);
        m_DicProtoType[m__fight__hit_shield__c2s] = typeof(m__fight__hit_shield__c2s);
        m_DicProtoType[m__teambattle__pre_time__s2c] = typeof(m__teambattle__pre_time__s2c);
        m_DicProtoType[m__mail__send__s2c] = typeof(m__mail__send__s2c);
        m_DicProtoType[m__friend__add__s2c] = typeof(m__friend__add__s2c);
        m_DicProtoType[m__scene__plat__s2c] = typeof(m__scene__plat__s2c);
        m_DicProtoType[m__friend__follow__c2s] = typeof(m__friend__follow__c2s);
        m_DicProtoType[m__team__accept__s2c] = typeof(m__team__accept__s2c);
        m_DicProtoType[m__fight__monster_crt__s2c] = typeof(m__fight__monster_crt__s2c);
        m_DicProtoType[m__account__login__c2s] = typeof(m__account__login__c2s);
        m_DicProtoType[m__buff__remove__s2c] = typeof(m__buff__remove__s2c);
        m_DicProtoType[m__team__create__s2c] = typeof(m__team__create__s2c);
        m_DicProtoType[m__fight__attack__c2s] = typeof(m__fight__attack__c2s);
        m_DicProtoType[m__mail__mail_list__c2s] = typeof(m__mail__mail_list__c2s);
        m_DicProtoType[m__teambattle__like__c2s] = typeof(m__teambattle__like__c2s);
        m_DicProtoType[m__account__reconnect__c2s] = typeof(m__account__reconnect__c2s);
        m_DicProtoType[m__rank__put__s2c] = typeof(m__rank__put__s2c);
        m_DicProtoType[m__team__dismiss__s2c] = typeof(m__team__dismiss__s2c);
        m_DicProtoType[m__friend__del__s2c] = typeof(m__friend__del__s2c);
        m_DicProtoType[m__account__icon__s2c] = typeof(m__account__icon__s2c);
        m_DicProtoType[m__fight__skill__s2c] = typeof(m__fight__skill__s2c);
        m_DicProtoType[m__account__set_icon__c2s] = typeof(m__account__set_icon__c2s);
        m_DicProtoType[m__role__gamename__c2s] = typeof(m__role__gamename__c2s);
        m_DicProtoType[m__game__time__s2c] = typeof(m__game__time__s2c);
        m_DicProtoType[m__fight__monster_dead__s2c] = typeof(m__fight__monster_dead__s2c);
        m_DicProtoType[m__account__statistics__s2c] = typeof(m__account__statistics__s2c);
        m_DicProtoType[m__team__accept__c2s] = typeof(m__team__accept__c2s);
        m_DicProtoType[m__fight__hit_bar__s2c] = typeof(m__fight__hit_bar__s2c);
        m_DicProtoType[m__role__leave__s2c] = typeof(m__role__leave__s2c);
        m_DicProtoType[m__scene__jump_plat_effect__c2s] = typeof(m__scene__jump_plat_effect__c2s);
        m_DicProtoType[m__teambattle__start__s2c] = typeof(m__teambattle__start__s2c);
        m_DicProtoType[m__fight__hit__c2s] = typeof(m__fight__hit__c2s);
        m_DicProtoType[m__system__heartbeat__c2s] = typeof(m__system__heartbeat__c2s);
        m_DicProtoType[m__team__create__c2s] = typeof(m__team__create__c2s);
        m_DicProtoType[m__robot__lv__s2c] = typeof(m__robot__lv__s2c);
        m_DicProtoType[m__fight__bar_destroy__s2c] = typeof(m__fight__bar_destroy__s2c);
        m_DicProtoType[m__team__match__s2c] = typeof(m__team__match__s2c);
        m_DicProtoType[m__teambattle__attribute__s2c] = typeof(m__teambattle__attribute__s2c);
        m_DicProtoType[m__fight__attack__s2c] = typeof(m__fight__attack__s2c);
        m_DicProtoType[m__fight__eat_energy__s2c] = typeof(m__fight__eat_energy__s2c);
        m_DicProtoType[m__fight__hit_monster__c2s] = typeof(m__fight__hit_monster__c2s);
        m_DicProtoType[m__teambattle__suggest__c2s] = typeof(m__teambattle__suggest__c2s);
        m_DicProtoType[m__teambattle__relive__c2s] = typeof(m__teambattle__relive__c2s);
        m_DicProtoType[m__teambattle__create_tower__s2c] = typeof(m__teambattle__create_tower__s2c);
        m_DicProtoType[m__team__info__c2s] = typeof(m__team__info__c2s);
        m_DicProtoType[m__scene__turn__c2s] = typeof(m__scene__turn__c2s);
        m_DicProtoType[m__team__recommond__s2c] = typeof(m__team__recommond__s2c);
        m_DicProtoType[m__teambattle__select_gun__c2s] = typeof(m__teambattle__select_gun__c2s);
        m_DicProtoType[m__account__exp__c2s] = typeof(m__account__exp__c2s);
        m_DicProtoType[m__item__remove__s2c] = typeof(m__item__remove__s2c);
        m_DicProtoType[m__role__change_nickname__s2c] = typeof(m__role__change_nickname__s2c);
        m_DicProtoType[m__chat__announcement__s2c] = typeof(m__chat__announcement__s2c);
        m_DicProtoType[m__teambattle__select_gun__s2c] = typeof(m__teambattle__select_gun__s2c);
        m_DicProtoType[m__scene__leave_sight__s2c] = typeof(m__scene__leave_sight__s2c);
        m_DicProtoType[m__scene__init_plat__s2c] = typeof(m__scene__init_plat__s2c);
        m_DicProtoType[m__team__invite__c2s] = typeof(m__team__invite__c2s);
        // A message class left out of this list still compiles and can still be written, but
        // GetProto returns null for its ID, so a received message with that ID cannot be built
        // through the map.
        m_DicProtoType[m__account__statistics__c2s] = typeof(m__account__statistics__c2s);



    }

    /// <summary>
    /// 协议V1ID
    /// </summary>
    public static readonly int m__fight__attack_fail__s2c = 15025;
    /// <summary>
    /// Fields that share the second name segment share a numeric block; for example, every account
    /// ID lies in 10001–10012 and every fight ID in 15001–15026. A c2s field and its s2c
    /// counterpart often take adjacent numbers, such as 10001 and 10002 for login.
    /// </summary>
    public static readonly int m__role__dead__s2c = 12004;
    public static readonly int m__item__enter_scene__s2c = 13004;
    public static readonly int m__scene__init__s2c = 14012;
    public static readonly int m__role__proficiency__s2c = 12008;
    public static readonly int m__scene__plat_effect__c2s = 14009;
    public static readonly int m__item__drop__s2c = 13007;
    public static readonly int m__teambattle__bomb__s2c = 20010;
    public static readonly int m__account__login__s2c = 10002;
    public static readonly int m__teambattle__hit_tower__c2s = 20008;
    public static readonly int m__friend__stranger__s2c = 22002;
    public static readonly int m__item__pick_item__s2c = 13003;
    public static readonly int m__friend__list__s2c = 22004;
    public static readonly int m__mail__send__c2s = 18006;
    public static readonly int m__game__end_data__s2c = 11010;
    public static readonly int m__mail__read__c2s = 18004;
    public static readonly int m__teambattle__init__c2s = 20002;
    public static readonly int m__friend__search__s2c = 22010;
    public static readonly int m__fight__skill_break__c2s = 15013;
    public static readonly int m__mail__mail_list__s2c = 18002;
    public static readonly int m__team__info__s2c = 21002;
    public static readonly int m__fight__finish__s2c = 15026;
    public static readonly int m__account__reconnect__s2c = 10010;
    public static readonly int m__team__leave__c2s = 21010;
    public static readonly int m__game__init__c2s = 11004;
    public static readonly int m__fight__init_bar__s2c = 15021;
    public static readonly int m__friend__stranger__c2s = 22001;
    public static readonly int m__mail__del__s2c = 18009;
    public static readonly int m__friend__follow__s2c = 22006;
    public static readonly int m__account__exp__s2c = 10007;
    public static readonly int m__fight__add_energy__s2c = 15007;
    public static readonly int m__role__gamename__s2c = 12010;
    public static readonly int m__misc__share__c2s = 24001;
    public static readonly int m__scene__update_pos__c2s = 14003;
    public static readonly int m__teambattle__camp__s2c = 20004;
    public static readonly int m__game__time__c2s = 11006;
    public static readonly int m__game__match__s2c = 11002;
    public static readonly int m__fight__change_equip__c2s = 15018;
    public static readonly int m__game__rank__s2c = 11008;
    public static readonly int m__role__attribute__s2c = 12003;
    public static readonly int m__fight__hit_shield__s2c = 15016;
    public static readonly int m__fight__hit__s2c = 15006;
    /// <summary>
    /// The heartbeat and errcode IDs, 1000 to 1002, sit below every other block.
    /// </summary>
    public static readonly int m__system__heartbeat__s2c = 1001;
    public static readonly int m__item__hit__c2s = 13005;
    public static readonly int m__scene__enter_sight__s2c = 14001;
    public static readonly int m__teambattle__relive__s2c = 20014;
    public static readonly int m__robot__route__s2c = 23001;
    public static readonly int m__team__match__c2s = 21014;
    public static readonly int m__team__invite_reply__s2c = 21006;
    public static readonly int m__teambattle__dead__s2c = 20011;
    public static readonly int m__exercise__finish__c2s = 19002;
    public static readonly int m__fight__new_equip__s2c = 15017;
    public static readonly int m__mail__read__s2c = 18005;
    public static readonly int m__teambattle__suggest__s2c = 20016;
    public static readonly int m__friend__search__c2s = 22009;
    public static readonly int m__exercise__start__s2c = 19001;
    public static readonly int m__team__leave__s2c = 21011;
    public static readonly int m__role__generate__s2c = 12001;
    public static readonly int m__scene__turn__s2c = 14006;
    public static readonly int m__game__rank_one__s2c = 11009;
    public static readonly int m__scene__update_pos__s2c = 14004;
    public static readonly int m__game__finish__s2c = 11005;
    public static readonly int m__system__errcode__s2c = 1002;
    public static readonly int m__fight__join__c2s = 15019;
    public static readonly int m__teambattle__like__s2c = 20018;
    public static readonly int m__fight__skill__c2s = 15003;
    public static readonly int m__game__start__s2c = 11003;
    public static readonly int m__role__change_nickname__c2s = 12005;
    public static readonly int m__rank__get__c2s = 25001;
    public static readonly int m__fight__eat_energy__c2s = 15008;
    public static readonly int m__game__match__c2s = 11001;
    public static readonly int m__team__recommond__c2s = 21016;
    public static readonly int m__item__apply_equip__s2c = 13001;
    public static readonly int m__fight__join__s2c = 15020;
    public static readonly int m__team__push_invite__s2c = 21007;
    public static readonly int m__fight__hit_bar__c2s = 15022;
    public static readonly int m__account__client_info__c2s = 10008;
    public static readonly int m__buff__add__s2c = 16001;
    public static readonly int m__role__proficiency__c2s = 12007;
    public static readonly int m__scene__plat_effect__s2c = 14011;
    public static readonly int m__mail__new__s2c = 18003;
    public static readonly int m__mail__del__c2s = 18008;
    public static readonly int m__fight__skill_break__s2c = 15014;
    public static readonly int m__account__info__s2c = 10003;
    public static readonly int m__item__pick_item__c2s = 13002;
    public static readonly int m__friend__list__c2s = 22003;
    public static readonly int m__fight__hit_shield__c2s = 15015;
    public static readonly int m__teambattle__pre_time__s2c = 20003;
    public static readonly int m__mail__send__s2c = 18007;
    public static readonly int m__friend__add__s2c = 22007;
    public static readonly int m__scene__plat__s2c = 14008;
    public static readonly int m__friend__follow__c2s = 22005;
    public static readonly int m__team__accept__s2c = 21009;
    public static readonly int m__fight__monster_crt__s2c = 15010;
    public static readonly int m__account__login__c2s = 10001;
    public static readonly int m__buff__remove__s2c = 16002;
    public static readonly int m__team__create__s2c = 21004;
    public static readonly int m__fight__attack__c2s = 15001;
    public static readonly int m__mail__mail_list__c2s = 18001;
    public static readonly int m__teambattle__like__c2s = 20017;
    public static readonly int m__account__reconnect__c2s = 10009;
    public static readonly int m__rank__put__s2c = 25002;
    public static readonly int m__team__dismiss__s2c = 21012;
    public static readonly int m__friend__del__s2c = 22008;
    public static readonly int m__account__icon__s2c = 10012;
    public static readonly int m__fight__skill__s2c = 15004;
    public static readonly int m__account__set_icon__c2s = 10011;
    public static readonly int m__role__gamename__c2s = 12009;
    public static readonly int m__game__time__s2c = 11007;
    public static readonly int m__fight__monster_dead__s2c = 15011;
    public static readonly int m__account__statistics__s2c = 10005;
    public static readonly int m__team__accept__c2s = 21008;
    public static readonly int m__fight__hit_bar__s2c = 15023;
    public static readonly int m__role__leave__s2c = 12002;
    public static readonly int m__scene__jump_plat_effect__c2s = 14010;
    public static readonly int m__teambattle__start__s2c = 20001;
    public static readonly int m__fight__hit__c2s = 15005;
    public static readonly int m__system__heartbeat__c2s = 1000;
    public static readonly int m__team__create__c2s = 21003;
    public static readonly int m__robot__lv__s2c = 23002;
    public static readonly int m__fight__bar_destroy__s2c = 15024;
    public static readonly int m__team__match__s2c = 21015;
    public static readonly int m__teambattle__attribute__s2c = 20009;
    public static readonly int m__fight__attack__s2c = 15002;
    public static readonly int m__fight__eat_energy__s2c = 15009;
    public static readonly int m__fight__hit_monster__c2s = 15012;
    public static readonly int m__teambattle__suggest__c2s = 20015;
    public static readonly int m__teambattle__relive__c2s = 20013;
    public static readonly int m__teambattle__create_tower__s2c = 20007;
    public static readonly int m__team__info__c2s = 21001;
    public static readonly int m__scene__turn__c2s = 14005;
    public static readonly int m__team__recommond__s2c = 21017;
    public static readonly int m__teambattle__select_gun__c2s = 20005;
    public static readonly int m__account__exp__c2s = 10006;
    public static readonly int m__item__remove__s2c = 13006;
    public static readonly int m__role__change_nickname__s2c = 12006;
    public static readonly int m__chat__announcement__s2c = 17001;
    public static readonly int m__teambattle__select_gun__s2c = 20006;
    public static readonly int m__scene__leave_sight__s2c = 14002;
    public static readonly int m__scene__init_plat__s2c = 14007;
    public static readonly int m__team__invite__c2s = 21005;
    public static readonly int m__account__statistics__c2s = 10004;


    
    /// <summary>
    /// Looks up the type registered for uiProtoID and returns a new instance with default field
    /// values, ready for the caller to fill through read. Every call creates a separate object, so
    /// results are never shared between calls. An unregistered ID, such as 99999, gives null rather
    /// than an exception.
    /// </summary>
    public ProtoBase GetProto(int uiProtoID)
    {
        System.Type t;
        // The bool result of TryGetValue is ignored; on a miss t stays null, and the check below
        // turns that into the null return.
        m_DicProtoType.TryGetValue(uiProtoID, out t);

        if (t != null)
        {
            ProtoBase kProto = null;
            // Activator.CreateInstance needs a public parameterless constructor, and each message
            // class shown here provides one that sets m_ProtoId. The as cast yields null instead
            // of throwing if a registered type did not derive from ProtoBase.
            kProto = System.Activator.CreateInstance(t) as ProtoBase;
            return kProto;
        }
        return null;
    }
}

/// <summary>
/// Message with a variable-length list: the body is a count followed by each p_client_info's own
/// encoding.
/// </summary>
public class m__account__client_info__c2s : ProtoBase
{
    /// <summary>
    /// Created non-null so write can read Count without a null check; entries must not be null,
    /// since write calls each element's write directly.
    /// </summary>
    public List<p_client_info> client_info = new List<p_client_info>();

    public m__account__client_info__c2s()
    {
        // This literal has to equal ProtoMap.m__account__client_info__c2s (10008). Write puts this
        // value on the wire, while the map uses the static field, so a mismatch would send one ID
        // and register another.
        m_ProtoId = 10008;
    }

    /// <summary>
    /// Emits whatever base.write adds, then the ID as a 32-bit int, then the count and the
    /// elements; the receiving side must take them in that same order.
    /// </summary>
    public override void write(ByteArray kByte)
    {
        base.write(kByte);
        kByte.WriteInt32(m_ProtoId);

        short len = 0;
        // The count is narrowed to short, and the loop below writes exactly len elements, so only
        // lists of up to 32767 entries are sent in full.
        len = (short)client_info.Count;

        kByte.Writeshort(len);

        // With an empty list len is 0, the block is skipped and the body ends after the count; the
        // loop on its own would give the same result.
        if (len >= 1)
        {
            for (int i = 0; i < len; i++)
            {
                // Each element appends its own fields to the same buffer, so the element layout is
                // defined by p_client_info.write, not here.
                client_info[i].write(kByte);
            }
        }
    }
}

/// <summary>
/// Message with no fields of its own; its body is only the base data and the ID 10006.
/// </summary>
public class m__account__exp__c2s : ProtoBase
{
    public m__account__exp__c2s()
    {
        m_ProtoId = 10006;
    }

    public override void write(ByteArray kByte)
    {
        base.write(kByte);
        kByte.WriteInt32(m_ProtoId);
    }
}

/// <summary>
/// Counterpart numbered 10007 to the 10006 message above, carrying a short lv and an int exp.
/// </summary>
public class m__account__exp__s2c : ProtoBase
{
    public short lv;
    public int exp;

    public m__account__exp__s2c()
    {
        m_ProtoId = 10007;
    }

    /// <summary>
    /// Reads lv as a short before exp as an int; swapping them or changing either width would
    /// misread both values.
    /// </summary>
    public override void read(ByteArray kByte)
    {
        // base.read runs before any field, mirroring base.write in the writing classes; whatever
        // it consumes is not part of these fields.
        base.read(kByte);
        lv = kByte.Readshort();

        exp = kByte.ReadInt32();
    }
}

public class m__account__info__s2c : ProtoBase
{
    public string role_id;
    public string role_name;
    public string role_level;
    public string server_id;
    public string server_name;

    public m__account__info__s2c()
    {
        m_ProtoId = 10003;
    }

    /// <summary>
    /// Reads five strings in declaration order; role_id is a string here, while the reconnect
    /// message below sends role_id as an int.
    /// </summary>
    public override void read(ByteArray kByte)
    {
        base.read(kByte);
        role_id = kByte.Readstring();

        role_name = kByte.Readstring();

        role_level = kByte.Readstring();

        server_id = kByte.Readstring();

        server_name = kByte.Readstring();
    }
}

/// <summary>
/// Login message made up of four strings.
/// </summary>
public class m__account__login__c2s : ProtoBase
{
    public string plat_id;
    public string uid;
    public string uname;
    public string ext;

    public m__account__login__c2s()
    {
        m_ProtoId = 10001;
    }

    /// <summary>
    /// After the ID the body order is plat_id, uid, uname, ext; the 10002 message reads a different
    /// set of fields.
    /// </summary>
    public override void write(ByteArray kByte)
    {
        base.write(kByte);
        kByte.WriteInt32(m_ProtoId);

        kByte.Writestring(plat_id);

        kByte.Writestring(uid);

        kByte.Writestring(uname);

        kByte.Writestring(ext);
    }
}

public class m__account__login__s2c : ProtoBase
{
    public string uid;
    public string uname;
    public byte ret;
    public string oauth_data;

    public m__account__login__s2c()
    {
        m_ProtoId = 10002;
    }

    /// <summary>
    /// ret is a single byte read between two strings, so moving it would misalign both uname and
    /// oauth_data.
    /// </summary>
    public override void read(ByteArray kByte)
    {
        base.read(kByte);
        uid = kByte.Readstring();

        uname = kByte.Readstring();

        ret = kByte.Readbyte();

        oauth_data = kByte.Readstring();
    }
}

public class m__account__reconnect__c2s : ProtoBase
{
    public int role_id;
    public string ext;
    public byte proto_seq;

    public m__account__reconnect__c2s()
    {
        m_ProtoId = 10009;
    }

    /// <summary>
    /// Sends role_id as a 32-bit int, then ext as a string, then proto_seq as one byte, so
    /// proto_seq can only carry 0 to 255.
    /// </summary>
    public override void write(ByteArray kByte)
    {
        base.write(kByte);
        kByte.WriteInt32(m_ProtoId);

        kByte.WriteInt32(role_id);

        kByte.Writestring(ext);

        kByte.Writebyte(proto_seq);
    }
}

public class m__account__reconnect__s2c : ProtoBase
{
    public byte flag;

    public m__account__reconnect__s2c()
    {
        m_ProtoId = 10010;
    }

    /// <summary>
    /// The whole body is one byte, flag.
    /// </summary>
    public override void read(ByteArray kByte)
    {
        base.read(kByte);
        flag = kByte.Readbyte();
    }
}

public class m__account__statistics__c2s : ProtoBase
{
    public int id;

    public m__account__statistics__c2s()
    {
        m_ProtoId = 10004;
    }

    /// <summary>
    /// Body is the single int id after the protocol ID; the 10005 message below also begins with an
    /// int id.
    /// </summary>
    public override void write(ByteArray kByte)
    {
        base.write(kByte);
        kByte.WriteInt32(m_ProtoId);

        kByte.WriteInt32(id);
    }
}

public class m__account__statistics__s2c : ProtoBase
{
    public int id;
    public string nickname;
    public string icon;
    public short lv;
    public int exp;
    public short division;
    public int total_game;
    public int total_champion;
    public int total_kill;
    public short most_kill;
    public short kill_same_lv_num;
    public int max_score;

    public m__account__statistics__s2c()
    {
        m_ProtoId = 10005;
    }

    /// <summary>
    /// Reads twelve fields in declaration order, each with the width of its C# type. lv, division,
    /// most_kill and kill_same_lv_num are shorts, nickname and icon are strings, and the rest are
    /// ints. A short read where the sender wrote an int would shift every field after it.
    /// </summary>
    public override void read(ByteArray kByte)
    {
        base.read(kByte);
        id = kByte.ReadInt32();

        nickname = kByte.Readstring();

        icon = kByte.Readstring();

        lv = kByte.Readshort();

        exp = kByte.ReadInt32();

        division = kByte.Readshort();

        total_game = kByte.ReadInt32();

        total_champion = kByte.ReadInt32();

        total_kill = kByte.ReadInt32();

        most_kill = kByte.Readshort();

        kill_same_lv_num = kByte.Readshort();

        max_score = kByte.ReadInt32();
    }
}

/// <summary>
/// Has exactly the same layout as m__buff__remove__s2c: an int role_id, then a short buff_id. Only
/// the ID, 16001 versus 16002, tells the two apart, so the ID passed to GetProto decides which
/// class is built.
/// </summary>
public class m__buff__add__s2c : ProtoBase
{
    public int role_id;
    public short buff_id;

    public m__buff__add__s2c()
    {
        m_ProtoId = 16001;
    }

    public override void read(ByteArray kByte)
    {
        base.read(kByte);
        role_id = kByte.ReadInt32();

        buff_id = kByte.Readshort();
    }
}

public class m__buff__remove__s2c : ProtoBase
{
    public int role_id;
    public short buff_id;

    public m__buff__remove__s2c()
    {
        m_ProtoId = 16002;
    }

    public override void read(ByteArray kByte)
    {
        base.read(kByte);
        role_id = kByte.ReadInt32();

        buff_id = kByte.Readshort();
    }
}

public class m__chat__announcement__s2c : ProtoBase
{
    public short id;
    public byte priority;
    public byte num;
    public byte type;
    public string content;

    public m__chat__announcement__s2c()
    {
        m_ProtoId = 17001;
    }

    /// <summary>
    /// Reads id as a short, then priority, num and type as single bytes, then the string content;
    /// each byte field holds 0 to 255.
    /// </summary>
    public override void read(ByteArray kByte)
    {
        base.read(kByte);
        id = kByte.Readshort();

        priority = kByte.Readbyte();

        num = kByte.Readbyte();

        type = kByte.Readbyte();

        content = kByte.Readstring();
    }
}

public class m__exercise__finish__c2s : ProtoBase
{
    public int exp;
    public byte champion;
    public short total_kill;
    public short multi_kill;
    public short constant_kill;

    public m__exercise__finish__c2s()
    {
        m_ProtoId = 19002;
    }

    /// <summary>
    /// After the ID writes exp as an int, champion as a byte, then three shorts. Each short field
    /// holds at most 32767.
    /// </summary>
    public override void write(ByteArray kByte)
    {
        base.write(kByte);
        kByte.WriteInt32(m_ProtoId);

        kByte.WriteInt32(exp);

        kByte.Writebyte(champion);

        kByte.Writeshort(total_kill);

        kByte.Writeshort(multi_kill);

        kByte.Writeshort(constant_kill);
    }
}

/// <summary>
/// Message 19001, whose body is one byte, flag; it is numbered one below the 19002 message above.
/// </summary>
public class m__exercise__start__s2c : ProtoBase
{
    public byte flag;

    public m__exercise__start__s2c()
    {
        m_ProtoId = 19001;
    }

    public override void read(ByteArray kByte)
    {
        base.read(kByte);
        flag = kByte.Readbyte();
    }
}

/// <summary>
/// Its seven fields match m__fight__attack__s2c in name, order and type, so both classes share one
/// body layout after their IDs 15001 and 15002.
/// </summary>
public class m__fight__attack__c2s : ProtoBase
{
    public int role_id;
    public int target_id;
    public short skill_id;
    public byte strength;
    public short dir;
    public int x;
    public int y;

    public m__fight__attack__c2s()
    {
        m_ProtoId = 15001;
    }

    /// <summary>
    /// Writes role_id, target_id, skill_id, strength, dir, x and y in that order: ints for role_id,
    /// target_id, x and y, shorts for skill_id and dir, and one byte for strength.
    /// </summary>
    public override void write(ByteArray kByte)
    {
        base.write(kByte);
        kByte.WriteInt32(m_ProtoId);

        kByte.WriteInt32(role_id);

        kByte.WriteInt32(target_id);

        kByte.Writeshort(skill_id);

        kByte.Writebyte(strength);

        kByte.Writeshort(dir);

        kByte.WriteInt32(x);

        kByte.WriteInt32(y);
    }
}

/// <summary>
/// Message numbered 15002, read into the same seven fields that the 15001 class writes.
/// </summary>
public class m__fight__attack__s2c : ProtoBase
{
    public int role_id;
    public int target_id;
    public short skill_id;
    public byte strength;
    public short dir;
    public int x;
    public int y;

    public m__fight__attack__s2c()
    {
        m_ProtoId = 15002;
    }

    /// <summary>
    /// Reads in the same order and widths as the 15001 write above. Like the other read overrides
    /// here, it takes no protocol ID from the buffer, whereas every write override emits one.
    /// </summary>
    public override void read(ByteArray kByte)
    {
        base.read(kByte);
        role_id = kByte.ReadInt32();

        target_id = kByte.ReadInt32();

        skill_id = kByte.Readshort();

        strength = kByte.Readbyte();

        dir = kByte.Readshort();

        x = kByte.ReadInt32();

        y = kByte.ReadInt32();
    }
}
