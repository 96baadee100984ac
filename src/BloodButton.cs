/*
 * Runs a cooldown button that spends one stored blood-assistance item per click, keeps a label in
 * step with the shared count in GameState.sAssistanceNums, and refills a progress bar before the
 * next use. InitForScene has to run before OnClick, because it is what finds the bar.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BloodButton : MonoBehaviour
{
	private UISlider mProgressBar;

	private float RECOVER_TIME;

	public GameObject mShining;

	public UILabel mNumLabel;

	private float myInterval;

	public BloodButton()
	{
		RECOVER_TIME = 3f;
		myInterval = 0.11f;
	}

	public virtual void InitForScene()
	{
		mProgressBar = (UISlider)transform.Find("ProgressBar").GetComponent(typeof(UISlider));
		mNumLabel.text = GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] + string.Empty;
	}

	public virtual void UpdateNumLabel()
	{
		mNumLabel.text = GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] + string.Empty;
	}

	public virtual void OnClick()
	{
		// A click counts only when the bar has refilled to 1. A bar below 1 means the cooldown is
		// still running.
		if (!(mProgressBar.sliderValue < 1f))
		{
			if (GameState.sIsPaused)
			{
				return;
			}
			if (GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] > 0)
			{
				GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mAddBlood, 1f);
				GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] = GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] - 1;
				mNumLabel.text = GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] + string.Empty;
				mProgressBar.sliderValue = 0f;
				mShining.SetActiveRecursively(false);
				StartCoroutine(myUpdate());
			}
		}
	}

	public virtual IEnumerator myUpdate()
	{
		while (true)
		{
			if (!(mProgressBar.sliderValue >= 1f))
			{
				// Each 0.11 s tick adds 0.11 / 3 ≈ 0.037, so the bar passes 1 after 28 ticks,
				// about 3 s.
				mProgressBar.sliderValue += myInterval / RECOVER_TIME;
			}
			else
			{
				mShining.SetActiveRecursively(true);
				break;
			}
			yield return new WaitForSeconds(myInterval);
		}
	}

	public virtual void Main()
	{
	}
}
