using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 局内排行榜. Ordered by kills, most first; equal kills keep their order, so whoever reached the
/// count first stays ahead. rankId is the place, from 1.
/// </summary>
public class RankModel : Singleton<RankModel>
{
    private List<RankData> rankList = new List<RankData>();

    public void AddRankInfo(RankData info, bool refresh)
    {
        rankList.RemoveAll(data => data.id == info.id);
        rankList.Add(info);
        SortRank(refresh);
    }

    /// <summary>
    /// all: list is the whole rank (the server's full list); otherwise only its entries changed.
    /// </summary>
    public void RefreshRank(List<RankData> list, bool all = true)
    {
        if (all)
        {
            rankList.Clear();
        }
        foreach (RankData info in list)
        {
            RankData data = GetRankDataById(info.id);
            if (data == null)
            {
                rankList.Add(info);
            }
            else
            {
                data.name = info.name;
                data.killNum = info.killNum;
            }
        }
        SortRank(true);
    }

    private void SortRank(bool refresh)
    {
        rankList = rankList.OrderByDescending(data => data.killNum).ToList();
        for (int i = 0; i < rankList.Count; i++)
        {
            rankList[i].rankId = i + 1;
        }
        if (refresh && FightView.Instance)
        {
            FightView.Instance.RefreshRankInfo();
        }
    }

    public List<RankData> GetRankData()
    {
        return rankList;
    }

    public RankData GetRankDataById(int id)
    {
        return rankList.Find(data => data.id == id);
    }

    public RankData GetMyData()
    {
        return GetRankDataById(Singleton<SelfModel>.GetInstance().GetMyId());
    }

    //名次，不在榜上为0
    public int GetRankById(int id)
    {
        RankData data = GetRankDataById(id);
        return data == null ? 0 : data.rankId;
    }

    public void ResetRank()
    {
        rankList.Clear();
    }
}
