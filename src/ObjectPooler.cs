using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses inactive copies of a prefab kept in a pool list.
/// </summary>
public static class ObjectPooler {

	public static void CreateObjects (GameObject prefab, Transform parent, int count, List<GameObject> pool) {
		for (int i = 0; i < count; i++) {
			pool.Add(CreateObject(prefab, parent));
		}
	}

	/// <summary>
	/// An inactive copy from the pool, or a new one added to it when all are in use.
	/// </summary>
	public static GameObject GetObject (GameObject prefab, Transform parent, List<GameObject> pool) {
		for (int i = 0; i < pool.Count; i++) {
			if (!pool[i].activeSelf) {
				return pool[i];
			}
		}
		GameObject obj = CreateObject(prefab, parent);
		pool.Add(obj);
		return obj;
	}

	static GameObject CreateObject (GameObject prefab, Transform parent) {
		GameObject obj = Object.Instantiate(prefab, parent);
		obj.SetActive(false);
		return obj;
	}
}
