/*
 * Keeps a fixed pool of blood effect objects and shows one at a given world position or at a
 * random spot near a screen side. GetFreeBlood picks a random start index and scans forward with
 * wrap-around for an inactive object. When all are in use it returns null, and nothing is shown.
 */
using UnityEngine;

/// <summary>
/// This script added on GUICamera
/// used to show blood when monsters that are killed by points
/// </summary>
[System.Serializable]
public class ScreenBloods : MonoBehaviour
{
	public GameObject[] mBloods;
	
	public void InitForLevel()
	{
		for(int i = 0; i < mBloods.Length; i ++)
		{
			mBloods[i].active = false;
		}
	}
	
	public GameObject GetFreeBlood()
	{
		// Integer Random.Range excludes its upper bound, so the start index is valid; with an
		// empty array both loops are skipped and null is returned.
		int random = Random.Range(0, mBloods.Length);
		for(int i = random; i < mBloods.Length; i ++)
		{
			if(!mBloods[i].active)
			{
				return mBloods[i];
			}
		}
		for(int i = 0; i < random; i ++)
		{
			if(!mBloods[i].active)
			{
				return mBloods[i];
			}
		}
		return null;
	}
	
	public void ShowBlood(Vector3 position)
	{
		GameObject blood = GetFreeBlood();
		if(null != blood)
		{
			blood.transform.position = position;
			blood.SetActiveRecursively(true);
		}
	}
	
	public void ShowBloodOnLeft()
	{
		float xCoordinate = Random.Range(0.05f, 0.3f);
		float yCoordinate = Random.Range(0.0f, 1.0f);
		// A viewport x from 0.05 to 0.3 keeps the blood in the left part of the screen; z is
		// zeroed after conversion.
		Vector3 showPosition = GameState.sUICamera.ViewportToWorldPoint(new Vector3(xCoordinate, yCoordinate, 0));
		showPosition.z = 0;
		GameObject blood = GetFreeBlood();
		if(null != blood)
		{
			blood.transform.position = showPosition;
			blood.SetActiveRecursively(true);
		}
	}
	
	
	public void ShowBloodOnRight()
	{
		// The mirror of the left side: x from 0.7 to 0.95.
		float xCoordinate = Random.Range(0.7f, 0.95f);
		float yCoordinate = Random.Range(0.0f, 1.0f);
		Vector3 showPosition = GameState.sUICamera.ViewportToWorldPoint(new Vector3(xCoordinate, yCoordinate, 0));
		showPosition.z = 0;
		GameObject blood = GetFreeBlood();
		if(null != blood)
		{
			blood.transform.position = showPosition;
			blood.SetActiveRecursively(true);
		}
	}
	
	public void Reset()
	{
		for(int i = 0; i < mBloods.Length; i ++)
		{
			mBloods[i].active = false;
		}
	}
	
	void Main() {}
	
} // ScreenBloods
