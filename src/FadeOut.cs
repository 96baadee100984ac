/*
 * Keeps a widget fully opaque for about half a second after its object is enabled. It then lowers
 * the widget's alpha in steps over mFadeOutTime seconds and deactivates the object once alpha is
 * no longer above zero.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FadeOut : MonoBehaviour
{
	private UIWidget mWidget;

	private Color mColor;

	private float mAlpha;

	private GameObject mGameObject;

	public float mFadeOutTime;

	private float TIME_BEFORE_FADE;

	private float mBeforeFadeTimer;

	private float mInterval;

	public FadeOut()
	{
		mAlpha = 1f;
		mFadeOutTime = 1f;
		TIME_BEFORE_FADE = 0.5f;
		mInterval = 0.13f;
	}

	public virtual void Awake()
	{
		mGameObject = gameObject;
		mWidget = (UIWidget)mGameObject.GetComponent(typeof(UIWidget));
		mColor = new Color(1f, 1f, 1f, 1f);
	}

	public virtual void OnEnable()
	{
		mAlpha = 1f;
		mBeforeFadeTimer = 0f;
		StartCoroutine(myUpdate());
	}

	public virtual void Reset()
	{
		mAlpha = 1f;
		mBeforeFadeTimer = 0f;
	}

	public virtual IEnumerator myUpdate()
	{
		while (true)
		{
			// With the 0.13 s step, the hold ends after four ticks (0.52 s). A 1 s fade then takes
			// eight more ticks, each subtracting 0.13 alpha, before the object is switched off.
			if (!(mBeforeFadeTimer >= TIME_BEFORE_FADE))
			{
				mBeforeFadeTimer += mInterval;
			}
			else
			{
				if (!(mAlpha > 0f))
				{
					// Deactivation stops this coroutine. OnEnable restarts it with alpha back at
					// 1.
					mGameObject.SetActiveRecursively(false);
				}
				mAlpha -= mInterval / mFadeOutTime;
				mColor.a = mAlpha;
				mWidget.color = mColor;
			}
			yield return new WaitForSeconds(mInterval);
		}
	}

	public virtual void Main()
	{
	}
}
