/*
 * Holds one monster type code, sliderType, as a mutable static int 3.
 */
using UnityEngine;

public class MonsterTypeDefine
{
    public static int sliderType = 3;
    
}
