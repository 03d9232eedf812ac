/*
 * A platform: its key, type, and start and end coordinates.
 */
using UnityEngine;

public class PlatMapData  {
    public int mapKey;
    public int type;
    public float posStartX;
    public float posStartY;
    public float posEndX;
    public float posEndY;
}
