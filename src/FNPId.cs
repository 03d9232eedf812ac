/*
 * Static string ids whose four field names match those of FNPTag one for one.
 */
using UnityEngine;

public class FNPId
{
    public static string demo = "0";
    public static string sy4399 = "1";
    public static string hezi4399 = "176";
    public static string huawei = "26";
}
