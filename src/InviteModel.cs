/*
 * Tracks two invite lists. inviteList is filled from friend records and inviteMeList from team
 * invite pushes. Adding replaces an entry with the same roleId in place or otherwise appends.
 * Removing deletes the first match. After each add from a friend record or push, the matching view
 * is refreshed.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviteModel : Singleton<InviteModel> {

    public List<InviteData> inviteList;
    public List<InviteData> inviteMeList;
    public InviteModel()
    {
        inviteList = new List<InviteData>();
        inviteMeList = new List<InviteData>();
    }

    public void AddInviteByStranger(p_friend data,int type){
        InviteData inData = new InviteData();
        inData.roleId = data.id;
        inData.nickName = data.nickname;
        inData.headId = data.icon;
        inData.lv = data.lv;
        inData.type = type;

        // The waitType entries start waiting for a reply. Any other type starts in the hide state.
        // Both reset the timer.
        if(inData.type == InviteDefine.waitType){
            inData.isWaitRev = true;
            inData.isWaitHide = false;
            inData.lastTime = 0;
        }else{
            inData.isWaitRev = false;
            inData.isWaitHide = true;
            inData.lastTime = 0;
        }
        AddInviteByData(inData);
        RefreshInviteView();
    }

    private void RefreshInviteView()
    {
        // Skipped when no login view instance exists.
        if(loginView.Instance)
        {
            loginView.Instance.RefreshInviteView();
        }
    }

    /// <summary>
    /// Linear search by roleId. A match is replaced in place and keeps its position in the list.
    /// </summary>
    public void AddInviteByData(InviteData data){
        for(int i=0;i<inviteList.Count;i++)
        {
            if(inviteList[i].roleId == data.roleId)
            {
                inviteList[i] = data;
                return;
            }
        }
        inviteList.Add(data);
    }

    /// <summary>
    /// Returns null when no entry has the ID.
    /// </summary>
    public InviteData GetInviteByData(int id)
    {
        for(int i=0;i<inviteList.Count;i++)
        {
            if(inviteList[i].roleId == id)
            {
                return inviteList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Removes only the first entry with the ID, and does nothing if there is none.
    /// </summary>
    public void RemoveInviteById(int id)
    {
        for(int i=0;i<inviteList.Count;i++)
        {
            if(inviteList[i].roleId == id)
            {
                inviteList.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// Only the inviter ID and nickname are filled in; the other fields keep their defaults.
    /// </summary>
    public void AddInviteMeBySc(m__team__push_invite__s2c data)
    {
        InviteData inData = new InviteData();
        inData.roleId = data.inviter_id;
        inData.nickName = data.nickname;
        AddInviteMeByData(inData);
        RefreshInviteTipsView();
    }

    private void RefreshInviteTipsView()
    {
        InviteTipsView.RefreshInviteTipsView();
    }

    public void AddInviteMeByData(InviteData data){
        for(int i=0;i<inviteMeList.Count;i++)
        {
            if(inviteMeList[i].roleId == data.roleId)
            {
                inviteMeList[i] = data;
                return;
            }
        }
        inviteMeList.Add(data);
    }

    public void RemoveInviteMeById(int id)
    {
        for(int i=0;i<inviteMeList.Count;i++)
        {
            if(inviteMeList[i].roleId == id)
            {
                inviteMeList.RemoveAt(i);
                return;
            }
        }
    }
}
