/*
 * Enum with a single member, idle, whose value is 0.
 */
using UnityEngine;

public enum TowerAct
{
    idle,
}
