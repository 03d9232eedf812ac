using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The A* map the AI moves by. Cell (x, y) covers world [x*disX, (x+1)*disX) by [y*disY, (y+1)*disY)
/// (AstarDefine) and is keyed x*1000+y, as in AStarModel.
/// The text bundle configs/astar/map3 gives the closed cells:
///   first line "cols rows": the grid; column cols and row rows are closed, so no path leaves it;
///   each next line "x0 y0 x1 y1": a rectangle of closed cells, both corners included (walls, rock);
///   blank lines and lines starting with # are skipped.
/// Platforms are jumped through from below, so they close no cell: each loaded platform adds its top
/// edge as a line, and only a target standing on a line or on a closed cell is routed by A*.
/// </summary>
public class PlatMapModel : Singleton<PlatMapModel>
{
    private Dictionary<int, AStartData> stopList = new Dictionary<int, AStartData>();
    private Dictionary<int, BasePlatObj> platList = new Dictionary<int, BasePlatObj>();
    private Dictionary<int, PlatMapData> lineList = new Dictionary<int, PlatMapData>();
    private GameObject rangeObj;

    //读LoadEquip预加载的A*文本
    public void ReadAtartTxt()
    {
        stopList.Clear();
        LoaderInfo info;
        if (!UIMgr.loader.loaded.TryGetValue(Global.getTrueURL(UrlConst.GetAstarUrl("map3")), out info))
        {
            return;
        }
        bool hasSize = false;
        foreach (string line in info.LoadAsset<TextAsset>().text.Split('\n'))
        {
            string[] parm = line.Trim().Split(new char[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (parm.Length < 2 || parm[0].StartsWith("#"))
            {
                continue;
            }
            int[] num = System.Array.ConvertAll(parm, int.Parse);
            if (!hasSize)
            {
                hasSize = true;
                AddStop(num[0], 0, num[0], num[1]);
                AddStop(0, num[1], num[0], num[1]);
            }
            else
            {
                AddStop(num[0], num[1], num[2], num[3]);
            }
        }
    }

    private void AddStop(int x0, int y0, int x1, int y1)
    {
        for (int x = x0; x <= x1; x++)
        {
            for (int y = y0; y <= y1; y++)
            {
                AStartData data = new AStartData();
                data.posx = x;
                data.posy = y;
                data.key = x * 1000 + y;
                stopList[data.key] = data;
            }
        }
    }

    public void AddPlatMapInfo(BasePlatObj plat)
    {
        platList[plat.platData.key] = plat;
        SetLine(plat);
    }

    private void SetLine(BasePlatObj plat)
    {
        if (plat.baseObj == null || plat.baseObj.GetComponent<Collider>() == null)
        {
            return;
        }
        Bounds bounds = plat.baseObj.GetComponent<Collider>().bounds;
        PlatMapData line = new PlatMapData();
        line.mapKey = plat.platData.key;
        line.type = plat.platData.platVo.type;
        line.posStartX = bounds.center.x - bounds.size.x / 2;
        line.posEndX = bounds.center.x + bounds.size.x / 2;
        line.posStartY = line.posEndY = bounds.center.y + bounds.size.y / 2;
        lineList[line.mapKey] = line;
    }

    //平台移动后重取顶边
    public void RefreshAllPos()
    {
        foreach (BasePlatObj plat in platList.Values)
        {
            SetLine(plat);
        }
    }

    //只清平台，A*文本每个场景读一次，留着
    public void RemoveAllInfo()
    {
        platList.Clear();
        lineList.Clear();
    }

    /// <summary>
    /// The next cell of the A* path from start to end, as y * cols + x with cols = movex / disX + 1,
    /// as AiCtrs decodes it; -1 when end stands on no line; -2 when no map was read or no path was
    /// found (AiCtrs then heads straight for end).
    /// </summary>
    public int GetStartPosInfo(Vector2 start, Vector2 end)
    {
        if (stopList.Count == 0)
        {
            return -2;
        }
        if (!IsOnLine(end))
        {
            return -1;
        }
        List<AStartData> path = Singleton<AStarModel>.GetInstance().GetMostList(GetCell(start), GetCell(end), stopList);
        if (path.Count < 2)
        {
            return -2;
        }
        AStartData next = path[path.Count - 2];
        return next.posy * (int)(MoveBetween.movex / AstarDefine.disX + 1) + next.posx;
    }

    private Vector2 GetCell(Vector2 pos)
    {
        return new Vector2((int)(pos.x / AstarDefine.disX), (int)(pos.y / AstarDefine.disY));
    }

    private bool IsOnLine(Vector2 pos)
    {
        Vector2 cell = GetCell(pos);
        if (stopList.ContainsKey((int)cell.x * 1000 + (int)cell.y - 1))
        {
            return true;
        }
        foreach (PlatMapData line in lineList.Values)
        {
            if (pos.x >= line.posStartX && pos.x <= line.posEndX && pos.y >= line.posStartY && pos.y <= line.posStartY + AstarDefine.disY)
            {
                return true;
            }
        }
        return false;
    }

    //调试：土地（关闭的格子）绿色
    public void GreenRange()
    {
        ShowRange(stopList.Keys, Color.green);
    }

    //调试：土地红色
    public void RedRange()
    {
        ShowRange(stopList.Keys, new Color(1, 0, 0));
    }

    //调试：可放范围（平台顶边上的格子）都变绿
    public void GetAllRange()
    {
        List<int> keys = new List<int>();
        foreach (PlatMapData line in lineList.Values)
        {
            for (int x = (int)(line.posStartX / AstarDefine.disX); x <= (int)(line.posEndX / AstarDefine.disX); x++)
            {
                keys.Add(x * 1000 + (int)(line.posStartY / AstarDefine.disY));
            }
        }
        ShowRange(keys, Color.green);
    }

    //调试：格子(x,y)到自己的A*路线，黄色
    public void TestPos(int x, int y)
    {
        BaseObj self = Singleton<SceneMgr>.GetInstance().GetObj(SceneObjDefine.charaDefine, Singleton<SelfModel>.GetInstance().GetMyId());
        if (self == null || self.baseObj == null)
        {
            return;
        }
        List<int> keys = new List<int>();
        foreach (AStartData data in Singleton<AStarModel>.GetInstance().GetMostList(new Vector2(x, y), GetCell(self.baseObj.transform.position), stopList))
        {
            keys.Add(data.key);
        }
        ShowRange(keys, new Color(1, 1, 0));
    }

    //每格一块，都挂在astarRange下，先删上一次的
    private void ShowRange(IEnumerable<int> keys, Color color)
    {
        if (rangeObj != null)
        {
            Object.Destroy(rangeObj);
        }
        rangeObj = new GameObject();
        rangeObj.name = "astarRange";
        foreach (int key in keys)
        {
            GameObject cell = new GameObject();
            cell.name = "cell" + key;
            cell.transform.SetParent(rangeObj.transform);
            cell.transform.position = new Vector3((key / 1000 + 0.5f) * AstarDefine.disX, (key % 1000 + 0.5f) * AstarDefine.disY, 0);
            cell.transform.localScale = new Vector3(AstarDefine.disX, AstarDefine.disY, 1);
            cell.AddComponent<SpriteRenderer>().color = color;
        }
    }
}
