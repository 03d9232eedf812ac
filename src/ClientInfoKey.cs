/*
 * Byte keys 1 to 3, each naming one field of client information.
 */
using UnityEngine;

public class ClientInfoKey {
    public static byte did = 1;
    public static byte type = 2;
    public static byte name = 3;
}
