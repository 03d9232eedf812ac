/*
 * A minimap marker: key, type, image url, position, color and display object.
 */
using UnityEngine;

public class MiniMapData
{
    public int mapImgKey;
    public int type;
    public string url;
    public float posx;
    public float posy;
    public Vector3 color;
    public GameObject mapImgObj;
}
