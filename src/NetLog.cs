/*
 * Lists the two position-update message ids, one in each direction, in ingoreCMD.
 */
using UnityEngine;
using System.Collections.Generic;

public class NetLog {
	public static List<int> ingoreCMD = new List<int>{ProtoMap.m__scene__update_pos__c2s,ProtoMap.m__scene__update_pos__s2c};
}
