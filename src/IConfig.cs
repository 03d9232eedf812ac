/*
 * Generic interface for config entries that expose a key of type K.
 */
using UnityEngine;

public interface IConfig<K>
{
    K GetKey();
}
