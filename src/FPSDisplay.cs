/*
 * Counts frames while play runs unpaused. Once at least one second of Time.time has passed, it
 * turns the count into frames per second and writes it to GameState.sFPSLabelScript when sShowFPS
 * is set.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FPSDisplay : MonoBehaviour
{
	float FPS_CALC_PERIOD;
	int mFrames;
	int mFPS;
	public GUITexture mFPSNumTexture;
	float mLastStartTime;

	public FPSDisplay()
		: base()
	{
		FPS_CALC_PERIOD = 1.0f;
	}

	public virtual void Awake()
	{
		DontDestroyOnLoad(this);
	}

	public virtual void Update()
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
			return;

		if (GameState.sIsPaused)
			return;
		
		// Zero means no window has started yet; the first counted frame only opens the window.
		if (mLastStartTime == 0) {
			mLastStartTime = Time.time;
		}
		else
		{
			float timeSpan = Time.time - mLastStartTime;
			if (timeSpan >= FPS_CALC_PERIOD) {
				// For example, 58 frames over 1.02 s give 56. The frame that closes the window is
				// not counted.
				mFPS = (int) (mFrames * (1.0f / timeSpan));
				if (GameState.sShowFPS)
					GameState.sFPSLabelScript.text = mFPS + string.Empty;
				mFrames = 0;
				mLastStartTime = Time.time;
			} else {
				++mFrames;
			}
		}
	}

	public virtual int GetFPS()
	{
		return mFPS;
	}
}
