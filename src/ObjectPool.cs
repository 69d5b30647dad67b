/*
 * Keeps a singleton pool of instances per prefab, keyed by the prefab's instance ID. Getting
 * reuses the first instance inactive in the hierarchy, moving and activating it, or instantiates a
 * new one under the pool; releasing only deactivates it, optionally reparenting it to the pool.
 * PoolCheck starts a coroutine that, every interval seconds, destroys surplus inactive instances
 * until each list is down to PrepareCount.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class ObjectPool : Singleton<ObjectPool> {
	[SerializeField]
	int 最大値 = 30;
	public int MaxCount { get {return 最大値; } }
	[SerializeField]
	int 期待値 = 20;
	public int PrepareCount { get {return 期待値; } }
	[SerializeField]
	float interval = 60;
	
	Dictionary<int, List<GameObject>> pooledGameObjects = new Dictionary<int, List<GameObject>>();

	public static GameObject GetGameObject(GameObject prefab) {
		return Singleton<ObjectPool>.Instance._GetGameObject(prefab, prefab.transform.position, prefab.transform.localRotation);
	}
	public static GameObject GetGameObject(GameObject prefab, Vector3 position) {
		return Singleton<ObjectPool>.Instance._GetGameObject(prefab, position, Quaternion.identity);
	}
	public static GameObject GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation) {
		return Singleton<ObjectPool>.Instance._GetGameObject(prefab, position, rotation);
	}

	public GameObject _GetGameObject(GameObject prefab, Vector3 position, Quaternion rotation) {
		int id = prefab.GetInstanceID();
		if (!pooledGameObjects.ContainsKey(id))			pooledGameObjects.Add(id, new List<GameObject>());
		
		List<GameObject> poolList = pooledGameObjects[id];
		// Drops entries destroyed elsewhere before searching for a free one.
		poolList.RemoveAll(obj => obj == null);

		GameObject go = null;
		for (int i = 0; i < poolList.Count; i++) {
			go = poolList[i];
			// An object under an inactive parent also counts as free here, even if its own active
			// flag is on.
			if (!go.activeInHierarchy) {
				go.transform.position = position;
				go.transform.rotation = rotation;
				go.SetActive(true);
				return go;
			}
		}
		go = GameObject.Instantiate(prefab, position, rotation);
		go.transform.parent = this.transform;
		poolList.Add(go);

		return go;
	}

	public static void PoolCheck() {
		Singleton<ObjectPool>.Instance.RemoveObjectCheck();
	}
	
	void RemoveObjectCheck() {
		StartCoroutine(IRemoveObjectCheck());
	}
	
	IEnumerator IRemoveObjectCheck() {
		while (true) {
			RemoveOnject(PrepareCount);
			yield return new WaitForSeconds(interval);
		}
	}
	
	void RemoveOnject(int max) {
		foreach (int key in pooledGameObjects.Keys) {
			pooledGameObjects[key].RemoveAll(obj => obj == null);
			// Only objects whose own active flag is off are destroyed, so a list of 25 with max 20
			// loses at most 5, fewer if too many are in use.
			if (pooledGameObjects[key].Count > max) {
				int removecount = pooledGameObjects[key].Count - max;
				// Loops over a copy so the list can shrink inside the loop.
				GameObject[] datalist = pooledGameObjects[key].ToArray();
				foreach (GameObject data in datalist) {
					if (removecount == 0) break;
					if (!data.activeSelf) {
						pooledGameObjects[key].Remove(data);
						GameObject.Destroy(data);
						removecount--;
					}
				}
			}
		}
	}
	
	public static void ReleaseGameObject(GameObject go, bool poolparent=false) {
		Singleton<ObjectPool>.Instance._ReleaseGameObject(go, poolparent);
	}
	
	public void _ReleaseGameObject(GameObject go, bool poolparent) {
		go.SetActive(false);
		if (poolparent) {
			go.transform.parent = this.transform;
		}
	}
}
