/*
 * Pools GameObjects through per-prefab ObjectCache lists in a static singleton set by Init. Spawn
 * looks up the prefab's cache and reuses a cached object, recording it as active. It falls back to
 * Instantiate when there is no singleton, no cache for the prefab, or no cached object. Destroy
 * deactivates objects it has recorded and truly destroys everything else. CleanEveryThing
 * deactivates all pooled objects and removes everything tagged Monster or Assistance.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Spawner : MonoBehaviour
{
	[NonSerialized]
	public static Spawner spawner;

	public ObjectCache[] mSceneCaches;

	public ObjectCache[] mSharedCaches;

	public Hashtable activeCachedObjects;

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		return Spawn(prefab, position, rotation, false);
	}

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation, bool reuseExisting)
	{
		// Scene caches are searched before shared ones. Neither loop breaks on a match, so the
		// last cache holding the prefab in each array wins.
		ObjectCache cache = null;
		if (spawner)
		{
			int i = 0;
			for (; i < spawner.mSceneCaches.Length; i++)
			{
				if (spawner.mSceneCaches[i].prefab == prefab)
				{
					cache = spawner.mSceneCaches[i];
				}
			}
			if (cache == null)
			{
				i = 0;
				for (; i < spawner.mSharedCaches.Length; i++)
				{
					if (spawner.mSharedCaches[i].prefab == prefab)
					{
						cache = spawner.mSharedCaches[i];
					}
				}
			}
		}
		if (cache == null)
		{
			// Objects created by Instantiate are never recorded, so Destroy later destroys them
			// for real.
			return UnityEngine.Object.Instantiate(prefab, position, rotation) as GameObject;
		}
		GameObject obj = cache.GetNextObjectInCache(reuseExisting);
		if (obj == null)
		{
			return UnityEngine.Object.Instantiate(prefab, position, rotation) as GameObject;
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.SetActiveRecursively(true);
		// The object stays as a key after release, with value false, so Destroy keeps recycling it
		// instead of destroying it.
		spawner.activeCachedObjects[obj] = true;
		return obj;
	}

	public static void Destroy(GameObject objectToDestroy)
	{
		// Only objects Spawn has recorded are deactivated; anything else, including objects made
		// by the fallback Instantiate, goes through Object.Destroy.
		if (spawner && spawner.activeCachedObjects.ContainsKey(objectToDestroy))
		{
			objectToDestroy.SetActiveRecursively(false);
			spawner.activeCachedObjects[objectToDestroy] = false;
		}
		else
		{
			UnityEngine.Object.Destroy(objectToDestroy);
		}
	}

	/// <summary>
	/// Must run before Spawn or Destroy are used with caching, because it sets the static singleton
	/// and initializes each cache.
	/// </summary>
	public virtual void Init()
	{
		spawner = this;
		// The table is sized for every pooled object, e.g. caches of 10 and 5 give capacity 15.
		int initialCapacity = 0;
		int i = 0;
		for (; i < mSceneCaches.Length; i++)
		{
			mSceneCaches[i].Initialize();
			initialCapacity += mSceneCaches[i].cacheSize;
		}
		i = 0;
		for (; i < mSharedCaches.Length; i++)
		{
			mSharedCaches[i].Initialize();
			initialCapacity += mSharedCaches[i].cacheSize;
		}
		// Re-initializing clears the old records, so objects from a previous setup are destroyed
		// rather than recycled.
		if (activeCachedObjects == null)
		{
			activeCachedObjects = new Hashtable(initialCapacity);
		}
		else
		{
			activeCachedObjects.Clear();
		}
	}

	public virtual void CleanEveryThing()
	{
		if (spawner)
		{
			// Pooled objects are only deactivated here; their activeCachedObjects entries stay
			// true.
			DestroyCache(mSceneCaches);
			DestroyCache(mSharedCaches);
			GameState.sMonsterInfoAL.Clear();
			DestroyAllByTag("Monster");
			DestroyAllByTag("Assistance");
		}
	}

	/// <summary>
	/// The call resolves to Spawner.Destroy, so pooled objects with the tag are deactivated and all
	/// others are destroyed.
	/// </summary>
	public virtual void DestroyAllByTag(string tag)
	{
		GameObject[] garbage = GameObject.FindGameObjectsWithTag(tag);
		foreach (GameObject item in garbage)
		{
			Destroy(item);
		}
	}

	/// <summary>
	/// Deactivates every non-null object in the caches without destroying any, so they stay
	/// available for reuse.
	/// </summary>
	public static void DestroyCache(ObjectCache[] caches)
	{
		for (int j = 0; j < caches.Length; j++)
		{
			ObjectCache cache = caches[j];
			for (int i = 0; i < cache.objects.Length; i++)
			{
				GameObject obj = cache.objects[i];
				if (obj != null)
				{
					obj.SetActiveRecursively(false);
				}
			}
		}
	}
}
