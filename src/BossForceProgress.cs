/*
 * Fills a slider from 0 to 1 over Constants.BOSS_FORCE_LENGTH seconds each time its object is
 * enabled, then hides it. Awake hides the object at startup, so it shows only when something
 * activates it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BossForceProgress : MonoBehaviour
{
	private UISlider mUISlider;

	private float mProcess;

	private float mShowLength;

	private float mTimer;

	private GameObject mGameObject;

	private float mInterval;

	public BossForceProgress()
	{
		mShowLength = Constants.BOSS_FORCE_LENGTH;
		mInterval = 0.1f;
	}

	public virtual void Awake()
	{
		mGameObject = gameObject;
		mUISlider = (UISlider)mGameObject.GetComponent(typeof(UISlider));
		mGameObject.SetActiveRecursively(false);
	}

	public virtual void OnEnable()
	{
		mProcess = 0f;
		mTimer = 0f;
		StartCoroutine(myUpdate());
	}

	public virtual IEnumerator myUpdate()
	{
		while (true)
		{
			mTimer += mInterval;
			mProcess = mTimer / mShowLength;
			if (!(mProcess > 1f))
			{
				mUISlider.sliderValue = mProcess;
			}
			else
			{
				// Deactivating the object also stops this coroutine, and OnEnable resets both
				// timers for the next showing.
				mGameObject.SetActiveRecursively(false);
				break;
			}
			yield return new WaitForSeconds(mInterval);
		}
	}

	public virtual void Main()
	{
	}
}
