/*
 * Hands out reusable copies of prefabs, where a copy counts as free only while it is inactive.
 * Awake fills each PoolObject's ObjectList with inactive copies parented under the pool. GetObject
 * returns a free copy still inactive, so the caller must activate it or it stays free. When every
 * copy is in use, GetObject grows that list by one. Return deactivates an object and puts it back
 * under the pool.
 */
using UnityEngine;

/// <summary>
/// Makes Count copies of each PoolObject's Prefab at start and hands out an unused one by the prefab's name.
/// </summary>
public class ObjectPool : MonoBehaviour {
	private static ObjectPool instance;

	public PoolObject[] _Pools;

	public static ObjectPool GetInstance(){
		if(!instance)
		{
			instance = FindObjectOfType (typeof (ObjectPool)) as ObjectPool;
			if (!instance)
				Debug.LogError ("Singleton Error");
		}
		return instance;
	}

	void Awake() {
		for(int i = 0; i < _Pools.Length; i++) {
			_Pools[i].ObjectList = new GameObject[_Pools[i].Count];
			for(int j = 0; j < _Pools[i].Count; j++)
				_Pools[i].ObjectList[j] = MakeObject(_Pools[i].Prefab);
		}
	}

	GameObject MakeObject(GameObject prefab) {
		GameObject obj = Instantiate(prefab) as GameObject;
		// The copy takes the prefab's exact name, without the engine's "(Clone)" suffix.
		obj.name = prefab.name;
		obj.transform.parent = transform;
		obj.SetActive(false);
		return obj;
	}

	public GameObject GetObject(string name) {
		for(int i = 0; i < _Pools.Length; i++) {
			if(_Pools[i].Prefab.name != name)
				continue;
			foreach(GameObject obj in _Pools[i].ObjectList) {
				if(!obj.activeSelf)
					return obj;
			}
			// Example: in a pool of Count 4 whose four copies are all active, a fifth request
			// makes a new copy and the list becomes 5 long.
			GameObject more = MakeObject(_Pools[i].Prefab);
			System.Array.Resize(ref _Pools[i].ObjectList, _Pools[i].ObjectList.Length + 1);
			_Pools[i].ObjectList[_Pools[i].ObjectList.Length - 1] = more;
			return more;
		}
		Debug.LogError("No pool for " + name);
		return null;
	}

	public void Return(GameObject obj) {
		obj.SetActive(false);
		obj.transform.parent = transform;
	}
}
