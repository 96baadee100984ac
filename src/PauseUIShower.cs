/*
 * Draws the pause overlay and its home, restart and continue buttons, and routes touches to them
 * while the playing UI is shown and the game was paused from the pause button. Init must run
 * before myOnGUI or OnClick, because it builds the button rectangles scaled from an 800-pixel-wide
 * layout and the ClickableTexture objects that hold the handlers. The continue handler resumes
 * play. The home and restart handlers tear the level down and switch to another UI. Update
 * advances a boss-attack progress value, and DrawGunAndBossAttackTime can draw such a value as an
 * outline filling around a box.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseUIShower : MonoBehaviour
{
	public GUITexture mPauseBg;

	public GUITexture mThreeButtonBg;

	public GUITexture mHome;

	public GUITexture mHomePressed;

	public GUITexture mRestar;

	public GUITexture mRestarPressed;

	public GUITexture mContinue;

	public GUITexture mContinuePressed;

	private ClickableTexture mPauseButtonClickableTexture;

	private ClickableTexture mContinueButtonClickableTexture;

	private ClickableTexture mHomeClickableTexture;

	private ClickableTexture mRestarClickableTexture;

	private Rect mPauseButtonRect;

	private Rect mContinueButtonRect;

	private Rect mPauseBgRect;

	private Rect mThreeButtonBgRect;

	private Rect mHomeRect;

	private Rect mRestarRect;

	private Action mContinueButtonOnClickFunc;

	private Action mHomeButtonOnClickFunc;

	private Action mRestartButtonOnClickFunc;

	/// <summary>
	/// Screen width divided by the 800-pixel layout width. Every pixelInset size is multiplied by
	/// it, so on a 1600-wide screen a 100-pixel inset becomes 200.
	/// </summary>
	private float mScale;

	private float mTerrianWidth;

	private float mTerrianHeight;

	private float mTerrainScale;

	private float mMinTerrianX;

	private float mMaxTerrianX;

	private float mMapBeginWidth;

	private float mMapBeginHeight;

	private Vector2 mPivotPoint;

	private float mRotAngle;

	private float mRotationYCenter;

	private float mBloodX;

	private float mBloodY;

	private float mBloodBarTotalWidth;

	private PicNumShower mCoinsNumShower;

	private PicNumShower mCrystalsNumShower;

	private PicNumShower mCurrentBloodPicNumShower;

	private PicNumShower mMaxBloodPicNumShower;

	private float mClickAreaScaleX;

	private float mClickAreaScaleY;

	private bool mBossIsAppeared;

	/// <summary>
	/// Fraction of the current boss-attack wait, computed in Update from mDelayBossAttack and
	/// mNextBossAttackTime.
	/// </summary>
	private float mCurrentProgressBossAttack;

	private float mDelayBossAttack;

	private float mNextBossAttackTime;

	private float mDelayRedPointScale;

	private float mRedPointScale;

	private PlayerDamage mPlayerDamageScript;

	public PauseUIShower()
	{
		// The handlers are bound here, before Init, which passes these Action objects into the
		// ClickableTexture buttons.
		mContinueButtonOnClickFunc = new Action(ContinueButtonOnClick);
		mHomeButtonOnClickFunc = new Action(HomeButtonOnClick);
		mRestartButtonOnClickFunc = new Action(RestartButtonOnClick);
		mClickAreaScaleX = 3f;
		mClickAreaScaleY = 3f;
	}

	public virtual void Init()
	{
		// Only the width sets the scale, so heights are scaled by the same factor and the artwork
		// keeps its proportions.
		mScale = Screen.width * 1f / 800f;
		// Centres the button background: x = (screen width - scaled width) / 2, and y likewise.
		mThreeButtonBgRect = new Rect((Screen.width - mThreeButtonBg.pixelInset.width * mScale) / 2f, (Screen.height - mThreeButtonBg.pixelInset.height * mScale) / 2f, mThreeButtonBg.pixelInset.width * mScale, mThreeButtonBg.pixelInset.height * mScale);
		mPauseBgRect = new Rect(0f, 0f, Screen.width, Screen.height);
		// Home sits inside the background's left edge, inset by 0.6 / 11.4 of the background width
		// (about 5.3%), and is vertically centred.
		mHomeRect = new Rect((Screen.width - mThreeButtonBg.pixelInset.width * mScale) / 2f + mThreeButtonBg.pixelInset.width * mScale * 0.6f / 11.4f, (Screen.height - mHome.pixelInset.height * mScale) / 2f, mHome.pixelInset.width * mScale, mHome.pixelInset.height * mScale);
		// Restart is centred on the screen, between the other two buttons.
		mRestarRect = new Rect((Screen.width - mRestar.pixelInset.width * mScale) / 2f, (Screen.height - mRestar.pixelInset.height * mScale) / 2f, mRestar.pixelInset.width * mScale, mRestar.pixelInset.height * mScale);
		// Continue mirrors home. It is inset the same 0.6 / 11.4 from the background's right edge,
		// and its own width is subtracted so its right edge lands there.
		mContinueButtonRect = new Rect((Screen.width - mThreeButtonBg.pixelInset.width * mScale) / 2f + mThreeButtonBg.pixelInset.width * mScale - mThreeButtonBg.pixelInset.width * mScale * 0.6f / 11.4f - mContinue.pixelInset.width * mScale, (Screen.height - mContinue.pixelInset.height * mScale) / 2f, mContinue.pixelInset.width * mScale, mContinue.pixelInset.height * mScale);
		mHomeClickableTexture = new ClickableTexture(mHomeRect, mHome.texture, mHomePressed.texture, null, null, null, 0f, mHomeButtonOnClickFunc);
		mRestarClickableTexture = new ClickableTexture(mRestarRect, mRestar.texture, mRestarPressed.texture, null, null, null, 0f, mRestartButtonOnClickFunc);
		mContinueButtonClickableTexture = new ClickableTexture(mContinueButtonRect, mContinue.texture, mContinuePressed.texture, null, null, null, 0f, mContinueButtonOnClickFunc);
	}

	public virtual void InitForScene()
	{
		mPlayerDamageScript = GameState.sPlayerDamage;
	}

	public virtual void Update()
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
		{
			return;
		}
		// Progress advances only once a boss is flagged as present, and only while it is below 1.
		if (mBossIsAppeared && !(mCurrentProgressBossAttack >= 1f))
		{
			mDelayBossAttack += Time.deltaTime;
			// Progress is assigned only while the delay is below mNextBossAttackTime, so it stays
			// under 1. When the delay passes the limit, it restarts at 0 and progress starts over
			// on the next frame.
			if (!(mDelayBossAttack >= mNextBossAttackTime))
			{
				mCurrentProgressBossAttack = mDelayBossAttack / mNextBossAttackTime;
			}
			else
			{
				mDelayBossAttack = 0f;
			}
		}
	}

	/// <summary>
	/// Returns true when a touch hits a pause-menu button. Buttons are tested in the order
	/// continue, home, restart, and the first hit skips the rest; outside the paused playing UI
	/// nothing is tested.
	/// </summary>
	public virtual bool OnClick(Vector2 position, int touchPhase)
	{
		int result;
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
		{
			result = 0;
		}
		else if (GameState.sIsPaused && GameState.sIsPauseButtonClick)
		{
			if (mContinueButtonClickableTexture.HitTest(position, touchPhase))
			{
				result = 1;
			}
			else if (mHomeClickableTexture.HitTest(position, touchPhase))
			{
				result = 1;
			}
			else
			{
				result = (mRestarClickableTexture.HitTest(position, touchPhase) ? 1 : 0);
			}
		}
		else
		{
			result = 0;
		}
		return result != 0;
	}

	/// <summary>
	/// Fills the outline texture clockwise as progress goes from 0 to 1. The lower half of the
	/// right edge takes the first eighth, going down. The bottom takes the next quarter, going
	/// left, then the left edge going up, then the top going right. The last eighth runs down the
	/// right edge toward the starting point.
	/// </summary>
	public virtual void DrawGunAndBossAttackTime(GUITexture outLine, float CurrentProgress, Rect outLineRect)
	{
		// Graphics.DrawTexture is meant to run only in the Repaint event when called from GUI
		// code. Other events are skipped.
		if (Event.current.type != EventType.Repaint)
		{
			return;
		}
		float rightStartFill;
		Rect rightStartRect;
		float bottomFill;
		Rect bottomRect;
		float leftFill;
		Rect leftRect;
		float topFill;
		Rect topRect;
		float rightEndFill;
		Rect rightEndRect;
		if (!(CurrentProgress <= 0f))
		{
			// Each segment's fill is its share of its own progress window, clamped to 1. For
			// progress 0.5: the right-start and bottom segments are full, leftFill = (0.5 - 0.375)
			// / 0.25 = 0.5, and top and right-end are not drawn.
			rightStartFill = ((!(CurrentProgress <= 0.125f)) ? 1f : (CurrentProgress / 0.125f));
			rightStartRect = new Rect(outLineRect.x + outLine.pixelInset.width * mScale * 0.8f, outLineRect.y + outLine.pixelInset.height * mScale * 0.52f, outLine.pixelInset.width * mScale * 0.2f, outLine.pixelInset.height * mScale * 0.48f * rightStartFill);
			Graphics.DrawTexture(rightStartRect, outLine.texture, new Rect(0.8f, 0.48f * (1f - rightStartFill), 0.2f, 0.48f * rightStartFill), 0, 0, 0, 0);
		}
		if (!(CurrentProgress <= 0.125f))
		{
			bottomFill = ((!(CurrentProgress <= 0.375f)) ? 1f : ((CurrentProgress - 0.125f) / 0.25f));
			// The bottom strip grows from its right end, so x moves left as bottomFill rises while
			// the strip widens.
			bottomRect = new Rect(outLineRect.x + outLine.pixelInset.width * mScale * 0.8f * (1f - bottomFill), outLineRect.y + outLine.pixelInset.height * mScale * 0.8f, outLine.pixelInset.width * mScale * 0.8f * bottomFill, outLine.pixelInset.height * mScale * 0.2f);
			Graphics.DrawTexture(bottomRect, outLine.texture, new Rect(0.8f * (1f - bottomFill), 0f, bottomFill * 0.8f, 0.2f), 0, 0, 0, 0);
		}
		if (!(CurrentProgress <= 0.375f))
		{
			leftFill = ((!(CurrentProgress <= 0.625f)) ? 1f : ((CurrentProgress - 0.375f) / 0.25f));
			// The left strip grows upward, so its top y drops as leftFill rises.
			leftRect = new Rect(outLineRect.x, outLineRect.y + outLine.pixelInset.height * mScale * 0.8f * (1f - leftFill), outLine.pixelInset.width * mScale * 0.2f, outLine.pixelInset.height * mScale * 0.8f * leftFill);
			Graphics.DrawTexture(leftRect, outLine.texture, new Rect(0f, 0.2f, 0.2f, leftFill * 0.8f), 0, 0, 0, 0);
		}
		if (!(CurrentProgress <= 0.625f))
		{
			topFill = ((!(CurrentProgress <= 0.875f)) ? 1f : ((CurrentProgress - 0.625f) / 0.25f));
			topRect = new Rect(outLineRect.x + outLine.pixelInset.width * mScale * 0.2f, outLineRect.y, outLine.pixelInset.width * mScale * 0.8f * topFill, outLine.pixelInset.height * mScale * 0.2f);
			Graphics.DrawTexture(topRect, outLine.texture, new Rect(0.2f, 0.8f, 0.8f * topFill, 0.2f), 0, 0, 0, 0);
		}
		if (!(CurrentProgress <= 0.875f))
		{
			rightEndFill = (CurrentProgress - 0.875f) / 0.125f;
			rightEndRect = new Rect(outLineRect.x + outLine.pixelInset.width * mScale * 0.8f, outLineRect.y + outLine.pixelInset.width * mScale * 0.2f, outLine.pixelInset.width * mScale * 0.2f, outLine.pixelInset.height * mScale * 0.3f * rightEndFill);
			Graphics.DrawTexture(rightEndRect, outLine.texture, new Rect(0.8f, 0.5f + 0.3f * (1f - rightEndFill), 0.2f, 0.3f * rightEndFill), 0, 0, 0, 0);
		}
	}

	/// <summary>
	/// Unity calls only methods named OnGUI, so this runs only when other code invokes it during a
	/// GUI event.
	/// </summary>
	public virtual void myOnGUI()
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
		{
			return;
		}
		if (Event.current.type != EventType.Repaint)
		{
			return;
		}
		if (GameState.sIsPaused && GameState.sIsPauseButtonClick)
		{
			GameState.sStateSaverLoader.ShowADOnTop();
			// The full-screen background is drawn at half alpha to dim the game behind it. The
			// colour goes back to opaque before the buttons so they are not dimmed too.
			GUI.color = new Color(1f, 1f, 1f, 0.5f);
			GUI.DrawTexture(mPauseBgRect, mPauseBg.texture);
			GUI.color = new Color(1f, 1f, 1f, 1f);
			GUI.DrawTexture(mThreeButtonBgRect, mThreeButtonBg.texture);
			mHomeClickableTexture.OnDraw();
			mRestarClickableTexture.OnDraw();
			mContinueButtonClickableTexture.OnDraw();
		}
	}

	public virtual void Main()
	{
	}

	/// <summary>
	/// Resumes play: clears both pause flags, re-enables audio, shows the pause button again, hides
	/// the ad and restores normal time.
	/// </summary>
	internal void ContinueButtonOnClick()
	{
		GameState.sIsPaused = false;
		GameState.sIsPauseButtonClick = false;
		GameState.sSoundPlayer.EnableAudioListener();
		// Outside the Windows editor the GUI controller object is deactivated on resume. In the
		// editor it stays active.
		if (Application.platform != RuntimePlatform.WindowsEditor)
		{
			GameState.sOnGUIController.SetActiveRecursively(false);
		}
		GameState.sPauseButton.SetActiveRecursively(true);
		GameState.sStateSaverLoader.HideAD();
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Clears the level, resets the playing UI and boss effects, and switches to the cover UI.
	/// Before saving, it stores 1 under the PlayerPrefs key ExitUnityActivity.
	/// </summary>
	internal void HomeButtonOnClick()
	{
		GameState.sSpawner.CleanEveryThing();
		CommonFunctions.ResetPlayingUI();
		GameState.sPlayerRotation.ResetBossSkillEffects();
		GameState.sShouldShowCover = true;
		GameState.sIsPauseButtonClick = false;
		GameState.sSoundPlayer.StopBGM();
		GameState.sSoundPlayer.EnableAudioListener();
		CommonFunctions.ChangeUIToCoverCamera();
		GameState.sCurrentUI = Constants.CURRENT_UI_COVER;
		GameState.sHasNewMore = false;
		GameState.sHasNewMore = GameState.sStateSaverLoader.HasNewMore();
		PlayerPrefs.SetInt("ExitUnityActivity", 1);
		PlayerPrefs.Save();
		((ArmorShower)transform.GetComponent(typeof(ArmorShower))).CheckGrayButtons();
		GameState.sPauseButton.SetActiveRecursively(true);
		GameState.sIsPaused = false;
		// Putting timeScale back to 1 lets scaled time, and so WaitForSeconds loops, run again.
		Time.timeScale = 1f;
	}

	/// <summary>
	/// Tears the level down like HomeButtonOnClick but goes to the gun-upgrade UI instead. It
	/// refreshes the gray state of the gun and armor buttons and does not touch PlayerPrefs or the
	/// cover flag.
	/// </summary>
	internal void RestartButtonOnClick()
	{
		GameState.sSpawner.CleanEveryThing();
		CommonFunctions.ResetPlayingUI();
		GameState.sPlayerRotation.ResetBossSkillEffects();
		GameState.sSoundPlayer.StopBGM();
		GameState.sSoundPlayer.EnableAudioListener();
		CommonFunctions.ChangeUIToCoverCamera();
		GameState.sCurrentUI = Constants.CURRENT_UI_GUNUPGRADE;
		GameState.sGunShower.CheckGrayButtons();
		GameState.sIsPauseButtonClick = false;
		((ArmorShower)transform.GetComponent(typeof(ArmorShower))).CheckGrayButtons();
		GameState.sIsPaused = false;
		GameState.sPauseButton.SetActiveRecursively(true);
		Time.timeScale = 1f;
	}
}
