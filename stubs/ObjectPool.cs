// Replacement for the pool script: prefabs get a pool of recycled copies that Spawn hands out again.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolExtensions
{
	static readonly Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();
	static readonly Dictionary<GameObject, GameObject> spawned = new Dictionary<GameObject, GameObject>();

	public static void CreatePool<T>(this T prefab) where T : Component
	{
		if (!pools.ContainsKey(prefab.gameObject)) {
			pools[prefab.gameObject] = new List<GameObject>();
		}
	}

	/// <summary>
	/// Reuses a recycled copy, else makes one; copies destroyed meanwhile are skipped.
	/// </summary>
	public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
	{
		GameObject copy = null;
		List<GameObject> pool;
		if (pools.TryGetValue(prefab.gameObject, out pool)) {
			while (copy == null && pool.Count > 0) {
				copy = pool[pool.Count - 1];
				pool.RemoveAt(pool.Count - 1);
			}
		}
		if (copy == null) {
			copy = ((T)Object.Instantiate(prefab)).gameObject;
			if (pool != null) {
				spawned[copy] = prefab.gameObject;
			}
		}
		copy.transform.position = position;
		copy.SetActive(true);
		return copy.GetComponent<T>();
	}

	/// <summary>
	/// Puts a copy back in its pool, inactive; an object from no pool is destroyed.
	/// </summary>
	public static void Recycle<T>(this T obj) where T : Component
	{
		if (obj == null) {
			return;
		}
		GameObject prefab;
		if (spawned.TryGetValue(obj.gameObject, out prefab)) {
			obj.gameObject.SetActive(false);
			if (!pools[prefab].Contains(obj.gameObject)) {
				pools[prefab].Add(obj.gameObject);
			}
		} else {
			Object.Destroy(obj.gameObject);
		}
	}
}
