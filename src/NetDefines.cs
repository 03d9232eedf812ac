/*
 * Groups the account login and client info message ids in onlyOne, and declares an int-to-bool
 * dictionary that starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetDefines
{
    public static Dictionary<int, bool> onlyOneDic = new Dictionary<int, bool>();
    public static List<int> onlyOne = new List<int> { ProtoMap.m__account__login__c2s, ProtoMap.m__account__client_info__c2s };
}
