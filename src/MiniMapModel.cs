/*
 * Registry of minimap markers. AddMiniMap hands out the next integer key and offsets the position.
 * When the view is ready, the marker goes straight to it; otherwise it is kept in tempList for
 * GetAllMiniMap to return. Move, rotate and visibility changes are forwarded only while the view
 * is initialised.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniMapModel : Singleton<MiniMapModel>
{
    public List<MiniMapData> tempList;
    private int minimapKey;
    public MiniMapModel()
    {
        tempList = new List<MiniMapData>();
    }

	public int AddMiniMap(int type,string url,float posx,float posy,Vector3 setColor)
    {   
        // Keys start at 1 and increase on every add, including adds sent straight to the view.
        minimapKey++;
        posx = ChangePos(1,posx);
        posy = ChangePos(2,posy);

        // Markers sent directly to the view are not stored in tempList.
        if(MiniMapView.Instance && MiniMapView.Instance.isInitUi){
            MiniMapView.Instance.AddMiniMap(minimapKey,type,url,posx,posy,setColor);
            return minimapKey;
        }

        MiniMapData data = new MiniMapData();
        data.mapImgKey = minimapKey;
        data.type = type;
        data.url = url;
        data.posx = posx;
        data.posy = posy;
        data.color = setColor;

        tempList.Add(data);

        return minimapKey;
    }

    public void RemoveMiniMap(int key)
    {
        // The backward loop removes every stored entry with this key before the view is told.
        for(int i=tempList.Count -1; i>=0;i--){
            if(tempList[i].mapImgKey == key){
                tempList.RemoveAt(i);
            }
        }
        if(MiniMapView.Instance && MiniMapView.Instance.isInitUi)
        {
            MiniMapView.Instance.RemoveMiniMap(key);
        }
    }
 
    public void SetMiniPos(int key,float posx,float posy)
    {
        posx = ChangePos(1,posx);
        posy = ChangePos(2,posy);
        if(MiniMapView.Instance && MiniMapView.Instance.isInitUi) {
            MiniMapView.Instance.RefreshPos(key,posx,posy);
        }
    }

    public void SetMiniRotate(int key,float rotate)
    {
        if(MiniMapView.Instance && MiniMapView.Instance.isInitUi) {
            MiniMapView.Instance.RefreshRotate(key,rotate);
        }
    }

    public void SetMiniVisible(int key,bool visible = true)
    {
        if(MiniMapView.Instance && MiniMapView.Instance.isInitUi) {
            MiniMapView.Instance.SetMiniVisible(key,visible);
        }
    }

    /// <summary>
    /// Shifts x by 1 and y by 2, so (4,5) becomes (5,7). Any other type passes through unchanged.
    /// </summary>
    private float ChangePos(int type,float pos)
    {
        float addVal = pos;
        if(type == 1)
        {
            addVal += 1f;
        }else if(type == 2)
        {
            addVal += 1f + 1f ;
        }
        return addVal;
    }

    public List<MiniMapData> GetAllMiniMap()
    {
        return tempList;
    }

    

    /// <summary>
    /// Clears only the stored entries; markers already in the view are left alone.
    /// </summary>
    public void DestroyAllMiniMap()
    {
        tempList.Clear();
    }

	public void RefreshMiniPos(Vector3 pos)
	{
        FightView.RefreshMiniPos(pos);
	}

}
