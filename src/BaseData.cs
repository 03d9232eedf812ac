/// <summary>
/// Plain data holder for a keyed item's type, URL, world position, Y rotation and parent
/// GameObject.
/// </summary>
public class BaseData{
    public int key;
    public int keyType;
    public string typeName;
    public string url;
    public float worldPosx;
    public float worldPosy;
    public float worldPosz;
    public float worldRotateY;
    public UnityEngine.GameObject parentObj;
}
