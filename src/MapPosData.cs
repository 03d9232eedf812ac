/*
 * One map cell: its coordinates and three movement flags.
 */
using UnityEngine;

public class MapPosData {
    public int posx;
    public int posy;

    public bool isCanGo;
    public bool isCanGoUp;
    public bool isCanGoDown;
}
