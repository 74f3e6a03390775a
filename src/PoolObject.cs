/*
 * A serializable pool entry holding a prefab, an int Count and a GameObject array.
 */
using UnityEngine;

[System.Serializable]
public struct PoolObject
{
    public GameObject Prefab;
    public int Count;
    public GameObject[] ObjectList;
}
