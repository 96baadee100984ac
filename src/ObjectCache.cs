using System;
using UnityEngine;

/// <summary>
/// A pool of inactive copies of one prefab, filled by Spawner.Init on every scene load. Spawner
/// takes copies from it and gives them back by deactivating them.
/// </summary>
[Serializable]
public class ObjectCache
{
	public GameObject prefab;

	public int cacheSize = 10;

	public GameObject[] objects;

	// The copy looked at first by the next request: the one after the copy handed out last.
	private int cacheIndex;

	/// <summary>
	/// Makes cacheSize inactive copies of prefab. Each copy gets its own name, the copy's name
	/// followed by its index, because monsters and their bars and icons are looked up by name.
	/// </summary>
	public virtual void Initialize()
	{
		objects = new GameObject[cacheSize];
		cacheIndex = 0;
		for (int i = 0; i < cacheSize; i++)
		{
			objects[i] = UnityEngine.Object.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
			// Deactivated before it is renamed, so that whatever its OnEnable registered under the
			// first name is removed again under that name.
			objects[i].SetActiveRecursively(false);
			objects[i].name = objects[i].name + i;
		}
	}

	/// <summary>
	/// Returns the next inactive copy. When every copy is in use it returns the one handed out
	/// longest ago if reuseExisting is set, deactivated first so that its OnEnable runs again when
	/// Spawner activates it; otherwise it returns null and Spawner makes a new copy.
	/// </summary>
	public virtual GameObject GetNextObjectInCache(bool reuseExisting)
	{
		for (int i = 0; i < objects.Length; i++)
		{
			GameObject obj = objects[cacheIndex];
			cacheIndex = (cacheIndex + 1) % objects.Length;
			if (!obj.active)
			{
				return obj;
			}
		}
		
		if (!reuseExisting || objects.Length == 0)
		{
			return null;
		}
		
		// After a full round cacheIndex is back at the copy handed out longest ago.
		GameObject oldest = objects[cacheIndex];
		cacheIndex = (cacheIndex + 1) % objects.Length;
		oldest.SetActiveRecursively(false);
		return oldest;
	}
}
