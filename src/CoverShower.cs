/*
 * Builds and runs the cover menu. Awake sizes and places each button from the screen size and the
 * inset sizes of the assigned GUITextures, then wraps each one in a ClickableTexture with its
 * click handler. OnClick routes touches and myOnGUI draws, and each does nothing unless
 * GameState.sCurrentUI is the cover UI. Both pick the on or off variant of the music and
 * sound-effect buttons from the GameState flags that the click handlers toggle. myOnGUI also
 * pulses the alpha of a shine overlay on the More button while GameState.sHasNewMore is set.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CoverShower : MonoBehaviour
{
	public GUITexture mShare;
	public GUITexture mSharePressed;
	public GUITexture mMusicOn;
	public GUITexture mMusicOnPressed;
	public GUITexture mMusicOff;
	public GUITexture mMusicOffPressed;
	public GUITexture mSoundEffectOn;
	public GUITexture mSoundEffectOnPressed;
	public GUITexture mSoundEffectOff;
	public GUITexture mSoundEffectOffPressed;
	public GUITexture mStart;
	public GUITexture mStartPressed;
	public GUITexture mMore;
	public GUITexture mMorePressed;
	public GUITexture mMoreShine;
	public GUITexture mRate;
	public GUITexture mRatePressed;
	public GUITexture mTitle;

	private ClickableTexture mShareClickableTexture;

	private ClickableTexture mMusicButtonOnClickableTexture;
	private ClickableTexture mMusicButtonOffClickableTexture;

	private ClickableTexture mSoundEffectOnClickableTexture;
	private ClickableTexture mSoundEffectOffClickableTexture;

	private ClickableTexture mStartClickableTexture;
	private ClickableTexture mMoreClickableTexture;
	private ClickableTexture mRateClickableTexture;
	private Rect mShareClickableTextureRect;
	private Rect mMusicClickableTextureRect;
	private Rect mSoundEffectOnClickableTextureRect;
	private Rect mStartClickableTextureRect;
	private Rect mMoreClickableTextureRect;
	private Rect mRateClickableTextureRect;
	private Rect mTitleRect;
	private float mScale;
	
	/// <summary>
	/// Real time gathered since the last alpha step, compared against 0.08 s.
	/// </summary>
	float mDelayTransparency;
	/// <summary>
	/// Time.realtimeSinceStartup at the previous cover repaint, used to measure real time between
	/// repaints.
	/// </summary>
	float mTimeSinceStartup;
	/// <summary>
	/// Alpha of the More shine overlay, stepped up and down between 0 and 1.
	/// </summary>
	float mTransparency;
	bool mTransparencyIncrease;

	public CoverShower()
		: base()
	{
		mTransparency = 0.3f;
		mTransparencyIncrease = true;
	}

	public virtual void Awake()
	{
		// Layout scales with screen width against an 800-pixel-wide design: on a 1600-wide screen
		// mScale is 2, so a 100-wide inset becomes 200 pixels.
		mScale = Screen.width * 1.0f / 800;
		mShareClickableTextureRect = new Rect(Screen.width / 21.0f * 0.09f, Screen.height / 12.7f * 0.1f,
											mShare.pixelInset.width * mScale, mShare.pixelInset.height * mScale);
		// Positions are fractions of the screen, with x in units of Screen.width / 21 and y in
		// units of Screen.height / 12.7.
		mMusicClickableTextureRect = new Rect(Screen.width / 21.0f * 17,
											Screen.height / 12.7f * 0.1f,
											mMusicOn.pixelInset.width * mScale,
											mMusicOn.pixelInset.height * mScale);
		// Right-aligned: x is the screen width minus a small margin minus the scaled button width.
		mSoundEffectOnClickableTextureRect = new Rect(Screen.width - Screen.width / 21.0f * 0.1f -
													mSoundEffectOn.pixelInset.width * mScale,
													Screen.height / 12.7f * 0.09f,
													mSoundEffectOn.pixelInset.width * mScale,
													mSoundEffectOn.pixelInset.height * mScale);
		// Start, More, Rate and the title are centred horizontally by taking half of the width
		// left over beside the scaled button.
		mStartClickableTextureRect = new Rect((Screen.width - mStart.pixelInset.width * mScale) / 2,
											Screen.height / 3f,
											mStart.pixelInset.width * mScale,
											mStart.pixelInset.height * mScale);
		mMoreClickableTextureRect = new Rect((Screen.width - mMore.pixelInset.width * mScale) / 2,
											Screen.height / 12.7f * 6.5f,
											mMore.pixelInset.width * mScale,
											mMore.pixelInset.height * mScale);
		mRateClickableTextureRect = new Rect((Screen.width - mRate.pixelInset.width * mScale) / 2,
											Screen.height / 12.7f * 8.7f,
											mRate.pixelInset.width * mScale,
											mRate.pixelInset.height * mScale);
		mTitleRect = new Rect((Screen.width - mTitle.pixelInset.width * mScale) / 2,
									Screen.height / 12.7f * 2,
									mTitle.pixelInset.width * mScale,
									mTitle.pixelInset.height * mScale);

		mShareClickableTexture = new ClickableTexture(mShareClickableTextureRect,
													mShare.texture,
													mSharePressed.texture,
													null,
													null,
													null,
													mScale,
													mShareClickFunc);


		// The two music buttons share one rect, as do the two sound-effect buttons, and only the
		// variant that matches the current flag is tested and drawn. mMusicOnClickFunc returns an
		// int, so it is wrapped in a lambda to fit Action, and the sound-effect on handler is
		// wrapped the same way. With no outline passed, the scale of 0 has no visible effect.
		mMusicButtonOnClickableTexture = new ClickableTexture(mMusicClickableTextureRect,
													mMusicOn.texture,
													mMusicOnPressed.texture,
													null,
													null,
													null,
													0,
													() => mMusicOnClickFunc());

		mMusicButtonOffClickableTexture = new ClickableTexture(mMusicClickableTextureRect,
													mMusicOff.texture,
													mMusicOffPressed.texture,
													null,
													null,
													null,
													0,
													mMusicOffClickFunc);

		mSoundEffectOnClickableTexture = new ClickableTexture(mSoundEffectOnClickableTextureRect,
													mSoundEffectOn.texture,
													mSoundEffectOnPressed.texture,
													null,
													null,
													null,
													mScale,
													() => mSoundEffectOnClickFunc());

		mSoundEffectOffClickableTexture = new ClickableTexture(mSoundEffectOnClickableTextureRect,
													mSoundEffectOff.texture,
													mSoundEffectOffPressed.texture,
													null,
													null,
													null,
													mScale,
													mSoundEffectOffClickFunc);

		mStartClickableTexture = new ClickableTexture(mStartClickableTextureRect,
													mStart.texture,
													mStartPressed.texture,
													null,
													null,
													null,
													mScale,
													mStartClickFunc);

		mMoreClickableTexture = new ClickableTexture(mMoreClickableTextureRect,
													mMore.texture,
													mMorePressed.texture,
													null,
													null,
													null,
													mScale,
													mMoreClickFunc);

		mRateClickableTexture = new ClickableTexture(mRateClickableTextureRect,
													mRate.texture,
													mRatePressed.texture,
													null,
													null,
													null,
													mScale,
													mRateClickFunc);
	}

	public virtual bool OnClick(Vector2 position, int touchPhase)
	{
		// Returns true as soon as a button reports a hit for this phase. Buttons later in the
		// order are not tested for that touch, so their pressed state stays as it was.
		if (GameState.sCurrentUI != Constants.CURRENT_UI_COVER)
			return false;
		
		if (mShareClickableTexture.HitTest(position, touchPhase))
			return true;
		
		// A nonzero flag means on.
		if (GameState.sIsSoundEffectOn != 0)
		{
			if (mSoundEffectOnClickableTexture.HitTest(position, touchPhase))
				return true;
		}
		else
		{
			if (mSoundEffectOffClickableTexture.HitTest(position, touchPhase))
				return true;
		}
		
		if (GameState.sIsMusicOn != 0)
		{
			if (mMusicButtonOnClickableTexture.HitTest(position, touchPhase))
				return true;
		}
		else
		{
			if (mMusicButtonOffClickableTexture.HitTest(position, touchPhase))
				return true;
		}
		
		if (mStartClickableTexture.HitTest(position, touchPhase))
			return true;
		if (mMoreClickableTexture.HitTest(position, touchPhase))
			return true;
		if (mRateClickableTexture.HitTest(position, touchPhase))
			return true;

		return false;
	}
	
	public virtual void myOnGUI()
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_COVER)
			return;
		
		// Only repaint events draw and step the pulse, so the other GUI events in the same frame
		// do neither.
		if (Event.current.type != EventType.Repaint)
			return;

		#region "increase and decrease transparency"
		// Alpha moves by 0.1 at most once per repaint, after more than 0.08 s of real time, and
		// reverses direction on reaching 1 or 0. Because real time is used, the pulse does not
		// depend on Time.timeScale.
		if (mTransparencyIncrease)
		{
			mDelayTransparency += Time.realtimeSinceStartup - mTimeSinceStartup;
			if (mDelayTransparency > 0.08f) {
				mTransparency += 0.1f;
				mDelayTransparency = 0;
			}
			if (mTransparency >= 1f){
				mTransparencyIncrease = false;
				mDelayTransparency = 0;
			}
		}
		else
		{
			mDelayTransparency += Time.realtimeSinceStartup - mTimeSinceStartup;
			if (mDelayTransparency > 0.08f){
				mTransparency -= 0.1f;
				mDelayTransparency = 0;
			}
			if (mTransparency <= 0){
				mTransparencyIncrease = true;
				mDelayTransparency = 0;
			}
		}
		#endregion
		// Stored after the step so the next repaint measures only the time since this one.
		mTimeSinceStartup = Time.realtimeSinceStartup;

		GameState.sStateSaverLoader.ShowADOnBottom();
		
		if (GameState.sIsSoundEffectOn != 0)
			mSoundEffectOnClickableTexture.OnDraw();
		else
			mSoundEffectOffClickableTexture.OnDraw();
		
		if (GameState.sIsMusicOn != 0)
			mMusicButtonOnClickableTexture.OnDraw();
		else
			mMusicButtonOffClickableTexture.OnDraw();

		mShareClickableTexture.OnDraw();
		
		mStartClickableTexture.OnDraw();

		mMoreClickableTexture.OnDraw();

		GUI.DrawTexture(mTitleRect, mTitle.texture);

		mRateClickableTexture.OnDraw();

		if (GameState.sHasNewMore)
		{
			// GUI.color tints all later GUI drawing, so it is reset to opaque white right after
			// the overlay.
			GUI.color = new Color(1, 1, 1, mTransparency);
			GUI.DrawTexture(mMoreClickableTextureRect, mMoreShine.texture);
			GUI.color = new Color(1, 1, 1, 1);
		}
	}

	void mShareClickFunc() {
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked, 1.0f);
		GameState.sStateSaverLoader.Share();
	}

	/// <summary>
	/// Turning music off plays no click sound.
	/// </summary>
	int mMusicOnClickFunc() {
		return GameState.sIsMusicOn = 0;
	}
	void mMusicOffClickFunc() {
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked, 1.0f);
		GameState.sIsMusicOn = 1;
	}

	/// <summary>
	/// Turning sound effects off plays no click sound.
	/// </summary>
	int mSoundEffectOnClickFunc() {
		return GameState.sIsSoundEffectOn = 0;
	}
	void mSoundEffectOffClickFunc() {
		GameState.sIsSoundEffectOn = 1;
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked, 1.0f); //place this line here, to make sure it can be heard when SoundEffect is turned on
	}

	void mStartClickFunc() {
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked, 1.0f);
		
		// Requires an active object tagged "Player" that carries a SceneInit component.
		SceneInit sceneInitScript = (SceneInit)GameObject.FindWithTag("Player").GetComponent(typeof(SceneInit));
		sceneInitScript.SwitchToGunUpgrade();
		
		// The cover is flagged as no longer shown, and an integer preference is set and written
		// out with PlayerPrefs.Save.
		GameState.sShouldShowCover = false;
		PlayerPrefs.SetInt("ExitUnityActivity", 0);
		PlayerPrefs.Save();
	}

	void mMoreClickFunc() {
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked, 1.0f);
		GameState.sStateSaverLoader.ShowMore();
	}

	void mRateClickFunc() {
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked, 1.0f);
		GameState.sStateSaverLoader.Rate();
	}
}
