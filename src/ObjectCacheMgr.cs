// Stands in for the game's object pool (GameManager.objectCacheMgr): models and particles put back (detached, inactive) for reuse, by kind and model id or name.
using System.Collections.Generic;
using UnityEngine;

public class ObjectCacheMgr
{
	readonly Dictionary<string, Stack<GameObject>> pool = new Dictionary<string, Stack<GameObject>>();
	readonly HashSet<GameObject> spawned = new HashSet<GameObject>();
	readonly Dictionary<GameObject, string> keys = new Dictionary<GameObject, string>();

	// A pooled object of that model, active again, or null when none is pooled.
	public GameObject SpawnByModelID(int type, int modelId, bool active)
	{
		Stack<GameObject> s;
		string key = type + ":" + modelId;
		while (pool.TryGetValue(key, out s) && s.Count > 0)
		{
			GameObject go = s.Pop();
			if (go == null) continue;
			spawned.Add(go);
			go.SetActive(active);
			return go;
		}
		return null;
	}

	// Puts back an object taken from the pool; false when it did not come from the pool.
	public bool DeSpawnGameobject(int type, GameObject go, bool active = false)
	{
		if (go == null || !spawned.Remove(go)) return false;
		Push(keys[go], go, active);
		return true;
	}

	public void CacheExsistGOToCachePool(int type, int modelId, string name, GameObject go, bool active, bool isParticle)
	{
		if (go == null) return;
		keys[go] = type + ":" + (string.IsNullOrEmpty(name) ? modelId.ToString() : name);
		Push(keys[go], go, active);
	}

	void Push(string key, GameObject go, bool active)
	{
		Stack<GameObject> s;
		if (!pool.TryGetValue(key, out s)) pool[key] = s = new Stack<GameObject>();
		go.transform.parent = null;
		go.SetActive(active);
		s.Push(go);
	}
}

// The pools' kinds.
public static class CacheType
{
	public const int ResName_Model = 1;
	public const int ResName_Particle = 20;
}
