/*
 * Enum of three options; values run from 0 in declared order.
 */
using UnityEngine;

public enum FriendFun
{
    聊天,
    队伍信息,
    组队,
}
