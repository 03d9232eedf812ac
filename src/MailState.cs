/*
 * Byte mail states: 0 for unread and 1 for read.
 */
using UnityEngine;

public class MailState
{
    public static byte noread=0;
    public static byte readed=1;
}
