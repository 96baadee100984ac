/*
 * Plays a short rising, fading miss label each time the object is enabled, driven by a coroutine
 * instead of Update. The timer advances a fixed 0.03 per step rather than by real elapsed time,
 * and the object deactivates itself once the timer reaches one.
 */
using System;
using UnityEngine;

[Serializable]
public class UIMiss : MonoBehaviour
{
	private Monster mMonsterScript;
	private float mTimer = 0.0f;
	[NonSerialized]
	private float DISPLAY_TIME = 1f;
	private GameObject mGameObject;
	private string mMonsterName;
	private int mIdx = 0;
	private Transform mTransform;
	private Vector3 mPlayerPosition = Vector3.zero;
	private Vector3 mOrigScale = Vector3.zero;
	private Vector3 mShowPosition = Vector3.zero;
	private UIWidget mwidget;
	private Color mColor;
	private float MIN_SIZE = 0.8f;
	private float mInterval = 0.03f;
	public virtual void Awake()
	{
		mGameObject = gameObject;
		mwidget = (UIWidget)mGameObject.GetComponent(typeof(UIWidget));
		mColor = new Color(1f, 1f, 1f, 1f);
	}

	public virtual void OnEnable()
	{
		mTimer = 0f;
		StartCoroutine(myUpdate());
	}

	public virtual System.Collections.IEnumerator myUpdate()
	{
		while (true)
		{
			if (!(mTimer < DISPLAY_TIME))
			{
				// Deactivating stops this coroutine; the next OnEnable resets the timer and starts
				// a new one.
				mGameObject.SetActiveRecursively(false);
			}
			else
			{
				if (GameState.sUICamera == null)
				{
					yield break;
				}
				mTimer += mInterval;
				// Position accumulates, so each step climbs further than the last: the step at
				// timer 0.3 moves up 0.009 units.
				mGameObject.transform.position += new Vector3(0f, 0.03f * mTimer, 0f);
				float alpha = (DISPLAY_TIME - mTimer) / DISPLAY_TIME;
				mColor.a = alpha;
				mwidget.color = mColor;
			}
			yield return new WaitForSeconds(mInterval);
		}
	}

	public virtual void ResetTimer()
	{
		mTimer = 0f;
	}

	public virtual void Main()
	{
	}

	public UIMiss()
	{
		MIN_SIZE = 0.8f;
		mInterval = 0.03f;
	}
}
