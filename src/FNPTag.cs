/*
 * Static string tags whose four field names mirror those of FNPId.
 */
using UnityEngine;

public class FNPTag
{
    public static string demo = "demo";
    public static string sy4399 = "4399";
    public static string hezi4399 = "4399hezi";
    public static string huawei = "huawei";
}
