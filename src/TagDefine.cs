/*
 * Tag strings; untagged holds Unity's built-in "Untagged" with its capital U, so comparisons must
 * use that exact case.
 */
using UnityEngine;
public class TagDefine{
public static string ground="ground";
public static string slider="slider";
public static string untagged="Untagged";
public static string movex="movex";
public static string movey="movey";
public static string jumpboard="jumpboard";
}
