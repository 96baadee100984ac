/*
 * Keeps a fixed pool of pre-placed miss objects and shows one by moving a free object into place
 * and activating it, where an inactive object counts as free. ShowMissOnLeft and ShowMissOnRight
 * pick random viewport points through the UI camera. InitForLevel and Reset both deactivate the
 * whole pool.
 */
using System;
using UnityEngine;

[Serializable]
public class MissContainer : MonoBehaviour
{
	public GameObject[] mMissGOs;

	private UIMiss[] mMissScripts;

	public bool[] InUse;

	public virtual void InitForLevel()
	{
		for (int i = 0; i < mMissGOs.Length; i++)
		{
			mMissGOs[i].active = false;
		}
	}

	/// <summary>
	/// Returns the first inactive object in array order, or null when every object is active; the
	/// show methods then display nothing.
	/// </summary>
	public virtual GameObject GetFreeMiss()
	{
		int i = 0;
		GameObject result;
		while (true)
		{
			if (i < mMissGOs.Length)
			{
				if (!mMissGOs[i].active)
				{
					result = mMissGOs[i];
					break;
				}
				i++;
				continue;
			}
			result = null;
			break;
		}
		return result;
	}

	public virtual void ShowMiss(Vector3 position)
	{
		GameObject freeMiss = GetFreeMiss();
		if (freeMiss != null)
		{
			freeMiss.transform.position = position;
			freeMiss.SetActiveRecursively(true);
		}
	}

	public virtual void ShowMissOnLeft()
	{
		// x falls in a strip covering 5% to 30% of the viewport width and y anywhere in its
		// height; the world z is then forced to 0.
		float x = UnityEngine.Random.Range(0.05f, 0.3f);
		float y = UnityEngine.Random.Range(0, 1f);
		Vector3 missPosition = GameState.sUICamera.ViewportToWorldPoint(new Vector3(x, y, 0));
		missPosition.z = 0;
		GameObject freeMiss = GetFreeMiss();
		if (freeMiss != null)
		{
			freeMiss.transform.position = missPosition;
			freeMiss.SetActiveRecursively(true);
		}
	}

	public virtual void ShowMissOnRight()
	{
		// The right-hand strip covers 70% to 95% of the viewport width.
		float x = UnityEngine.Random.Range(0.7f, 0.95f);
		float y = UnityEngine.Random.Range(0, 1f);
		Vector3 missPosition = GameState.sUICamera.ViewportToWorldPoint(new Vector3(x, y, 0));
		missPosition.z = 0;
		GameObject freeMiss = GetFreeMiss();
		if (freeMiss != null)
		{
			freeMiss.transform.position = missPosition;
			freeMiss.SetActiveRecursively(true);
		}
	}

	public virtual void Reset()
	{
		for (int i = 0; i < mMissGOs.Length; i++)
		{
			mMissGOs[i].active = false;
		}
	}

	public virtual void Main()
	{
	}
}
