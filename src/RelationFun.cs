/*
 * Two enums: RelationFun counts from 0, RelationTitle from 1.
 */
using UnityEngine;

public enum RelationFun
{
    聊天,
    关注,
    取消关注,
    加入游戏
}

public enum RelationTitle
{
    关注=1,
    粉丝,
    好友,
    找朋友,
    推荐
}
