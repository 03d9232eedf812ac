/*
 * Asset names for four face expressions and two body variants, one for self and one for others.
 */
using UnityEngine;

public class Mater {
    public static string face_die = "nvjing_y";
    public static string face_normal = "nvjing_n";
    public static string face_smile = "nvjing_x";
    public static string face_angery = "nvjing_f";
    public static string body_self = "feitianxiaonvjing2";
    public static string body_other = "feitianxiaonvjing";
}
