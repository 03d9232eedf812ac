/*
 * Singleton cache of the player's relation lists: the follow, fans and friend lists live in the
 * held server message, alongside recommended, stranger and search lists. getList maps a FriendType
 * value or a RelationTitle to one of those lists, and inList and addList search or edit whichever
 * list it returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendCache : Singleton<FriendCache>
{

    public List<p_friend> stranger_list = new List<p_friend>();

    public List<p_friend> searchList = new List<p_friend>();

    public m__friend__list__s2c list = new m__friend__list__s2c();

    public static bool search = false;

    public static List<p_friend> recommond_list = new List<p_friend>();

    /// <summary>
    /// Returns a new list with the same entries, so callers can reorder or trim it without touching
    /// the static recommond_list.
    /// </summary>
    public List<p_friend> getTeamInvite()
    {
        List<p_friend> l = new List<p_friend>();

        foreach (p_friend p in recommond_list)
        {
            l.Add(p);
        }
        return l;
    }

    public bool inList(int type,int id)
    {
        List<p_friend> l = getList(type, RelationTitle.找朋友);
        foreach (p_friend t in l)
        {
            if (t.id == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A non-null p is appended without a duplicate check, and fans are also marked new; a null p
    /// removes the first entry whose id matches, and nothing happens if none does.
    /// </summary>
    public void addList(p_friend p, int type, int id)
    {
        List<p_friend> l = getList(type, RelationTitle.找朋友);

        if (p != null)
        {
            l.Add(p);
            if (type == FriendType.fans)
            {
                list.new_fans.Add(p.id);
            }
        }
        else
        {
            foreach (p_friend t in l)
            {
                if (t.id == id)
                {
                    p = t;
                    break;
                }
            }
            if (p == null) return;
            Debug.Log("取消关注：" + p.nickname);
            l.Remove(p);
        }
    }

    /// <summary>
    /// Branches run in order and each also accepts its RelationTitle, so follow wins over the rest;
    /// with the defaults, or an unknown type with 找朋友, the search list is returned.
    /// </summary>
    public List<p_friend> getList(int type = 0, RelationTitle re = RelationTitle.找朋友)
    {
        if (type == FriendType.follow || re == RelationTitle.关注)
        {
            return list.follow_list;
        }
        else if (type == FriendType.fans || re == RelationTitle.粉丝)
        {
            return list.fans_list;
        }
        else if (type == FriendType.friend || re == RelationTitle.好友)
        {
            return list.friend_list;
        }
        else if (re == RelationTitle.推荐)
        {
            return stranger_list;
        }

        return searchList;
    }

    public bool newFans(int id)
    {
        return list.new_fans.Contains(id);
    }

    public RelationTitle titleToType(int type)
    {
        if (type == FriendType.follow)
        {
            return RelationTitle.关注;
        }
        else if (type == FriendType.fans)
        {
            return RelationTitle.粉丝;
        }
        else if (type == FriendType.friend)
        {
            return RelationTitle.好友;
        }
        else
        {
            return RelationTitle.找朋友;
        }
    }
}
