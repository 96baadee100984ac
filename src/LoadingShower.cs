/*
 * Runs the loading screen, which draws a background picked by loading type and a progress bar that
 * fills in fixed steps before handing control to the cover or playing UI. ShowLoading, reached
 * directly or through SetShowLoading, loads the target scene and sets GameState.sCurrentUI to the
 * loading UI. Update and myOnGUI do nothing unless that UI is current. Update advances
 * mLoadingPercent, and at 100 it stops the bar; half a second later FinishShowing switches UI,
 * resets the counters and reinitialises the SceneInit on the Player-tagged object and the spawner.
 * Unity does not call myOnGUI by itself, so the drawing relies on another caller.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingShower : MonoBehaviour
{
	public GUITexture mLoadingTexture1_3;

	public GUITexture mLoadingTexture4_6;

	public GUITexture mLoadingTexture7_9;

	public GUITexture mLoadingBlack;

	public GUITexture mLoadingRed;

	public GUITexture mLoadingOutline;

	public GUITexture mLoadingShining;

	[NonSerialized]
	public static int LOADING_TYPE_FOREST = 1;

	[NonSerialized]
	public static int LOADING_TYPE_NIGHT = 2;

	/// <summary>
	/// No initialiser, so this type is 0, the default int.
	/// </summary>
	[NonSerialized]
	public static int LOADING_TYPE_DESERT;

	private float mLoadingBarBlackX;

	private float mLoadingBarBlackY;

	private float mDelayLoadingPercent;

	private float mDelayCanShine;

	private float mTheWholeLoadingTime = 3f;

	private float mLoadingPercent;

	private bool mCanDelayProsess;

	private bool mCanShine;

	/// <summary>
	/// While true, a shine sprite is drawn at the leading edge of the red bar; it is cleared once
	/// the bar reaches 100.
	/// </summary>
	private bool mHaveShinePot = true;

	private Rect position;

	private float mScale;

	private float mLastUpdateTime;

	private string mSceneToLoad;

	private int mLoadingType;

	public virtual void SetShowLoading()
	{
		string sceneToLoad = StateSaverLoader.CalcSceneToLoad(GameState.sCurrentLevel);
		int loadingType = StateSaverLoader.CalcLoadingType(GameState.sCurrentLevel);
		ShowLoading(sceneToLoad, loadingType);
		mCanDelayProsess = true;
	}

	public virtual void Start()
	{
		// Sizes taken from pixelInset are scaled against an 800-pixel-wide layout; on a
		// 1600-pixel-wide screen, mScale is 2.
		mScale = Screen.width * 1f / 800f;
		mLoadingBarBlackX = (Screen.width - mLoadingBlack.pixelInset.width * mScale) / 2;
		// Centres the black bar horizontally and puts its bottom edge at 96% of the screen height,
		// with GUI y measured downward.
		mLoadingBarBlackY = Screen.height * 0.96f - mLoadingBlack.pixelInset.height * mScale;
	}

	public virtual void ResetVars()
	{
		mCanDelayProsess = true;
		mCanShine = false;
		mHaveShinePot = true;
		mLoadingPercent = 0;
		mDelayCanShine = 0;
	}

	public virtual void Update()
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_LOADING)
		{
			return;
		}
		if (mCanShine)
		{
			mDelayCanShine += Time.deltaTime;
			if (mDelayCanShine > 0.5f)
			{
				FinishShowing();
				return;
			}
		}
		if (!mCanDelayProsess)
		{
			return;
		}
		// Zero marks "not yet timed", so the first frame only records the time and adds no
		// progress.
		if (mLastUpdateTime == 0)
		{
			mLastUpdateTime = Time.time;
		}
		else
		{
			mDelayLoadingPercent += Time.time - mLastUpdateTime;
			mLastUpdateTime = Time.time;
		}
		// Any gap above 0.002 s counts, so the bar steps about once per frame: by 10 in the editor
		// (ten steps to 100) and by 2 on a device (fifty steps).
		if (!(mDelayLoadingPercent <= 0.002f))
		{
			if (Application.platform == RuntimePlatform.WindowsEditor)
			{
				mLoadingPercent += 10;
			}
			else
			{
				mLoadingPercent += 2;
			}
			mDelayLoadingPercent = 0;
			// On a device, if the new level is not loaded yet, 90 is pulled back to 88, so the bar
			// swings between 88 and 90 until GameState.sIsnewLevelLoaded becomes true.
			if (!GameState.sIsnewLevelLoaded && mLoadingPercent == 90)
			{
				mLoadingPercent -= 2;
			}
			// The exact comparison works because every step is a whole number.
			if (mLoadingPercent == 100)
			{
				mCanDelayProsess = false;
				mCanShine = true;
				mHaveShinePot = false;
			}
		}
	}

	public virtual void ShowLoading(string SceneToLoad, int loadingType)
	{
		GameState.sLevelStartedTime = (int)Time.time;
		// Asking for the scene that was already loaded does not reload it; the UI switches to the
		// gun-upgrade screen instead.
		if (SceneToLoad == mSceneToLoad)
		{
			GameState.sCurrentUI = Constants.CURRENT_UI_GUNUPGRADE;
			CommonFunctions.ChangeUIToCoverCamera();
			GameState.sGunShower.CheckGrayButtons();
			return;
		}
		GameState.sHasWon = false;
		GameState.sGameIsOver = true;
		mSceneToLoad = SceneToLoad;
		mLoadingType = loadingType;
		Application.LoadLevel(mSceneToLoad);
		GameState.sCurrentUI = Constants.CURRENT_UI_LOADING;
	}

	public virtual void myOnGUI()
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_LOADING)
		{
			return;
		}
		GameState.sStateSaverLoader.HideAD();
		if (mLoadingType == LOADING_TYPE_FOREST)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mLoadingTexture1_3.texture);
		}
		else if (mLoadingType == LOADING_TYPE_NIGHT)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mLoadingTexture4_6.texture);
		}
		else if (mLoadingType == LOADING_TYPE_DESERT)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), mLoadingTexture7_9.texture);
		}
		GUI.DrawTexture(new Rect(mLoadingBarBlackX, mLoadingBarBlackY, mLoadingBlack.pixelInset.width * mScale, mLoadingBlack.pixelInset.height * mScale), mLoadingBlack.texture);
		float barRedX = mLoadingBarBlackX + (mLoadingBlack.pixelInset.width * mScale - mLoadingRed.pixelInset.width * mScale) / 2;
		// The red bar is centred inside the black bar, using 94% of the black bar's height for the
		// vertical centring.
		float barRedY = mLoadingBarBlackY + (mLoadingBlack.pixelInset.height * mScale * 0.94f - mLoadingRed.pixelInset.height * mScale) / 2;
		float barRedWidth = mLoadingRed.pixelInset.width * mScale * mLoadingPercent * 0.01f;
		// Graphics.DrawTexture is used only on Repaint events. Its source rectangle is as wide as
		// the percentage, so the texture is cropped rather than squeezed; at 50%, the left half of
		// the red texture is drawn at half width.
		if (Event.current.type == EventType.Repaint)
		{
			Rect redPosition = new Rect(barRedX, barRedY, barRedWidth, mLoadingRed.pixelInset.height * mScale);
			Graphics.DrawTexture(redPosition, mLoadingRed.texture, new Rect(0, 0, mLoadingPercent * 0.01f, 1), 0, 0, 0, 0);
		}
		if (mHaveShinePot)
		{
			// The shine is centred on the right end of the red bar and on the bar's vertical
			// middle.
			float shineX = barRedX + barRedWidth - mLoadingShining.pixelInset.width * mScale * 0.5f;
			float shineY = barRedY + mLoadingRed.pixelInset.height * mScale * 0.5f - mLoadingShining.pixelInset.height * mScale * 0.5f;
			Rect shinePosition = new Rect(shineX, shineY, mLoadingShining.pixelInset.width * mScale, mLoadingShining.pixelInset.height * mScale);
			GUI.DrawTexture(shinePosition, mLoadingShining.texture);
		}
		if (mLoadingPercent == 100 && mCanShine)
		{
			// Once complete, an outline centred on the black bar is drawn around it.
			GUI.DrawTexture(new Rect(mLoadingBarBlackX - (mLoadingOutline.pixelInset.width * mScale - mLoadingBlack.pixelInset.width * mScale) / 2, mLoadingBarBlackY - (mLoadingOutline.pixelInset.height * mScale - mLoadingBlack.pixelInset.height * mScale) / 2, mLoadingOutline.pixelInset.width * mScale, mLoadingOutline.pixelInset.height * mScale), mLoadingOutline.texture);
		}
	}

	public virtual void FinishShowing()
	{
		if (GameState.sShouldShowCover)
		{
			GameState.sCurrentUI = Constants.CURRENT_UI_COVER;
			GameState.sHasNewMore = false;
			GameState.sHasNewMore = GameState.sStateSaverLoader.HasNewMore();
		}
		else
		{
			GameState.sCurrentUI = Constants.CURRENT_UI_PLAYING;
		}
		ResetVars();
		((SceneInit)GameObject.FindWithTag("Player").GetComponent(typeof(SceneInit))).Init();
		GameState.sSpawner.Init();
	}

	public virtual void Main()
	{
	}
}
