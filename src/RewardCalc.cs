/*
 * Shows the end-of-level settlement panel, counts the kill, life and stage bonuses into a running
 * total, and advances to the next level on a tap. Init must run first: it builds the screen rects
 * from an 800x480 reference layout and creates the number drawers. SetCanDrawSettleMent then
 * captures the level results. Update waits out a short delay, after which myOnGUI drains the
 * bonuses into the total on each repaint, credits money and crystals, and sets the finished flag.
 * Once finished, Update pulses the prompt's alpha, and OnClick saves and loads the next level
 * after a touch that begins and then ends.
 */
using UnityEngine;

/// <summary>
/// 结算界面
/// </summary>
[System.Serializable]
public class RewardCalc : MonoBehaviour {
	/// <summary>
	/// Each public GUITexture is used only for its texture and its pixelInset size. Init reads the
	/// sizes to build the rects, and the draw methods read the textures.
	/// </summary>
	public GUITexture mBlackBack;
	
	public GUITexture mCoin;
	public GUITexture mKillBonusGUITexture;
	public GUITexture mKills;
	public GUITexture mLifeBonusGUITexture;
	public GUITexture mLife;
	public GUITexture mStageBonusGUITexture;
	public GUITexture mSettleMentUp;
	public GUITexture mSettleMentLeft;
	public GUITexture mSettleMentFilled;
	public GUITexture mSettleMentLine;
	public GUITexture mTotal;
	public GUITexture mTouch;
	public GUITexture mVictory;
	public GUITexture mVictoryNum;
	public GUITexture mCrystal;
	
	/// <summary>
	/// Only Init assigns these rects, so they keep the screen size seen at that call.
	/// </summary>
	private Rect mBlackBackRect;
	
	private Rect mKillBonusCoinRect;
	private Rect mLifeBonusCoinRect;
	private Rect mStageBonusCoinRect;
	private Rect mTotalCoinRect;
	
	private Rect mKillBonusRect;
	private Rect mKillsRect;
	private Rect mLifeBonusRect;
	private Rect mLifeRect;
	private Rect mPercentRect;
	private Rect mStageBonusRect;
	private Rect mSettleMentUpRect;
	private Rect mSettleMentDownRect;
	private Rect mSettleMentLeftRect;
	private Rect mSettleMentRightRect;
	private Rect mSettleMentFilledRect;
	private Rect mSettleMentLineRect;
	private Rect mTotalRect;
	private Rect mTouchRect;
	private Rect mVictoryRect;
	private Rect mVictoryNumRect;
	private Rect mCrystalRect;
	
	private Rect mCrystalNumRect;
	private Rect mKillsNumRect;
	private Rect mLifeNumRect;
	private Rect mKillBonusNumRect;
	private Rect mLifeBonusNumRect;
	private Rect mStageBonusNumRect;
	private Rect mTotalNumRect;
	
	private PicNumShower mLevelNumPicNumShower;
	/// <summary>
	/// Digit drawers, one per displayed number, all created in Init with the mVictoryNum digit
	/// texture.
	/// </summary>
	private PicNumShower mKillsNumShower;
	private PicNumShower mLifeNumShower;
	private PicNumShower mKillBonusNumShower;
	private PicNumShower mLifeBonusNumShower;
	private PicNumShower mStageBonusNumShower;
	private PicNumShower mTotalNumShower;
	
	private PicNumShower mCrystalNumShower;

	
	/// <summary>
	/// Horizontal and vertical factors from the 800x480 reference; on a 1600x960 screen both are 2.
	/// </summary>
	private float mScale;
	private float mScaleHeight;
	
	/// <summary>
	/// mCanDrawRewardCalc turns the panel on. mCanChangeDelay lets Update run the start delay.
	/// mCanCalculate switches myOnGUI from static numbers to counting. mDisplayFinished marks
	/// counting as done. mCanSetCalcTime makes SetCalcTime run once per count.
	/// </summary>
	private bool mCanDrawRewardCalc;
	private bool mCanCalculate;
	private bool mDisplayFinished;
	private bool mCanChangeDelay;
	private bool mCanSetCalcTime = true;
	
	private bool mTransparencyIncrease = true;
	
	private bool mTouchPhaseIsBegin;
	
	/// <summary>
	/// Alpha of the tap prompt, which Update pulses between 0.3 and 1 after counting ends;
	/// mDelayTransparency times each 0.1 step.
	/// </summary>
	private float mTransparency = 0.3f;
	private float mDelayTransparency;
	/// <summary>
	/// mDelay accumulates seconds since the panel opened; an mLastUpdateTime of 0 means no
	/// timestamp has been taken yet.
	/// </summary>
	private float mDelay;
	private float mLastUpdateTime;
	
	/// <summary>
	/// The amount moved from each bonus into the total per repaint, recomputed by SetCalcTime; the
	/// minimum of 1 guarantees that counting ends.
	/// </summary>
	private int mMinusBaseLife = 1;
	private int mMinusBaseKill = 1;
	private int mMinusBaseStage = 1;
	
	/// <summary>
	/// Results captured by SetCanDrawSettleMent; while counting runs, the three bonuses shrink to
	/// zero and mTotalReward grows.
	/// </summary>
	private int mKilledMonsterNum;
	private float mPlayerLeftBlood;
	private float mPlayerMaxBlood;
	private float mPlayerLeftBloodPercent;
	private int mKillBonus;
	private int mLifeBonus;
	private int mStageBonus;
	private int mTotalReward;
	private int mCrystalNum;
	
	/// <summary>
	/// Full panel height: the top strip, the side strip and the bottom strip, which reuses the top
	/// strip's height.
	/// </summary>
	private float mSettleMentBgHeight;
	
	/// <summary>
	/// Builds every rect from the textures' pixelInset sizes scaled to the screen, and must run
	/// before the draw methods, which use these rects and the number drawers directly.
	/// </summary>
	public void Init()
	{
		// Screen.width and Screen.height are ints, so the factors need the 1f. The later
		// Screen.width / 2 and Screen.height / 9 are integer divisions and truncate; for example,
		// 1000 / 9 gives 111.
		mScale = Screen.width * 1f / 800;
		mScaleHeight = Screen.height * 1f / 480;
		
		mSettleMentBgHeight = mSettleMentUp.pixelInset.height * mScaleHeight * 2 + mSettleMentLeft.pixelInset.height * mScaleHeight;
		
		mBlackBackRect = new Rect(0, 0, Screen.width, Screen.height);
		// The panel is built from strips, centred horizontally, with its top one ninth of the way
		// down the screen; on a 960-pixel-high screen that is 960 / 9 = 106.
		mSettleMentUpRect = new Rect((Screen.width - mSettleMentUp.pixelInset.width * mScale) / 2, 
				Screen.height / 9, 
				mSettleMentUp.pixelInset.width * mScale, 
				mSettleMentUp.pixelInset.height * mScaleHeight);
		mSettleMentLeftRect = new Rect((Screen.width - mSettleMentUp.pixelInset.width * mScale) / 2,
				Screen.height / 9 + mSettleMentUp.pixelInset.height * mScaleHeight,
				mSettleMentLeft.pixelInset.width * mScale,
				mSettleMentLeft.pixelInset.height * mScaleHeight);
		// The bottom strip reuses the top texture with a negative height, so it is drawn flipped,
		// reaching upward from the panel's lower edge.
		mSettleMentDownRect = new Rect((Screen.width - mSettleMentUp.pixelInset.width * mScale) / 2,
				Screen.height / 9 + mSettleMentUp.pixelInset.height * mScaleHeight * 2 + mSettleMentLeft.pixelInset.height * mScaleHeight,
				mSettleMentUp.pixelInset.width * mScale,
				-mSettleMentUp.pixelInset.height * mScaleHeight);
		// The right side reuses the left texture with a negative width, so it is mirrored and
		// reaches leftward from one scaled pixel inside the panel's right edge.
		mSettleMentRightRect = new Rect((Screen.width - mSettleMentUp.pixelInset.width * mScale) / 2 + mSettleMentUp.pixelInset.width * mScale - 1 * mScale,
				Screen.height / 9 + mSettleMentUp.pixelInset.height * mScaleHeight,
				-mSettleMentLeft.pixelInset.width * mScale,
				mSettleMentLeft.pixelInset.height * mScaleHeight);
		// The centre fill spans the gap between the two side strips; subtracting 1 * mScale
		// matches the right strip's inset.
		mSettleMentFilledRect = new Rect((Screen.width - mSettleMentUp.pixelInset.width * mScale) / 2 + mSettleMentLeft.pixelInset.width * mScale,
				Screen.height / 9 + mSettleMentUp.pixelInset.height * mScaleHeight,
				mSettleMentUp.pixelInset.width * mScale - mSettleMentLeft.pixelInset.width * mScale * 2 - 1 * mScale,
				mSettleMentLeft.pixelInset.height * mScaleHeight);
		// Rows sit at fixed fractions of mSettleMentBgHeight, so the layout follows the panel
		// height; this line sits 6.5/8.3 of the way down.
		mSettleMentLineRect = new Rect((Screen.width - mSettleMentLine.pixelInset.width * mScale) / 2, 
				Screen.height / 9 + mSettleMentBgHeight / 8.3f * 6.5f, 
				mSettleMentLine.pixelInset.width * mScale, 
				mSettleMentLine.pixelInset.height * mScaleHeight);
		// The title's height is scaled by mScale rather than mScaleHeight, so it keeps its aspect
		// ratio, as do the row labels below.
		mVictoryRect = new Rect((Screen.width - mVictory.pixelInset.width * mScale) / 2, 
				Screen.height / 9 + mSettleMentBgHeight / 30 * 1.8f, 
				mVictory.pixelInset.width * mScale, 
				mVictory.pixelInset.height * mScale);
		
		// Each label ends at the screen centre, so labels of different widths line up on the
		// centre line.
		mKillsRect = new Rect(Screen.width / 2 - mKills.pixelInset.width * mScale, 
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 1.9f, 
				mKills.pixelInset.width * mScale, 
				mKills.pixelInset.height * mScale);
		mLifeRect = new Rect(Screen.width / 2 - mLife.pixelInset.width * mScale,
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 2.8f, 
				mLife.pixelInset.width * mScale, 
				mLife.pixelInset.height * mScale);
		mKillBonusRect = new Rect(Screen.width / 2 - mKillBonusGUITexture.pixelInset.width * mScale, 
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 3.62f, 
				mKillBonusGUITexture.pixelInset.width * mScale, 
				mKillBonusGUITexture.pixelInset.height * mScale);
		mLifeBonusRect = new Rect(Screen.width / 2 - mLifeBonusGUITexture.pixelInset.width * mScale, 
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 4.6f, 
				mLifeBonusGUITexture.pixelInset.width * mScale, 
				mLifeBonusGUITexture.pixelInset.height * mScale);
		mStageBonusRect = new Rect(Screen.width / 2 - mStageBonusGUITexture.pixelInset.width * mScale, 
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 5.5f, 
				mStageBonusGUITexture.pixelInset.width * mScale, 
				mStageBonusGUITexture.pixelInset.height * mScale);
		// Unlike the other labels, the total label's height uses mScaleHeight. Its row, at 25/30
		// of the panel, is shared by the total coin, the total number and the crystal.
		mTotalRect = new Rect(Screen.width / 2 - mTotal.pixelInset.width * mScale,
				Screen.height / 9 + mSettleMentBgHeight / 30 * 25, 
				mTotal.pixelInset.width * mScale, 
				mTotal.pixelInset.height * mScaleHeight);
		// Coins start a quarter of a coin width right of centre and sit one scaled pixel below
		// their label rows.
		mKillBonusCoinRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 4,
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 3.62f + 1 * mScale, 
				mCoin.pixelInset.width * mScale, 
				mCoin.pixelInset.height * mScale);
		mLifeBonusCoinRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 4,
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 4.6f + 1 * mScale,
				mCoin.pixelInset.width * mScale,
				mCoin.pixelInset.height * mScale);
		mStageBonusCoinRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 4, 
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 5.5f + 1 * mScale, 
				mCoin.pixelInset.width * mScale, 
				mCoin.pixelInset.height * mScale);
		mTotalCoinRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 4, 
				Screen.height / 9 + mSettleMentBgHeight / 30 * 25, 
				mCoin.pixelInset.width * mScale, 
				mCoin.pixelInset.height * mScale);
		mTouchRect = new Rect((Screen.width - mTouch.pixelInset.width * mScale) / 2, 
				Screen.height / 9 + mSettleMentBgHeight + mSettleMentBgHeight / 100, 
				mTouch.pixelInset.width * mScale, 
				mTouch.pixelInset.height * mScale);
		
		//num rect init
		mKillsNumRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 2, 
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 1.9f + (mCoin.pixelInset.height * mScale - mVictoryNum.pixelInset.height * mScale) / 2, 
				mVictoryNum.pixelInset.width * mScale, 
				mVictoryNum.pixelInset.height * mScale);
		// Each number is centred vertically on a coin-height row by adding half the height
		// difference between coin and digit. The kills and life rows have no coin, so their
		// numbers start half a coin width right of centre; bonus and total numbers start a further
		// coin width right, past the coin.
		mLifeNumRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 2,
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 2.8f + (mCoin.pixelInset.height * mScale - mVictoryNum.pixelInset.height * mScale) / 2,
				mVictoryNum.pixelInset.width * mScale, 
				mVictoryNum.pixelInset.height * mScale);
		mKillBonusNumRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 2 + mCoin.pixelInset.width * mScale,
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 3.62f + (mCoin.pixelInset.height * mScale - mVictoryNum.pixelInset.height * mScale) / 2,
				mVictoryNum.pixelInset.width * mScale,
				mVictoryNum.pixelInset.height * mScale);
		mLifeBonusNumRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 2 + mCoin.pixelInset.width * mScale, 
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 4.6f + (mCoin.pixelInset.height * mScale - mVictoryNum.pixelInset.height * mScale) / 2, 
				mVictoryNum.pixelInset.width * mScale,
				mVictoryNum.pixelInset.height * mScale);
		mStageBonusNumRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 2 + mCoin.pixelInset.width * mScale,
				Screen.height / 9 + mSettleMentBgHeight / 8.22f * 5.5f + (mCoin.pixelInset.height * mScale - mVictoryNum.pixelInset.height * mScale) / 2,
				mVictoryNum.pixelInset.width * mScale,
				mVictoryNum.pixelInset.height * mScale);
		mTotalNumRect = new Rect(Screen.width / 2 + mCoin.pixelInset.width * mScale / 2 + mCoin.pixelInset.width * mScale,
				Screen.height / 9 + mSettleMentBgHeight / 30 * 25 + (mCoin.pixelInset.height * mScale - mVictoryNum.pixelInset.height * mScale) / 2,
				mVictoryNum.pixelInset.width * mScale, 
				mVictoryNum.pixelInset.height * mScale);
		// The crystal icon sits at 9.8/13.7 of the panel width on the total row, and its number
		// starts 1.5 icon widths further right.
		mCrystalRect = new Rect((Screen.width - mSettleMentUp.pixelInset.width * mScale) / 2 + mSettleMentUp.pixelInset.width * mScale / 13.7f * 9.8f,
				Screen.height / 9 + mSettleMentBgHeight / 30 * 25,
				mCrystal.pixelInset.width * mScale,
				mCrystal.pixelInset.height * mScale);
		
		mCrystalNumRect = new Rect((Screen.width - mSettleMentUp.pixelInset.width * mScale) / 2 + mSettleMentUp.pixelInset.width * mScale / 13.7f * 9.8f + mCrystal.pixelInset.width * mScale * 1.5f,
				Screen.height / 9 + mSettleMentBgHeight / 30 * 25 + (mCrystal.pixelInset.height * mScale - mVictoryNum.pixelInset.height * mScale) / 2,
				mVictoryNum.pixelInset.width * mScale, 
				mVictoryNum.pixelInset.height * mScale);
				
		// number shower init
		mKillsNumShower = new PicNumShower(mKillsNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mVictoryNum);
		// Each drawer is bound to its rect here, so DrawNumber later needs only the value.
		mLifeNumShower = new PicNumShower(mLifeNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mVictoryNum);
		mKillBonusNumShower = new PicNumShower(mKillBonusNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mVictoryNum);
		mLifeBonusNumShower = new PicNumShower(mLifeBonusNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mVictoryNum);
		mStageBonusNumShower = new PicNumShower(mStageBonusNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mVictoryNum);
		mTotalNumShower = new PicNumShower(mTotalNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mVictoryNum);
		mCrystalNumShower = new PicNumShower(mCrystalNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mVictoryNum);
	}
	
	public void Update()
	{
		// Runs only while the settlement UI is current, so the delay and the pulse are frozen at
		// other times.
		if(GameState.sCurrentUI != Constants.CURRENT_UI_REWARD_CALC)
		{
			return;
		}
		
		if(mCanDrawRewardCalc && mCanChangeDelay)
		{
			// The first frame only stamps the time, so time spent before the panel opened never
			// counts toward mDelay.
			if(mLastUpdateTime == 0)
			{
				mLastUpdateTime = Time.time;
			}
			else
			{
				mDelay += Time.time - mLastUpdateTime;
				mLastUpdateTime = Time.time;
			}
			// Input is ignored for the first second, so an ongoing touch cannot skip the wait at
			// once. After that, a touch or Fire1 starts counting early, and past 2.5 seconds
			// counting starts anyway. Both paths stop further delay updates and zero mDelay for
			// the next settlement.
			if(mDelay > 1)
			{
				//2.5f is the delay time before drawing reward number
				if(mDelay > 2.5f)
				{
					mCanCalculate = true;
					mCanChangeDelay = false;
					mDelay = 0;
				}
				if(Input.touchCount > 0 || Input.GetButtonDown("Fire1"))
				{
					mCanCalculate = true;
					mCanChangeDelay = false;
					mDelay = 0;
				}
			}
		}
		
		if(mDisplayFinished)
		{
			// Pulses the prompt: every 0.08 seconds the alpha moves by 0.1, rising from 0.3 until
			// it reaches 1 and then falling back to 0.3, about seven steps each way.
			if(mTransparencyIncrease)
			{
				mDelayTransparency += Time.deltaTime;
				if(mDelayTransparency > 0.08f)
				{
					mTransparency += 0.1f;
					mDelayTransparency = 0;
				}
				if(mTransparency >= 1)
				{
					mTransparencyIncrease = false;
					mDelayTransparency = 0;
				}
			}
			else
			{
				mDelayTransparency += Time.deltaTime;
				if(mDelayTransparency > 0.08f)
				{
					mTransparency -= 0.1f;
					mDelayTransparency = 0;
				}
				if(mTransparency <= 0.3f)
				{
					mTransparencyIncrease = true;
					mDelayTransparency = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns true only for a Began touch once counting is done, and false otherwise, including
	/// for the Ended touch that advances the level.
	/// </summary>
	public bool OnClick(Vector2 position, int touchPhase)
	{
		if(GameState.sCurrentUI != Constants.CURRENT_UI_REWARD_CALC)
		{
			return false;
		}
		
		if(mDisplayFinished)
		{
			// An Ended touch acts only after a Began seen here, so a touch that started before
			// counting finished cannot advance the level.
			if(touchPhase == (int)TouchPhase.Began)
			{
				mTouchPhaseIsBegin = true;
				return true;
			}
			if(touchPhase == (int)TouchPhase.Ended && mTouchPhaseIsBegin)
			{
				// The level is incremented before the save and before the scene lookup, so both
				// use the next level's number.
				GameState.sCurrentLevel ++;
				StateSaverLoader.SaveState();
				
				//Load next level
				string NextLevelSceneName = StateSaverLoader.CalcSceneToLoad(GameState.sCurrentLevel);
				int loadingType = StateSaverLoader.CalcLoadingType(GameState.sCurrentLevel);
				((LoadingShower)transform.GetComponent(typeof(LoadingShower))).ShowLoading(NextLevelSceneName, loadingType);
				// Clearing these flags and the timestamp leaves the panel ready for the next
				// SetCanDrawSettleMent.
				mLastUpdateTime = 0;
				mCanDrawRewardCalc = false;
				mDisplayFinished = false;
				mTouchPhaseIsBegin = false;
				GameState.sPlayerRotation.ResetBossSkillEffects();
				CommonFunctions.ResetPlayingUI();
				GameState.sStateSaverLoader.ShowInterstitial();
			}
		}
		return false;
	}

	/// <summary>
	/// Captures the level results and opens the panel. mTotalReward must start at 0 because
	/// counting only ever adds to it.
	/// </summary>
	public void SetCanDrawSettleMent()
	{
		mKilledMonsterNum = 0;
		mPlayerLeftBlood = 0;
		mKillBonus = 0;
		mLifeBonus = 0;
		mStageBonus = 0;
		mTotalReward = 0;
		
		mCanDrawRewardCalc = true;
		mCanChangeDelay = true;
		// Back can close the last screen without the tap that clears these two.
		mDisplayFinished = false;
		mLastUpdateTime = 0;
		mPlayerLeftBlood = GameState.sPlayerDamage.GetPlayerCurrentBlood();
		mPlayerMaxBlood = GameState.sPlayerDamage.GetPlayerMaxBlood();
		// Remaining health as a percentage; for example, 45 of 150 gives 30, which the life row
		// shows truncated to an int.
		mPlayerLeftBloodPercent = mPlayerLeftBlood / mPlayerMaxBlood * 100;
		mKilledMonsterNum = GameState.sTotalKilledMonsters;
		// The global kill counter is cleared after it is read, so the next level counts from zero.
		GameState.sTotalKilledMonsters = 0;
		mKillBonus = CommonFunctions.CalcKillBonus(GameState.sCurrentLevel, mKilledMonsterNum);
		mLifeBonus = (int)(mPlayerLeftBloodPercent);
		// Health at or above 30 percent doubles the bonus. For example, 30 becomes 60.
		if(mPlayerLeftBloodPercent >= 30)
		{
			mLifeBonus *= 2;
		}
		mStageBonus = CommonFunctions.CalcStageBonus(GameState.sCurrentLevel);
		mCrystalNum = CommonFunctions.CalcCrystalNum(GameState.sCurrentLevel);
		// The same 30 percent threshold also adds one crystal.
		if(mPlayerLeftBloodPercent >= 30)
		{
			mCrystalNum ++;
		}
		GameState.sContinuousFailedTime = 0;
	}
	
	/// <summary>
	/// Draws the static panel. GUI.color is a global tint, so it is reset to opaque after the
	/// half-transparent backdrop and after the pulsing prompt; otherwise every later draw would
	/// inherit that alpha.
	/// </summary>
	public void DrawGUITexture()
	{
		GUI.color = new Color(1, 1, 1, 0.5f);
		GUI.DrawTexture(mBlackBackRect, mBlackBack.texture);
		GUI.color = new Color(1, 1, 1, 1);
		GUI.DrawTexture(mSettleMentUpRect, mSettleMentUp.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mSettleMentDownRect, mSettleMentUp.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mSettleMentLeftRect, mSettleMentLeft.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mSettleMentRightRect, mSettleMentLeft.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mSettleMentFilledRect, mSettleMentFilled.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mSettleMentLineRect, mSettleMentLine.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mVictoryRect, mVictory.texture, ScaleMode.StretchToFill);
		
		GUI.DrawTexture(mKillsRect, mKills.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mLifeRect, mLife.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mKillBonusRect, mKillBonusGUITexture.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mLifeBonusRect, mLifeBonusGUITexture.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mStageBonusRect, mStageBonusGUITexture.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mTotalRect, mTotal.texture, ScaleMode.StretchToFill);
		
		GUI.DrawTexture(mKillBonusCoinRect, mCoin.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mLifeBonusCoinRect, mCoin.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mStageBonusCoinRect, mCoin.texture, ScaleMode.StretchToFill);
		GUI.DrawTexture(mTotalCoinRect, mCoin.texture, ScaleMode.StretchToFill);
		// The prompt appears only after counting ends, at the alpha that Update pulses.
		if(mDisplayFinished)
		{
			GUI.color = new Color(1, 1, 1, mTransparency);
			GUI.DrawTexture(mTouchRect, mTouch.texture, ScaleMode.StretchToFill);
			GUI.color = new Color(1, 1, 1, 1);
		}
		//Player Crystal
		GUI.DrawTexture(mCrystalRect, mCrystal.texture, ScaleMode.StretchToFill);
	}
	
	/// <summary>
	/// Draws the numbers without changing them: before counting it shows the full bonuses with a
	/// total of 0, and after counting it shows the zeroed bonuses with the final total.
	/// </summary>
	public void DrawPinNumDisplay()
	{
		mKillsNumShower.DrawNumber(mKilledMonsterNum);
		mLifeNumShower.DrawNumber((int)mPlayerLeftBloodPercent);
		mKillBonusNumShower.DrawNumber(mKillBonus);
		mLifeBonusNumShower.DrawNumber(mLifeBonus);
		mStageBonusNumShower.DrawNumber(mStageBonus);
		mTotalNumShower.DrawNumber(mTotalReward);
		mCrystalNumShower.DrawNumber(mCrystalNum);
	}
	
	/// <summary>
	/// Chooses per-repaint steps so that each bonus drains in about fps * 0.65 repaints. At 60 fps
	/// the divisor is 39, so a life bonus of 120 gets a step of 3 and takes 40 repaints. Any bonus
	/// under 39 is clamped to a step of 1 and takes as many repaints as its value.
	/// </summary>
	public void SetCalcTime()
	{
		int fps = ((FPSDisplay)transform.GetComponent(typeof(FPSDisplay))).GetFPS();
		mMinusBaseLife = (int)(mLifeBonus / (fps * 0.65f));
		if(mMinusBaseLife < 1) mMinusBaseLife = 1;
		
		mMinusBaseKill = (int)(mKillBonus / (fps * 0.65f));
		if(mMinusBaseKill < 1) mMinusBaseKill = 1;
		
		mMinusBaseStage = (int)(mStageBonus / (fps * 0.65f));
		if(mMinusBaseStage < 1) mMinusBaseStage = 1;
		
		// Cleared so the steps are computed and the sound plays once per count;
		// DrawPicNumCalcShower sets it back when counting ends.
		mCanSetCalcTime = false;
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mRewardCalcRecomend, 1);//Play Short sound, when RewardCalc start calculating						
	}
	
	/// <summary>
	/// Runs once per repaint while counting. It moves one step from each bonus into the total, or
	/// the remainder when less than a step is left, so the total ends exactly at the sum of the
	/// three bonuses; a kill bonus of 10 with step 3 goes 7, 4, 1, then 0.
	/// </summary>
	public void DrawPicNumCalcShower()
	{
		if(mKillBonus >= mMinusBaseKill)
		{
			mKillBonus -= mMinusBaseKill;
			mTotalReward += mMinusBaseKill;
		}
		else if(mKillBonus > 0)
		{
			mTotalReward += mKillBonus;
			mKillBonus -= mKillBonus;
		}
		
		if(mLifeBonus >= mMinusBaseLife)
		{
			mLifeBonus -= mMinusBaseLife;
			mTotalReward += mMinusBaseLife;
		}
		else if(mLifeBonus > 0)
		{
			mTotalReward += mLifeBonus;
			mLifeBonus -= mLifeBonus;
		}
		
		if(mStageBonus >= mMinusBaseStage)
		{
			mStageBonus -= mMinusBaseStage;
			mTotalReward += mMinusBaseStage;
		}
		else if(mStageBonus > 0)
		{
			mTotalReward += mStageBonus;
			mStageBonus -= mStageBonus;
		}
		
		mKillsNumShower.DrawNumber(mKilledMonsterNum);
		mLifeNumShower.DrawNumber((int)mPlayerLeftBloodPercent);
		mKillBonusNumShower.DrawNumber(mKillBonus);
		mLifeBonusNumShower.DrawNumber(mLifeBonus);
		mStageBonusNumShower.DrawNumber(mStageBonus);
		mTotalNumShower.DrawNumber(mTotalReward);
		mCrystalNumShower.DrawNumber(mCrystalNum);
		
		// Money and crystals are credited once, when all three bonuses reach zero. Clearing
		// mCanCalculate then switches myOnGUI to DrawPinNumDisplay, so this branch does not run
		// again.
		if(mKillBonus == 0 && mLifeBonus == 0 && mStageBonus == 0)
		{
			GameState.UpdatePlayerMoney(mTotalReward);
			GameState.UpdatePlayerCrystal(mCrystalNum);
			mDisplayFinished = true;
			mCanCalculate = false;
			mCanSetCalcTime = true;
		}
	}
	
	public bool GetDisplayFinished()
	{
		return mDisplayFinished;
	}
	
	public void myOnGUI()
	{
		if(GameState.sCurrentUI != Constants.CURRENT_UI_REWARD_CALC)
		{
			return;
		}
		// Only Repaint events get past this check, so counting advances once per repaint, not once
		// for each layout or input event in the same frame.
		if(Event.current.type != EventType.Repaint)
		{
			return;
		}
		GameState.sStateSaverLoader.ShowADOnBottom(); 
		if(mCanDrawRewardCalc)
		{
			DrawGUITexture();
			if(mCanCalculate)
			{
				// SetCalcTime runs on the first counting repaint, before any step is taken.
				if(mCanSetCalcTime)
				{
					SetCalcTime();
				}
				DrawPicNumCalcShower();
			}
			else
			{
				DrawPinNumDisplay();
			}
		}
	}
	
	void Main() {}
	
} // RewardCalc
