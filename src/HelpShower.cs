/*
 * Runs the in-game tutorial pop-ups: it decides when a hint is due, freezes the game while the
 * hint is on screen, types the hint text out letter by letter, and resumes play on a touch. Init
 * must run first, because it builds every screen rectangle, the hint strings and the two GUI
 * scaling matrices from the current screen size. Update counts playing time and calls ShowHelp at
 * set delays; ShowHelp sets the shared GameState pause flags and stops time. myGUI then calls
 * DrawHelp each layout and repaint pass, and DrawHelp picks a topic whose drawing all goes through
 * DrawHelpText. OnClick ends the hint through one of the two delegates built in the constructor,
 * which also reset the timing fields for the next hint.
 */
using UnityEngine;

[System.Serializable]
public class HelpShower : MonoBehaviour {
	
	
	/// <summary>
	/// Two things are read from these textures: their pixelInset size, which Init scales by the
	/// screen ratio, and their texture, which the draw methods paint. mLeft and mUp are each drawn
	/// twice, once as given and once mirrored.
	/// </summary>
	public GUITexture mLeft, mUp, mThumb, mHelpBg, mHelpBgLeftUp;
	/// <summary>
	/// Screen-space rectangles for the swipe demo in the shoot hint. mRightRect and mDownRect get a
	/// negative width or height so the same arrow texture is drawn flipped.
	/// </summary>
	private Rect mLeftRect;
	private Rect mRightRect;
	private Rect mUpRect;
	private Rect mDownRect;
	private Rect mThumbRect;
	
	/// <summary>
	/// Each hint has one background rect and title/line rects. The text rects have their x and y
	/// divided by the matching GUI matrix scale, so the text lands at the intended screen pixel
	/// once the matrix is applied.
	/// </summary>
	private Rect mShootBgRect;
	private Rect mShootString0Rect;
	private Rect mShootString1Rect;
	
	private Rect mAirForceAssistanceBgRect;
	private Rect mAirSupportString0Rect;
	private Rect mAirSupportString1Rect;
	private Rect mAirSupportString2Rect;
	
	private Rect mEquipGunBgRect;
	private Rect mShootMonsterHeadString0Rect;
	private Rect mShootMonsterHeadString1Rect;
	private Rect mShootMonsterHeadString2Rect;
	private Rect mEquiGunString3Rect;

	private Rect mShowMapBgRect;
	private Rect mShowMapString0Rect;
	private Rect mShowMapString1Rect;
	private Rect mShowMapString2Rect;

	private Rect mGunTimeBgRect;
	private Rect mGunTimeString0Rect;
	private Rect mGunTimeString1Rect;
	private Rect mGunTimeString2Rect;

	private Rect mChargeBgRect;
	private Rect mChargeString0Rect;
	private Rect mChargeString1Rect;
	private Rect mChargeString2Rect;
	
	/// <summary>
	/// Hint texts, all assigned in Init; the typing effect in DrawHelpText counts their lengths.
	/// </summary>
	private string mShootString0;
	private string mShootString1;
	private string mAirSupportString0;
	private string mAirSupportString1;
	private string mAirSupportString2;
	private string mShootMonsterHeadString0;
	private string mShootMonsterHeadString1;
	private string mShootMonsterHeadString2;
	private string mShowMapString0;
	private string mShowMapString1;
	private string mShowMapString2;
	private string mEquiGunString0;
	private string mEquiGunString1;
	private string mEquiGunString2;
	private string mEquiGunString3;
	private string mGunTimeString0;
	private string mGunTimeString1;
	private string mGunTimeString2;
	private string mQuicklyMonsterString0;
	private string mQuicklyMonsterString1;
	private string mQuicklyMonsterString2;
	private string mChargeString0;
	private string mChargeString1;
	private string mChargeString2;
	private string mTipOfBombString0;
	private string mTipOfBombString1;
	private string mTipOfBombString2;
	
	/// <summary>
	/// Ratio of the real screen to the 800x480 reference layout.
	/// </summary>
	private float mScaleWidth;
	private float mScaleHeight;
	
	/// <summary>
	/// Grows only while play is running, unpaused and no hint is up. It is measured from the last
	/// ResetDelayHelpTime, not from the previous hint.
	/// </summary>
	private float mDelayHelpTime; //延迟显示帮助信息的时间
	
	/// <summary>
	/// Topic id from the last ShowHelp call that passed its first check. It is stored before the
	/// already-shown check, so it can change even when no hint opens. Values up to 5 mean the
	/// step-by-step tutorial.
	/// </summary>
	private int mIndex;
	
	/// <summary>
	/// Real-time stamp of the last thumb step; 0 means the swipe demo has to reposition the thumb
	/// and start over.
	/// </summary>
	private float mStartTime;
	/// <summary>
	/// Steps taken in the current swipe cycle: 1 to 160 move right, 161 to 320 move back, then the
	/// cycle restarts.
	/// </summary>
	private int mThumbStepCount;
	
	/// <summary>
	/// Horizontal thumb move per step, Screen.width/640; over 160 steps that adds up to a quarter
	/// of the screen width.
	/// </summary>
	private float mThumbEachFrameChange;
	private float mthumbBeginX;
	
	/// <summary>
	/// Real-time stamp of when the current hint appeared; 0 means it has not been taken yet.
	/// </summary>
	private float mTwoSecondsDelay;
	
	/// <summary>
	/// Set two seconds after a hint appears; until then OnClick ignores touches.
	/// </summary>
	private bool mHelpShowFinished;
	
	/// <summary>
	/// Number of characters of the hint typed so far, counted across title and lines together.
	/// </summary>
	private int mTextCount;
	private float mTextDrawStartTime;

	/// <summary>
	/// The body matrix scales by 1.288 times the screen ratio; the Name matrix is used for the
	/// title and scales by 1.6 times.
	/// </summary>
	private float mXScale, mYScale;
	private Matrix4x4 mTransformMatrix;
	private float mXScaleName, mYScaleName;
	private Matrix4x4 mTransformMatrixName;
	private GUIStyle mNameStyle;
	
	/// <summary>
	/// Dismiss handlers built in the constructor: the first for tutorial steps, the second for the
	/// one-time topics and the bomb tip.
	/// </summary>
	private System.Action mContinueClickFunc;
	private System.Action mHelpShareClickFunc;

	public Font mFont;
	
	public virtual void Init () {
		// For example, a 1600x960 screen gives 2.0 for both ratios, so every reference pixel size
		// is doubled.
		mScaleWidth = Screen.width * 1.0f / 800;
		mScaleHeight = Screen.height * 1.0f / 480;
		
		// On an 800-pixel-wide screen this is 1.25 px per step, so the thumb travels 200 px each
		// way.
		mThumbEachFrameChange = Screen.width * 1.0f / 640;
		
		// Screen.width/21 here is integer division, so this column unit is a whole number; the
		// arrow rects use 21.0f instead.
		mShootBgRect = new Rect(Screen.width/21 * 3.5f, Screen.height/12.6f * 2.8f, mHelpBg.pixelInset.width * mScaleWidth, mHelpBg.pixelInset.height * mScaleHeight);
		// The 1.6 divisor and mScaleWidth together undo mTransformMatrixName (scale
		// mScaleWidth*1.6), so the title's on-screen x ends up at Screen.width/21*4.1.
		mShootString0Rect = new Rect(Screen.width/21 * 4.1f/1.6f/mScaleWidth, Screen.height/12.6f * 3.5f/1.6f/mScaleHeight, mHelpBg.pixelInset.width * mScaleWidth, mHelpBg.pixelInset.height * mScaleHeight*0.2f);
		mShootString1Rect = new Rect(Screen.width/21 * 4.1f/1.288f/mScaleWidth, Screen.height/12.6f * 4.6f/1.288f/mScaleHeight, mHelpBg.pixelInset.width * mScaleWidth, mHelpBg.pixelInset.height * mScaleHeight*0.2f);
		
		mLeftRect = new Rect(Screen.width/21.0f * 9.5f, Screen.height/12.6f * 7.5f, mLeft.pixelInset.width * mScaleWidth, mLeft.pixelInset.height * mScaleHeight);
		// x is shifted right by the arrow width and the width is negated, so this rect covers its
		// area with the left arrow drawn mirrored.
		mRightRect = new Rect(Screen.width/21.0f * 17.5f + mLeft.pixelInset.width * mScaleWidth, Screen.height/12.6f * 7.5f, -mLeft.pixelInset.width * mScaleWidth, mLeft.pixelInset.height * mScaleHeight);
		// Centres the up arrow horizontally between the left edge of mLeftRect and the right edge
		// of mRightRect.
		mUpRect = new Rect(Screen.width/21.0f * 9.5f + (Screen.width/21.0f * 17.5f + mLeft.pixelInset.width * mScaleWidth - Screen.width/21.0f * 9.5f)/2 - mUp.pixelInset.width * mScaleWidth/2, Screen.height/12.6f * 4, mUp.pixelInset.width * mScaleWidth, mUp.pixelInset.height * mScaleHeight);
		// The height is negated and y is moved down by one arrow height, so the up arrow is drawn
		// flipped.
		mDownRect = new Rect(Screen.width/21.0f * 9.5f + (Screen.width/21.0f * 17.5f + mLeft.pixelInset.width * mScaleWidth - Screen.width/21.0f * 9.5f)/2 - mUp.pixelInset.width * mScaleWidth/2, Screen.height/12.6f * 10 + mUp.pixelInset.height * mScaleHeight, mUp.pixelInset.width * mScaleWidth, -mUp.pixelInset.height * mScaleHeight);
		// Only the size matters long term; Update overwrites x and y when the swipe demo starts.
		mThumbRect = new Rect(Screen.width/21.0f * 11, Screen.height/12.6f * 7.5f, mThumb.pixelInset.width * mScaleWidth, mThumb.pixelInset.height * mScaleHeight);

		// The negative height flips the corner background vertically, with y moved down by one
		// height to keep the same area.
		mAirForceAssistanceBgRect = new Rect(Screen.width/21 * 1.1f, Screen.height/12.7f * 4.6f + mHelpBgLeftUp.pixelInset.height * mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth * 1.1f, -mHelpBgLeftUp.pixelInset.height * mScaleHeight);
		mAirSupportString0Rect = new Rect(Screen.width/21 * 1.8f/1.6f/mScaleWidth, Screen.height/12.7f * 5.3f/1.6f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleHeight * 0.2f);
		mAirSupportString1Rect = new Rect(Screen.width/21 * 1.8f/1.288f/mScaleWidth, Screen.height/12.7f * 6.5f/1.288f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleHeight * 0.2f);
		mAirSupportString2Rect = new Rect(Screen.width/21 * 1.8f/1.288f/mScaleWidth, Screen.height/12.7f * 7.4f/1.288f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleHeight * 0.2f);

		// Centres the panel on screen; the head-shot, equip-gun and rampage hints all share it.
		mEquipGunBgRect = new Rect((Screen.width - mHelpBg.pixelInset.width * mScaleWidth)/2, (Screen.height - mHelpBg.pixelInset.height * mScaleHeight)/2, mHelpBg.pixelInset.width * mScaleWidth, mHelpBg.pixelInset.height * mScaleHeight);
		// Title and lines sit 10% in from the panel's left edge, at 16%, 38%, 53% and 68% of its
		// height, each divided back through its matrix scale.
		mShootMonsterHeadString0Rect = new Rect(((Screen.width - mHelpBg.pixelInset.width * mScaleWidth)/2 + mHelpBg.pixelInset.width * mScaleWidth*0.1f)/1.6f/mScaleWidth, ((Screen.height - mHelpBg.pixelInset.height * mScaleHeight)/2 + mHelpBg.pixelInset.height * mScaleHeight*0.16f)/1.6f/mScaleHeight, mHelpBg.pixelInset.width * mScaleWidth, mHelpBg.pixelInset.height * mScaleHeight*0.2f);
		mShootMonsterHeadString1Rect = new Rect(((Screen.width - mHelpBg.pixelInset.width * mScaleWidth)/2 + mHelpBg.pixelInset.width * mScaleWidth*0.1f)/1.288f/mScaleWidth, ((Screen.height - mHelpBg.pixelInset.height * mScaleHeight)/2 + mHelpBg.pixelInset.height * mScaleHeight*0.38f)/1.288f/mScaleHeight, mHelpBg.pixelInset.width * mScaleWidth, mHelpBg.pixelInset.height * mScaleHeight*0.2f);
		mShootMonsterHeadString2Rect = new Rect(((Screen.width - mHelpBg.pixelInset.width * mScaleWidth)/2 + mHelpBg.pixelInset.width * mScaleWidth*0.1f)/1.288f/mScaleWidth, ((Screen.height - mHelpBg.pixelInset.height * mScaleHeight)/2 + mHelpBg.pixelInset.height * mScaleHeight*0.53f)/1.288f/mScaleHeight, mHelpBg.pixelInset.width * mScaleWidth, mHelpBg.pixelInset.height * mScaleHeight*0.2f);
		mEquiGunString3Rect = new Rect(((Screen.width - mHelpBg.pixelInset.width * mScaleWidth)/2 + mHelpBg.pixelInset.width * mScaleWidth*0.1f)/1.288f/mScaleWidth, ((Screen.height - mHelpBg.pixelInset.height * mScaleHeight)/2 + mHelpBg.pixelInset.height * mScaleHeight*0.68f)/1.288f/mScaleHeight, mHelpBg.pixelInset.width * mScaleWidth, mHelpBg.pixelInset.height * mScaleHeight*0.2f);

		// x is moved right by the panel width and the width negated, so the corner background is
		// drawn mirrored.
		mShowMapBgRect = new Rect(Screen.width/21.0f * 10 + mHelpBgLeftUp.pixelInset.width * mScaleWidth, Screen.height/12.7f * 2.9f, -mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleWidth);
		mShowMapString0Rect = new Rect((Screen.width/21.0f * 8 + mHelpBgLeftUp.pixelInset.width * mScaleWidth*0.33f)/1.6f/mScaleWidth, (Screen.height/12.7f * 2.6f + mHelpBgLeftUp.pixelInset.height * mScaleWidth*0.3f)/1.6f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleWidth*0.2f);
		mShowMapString1Rect = new Rect((Screen.width/21.0f * 8 + mHelpBgLeftUp.pixelInset.width * mScaleWidth*0.33f)/1.288f/mScaleWidth, (Screen.height/12.7f * 3.8f + mHelpBgLeftUp.pixelInset.height * mScaleWidth*0.3f)/1.288f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleWidth*0.2f);
		mShowMapString2Rect = new Rect((Screen.width/21.0f * 8 + mHelpBgLeftUp.pixelInset.width * mScaleWidth*0.33f)/1.288f/mScaleWidth, (Screen.height/12.7f * 4.7f + mHelpBgLeftUp.pixelInset.height * mScaleWidth*0.3f)/1.288f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleWidth*0.2f);

		mGunTimeBgRect = new Rect(Screen.width/21 * 0.6f, Screen.height/12.7f * 2.7f, mHelpBgLeftUp.pixelInset.width * mScaleWidth * 1.2f, mHelpBgLeftUp.pixelInset.height * mScaleHeight);
		mGunTimeString0Rect = new Rect((Screen.width/21 * 0.6f + mHelpBgLeftUp.pixelInset.width * mScaleWidth*0.1f)/1.6f/mScaleWidth, (Screen.height/12.7f * 2.9f + mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.2f)/1.6f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.2f);
		mGunTimeString1Rect = new Rect((Screen.width/21 * 0.6f + mHelpBgLeftUp.pixelInset.width * mScaleWidth*0.1f)/1.288f/mScaleWidth, (Screen.height/12.7f * 4.2f + mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.2f)/1.288f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.2f);
		mGunTimeString2Rect = new Rect((Screen.width/21 * 0.6f + mHelpBgLeftUp.pixelInset.width * mScaleWidth*0.1f)/1.288f/mScaleWidth, (Screen.height/12.7f * 5.1f + mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.2f)/1.288f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.2f);

		mChargeBgRect = new Rect(Screen.width/21 * 2.5f, Screen.height/12.7f * 2.8f, mHelpBgLeftUp.pixelInset.width * mScaleWidth * 1.1f, mHelpBgLeftUp.pixelInset.height * mScaleHeight);
		mChargeString0Rect = new Rect((Screen.width/21 * 2.5f + mHelpBgLeftUp.pixelInset.width * mScaleWidth*0.1f)/1.6f/mScaleWidth, (Screen.height/12.7f * 2.8f + mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.3f)/1.6f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.2f);
		mChargeString1Rect = new Rect((Screen.width/21 * 2.5f + mHelpBgLeftUp.pixelInset.width * mScaleWidth*0.1f)/1.288f/mScaleWidth, (Screen.height/12.7f * 4 + mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.3f)/1.288f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.2f);
		mChargeString2Rect = new Rect((Screen.width/21 * 2.5f + mHelpBgLeftUp.pixelInset.width * mScaleWidth*0.1f)/1.288f/mScaleWidth, (Screen.height/12.7f * 4.9f + mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.3f)/1.288f/mScaleHeight, mHelpBgLeftUp.pixelInset.width * mScaleWidth, mHelpBgLeftUp.pixelInset.height * mScaleHeight*0.2f);
		
		mShootString0 = "Fire";
		mShootString1 = "Slide on screen to aim and fire.";
		
		mAirSupportString0 = "Air Support";
		mAirSupportString1 = "Tap on the button to drop";
		mAirSupportString2 = "bombs.";

		mShootMonsterHeadString0 = "Head Shot";
		mShootMonsterHeadString1 = "Shoot monster's head to";
		mShootMonsterHeadString2 = "cause double damage !";

		mShowMapString0 = "Map ";
		mShowMapString1 = "This radar map shows the";
		mShowMapString2 = "locations of the monsters.";

		mEquiGunString0 = "Equip the gun";
		mEquiGunString1 = "Super Gun appears !";
		mEquiGunString2 = "It'll disappear in a while.";
		mEquiGunString3 = "Shoot the gun to equip it now !";

		mGunTimeString0 = "Super gun counts down";
		mGunTimeString1 = "This shows the using progress";
		mGunTimeString2 = "of a Super Gun !";

		mQuicklyMonsterString0 = "Rampage";
		mQuicklyMonsterString1 = "Watch out !";
		mQuicklyMonsterString2 = "Rampage runs very fast.";

		mChargeString0 = "Charge";
		mChargeString1 = "Boss charges before special";
		mChargeString2 = "attack. Shoot to interrupt.";

		mTipOfBombString0 = "Always fail?";
		mTipOfBombString1 = "Try to use bomb to enhance";
		mTipOfBombString2 = "fire !";

		Vector3 positionTemp = new Vector3(0, 0, 0);
		Quaternion rotationTemp = Quaternion.Euler(0, 0, 0);
		// At 800x480 the body matrix scale is exactly 1.288 and the title scale 1.6; on other
		// sizes both follow the screen ratio.
		mXScale = Screen.width * 1.0f/800 * 1.288f;
		mYScale = Screen.height * 1.0f/480 * 1.288f;
		Vector3 scaleTemp = new Vector3(mXScale, mYScale, 1);
		mTransformMatrix = Matrix4x4.TRS (positionTemp, rotationTemp, scaleTemp);

		mXScaleName = Screen.width * 1.0f/800 * 1.6f;
		mYScaleName = Screen.height * 1.0f/480 * 1.6f;
		Vector3 scaleTempName = new Vector3(mXScaleName, mYScaleName, 1);
		mTransformMatrixName = Matrix4x4.TRS (positionTemp, rotationTemp, scaleTempName);
		
		mNameStyle = new GUIStyle();
		mNameStyle.font = mFont;
		mNameStyle.normal.textColor = new Color(2, 25, 155);
	}
	
	/// <summary>
	/// Outside level 1 the only indexes that pass are the next expected tutorial step and the four
	/// one-time topics. A topic already marked as shown is dropped, and so is the bomb tip with
	/// fewer than three failures in a row. Passing both checks pauses through GameState, turns on
	/// the GUI controller object and sets timeScale to 0, which is why all hint timing below uses
	/// realtimeSinceStartup.
	/// </summary>
	public virtual void ShowHelp(int index) { //index是哪个阶段 如果index不等于当前阶 则直接返回
		if (GameState.sCurrentLevel != 1 && index != GameState.sNextHelp && index != Constants.SHOW_EQUIP_GUN_HELP
			&& index != Constants.SHOW_GUN_TIME_HELP && index != Constants.SHOW_QUICKLY_MONSTER
			&& index != Constants.SHOW_TIP_OF_BOMB) return;

		mIndex = index;
		
		if ((index == Constants.SHOW_EQUIP_GUN_HELP && GameState.sHasShowEquipGunHelp != 0)
			|| (index == Constants.SHOW_GUN_TIME_HELP && GameState.sHasShowGunTimeHelp != 0)
			|| (index == Constants.SHOW_QUICKLY_MONSTER && GameState.sHasShowQuicklyMonsterHelp != 0)
			|| (index == Constants.SHOW_TIP_OF_BOMB && GameState.sContinuousFailedTime < 3)) return;
		
		GameState.sIsShowHelp = true;
		GameState.sIsPaused = true;
		GameState.sOnGUIController.SetActiveRecursively(true);
		Time.timeScale = 0;
	}
	
	public virtual void Update () {
		// This block runs every frame while a hint is up, even with timeScale at 0.
		if (GameState.sIsShowHelp) {
			// The swipe demo only runs for the first tutorial step, the shoot hint.
			if (GameState.sNextHelp == 1) {
				// Starts a cycle with the thumb at the right edge of the left arrow, on its row.
				if (mStartTime == 0) {
					mStartTime = Time.realtimeSinceStartup;
					mThumbStepCount = 0;
					mThumbRect.x = mLeftRect.x + mLeft.pixelInset.width * mScaleWidth;
					mThumbRect.y = mLeftRect.y;
					mthumbBeginX = mThumbRect.x;
				}
				
				// At most one step is taken per frame, so on a slow frame rate the demo moves more
				// slowly than one step per 8.5 ms.
				if (Time.realtimeSinceStartup - mStartTime >= 0.0085f) {
					mStartTime = Time.realtimeSinceStartup;
					mThumbStepCount ++; 
					if (mThumbStepCount <= 160) {
						// The cosine phase runs from 0 to 2π over the 160 outward steps. The y
						// offsets therefore add up to about zero, so the thumb bobs and comes back
						// to its row.
						mThumbRect.y = mThumbRect.y + Mathf.Cos ((mThumbRect.x - mthumbBeginX)/(mThumbEachFrameChange * 160)*2*3.14f);
						mThumbRect.x = mThumbRect.x + mThumbEachFrameChange;
					} else if (mThumbStepCount <= 320) {
						mThumbRect.y = mThumbRect.y + Mathf.Cos ((mThumbRect.x - mthumbBeginX)/(mThumbEachFrameChange * 160)*2*3.14f);
						mThumbRect.x = mThumbRect.x - mThumbEachFrameChange;
					} else {
						// Setting mStartTime to 0 makes the next frame put the thumb back at its
						// start.
						mStartTime = 0;
						mThumbStepCount = 0;
					}
				}
			}
			//每个帮助信息在开始绘制后的两秒钟内，屏蔽用户的点击。
			if (mTwoSecondsDelay == 0) mTwoSecondsDelay = Time.realtimeSinceStartup;
			// mTwoSecondsDelay is put back to 0 by the dismiss delegates, so each new hint gets
			// its own two-second gate.
			if (Time.realtimeSinceStartup - mTwoSecondsDelay >= 2) {
				mHelpShowFinished = true;
			}
		}
		
		// Outside level 1 hints are only scheduled once failures reach 3, which in this chain can
		// only trigger the bomb tip.
		if (GameState.sCurrentLevel != 1 && GameState.sContinuousFailedTime < 3) return;  
		
		// Returning here also keeps mDelayHelpTime from counting while a hint or pause is up.
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING || GameState.sIsPaused || GameState.sIsShowHelp) return;
		
		mDelayHelpTime += Time.deltaTime;
		
		// The thresholds add up from the reset, and sNextHelp only advances when a step is
		// dismissed. So the shoot hint can appear after 3 s and the map hint once the total passes
		// 7 s.
		if (GameState.sNextHelp == 1 && mDelayHelpTime > 3) {
			ShowHelp(Constants.SHOW_SHOOT_HELP);
		} else if (GameState.sNextHelp == 2 && mDelayHelpTime > 7) {
			ShowHelp(Constants.SHOW_SHOW_MAP_HELP);
		} else if (GameState.sContinuousFailedTime == 3 && mDelayHelpTime > 15) {
			// ShowHelp accepts the tip while the count is exactly 3, and the increment to 4 stops
			// the branch from firing again. The share delegate sets the count back to 0 on
			// dismissal.
			ShowHelp(Constants.SHOW_TIP_OF_BOMB);
			GameState.sContinuousFailedTime ++;
		} else if (GameState.sNextHelp == 3 && mDelayHelpTime > 25) {
			ShowHelp(Constants.SHOW_AIR_FORCE_ASSISTANCE_HELP);
		} else if (GameState.sNextHelp == 4 && mDelayHelpTime > 35) {
			ShowHelp(Constants.SHOW_SHOOT_MONSTER_HEAD);
		}
	}
	
	/// <summary>
	/// Expected to be called at the start of each round, so the delays above count from there.
	/// </summary>
	public virtual void ResetDelayHelpTime() {
		//如果是第一关则在每局开始将该标志置为1
		if (GameState.sCurrentLevel == 1) GameState.sNextHelp = 1;
		mDelayHelpTime = 0;
	}
	
	public virtual void DrawHelp() {
		// For tutorial steps the drawing follows GameState.sNextHelp, not mIndex; sNextHelp 5
		// draws the boss charge hint.
		if (mIndex <= 5) {
			if (GameState.sNextHelp == 1) DrawShootHelp();
			else if (GameState.sNextHelp == 2) DrawShowMapHelp();
			else if (GameState.sNextHelp == 3) DrawAirForceAssistanceHelp(); 
			else if (GameState.sNextHelp == 4) DrawShootMonsterHeadHelp();
			else if (GameState.sNextHelp == 5) DrawChargeHelp();
		} else if (mIndex == Constants.SHOW_EQUIP_GUN_HELP) DrawEquipGunHelp();
		else if (mIndex == Constants.SHOW_GUN_TIME_HELP) DrawGunTimeHelp();
		else if (mIndex == Constants.SHOW_QUICKLY_MONSTER) DrawQuicklyMonsterHelp();
		else if (mIndex == Constants.SHOW_TIP_OF_BOMB) DrawTipOfBomb();
	}
	
	public virtual void DrawShootHelp() {
		// Blank strings and zero rects fill the unused third and fourth slots. The arrows and the
		// moving thumb are drawn on top of the text panel.
		DrawHelpText (mHelpBg, mShootBgRect, mShootString0, mShootString0Rect, mShootString1, mShootString1Rect, "", new Rect(0,0,0,0), "", new Rect(0,0,0,0));
		GUI.DrawTexture(mLeftRect, mLeft.texture);
		GUI.DrawTexture(mRightRect, mLeft.texture);
		GUI.DrawTexture(mUpRect, mUp.texture);
		GUI.DrawTexture(mDownRect, mUp.texture);
		GUI.DrawTexture(mThumbRect, mThumb.texture);
	}
	
	public virtual void DrawAirForceAssistanceHelp() {
		DrawHelpText (mHelpBgLeftUp, mAirForceAssistanceBgRect, mAirSupportString0, mAirSupportString0Rect, mAirSupportString1, mAirSupportString1Rect, mAirSupportString2, mAirSupportString2Rect, "", new Rect(0,0,0,0));
	}
	
	public virtual void DrawShootMonsterHeadHelp() {
		DrawHelpText (mHelpBg, mEquipGunBgRect, mShootMonsterHeadString0, mShootMonsterHeadString0Rect, mShootMonsterHeadString1, mShootMonsterHeadString1Rect, mShootMonsterHeadString2, mShootMonsterHeadString2Rect, "", new Rect(0,0,0,0));
	}
	
	public virtual void DrawShowMapHelp() {
		DrawHelpText (mHelpBgLeftUp, mShowMapBgRect, mShowMapString0, mShowMapString0Rect, mShowMapString1, mShowMapString1Rect, mShowMapString2, mShowMapString2Rect, "", new Rect(0,0,0,0));
	}
	
	public virtual void DrawEquipGunHelp() {
		// Reuses the centred head-shot panel and its text rects, plus the fourth-line rect, which
		// only this hint fills.
		DrawHelpText (mHelpBg, mEquipGunBgRect, mEquiGunString0, mShootMonsterHeadString0Rect, mEquiGunString1, mShootMonsterHeadString1Rect, mEquiGunString2, mShootMonsterHeadString2Rect, mEquiGunString3, mEquiGunString3Rect);
	}
	
	public virtual void DrawGunTimeHelp() {
		DrawHelpText (mHelpBgLeftUp, mGunTimeBgRect, mGunTimeString0, mGunTimeString0Rect, mGunTimeString1, mGunTimeString1Rect, mGunTimeString2, mGunTimeString2Rect, "", new Rect(0,0,0,0));
	}

	public virtual void DrawQuicklyMonsterHelp() {
		// Same layout as the head-shot hint, with rampage text.
		DrawHelpText (mHelpBg, mEquipGunBgRect, mQuicklyMonsterString0, mShootMonsterHeadString0Rect, mQuicklyMonsterString1, mShootMonsterHeadString1Rect, mQuicklyMonsterString2, mShootMonsterHeadString2Rect, "", new Rect(0,0,0,0));
	}

	public virtual void DrawTipOfBomb() {
		// Reuses the air-support corner panel and its text rects.
		DrawHelpText (mHelpBgLeftUp, mAirForceAssistanceBgRect, mTipOfBombString0, mAirSupportString0Rect, mTipOfBombString1, mAirSupportString1Rect, mTipOfBombString2, mAirSupportString2Rect, "", new Rect(0,0,0,0));
	}
	
	public virtual void DrawChargeHelp() {
		DrawHelpText (mHelpBgLeftUp, mChargeBgRect, mChargeString0, mChargeString0Rect, mChargeString1, mChargeString1Rect, mChargeString2, mChargeString2Rect, "", new Rect(0,0,0,0));
	}
	
	/// <summary>
	/// Once the two-second gate has passed, every touch phase is reported as handled while a hint
	/// is up; only Ended dismisses it. Before the gate it returns false.
	/// </summary>
	public virtual bool OnClick(Vector2 position, int touchPhase) {
		if (GameState.sIsShowHelp && mHelpShowFinished) {
			if (touchPhase == (int)TouchPhase.Began) return true; // began
			else if (touchPhase == (int)TouchPhase.Ended) { // touch end
				// Tutorial steps advance sNextHelp; one-time topics set their shown flag or reset
				// the failure count instead.
				if (mIndex <= 5) mContinueClickFunc();
				else if (mIndex == Constants.SHOW_EQUIP_GUN_HELP || mIndex == Constants.SHOW_GUN_TIME_HELP
					|| mIndex == Constants.SHOW_QUICKLY_MONSTER || mIndex == Constants.SHOW_TIP_OF_BOMB) mHelpShareClickFunc();
			}
			return true;
		}
		return false;
	}
	
	public virtual void myGUI() {
		// Skipping input and other events keeps the text timer from being stepped by events other
		// than layout and repaint.
		if (Event.current.type != EventType.Repaint && Event.current.type != EventType.Layout) {
			return;
		} 
		
		if (GameState.sIsShowHelp) {
			DrawHelp();
			//显示字现在手动显示
			if (mTextDrawStartTime == 0) {
				mTextDrawStartTime = Time.realtimeSinceStartup;
				mTextCount = 0;
			}
			
			// One more character is revealed every 0.042 s of real time, about 24 per second,
			// whatever the frame rate is.
			if (Time.realtimeSinceStartup - mTextDrawStartTime >= 0.042f) {
				mTextDrawStartTime = Time.realtimeSinceStartup;
				mTextCount ++;
			}
		}
	}
	
	/// <summary>
	/// mTextCount runs across the title and the lines in order. Each branch draws the strings
	/// already finished in full and cuts the current one with Substring at mTextCount minus the
	/// lengths before it. For example, with title "Fire" (4 characters) and a count of 6, the whole
	/// title shows plus the first two characters of line one. The title goes through the Name
	/// matrix in yellow and the lines through the body matrix in white. Each matrix change is
	/// undone afterwards, but the colour and font are left set on the shared GUI.skin label.
	/// </summary>
	public virtual void DrawHelpText(GUITexture helpBg, Rect helpBgRect, string name, Rect nameRect, string first, Rect firstRect,
	                         string second, Rect secondRect, string third, Rect thirdRect) {
		GUI.DrawTexture(helpBgRect, helpBg.texture);
		if (mTextCount <= name.Length) {
			Matrix4x4 matrixTemp = GUI.matrix;
			GUI.matrix = mTransformMatrixName;
			GUI.skin.label.normal.textColor = new Color(255, 222, 0, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(nameRect, name.Substring(0, mTextCount));
			GUI.matrix = matrixTemp;
		} else if (mTextCount <= name.Length + first.Length) {
			//先画标识 然后画第一行
			Matrix4x4 matrixTemp = GUI.matrix;
			GUI.matrix = mTransformMatrixName;
			GUI.skin.label.normal.textColor = new Color(255, 222, 0, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(nameRect, name);
			GUI.matrix = matrixTemp;
			
			Matrix4x4 matrixTemp1 = GUI.matrix;
			GUI.matrix = mTransformMatrix;
			GUI.skin.label.normal.textColor = new Color(255, 255, 255, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(firstRect, first.Substring(0, mTextCount - name.Length));
			GUI.matrix = matrixTemp1;
		} else if (second != "" && mTextCount <= name.Length + first.Length + second.Length) { 
			//画标识 第一行 第二行
			Matrix4x4 matrixTemp = GUI.matrix;
			GUI.matrix = mTransformMatrixName;
			GUI.skin.label.normal.textColor = new Color(255, 222, 0, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(nameRect, name);
			GUI.matrix = matrixTemp;
			
			Matrix4x4 matrixTemp1 = GUI.matrix;
			GUI.matrix = mTransformMatrix;
			GUI.skin.label.normal.textColor = new Color(255, 255, 255, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(firstRect, first);
			
			GUI.skin.label.normal.textColor = new Color(255, 255, 255, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(secondRect, second.Substring(0, mTextCount - name.Length - first.Length));
			GUI.matrix = matrixTemp1;
		} else if (third != "" && mTextCount <= name.Length + first.Length + second.Length + third.Length) {
			//画标识 第一行 第二行 第三行
			Matrix4x4 matrixTemp = GUI.matrix;
			GUI.matrix = mTransformMatrixName;
			GUI.skin.label.normal.textColor = new Color(255, 222, 0, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(nameRect, name);
			GUI.matrix = matrixTemp;
			
			Matrix4x4 matrixTemp1 = GUI.matrix;
			GUI.matrix = mTransformMatrix;
			GUI.skin.label.normal.textColor = new Color(255, 255, 255, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(firstRect, first);
			GUI.skin.label.normal.textColor = new Color(255, 255, 255, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(secondRect, second);
			
			GUI.skin.label.normal.textColor = new Color(255, 255, 255, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(thirdRect, third.Substring(0, mTextCount - name.Length - first.Length - second.Length));
			GUI.matrix = matrixTemp1;
		} else {
			Matrix4x4 matrixTemp = GUI.matrix;
			GUI.matrix = mTransformMatrixName;
			GUI.skin.label.normal.textColor = new Color(255, 222, 0, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(nameRect, name);
			GUI.matrix = matrixTemp;
			
			Matrix4x4 matrixTemp1 = GUI.matrix;
			GUI.matrix = mTransformMatrix;
			GUI.skin.label.normal.textColor = new Color(255, 255, 255, 1);
			GUI.skin.label.font = mFont;
			GUI.Label(firstRect, first);
			if (second != "") {
				GUI.skin.label.normal.textColor = new Color(255, 255, 255, 1);
				GUI.skin.label.font = mFont;
				GUI.Label(secondRect, second);
			}
			
			if (third != "") {
				GUI.skin.label.normal.textColor = new Color(255, 255, 255, 1);
				GUI.skin.label.font = mFont;
				GUI.Label(thirdRect, third);
			}
			GUI.matrix = matrixTemp1;
		}
	}
	
	/// <summary>
	/// Builds the two dismiss delegates that OnClick calls. Both restart time, clear the hint and
	/// pause flags, and reset the gate and typing timers. They turn the GUI controller object off
	/// again except when running in the Windows editor.
	/// </summary>
	public HelpShower() {
		mContinueClickFunc = delegate() {
			Time.timeScale = 1;
			GameState.sIsShowHelp = false;
			GameState.sIsPaused = false;
			mHelpShowFinished = false;
			mTwoSecondsDelay = 0;
			mTextDrawStartTime = 0;
			// Moving to the next tutorial step is what lets Update and DrawHelp move on to the
			// next hint.
			GameState.sNextHelp ++;
			if (Application.platform != RuntimePlatform.WindowsEditor) GameState.sOnGUIController.SetActiveRecursively(false);
		};
		
		mHelpShareClickFunc = delegate() {
			Time.timeScale = 1;
			GameState.sIsShowHelp = false;
			GameState.sIsPaused = false;
			mHelpShowFinished = false;
			mTwoSecondsDelay = 0;
			mTextDrawStartTime = 0;
			// Marks the one-time topic as shown so ShowHelp refuses it from now on. For the bomb
			// tip it resets the failure count, so three more failures in a row are needed before
			// it shows again.
			if (mIndex == Constants.SHOW_EQUIP_GUN_HELP) GameState.sHasShowEquipGunHelp = 1;
			else if (mIndex == Constants.SHOW_GUN_TIME_HELP) GameState.sHasShowGunTimeHelp = 1;
			else if (mIndex == Constants.SHOW_QUICKLY_MONSTER) GameState.sHasShowQuicklyMonsterHelp = 1;
			else if (mIndex == Constants.SHOW_TIP_OF_BOMB) GameState.sContinuousFailedTime = 0;
			if (Application.platform != RuntimePlatform.WindowsEditor) GameState.sOnGUIController.SetActiveRecursively(false);
		};
	}
}
