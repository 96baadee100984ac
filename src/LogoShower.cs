/*
 * Plays an intro logo animation driven by a step counter that advances at most once every 0.032 s,
 * then loads "LoadingScene". Awake works out every draw rectangle once from pixelInset sizes
 * scaled to an 800-pixel-wide layout, and adds an AudioSource for the logo music. Update moves
 * mStep forward, and each range of steps drives the line slide, line fade, letter frames and alpha
 * fades that OnGUI reads every frame. In the Windows editor the animation is skipped and
 * SetShowLoading on the LoadingShower of the same object is called every frame. Pausing stores the
 * audio position so playback can resume from it.
 */
using System;
using UnityEngine;

[Serializable]
public class LogoShower : MonoBehaviour
{
	public GUITexture mBg;

	public GUITexture mLorraTia;

	public GUITexture mLorraTiaD1;

	public GUITexture mLorraTiaD2;

	public GUITexture mLorraTiaD3;

	public GUITexture mLorraTiaD4;

	public GUITexture mLorraTiaD5;

	public GUITexture mLorraTiaDShine;

	public GUITexture mLorraTiaShine;

	public GUITexture mGame;

	public GUITexture mGameShine;

	public GUITexture mLine;

	private Rect mBgRect;

	private Rect mLineRect;

	private Rect mDRect;

	private Rect mDShineRect;

	private Rect mLorraTiaRect;

	private Rect mLorraTiaShineRect;

	private Rect mGameRect;

	private Rect mGameShineRect;

	private float mScale;

	private float mLineStartX;

	private float mLineEndX;

	private float mLineXEachFrameChange;

	private float mLineAlpha = 1f;

	private float mLorratiaAlpha;

	private float mGameAlpha;

	private float mLorraTiaShineAlpha;

	private float mStartTime;

	private int mStep;

	public AudioClip mLogoMusic;

	private bool mIsLoadingNextScene;

	private AudioSource mLogoAudioSource;

	private bool mIsLogoAudioPlaying;

	private bool mIsLogoAudioFinished;

	private bool mIsPaused;

	private float mLogoAudioCurrentTime;

	public virtual void Awake()
	{
		PlayerPrefs.SetInt("ExitUnityActivity", 1);
		PlayerPrefs.Save();
		mScale = Screen.width * 1f / 800f;
		mBgRect = new Rect(0, 0, Screen.width, Screen.height);
		// The line starts fully off the left edge, vertically centred on a point 4.45/12.7 of the
		// way down the screen.
		mLineRect = new Rect(0 - mLine.pixelInset.width * mScale, Screen.height / 12.7f * 4.45f - mLine.pixelInset.height * mScale / 2, mLine.pixelInset.width * mScale, mLine.pixelInset.height * mScale);
		mLineStartX = 0 - mLine.pixelInset.width * mScale;
		mLineEndX = (Screen.width - mLine.pixelInset.width * mScale) / 2;
		// Eight equal moves over steps 2 to 9 bring the line exactly to mLineEndX, which centres
		// it horizontally.
		mLineXEachFrameChange = (mLineEndX - mLineStartX) / 8;
		mDRect = new Rect((Screen.width - mLorraTiaD1.pixelInset.width * mScale) / 2, Screen.height / 12.7f * 1.5f, mLorraTiaD1.pixelInset.width * mScale, mLorraTiaD1.pixelInset.height * mScale);
		// Each shine rectangle is centred over its base image by shifting it up by half of their
		// height difference.
		mDShineRect = new Rect((Screen.width - mLorraTiaDShine.pixelInset.width * mScale) / 2, Screen.height / 12.7f * 1.5f - (mLorraTiaDShine.pixelInset.height * mScale - mLorraTiaD1.pixelInset.height * mScale) / 2, mLorraTiaDShine.pixelInset.width * mScale, mLorraTiaDShine.pixelInset.height * mScale);
		mLorraTiaRect = new Rect((Screen.width - mLorraTia.pixelInset.width * mScale) / 2, Screen.height / 12f * 7.2f, mLorraTia.pixelInset.width * mScale, mLorraTia.pixelInset.height * mScale);
		mLorraTiaShineRect = new Rect((Screen.width - mLorraTiaShine.pixelInset.width * mScale) / 2, Screen.height / 12f * 7.2f - (mLorraTiaShine.pixelInset.height * mScale - mLorraTia.pixelInset.height * mScale) / 2, mLorraTiaShine.pixelInset.width * mScale, mLorraTiaShine.pixelInset.height * mScale);
		mGameRect = new Rect((Screen.width - mGame.pixelInset.width * mScale) / 2, Screen.height / 12f * 8.5f, mGame.pixelInset.width * mScale, mGame.pixelInset.height * mScale);
		mGameShineRect = new Rect((Screen.width - mGameShine.pixelInset.width * mScale) / 2, Screen.height / 12f * 8.5f - (mGameShine.pixelInset.height * mScale - mGame.pixelInset.height * mScale) / 2, mGameShine.pixelInset.width * mScale, mGameShine.pixelInset.height * mScale);
		mLogoAudioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		mLogoAudioSource.clip = mLogoMusic;
		mLogoAudioSource.loop = false;
		mLogoAudioSource.volume = 1f;
		mIsLogoAudioPlaying = false;
		mIsLogoAudioFinished = false;
	}

	public virtual void OnApplicationPause()
	{
		// The stored preference decides the action, and only the PAUSE value does anything here.
		int pauseState = PlayerPrefs.GetInt("onpause_or_onresume", 0);
		if (pauseState == Constants.PAUSE)
		{
			PauseLogoAnim();
		}
		else if (pauseState == Constants.RESUME)
		{
		}
	}

	public virtual void PauseLogoAnim()
	{
		mIsPaused = true;
		PauseLogoAudio();
	}

	public virtual void ResumeLogoAnim()
	{
		mIsPaused = false;
		ResumeLogoAudio();
	}

	public virtual void PauseLogoAudio()
	{
		if (mIsLogoAudioPlaying)
		{
			// Stop rewinds the source, so the playback time is saved first for ResumeLogoAudio to
			// restore.
			mLogoAudioCurrentTime = mLogoAudioSource.time;
			mLogoAudioSource.Stop();
		}
	}

	public virtual void ResumeLogoAudio()
	{
		// Resumes only audio that has started and whose sequence has not reached its end.
		if (mIsLogoAudioPlaying && !mIsLogoAudioFinished)
		{
			mLogoAudioSource.time = mLogoAudioCurrentTime;
			mLogoAudioSource.Play();
		}
	}

	public virtual void Update()
	{
		// Zero marks an unset start time, so the first Update begins the step clock at step 0.
		if (mStartTime == 0)
		{
			mStartTime = Time.time;
			mStep = 0;
		}
		// While paused, mStep does not advance; mStartTime keeps its old value, so the first
		// unpaused frame advances at once.
		if (mIsPaused)
		{
			return;
		}
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			((LoadingShower)transform.GetComponent(typeof(LoadingShower))).SetShowLoading();
			return;
		}
		// About 31 steps per second, so step 125 arrives roughly four seconds in.
		if (!(Time.time - mStartTime < 0.032f))
		{
			mStartTime = Time.time;
			mStep++;
			if (mStep == 1)
			{
				mLogoAudioSource.Play();
				mIsLogoAudioPlaying = true;
			}
			if (mStep >= 9 && mStep <= 14)
			{
				// Fades the line over steps 9 to 14: step 9 gives 0.8, step 13 gives 0.2 and step
				// 14 gives 0.
				mLineAlpha = 1 - (mStep - 8) * 0.2f;
			}
			if (mStep >= 2 && mStep <= 9)
			{
				mLineRect.x = mLineRect.x + mLineXEachFrameChange;
			}
			// Alpha grows each step from step 29 until it passes 1; the check comes before the
			// addition, so it can end slightly above 1.
			if (mStep >= 29 && !(mLorratiaAlpha > 1))
			{
				mLorratiaAlpha += 0.03448276f;
			}
			if (mStep >= 46 && !(mGameAlpha > 1))
			{
				mGameAlpha += 0.05882353f;
			}
			// The shine fades in over steps 62 to 78. Step 78 satisfies this first branch, so
			// fading out starts at step 79, using a larger decrement until the alpha drops below
			// 0.
			if (mStep >= 62 && mStep <= 78)
			{
				if (!(mLorraTiaShineAlpha > 1f))
				{
					mLorraTiaShineAlpha += 0.05882353f;
				}
			}
			else if (mStep >= 78 && !(mLorraTiaShineAlpha < 0))
			{
				mLorraTiaShineAlpha -= 0.11111111f;
			}
			// The flag makes sure the next scene is requested once, even if step 125 is seen
			// again.
			if (mStep == 125 && !mIsLoadingNextScene)
			{
				mIsLogoAudioPlaying = false;
				mIsLogoAudioFinished = true;
				Application.LoadLevel("LoadingScene");
				mIsLoadingNextScene = true;
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(mBgRect, mBg.texture);
		// GUI.color tints every later draw, so it is set back to opaque after each faded texture.
		GUI.color = new Color(1, 1, 1, mLineAlpha);
		GUI.DrawTexture(mLineRect, mLine.texture);
		GUI.color = new Color(1, 1, 1, 1);
		// Nothing is drawn here before step 12. Steps 12 to 15 show the first four frames in turn,
		// and the last frame stays from step 16 on.
		if (mStep == 12)
		{
			GUI.DrawTexture(mDRect, mLorraTiaD1.texture);
		}
		else if (mStep == 13)
		{
			GUI.DrawTexture(mDRect, mLorraTiaD2.texture);
		}
		else if (mStep == 14)
		{
			GUI.DrawTexture(mDRect, mLorraTiaD3.texture);
		}
		else if (mStep == 15)
		{
			GUI.DrawTexture(mDRect, mLorraTiaD4.texture);
		}
		else if (mStep >= 16)
		{
			GUI.DrawTexture(mDRect, mLorraTiaD5.texture);
		}
		GUI.color = new Color(1, 1, 1, mLorratiaAlpha);
		GUI.DrawTexture(mLorraTiaRect, mLorraTia.texture);
		GUI.color = new Color(1, 1, 1, 1);
		GUI.color = new Color(1, 1, 1, mGameAlpha);
		GUI.DrawTexture(mGameRect, mGame.texture);
		GUI.color = new Color(1, 1, 1, 1);
		// The three shine textures share one alpha, so they fade together.
		GUI.color = new Color(1, 1, 1, mLorraTiaShineAlpha);
		GUI.DrawTexture(mDShineRect, mLorraTiaDShine.texture);
		GUI.DrawTexture(mLorraTiaShineRect, mLorraTiaShine.texture);
		GUI.DrawTexture(mGameShineRect, mGameShine.texture);
		GUI.color = new Color(1, 1, 1, 1);
	}

	public virtual void Main()
	{
	}
}
