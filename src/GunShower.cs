/*
 * Runs the gun upgrade panel, which has five rows: damage, firing rate, super-gun chance,
 * super-gun duration and bullet count, each with an icon, a level readout, a cost and an upgrade
 * button. Init must run before anything else here. It reads the current grades from GameState,
 * caches each row's next cost, lays out every rect from the GUITexture insets against an 800x480
 * reference, builds the buttons and number displays, then sets up text styles and masks capped
 * rows. DrawGunShower draws the panel and OnClick passes touches to the buttons. The button
 * handlers spend money or crystals, raise a GameState grade, recompute the cached cost and save
 * state.
 */
using UnityEngine;

[System.Serializable]
public class GunShower : MonoBehaviour
{
	//---------VARIABLES--------

	#region 变量
	public GUITexture mGun;				//游戏启动时候的枪图片
	/// <summary>
	/// Only the pixelInset width is read, to size the background width.
	/// </summary>
	public GUITexture mItemGunBgDown;	//背景最下面的一张图片
	/// <summary>
	/// Both inset height and width are read: the height becomes the background height, and twice
	/// the width is added to the background width.
	/// </summary>
	public GUITexture mItemGunBgLeft;	//背景侧面的指示标
	public GUITexture mDamage;			//伤害
	public GUITexture mFiringRate;		//射击速度
	public GUITexture mMax;				//升满图片
	public GUITexture mMultipleAttacks;	//多重射击
	public GUITexture mAdvance;			//高级武器
	public GUITexture mTime;			//高级枪持续时间
	public GUITexture mRuteLine;		//评分那条线
	public GUITexture mUpGrade;			//升级按钮
	public GUITexture mUpGradePressed;	//升级按钮按下
	public GUITexture mThreeLine;		//三条间隔线
	public GUITexture mSpend;			//花费标志
	public GUITexture mCoin;			//花费类型标志是钱
	public GUITexture mNum;				//数字
	public GUITexture mCrytical;		//花费类型标志是水晶
	public Font mNameFont;				//字体
	private GUIStyle mNameStyle;		//伤害、命名这种字体样式
	private GUIStyle mGradeStyle;		//你等级的字体样式
	private GUIStyle mGradeJiaHaoStyle; //装备加等级字体样式
	private GUIStyle mCoinNumStyle;		//花费字体样式
	/// <summary>
	/// Positions of the five separator lines, all centred horizontally and spaced down the
	/// background height.
	/// </summary>
	private Rect mFirstLineRect;
	private Rect mSecondLineRect;
	private Rect mThirdLineRect;
	private Rect mFourthLineRect;
	private Rect mFifthLineRect;
	private Rect mDamageRect;			//伤害位置
	private Rect mFiringRateRect;		//射击速度位置
	private Rect mMultipleAttacksRect;	//多重射击位置
	private Rect mAdvanceRect;			//高级枪出现位置
	private Rect mTimeRect;				//高级枪持续时间位
	private Rect mDamageTextRect;		//枪伤害文字位置
	private Rect mDamageGradeRect;		//枪伤害数字位置
	private Rect mGradeJiaHaoRect;		//加上damage的效果符号
	private Rect mGradeJiaHaoNumRect;	//加上damage的效果，加多少
	/// <summary>
	/// Position of the ": value" part when the damage readout is split around a bonus.
	/// </summary>
	private Rect mGradeJiaHaoCurrentRect;
	private Rect mFiringRateTextRect;	//射击速度文字位置
	private Rect mFiringRateGradeRect;	//射击速度加成位置
	/// <summary>
	/// The three firing-rate rects below mirror the three damage bonus rects, at the firing-rate
	/// row height.
	/// </summary>
	private Rect mFiringRateGradeJiaHaoRect;
	private Rect mFiringRateGradeJiaHaoNumRect;
	private Rect mFiringRateGradeJiaHaoCurrentRect;
	private Rect mMultipleAttacksTextRect;	//多重射击文字位置
	private Rect mMultipleAttacksGradeRect;	//多重射击加成位置
	private Rect mAdvanceTextRect;			//高级枪几率提升文字
	private Rect mAdvanceEveryRect;			//高级枪几率提高位置
	private Rect mTimeTextRect;				//高级枪持续时间文字位置
	private Rect mTimeDurationTimeRect;		//高级枪持续时间加成位置
	private Rect mDamageSpendRect;			//花费标志位置
	private Rect mDamageCoinRect;			//花钱标志位置
	private Rect mDamageCoinNumRect;		//花钱数量位置
	private Rect mFiringRateSpendRect;		//花费标志位置
	private Rect mFiringRateCoinRect;		//花钱标志位置
	private Rect mFiringRateCoinNumRect;	//花钱数量位置
	private Rect mMultipleAttacksSpendRect;	//花费标志位置
	private Rect mMultipleAttacksCryticalRect;	//花水晶标志位置
	private Rect mMultipleAttacksCryticalNumRect;	//花水晶数量位置
	private Rect mAdvanceSpendRect;			//花费标志位置
	private Rect mAdvanceCoinRect;			//花钱标志位置
	private Rect mAdvanceCoinNumRect;	//花钱数量位置
	private Rect mTimeSpendRect;			//花费标志位置
	private Rect mTimeCrystalRect;			//花水晶标志位置
	private Rect mTimeCrystalNumRect;			//花水晶数量位置
	private Rect mDamageUpGradeRect;		//伤害升级按钮
	private Rect mFiringRateUpGradeRect;	//射击速度升级按钮
	private Rect mMultipleAttacksUpGradeRect;	//多重攻击升级按钮
	private Rect mAdvGunChanceUpGradeRect;	//高级枪物品升级按钮
	private Rect mTimeUpGradeRect;			//高级枪时间升级按钮
	private ClickableTexture mDamageUpGrade;			//伤害升级按钮
	private ClickableTexture mFiringRateUpGrade;		//射击速度升级按钮
	private ClickableTexture mMultipleAttacksUpGrade;	//多重攻击升级按钮
	private ClickableTexture mAdvGunChanceUpGrade;		//高级枪物品升级按钮
	private ClickableTexture mTimeUpGrade;				//高级枪时间升级按钮
	private PicNumShower mDamageSpendCoinNumPic;		//伤害钱花费数字显示
	private PicNumShower mFiringRateSpendCoinNumPic;	//射击速度钱花费数字显示
	private PicNumShower mMultipleAttacksSpendCrystalNumPic;//多重攻击水晶花费数字显示
	private PicNumShower mAdvanceSpendCoinNumPic;		//高级枪钱花费数字显示
	private PicNumShower mTimeSpendCrystalNumPic;		//高级枪时间水晶花费数字显示
	/// <summary>
	/// These cached costs are zeroed by CheckGrayButtons once a grade reaches its cap, and are what
	/// DrawGunShower shows beside each unmasked button.
	/// </summary>
	private int mDamageSpendCoinNum;			//跳出此菜单时的伤害需要的钱数量
	private int mFiringRateSpendCoinNum;		//跳出此菜单时的射速需要的钱数量
	private int mMultipleAttacksSpendCrystalNum; //跳出此菜单时的多重射击需要的水晶数
	private int mTimeSpendCrystalNum;			//跳出此菜单时的持续时间需要的水晶数
	private int mAdvGunChanceCost;				//花费的钱
	/// <summary>
	/// Stored with a truncating int cast of CommonFunctions.CalcAdvGunTime, while DrawText prints
	/// the uncast value directly.
	/// </summary>
	private int mTimeNum;						//高级枪持续时间
	private float mScaleWidth;		//屏幕横向缩放比例
	private float mScaleHeight;		//屏幕纵向缩放比例
	private float mItemGunBgX;		//背景起始位置
	private float mItemGunBgY;		//背景起始位置
	private float mItemGunBgWidth;	//背景宽度
	private float mItemGunBgHeight;	//背景高度
	/// <summary>
	/// Screen ratio against 800x480, multiplied by 1.288; these set the matrix used for the row
	/// name labels.
	/// </summary>
	private float mXScale, mYScale; //缩放比例
	private int mAdvGunChanceNum;	//高级枪几率数量
	private Matrix4x4 mTransformMatrix;	//根据屏幕的变化展开成矩阵
	/// <summary>
	/// Same screen ratio but multiplied by 1.188; this matrix is used for the level readout labels.
	/// </summary>
	private float mXScaleLv, mYScaleLv;	//缩放比例
	private Matrix4x4 mTransformMatrixLv;	//根据屏幕的变化展开成矩阵

	//改变级别，伤害提高的评分
	private System.Action mDamageUpGradeClicFunc;
	/// <summary>
	/// Handler passed to the damage button in Init. On success it raises the grade, deducts coins,
	/// recomputes the cached cost, re-checks caps, logs the event and saves state. The order
	/// matters: the grade must rise before CalcDamageCost so the new cost is for the following
	/// level. CheckGrayButtons must run after the cost is recomputed so its zeroing of a capped
	/// cost is not overwritten.
	/// </summary>
	internal void OnDamageUpGradeClick()
	{
		// A masked button is at its cap, so the click does nothing, even if the button still
		// reports a hit.
		if (mDamageUpGrade.GetIsMasked())
		{
			return;
		}
		// The player needs at least the cached cost; an exact match is allowed and leaves zero
		// coins.
		if (GameState.sPlayerMoney >= mDamageSpendCoinNum)
		{

			// The purchase sound is played before any state changes.
			GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBuyItem, 1);
			//提高级别
			GameState.sDefaultGunDamageGrade++;
			//减少钱
			GameState.UpdatePlayerMoney(-mDamageSpendCoinNum);
			//calculate the next level's cost and refresh to show it
			mDamageSpendCoinNum = CalcDamageCost(GameState.sDefaultGunDamageGrade);
			//check grey status of buttons
			CheckGrayButtons();
			//log升级事件
			GameState.sStateSaverLoader.logEvent("Upgrade Damage", "GameLevel," + GameState.sCurrentLevel + ";to level," + GameState.sDefaultGunDamageGrade);
			
			//保存状态
			StateSaverLoader.SaveState();
		}
		else
		{
			// When coins are short, nothing is bought and the UI state switches to the shop screen
			// instead.
			GameState.sCurrentUI = Constants.CURRENT_UI_SHOP;
		}
	}

	
	//改变级别，射击速度提高的评分
	private System.Action mFiringRateUpGradeClicFunc;
	/// <summary>
	/// Same flow as the damage handler, using the firing-rate grade, its cost formula and a coin
	/// deduction.
	/// </summary>
	internal void OnFiringRateUpGradeClick()
	{
		if (mFiringRateUpGrade.GetIsMasked())
		{
			return;
		}
		// Coins are compared with the cached firing-rate cost, which CheckGrayButtons zeroes at
		// the cap.
		if (GameState.sPlayerMoney >= mFiringRateSpendCoinNum)
		{
			//play sound
			GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBuyItem, 1);
			
			//提高级别
			GameState.sDefaultGunFiringRateGrade++;
			
			//减少钱
			GameState.UpdatePlayerMoney(-mFiringRateSpendCoinNum);
			
			//calculate the next level's cost and refresh to show it
			mFiringRateSpendCoinNum = CalcFiringRateCost(GameState.sDefaultGunFiringRateGrade);
			
			//check grey status of buttons
			CheckGrayButtons();
			//log升级事件
			GameState.sStateSaverLoader.logEvent("upgrade firing rate", "GameLevel," + GameState.sCurrentLevel + ";to level," + GameState.sDefaultGunFiringRateGrade);
			
			//保存状态
			StateSaverLoader.SaveState();
		}
		else
		{
			// Coins are short, so the UI switches to the shop instead of buying.
			GameState.sCurrentUI = Constants.CURRENT_UI_SHOP;
		}
	}

	
	//改变级别，多重射击评分
	private System.Action mMultipleAttacksUpGradeClicFunc;
	/// <summary>
	/// Same flow as the damage handler, but this row is paid in crystals, not coins.
	/// </summary>
	internal void OnMultipleAttacksUpGradeClick()
	{
		if (mMultipleAttacksUpGrade.GetIsMasked())
		{
			return;
		}
		// Crystals, not coins, are checked against the cached multi-shot cost.
		if (GameState.sPlayerCrystal >= mMultipleAttacksSpendCrystalNum)
		{
			//play sound
			GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBuyItem, 1);
			
			//提高级别
			GameState.sDefaultGunMultiShotGrade++;
			
			//减少钱
			GameState.UpdatePlayerCrystal(-mMultipleAttacksSpendCrystalNum);
			
			//calculate the next level's cost and refresh to show it
			mMultipleAttacksSpendCrystalNum = CalcMultipleAttackCost(GameState.sDefaultGunMultiShotGrade);
			
			//check grey status of buttons
			CheckGrayButtons();
			//log升级事件
			GameState.sStateSaverLoader.logEvent("upgrade multiple attack", "GameLevel," + GameState.sCurrentLevel + ";to level," + GameState.sDefaultGunMultiShotGrade);
			
			//保存状态
			StateSaverLoader.SaveState();
		}
		else
		{
			// Crystals are short, so the UI switches to the shop.
			GameState.sCurrentUI = Constants.CURRENT_UI_SHOP;
		}
	}

	
	//改变级别，高级枪几率提高评分
	private System.Action mAdvGunChanceGradeClickFunc;
	/// <summary>
	/// Coin-paid upgrade. Besides the cost, it also refreshes the cached chance value from the new
	/// grade.
	/// </summary>
	internal void OnAdvGunChanceUpGradeClick()
	{
		// Returns early once the chance grade is capped.
		if (mAdvGunChanceUpGrade.GetIsMasked())
		{
			return;
		}
		// Coins are compared with mAdvGunChanceCost, which follows CalcFallChanceCost.
		if (GameState.sPlayerMoney >= mAdvGunChanceCost)
		{
			//play sound
			GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBuyItem, 1);
			
			//提高级别
			GameState.sAdvGunChanceGrade++;
			
			//减少钱
			GameState.UpdatePlayerMoney(-mAdvGunChanceCost);
			
			//重新计算花费
			mAdvGunChanceCost = CalcFallChanceCost(GameState.sAdvGunChanceGrade);
			
			//重新计算高级枪几率
			mAdvGunChanceNum = (int)CommonFunctions.CalcAdvGunChance(GameState.sAdvGunChanceGrade);
			
			//check grey status of buttons
			CheckGrayButtons();
			//log升级事件
			GameState.sStateSaverLoader.logEvent("upgrade adv gun chance", "GameLevel," + GameState.sCurrentLevel + ";to level," + GameState.sAdvGunChanceGrade);
			
			//保存状态
			StateSaverLoader.SaveState();
		}
		else
		{
			// Coins are short, so the UI switches to the shop.
			GameState.sCurrentUI = Constants.CURRENT_UI_SHOP;
		}
	}

	
	//高级枪持续时间级别，评分提高
	private System.Action mTimeUpGradeClickFunc;
	/// <summary>
	/// Crystal-paid upgrade of the super-gun duration grade. It also refreshes the cached duration
	/// from the new grade.
	/// </summary>
	internal void OnTimeUpGradeClick()
	{
		// Returns early once the duration grade is capped.
		if (mTimeUpGrade.GetIsMasked())
		{
			return;
		}
		// Crystals are compared with the cached duration cost.
		if (GameState.sPlayerCrystal >= mTimeSpendCrystalNum)
		{
			//play sound
			GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBuyItem, 1);
			
			//提高级别
			GameState.sGaojiGunTimeGrade++;
			
			//减少钱
			GameState.UpdatePlayerCrystal(-mTimeSpendCrystalNum);
			
			//calculate the next level's cost and refresh to show it
			mTimeSpendCrystalNum = CalcGunTimeCost(GameState.sGaojiGunTimeGrade);
			
			//重新计算高级枪时间
			mTimeNum = (int)CommonFunctions.CalcAdvGunTime(GameState.sGaojiGunTimeGrade);
			
			//check grey status of buttons
			CheckGrayButtons();
			//log升级事件
			GameState.sStateSaverLoader.logEvent("upgrade adv gun time", "GameLevel," + GameState.sCurrentLevel + ";to level," + GameState.sGaojiGunTimeGrade);
			
			//保存状态
			StateSaverLoader.SaveState();
		}
		else
		{
			// Crystals are short, so the UI switches to the shop.
			GameState.sCurrentUI = Constants.CURRENT_UI_SHOP;
		}
	}

	/// <summary>
	/// Binds each handler to an Action field once, so Init can hand the same delegates to the
	/// ClickableTexture buttons it builds.
	/// </summary>
	public GunShower()
	{
		// Must run before Init; otherwise the buttons would be built with null callbacks.
		mDamageUpGradeClicFunc = OnDamageUpGradeClick;
		mFiringRateUpGradeClicFunc = OnFiringRateUpGradeClick;
		mMultipleAttacksUpGradeClicFunc = OnMultipleAttacksUpGradeClick;
		mAdvGunChanceGradeClickFunc = OnAdvGunChanceUpGradeClick;
		mTimeUpGradeClickFunc = OnTimeUpGradeClick;
	}
	#endregion


	//--------FUNCTIONS---------


	#region
	//计算伤害升级花费
	public virtual int CalcDamageCost(int level)
	{
		// Linear cost: a base price plus 250 per level above 1. For example, level 3 costs
		// GUN_DAMAGE_UPGRADE_PRICE + 500.
		return Constants.GUN_DAMAGE_UPGRADE_PRICE + (level - 1) * 250;
	}

	//计算射击速度升级花费
	public virtual int CalcFiringRateCost(int level)
	{
		// Linear cost: a base price plus 300 per level above 1. For example, level 4 costs
		// GUN_FIRINGRATE_UPGRADE_PRICE + 900.
		return Constants.GUN_FIRINGRATE_UPGRADE_PRICE + (level - 1) * 300;
	}

	//计算高级枪时间升级花费
	public virtual int CalcGunTimeCost(int grade)
	{
		// Crystal cost rising by 10 per grade: grade 1 costs 10 and grade 5 costs 50.
		return 10 + (grade - 1) * 10;
	}

	//计算高级枪几率升级花费
	public virtual int CalcFallChanceCost(int grade)
	{
		// Coin cost rising by 1000 per grade: grade 1 costs 2000 and grade 3 costs 4000.
		return 2000 + (grade - 1) * 1000;
	}

	//计算多重攻击升级花费
	public virtual int CalcMultipleAttackCost(int level)
	{
		// Crystal cost rising by 20 per level: level 1 costs 50 and level 4 costs 110.
		return 50 + (level - 1) * 20;
	}

	//check and set grey status of buttons
	public virtual void CheckGrayButtons()
	{
		//输出限制
		if (GameState.sDefaultGunDamageGrade >= 99)
		{
			// Called at the end of Init and after every successful upgrade. Each row is checked
			// against its cap (damage 99, firing rate 60, bullets 10, duration 26, chance 40). A
			// row at or past its cap has its button masked and its cost zeroed. For example, a
			// damage upgrade from 98 to 99 masks the button, and DrawGunShower then stops drawing
			// that row's cost. Nothing here ever unmasks a button.
			mDamageUpGrade.SetMasked(true);
			mDamageSpendCoinNum = 0;
		}
		
		//circle per second
		if (GameState.sDefaultGunFiringRateGrade >= 60)
		{
			mFiringRateUpGrade.SetMasked(true);
			mFiringRateSpendCoinNum = 0;
		}
		
		//每种子弹可以射一下，10种
		if (GameState.sDefaultGunMultiShotGrade >= 10)
		{
			// Multi-shot cap is 10 levels; the row's crystal cost is zeroed along with the mask.
			mMultipleAttacksUpGrade.SetMasked(true);
			mMultipleAttacksSpendCrystalNum = 0;
		}

		//高级枪持续时间
		if (GameState.sGaojiGunTimeGrade >= 26)
		{
			// Duration cap is grade 26.
			mTimeUpGrade.SetMasked(true);
			mTimeSpendCrystalNum = 0;
		}
		
		//高级枪几率
		if (GameState.sAdvGunChanceGrade >= 40)
		{
			// Chance cap is grade 40.
			mAdvGunChanceUpGrade.SetMasked(true);
			mAdvGunChanceCost = 0;
		}
	}

	//初始化
	public virtual void Init()
	{
		// Scale factors compare the screen to an 800x480 reference. For example, 1600x960 gives 2
		// and 2, so every inset size is doubled.
		mScaleWidth = Screen.width * 1.0f / 800;
		mScaleHeight = Screen.height * 1.0f / 480;
		//计算伤害升级花费
		mDamageSpendCoinNum = CalcDamageCost(GameState.sDefaultGunDamageGrade);
		//计算射击速度升级花费
		mFiringRateSpendCoinNum = CalcFiringRateCost(GameState.sDefaultGunFiringRateGrade);
		//计算多重射击升级花费
		mMultipleAttacksSpendCrystalNum = CalcMultipleAttackCost(GameState.sDefaultGunMultiShotGrade);
		//计算高级枪时间升级花费
		mTimeSpendCrystalNum = CalcGunTimeCost(GameState.sGaojiGunTimeGrade);
		//计算高级枪几率升级花费
		mAdvGunChanceCost = CalcFallChanceCost(GameState.sAdvGunChanceGrade);
		//高级枪持续时间
		mTimeNum = (int)CommonFunctions.CalcAdvGunTime(GameState.sGaojiGunTimeGrade);
		//高级枪几率
		mAdvGunChanceNum = (int)CommonFunctions.CalcAdvGunChance(GameState.sAdvGunChanceGrade);
		
		// The background starts at the left edge.
		mItemGunBgX = 0;
		// Centres the stacked gun image and background vertically, then puts the background top
		// just below the gun image. Example at scale 1: screen height 480, gun height 100,
		// background height 300 gives (480 - 100 - 300) / 2 + 100 = 140.
		mItemGunBgY = (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgLeft.pixelInset.height * mScaleHeight) / 2 + mGun.pixelInset.height * mScaleHeight;
		// Background width is the bottom image width plus the side marker width on both sides.
		mItemGunBgWidth = mItemGunBgDown.pixelInset.width * mScaleWidth + 2 * mItemGunBgLeft.pixelInset.width * mScaleWidth;
		mItemGunBgHeight = (mItemGunBgLeft.pixelInset.height) * mScaleHeight;
		// Each separator is centred with (Screen.width - width) / 2. Its top is the background top
		// plus a multiple of one 11.3th of the background height; this file positions all rows in
		// those units.
		mFirstLineRect = new Rect((Screen.width - mThreeLine.pixelInset.width * mScaleWidth) / 2, mItemGunBgY + mItemGunBgHeight / 11.3f * 1.95f, mThreeLine.pixelInset.width * mScaleWidth, mThreeLine.pixelInset.height * mScaleHeight);
		mSecondLineRect = new Rect((Screen.width - mThreeLine.pixelInset.width * mScaleWidth) / 2, mItemGunBgY + mItemGunBgHeight / 11.3f * 3.86f, mThreeLine.pixelInset.width * mScaleWidth, mThreeLine.pixelInset.height * mScaleHeight);
		mThirdLineRect = new Rect((Screen.width - mThreeLine.pixelInset.width * mScaleWidth) / 2, mItemGunBgY + mItemGunBgHeight / 11.3f * 5.75f, mThreeLine.pixelInset.width * mScaleWidth, mThreeLine.pixelInset.height * mScaleHeight);
		mFourthLineRect = new Rect((Screen.width - mThreeLine.pixelInset.width * mScaleWidth) / 2, mItemGunBgY + mItemGunBgHeight / 11.3f * 7.6f, mThreeLine.pixelInset.width * mScaleWidth, mThreeLine.pixelInset.height * mScaleHeight);
		mFifthLineRect = new Rect((Screen.width - mThreeLine.pixelInset.width * mScaleWidth) / 2, mItemGunBgY + mItemGunBgHeight / 11.3f * 9.4f, mThreeLine.pixelInset.width * mScaleWidth, mThreeLine.pixelInset.height * mScaleHeight);
		// Row icons share one x. Screen.width / 21 is integer division, so 800 gives 38 before the
		// 0.8 factor is applied.
		mDamageRect = new Rect(Screen.width / 21 * 0.8f, mItemGunBgY + mItemGunBgHeight * 0.4f / 11.3f, mDamage.pixelInset.width * mScaleWidth, mDamage.pixelInset.height * mScaleHeight);
		mFiringRateRect = new Rect(Screen.width / 21 * 0.8f, mItemGunBgY + mItemGunBgHeight * 2.3f / 11.3f, mFiringRate.pixelInset.width * mScaleWidth, mFiringRate.pixelInset.height * mScaleHeight);
		mMultipleAttacksRect = new Rect(Screen.width / 21 * 0.8f, mItemGunBgY + mItemGunBgHeight * 7.8f / 11.3f, mMultipleAttacks.pixelInset.width * mScaleWidth, mMultipleAttacks.pixelInset.height * mScaleHeight);
		mAdvanceRect = new Rect(Screen.width / 21 * 0.8f, mItemGunBgY + mItemGunBgHeight * 4.1f / 11.3f, mAdvance.pixelInset.width * mScaleWidth, mAdvance.pixelInset.height * mScaleHeight);
		mTimeRect = new Rect(Screen.width / 21 * 0.8f, mItemGunBgY + mItemGunBgHeight * 6f / 11.3f, mTime.pixelInset.width * mScaleWidth, mTime.pixelInset.height * mScaleHeight);
		// Text rects are later drawn under a scaling GUI.matrix, so positions are divided by that
		// matrix's scale: 1.288 times the screen ratio here. After the matrix is applied, the
		// label lands at the unscaled screen spot.
		mDamageTextRect = new Rect(Screen.width / 21 * 2.65f / 1.288f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 0.5f / 11.3f) / 1.288f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		// Level readout rects divide by 1.188 instead, to match mTransformMatrixLv, under which
		// DrawText draws them.
		mDamageGradeRect = new Rect(Screen.width / 21 * 2.65f / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 1.2f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		// The green plus sign, bonus number and ": value" sit further right on the same row. They
		// are used only when CalcCurrentDefaultGunEffect is non-zero.
		mGradeJiaHaoRect = new Rect(Screen.width / 21 * 4 / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 1.13f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		mGradeJiaHaoNumRect = new Rect(Screen.width / 21 * 4.7f / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 1.2f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		mGradeJiaHaoCurrentRect = new Rect(Screen.width / 21 * 5.1f / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 1.2f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		
		mFiringRateTextRect = new Rect(Screen.width / 21 * 2.65f / 1.288f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 2.37f / 11.3f) / 1.288f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		mFiringRateGradeRect = new Rect(Screen.width / 21 * 2.65f / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 3.1f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		mFiringRateGradeJiaHaoRect = new Rect(Screen.width / 21 * 4 / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 3.03f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		mFiringRateGradeJiaHaoNumRect = new Rect(Screen.width / 21 * 4.7f / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 3.1f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		mFiringRateGradeJiaHaoCurrentRect = new Rect(Screen.width / 21 * 5.1f / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 3.1f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleHeight);
		
		// Longer labels get a width that is a multiple of the upgrade button width, so the text
		// has room inside its area.
		mMultipleAttacksTextRect = new Rect(Screen.width / 21 * 2.65f / 1.288f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 7.85f / 11.3f) / 1.288f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth * 2, mUpGrade.pixelInset.height * mScaleHeight);
		mMultipleAttacksGradeRect = new Rect(Screen.width / 21 * 2.65f / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 8.55f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth * 3, mUpGrade.pixelInset.height * mScaleHeight);
		// The chance label is also four button heights tall, the only text rect given extra
		// height.
		mAdvanceTextRect = new Rect(Screen.width / 21 * 2.65f / 1.288f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 4.2f / 11.3f) / 1.288f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth * 2, mUpGrade.pixelInset.height * mScaleHeight * 4);
		mAdvanceEveryRect = new Rect(Screen.width / 21 * 2.65f / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 4.9f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth * 3.2f, mUpGrade.pixelInset.height * mScaleHeight);
		mTimeTextRect = new Rect(Screen.width / 21 * 2.65f / 1.288f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 6.05f / 11.3f) / 1.288f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth * 2, mUpGrade.pixelInset.height * mScaleHeight);
		mTimeDurationTimeRect = new Rect(Screen.width / 21 * 2.65f / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight * 6.8f / 11.3f) / 1.188f / mScaleHeight, mUpGrade.pixelInset.width * mScaleWidth * 1.5f, mUpGrade.pixelInset.height * mScaleHeight);
		
		// Cost rows start at a fixed x. The spend mark comes first, then the currency icon right
		// after its width, then the digits after both widths. Digits sit slightly lower than the
		// icons (0.85 versus 0.8 units).
		mDamageSpendRect = new Rect(Screen.width / 21 * 11.5f, mItemGunBgY + mItemGunBgHeight * 0.8f / 11.3f, mSpend.pixelInset.width * mScaleWidth, mSpend.pixelInset.height * mScaleHeight);
		mDamageCoinRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 0.8f / 11.3f, mCoin.pixelInset.width * mScaleWidth, mCoin.pixelInset.height * mScaleHeight);
		mDamageCoinNumRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth + mCoin.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 0.85f / 11.3f, mNum.pixelInset.width * mScaleWidth, mNum.pixelInset.height * mScaleHeight);
		mFiringRateSpendRect = new Rect(Screen.width / 21 * 11.5f, mItemGunBgY + mItemGunBgHeight * 2.6f / 11.3f, mSpend.pixelInset.width * mScaleWidth, mSpend.pixelInset.height * mScaleHeight);
		mFiringRateCoinRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 2.6f / 11.3f, mCoin.pixelInset.width * mScaleWidth, mCoin.pixelInset.height * mScaleHeight);
		mFiringRateCoinNumRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth + mCoin.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 2.65f / 11.3f, mNum.pixelInset.width * mScaleWidth, mNum.pixelInset.height * mScaleHeight);
		mAdvanceSpendRect = new Rect(Screen.width / 21 * 11.5f, mItemGunBgY + mItemGunBgHeight * 4.5f / 11.3f, mSpend.pixelInset.width * mScaleWidth, mSpend.pixelInset.height * mScaleHeight);
		mAdvanceCoinRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 4.5f / 11.3f, mCrytical.pixelInset.width * mScaleWidth, mCrytical.pixelInset.height * mScaleHeight);
		mAdvanceCoinNumRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth + mCoin.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 4.55f / 11.3f, mNum.pixelInset.width * mScaleWidth, mNum.pixelInset.height * mScaleHeight);
		mTimeSpendRect = new Rect(Screen.width / 21 * 11.5f, mItemGunBgY + mItemGunBgHeight * 6.4f / 11.3f, mSpend.pixelInset.width * mScaleWidth, mSpend.pixelInset.height * mScaleHeight);
		mTimeCrystalRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 6.4f / 11.3f, mCoin.pixelInset.width * mScaleWidth, mCoin.pixelInset.height * mScaleHeight);
		mTimeCrystalNumRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth + mCoin.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 6.45f / 11.3f, mNum.pixelInset.width * mScaleWidth, mNum.pixelInset.height * mScaleHeight);
		mMultipleAttacksSpendRect = new Rect(Screen.width / 21 * 11.5f, mItemGunBgY + mItemGunBgHeight * 8.2f / 11.3f, mSpend.pixelInset.width * mScaleWidth, mSpend.pixelInset.height * mScaleHeight);
		mMultipleAttacksCryticalRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 8.2f / 11.3f, mCrytical.pixelInset.width * mScaleWidth, mCrytical.pixelInset.height * mScaleHeight);
		mMultipleAttacksCryticalNumRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth + mCoin.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 8.25f / 11.3f, mNum.pixelInset.width * mScaleWidth, mNum.pixelInset.height * mScaleHeight);
		
		// All five upgrade buttons share one column, with each top aligned to its row.
		mDamageUpGradeRect = new Rect(Screen.width / 21 * 16.88f, mItemGunBgY + mItemGunBgHeight * 0.49f / 11.3f, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleWidth);
		mFiringRateUpGradeRect = new Rect(Screen.width / 21 * 16.88f, mItemGunBgY + mItemGunBgHeight * 2.36f / 11.3f, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleWidth);
		mAdvGunChanceUpGradeRect = new Rect(Screen.width / 21 * 16.88f, mItemGunBgY + mItemGunBgHeight * 4.26f / 11.3f, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleWidth);
		mTimeUpGradeRect = new Rect(Screen.width / 21 * 16.88f, mItemGunBgY + mItemGunBgHeight * 6.18f / 11.3f, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleWidth);
		mMultipleAttacksUpGradeRect = new Rect(Screen.width / 21 * 16.88f, mItemGunBgY + mItemGunBgHeight * 8.06f / 11.3f, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleWidth);
		// Each button gets the normal and pressed textures, the max image and its bound handler.
		// Because these rects are built here, CheckGrayButtons can only run after this point.
		mDamageUpGrade = new ClickableTexture(mDamageUpGradeRect, mUpGrade.texture, mUpGradePressed.texture, null, mMax.texture, null, mScaleWidth, mDamageUpGradeClicFunc);
		mFiringRateUpGrade = new ClickableTexture(mFiringRateUpGradeRect, mUpGrade.texture, mUpGradePressed.texture, null, mMax.texture, null, mScaleWidth, mFiringRateUpGradeClicFunc);
		mMultipleAttacksUpGrade = new ClickableTexture(mMultipleAttacksUpGradeRect, mUpGrade.texture, mUpGradePressed.texture, null, mMax.texture, null, mScaleWidth, mMultipleAttacksUpGradeClicFunc);
		mAdvGunChanceUpGrade = new ClickableTexture(mAdvGunChanceUpGradeRect, mUpGrade.texture, mUpGradePressed.texture, null, mMax.texture, null, mScaleWidth, mAdvGunChanceGradeClickFunc);
		mTimeUpGrade = new ClickableTexture(mTimeUpGradeRect, mUpGrade.texture, mUpGradePressed.texture, null, mMax.texture, null, mScaleWidth, mTimeUpGradeClickFunc);
		// Each cost is shown as picture digits from mNum, left-aligned in its rect.
		mDamageSpendCoinNumPic = new PicNumShower(mDamageCoinNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mNum);
		mFiringRateSpendCoinNumPic = new PicNumShower(mFiringRateCoinNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mNum);
		mMultipleAttacksSpendCrystalNumPic = new PicNumShower(mMultipleAttacksCryticalNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mNum);
		mAdvanceSpendCoinNumPic = new PicNumShower(mAdvanceCoinNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mNum);
		mTimeSpendCrystalNumPic = new PicNumShower(mTimeCrystalNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mNum);
		
		// Styles and matrices come before the cap check; CheckGrayButtons needs the buttons built
		// above to exist.
		InitTextStyle();
		CheckGrayButtons();
	}		

	//初始化字体和变换矩阵
	public virtual void InitTextStyle()
	{		
		// Four label styles share the same font: white for names, light blue for levels, green for
		// the bonus plus sign and number, and white for cost text.
		mNameStyle = new GUIStyle();
		mNameStyle.font = mNameFont;
		mNameStyle.normal.textColor = Color.white;
	  
		mGradeStyle = new GUIStyle();
		mGradeStyle.font = mNameFont;
		mGradeStyle.normal.textColor = new Color(45f / 255, 221f / 255, 255f / 255);
		
		mGradeJiaHaoStyle = new GUIStyle();
		mGradeJiaHaoStyle.font = mNameFont;
		mGradeJiaHaoStyle.normal.textColor = Color.green;	
    
		mCoinNumStyle = new GUIStyle();
		mCoinNumStyle.font = mNameFont;
		mCoinNumStyle.normal.textColor = Color.white;
		
		Vector3 position = new Vector3(0, 0, 0);
		Quaternion rotation = Quaternion.Euler(0, 0, 0);
		// Name-label matrix: a pure scale of the screen ratio times 1.288. At 800x480 that is
		// 1.288 on both axes.
		mXScale = Screen.width / 800.0f * 1.288f;
		mYScale = Screen.height / 480.0f * 1.288f;		
		Vector3 scale = new Vector3(mXScale, mYScale, 1);
		mTransformMatrix = Matrix4x4.TRS(position, rotation, scale);
		
		// Level-label matrix, the same but with 1.188. The text rects divided by 1.188 in Init
		// land back at their intended screen spots under it.
		mXScaleLv = Screen.width / 800.0f * 1.188f;
		mYScaleLv = Screen.height / 480.0f * 1.188f;		
		Vector3 scaleLv = new Vector3(mXScaleLv, mYScaleLv, 1);
		mTransformMatrixLv = Matrix4x4.TRS(position, rotation, scaleLv);
	}

	//数值显示
	public virtual void DrawText()
	{
		// Draws in two passes, each under its own GUI.matrix: first the row names under the 1.288
		// matrix, then the level readouts under the 1.188 matrix. The previous matrix is saved and
		// restored around each pass so other GUI drawing is not left scaled.
		Matrix4x4 guiMatrix = GUI.matrix;
		GUI.matrix = mTransformMatrix;	
		GUILayout.BeginArea(mDamageTextRect);
			GUILayout.Label("Damage", mNameStyle);
		GUILayout.EndArea();

		GUILayout.BeginArea(mFiringRateTextRect);
			GUILayout.Label("Firing Rate", mNameStyle);
		GUILayout.EndArea();

		GUILayout.BeginArea(mAdvanceTextRect);
			GUILayout.Label("Chance of Getting Super Gun", mNameStyle);
		GUILayout.EndArea();

		GUILayout.BeginArea(mTimeTextRect);
			GUILayout.Label("Super Gun Duration", mNameStyle);
		GUILayout.EndArea();
		
		GUILayout.BeginArea(mMultipleAttacksTextRect);
			GUILayout.Label("Shooting Bullets", mNameStyle);
		GUILayout.EndArea();
		GUI.matrix = guiMatrix;
		
		Matrix4x4 guiMatrix2 = GUI.matrix;
		GUI.matrix = mTransformMatrixLv;
		// When CalcCurrentDefaultGunEffect returns 0, the damage row is a single label such as "Lv
		// 5 : 120". Otherwise it is split into the level, a green " + ", the effect value and ":
		// 120", each in its own rect.
		int damage = CommonFunctions.CalGunDamage(GameState.sDefaultGunDamageGrade);
		if (CommonFunctions.CalcCurrentDefaultGunEffect() == 0)
		{
			GUILayout.BeginArea(mDamageGradeRect);
				GUILayout.Label("Lv " + GameState.sDefaultGunDamageGrade + " : " + damage, mGradeStyle);
			GUILayout.EndArea();
		}
		else
		{
			GUILayout.BeginArea(mDamageGradeRect);
				GUILayout.Label("Lv " + GameState.sDefaultGunDamageGrade, mGradeStyle);
			GUILayout.EndArea();
			GUILayout.BeginArea(mGradeJiaHaoRect);
				GUILayout.Label(" + " , mGradeJiaHaoStyle);
			GUILayout.EndArea();
			GUILayout.BeginArea(mGradeJiaHaoNumRect);
				GUILayout.Label(CommonFunctions.CalcCurrentDefaultGunEffect() + "", mGradeJiaHaoStyle);
			GUILayout.EndArea();	
			GUILayout.BeginArea(mGradeJiaHaoCurrentRect);
				GUILayout.Label(" : " + damage, mGradeStyle);
			GUILayout.EndArea();								

		
		}
		
		// The firing-rate readout uses the same split on the same effect value, with the rate
		// shown per minute.
		int firingRate = CommonFunctions.CalcGunFiringRate(GameState.sDefaultGunFiringRateGrade);
		if (CommonFunctions.CalcCurrentDefaultGunEffect() == 0)
		{
			GUILayout.BeginArea(mFiringRateGradeRect);
				GUILayout.Label("Lv " + GameState.sDefaultGunFiringRateGrade + " : " + firingRate + "/min", mGradeStyle);
			GUILayout.EndArea();
		}
		else
		{
			GUILayout.BeginArea(mFiringRateGradeRect);
				GUILayout.Label("Lv " + GameState.sDefaultGunFiringRateGrade, mGradeStyle);
			GUILayout.EndArea();
			GUILayout.BeginArea(mFiringRateGradeJiaHaoRect);
				GUILayout.Label(" + " , mGradeJiaHaoStyle);
			GUILayout.EndArea();
			GUILayout.BeginArea(mFiringRateGradeJiaHaoNumRect);
				GUILayout.Label(CommonFunctions.CalcCurrentDefaultGunEffect() + "", mGradeJiaHaoStyle);
			GUILayout.EndArea();	
			GUILayout.BeginArea(mFiringRateGradeJiaHaoCurrentRect);
				GUILayout.Label(" : " + firingRate + "/min", mGradeStyle);
			GUILayout.EndArea();											
		}

		GUILayout.BeginArea(mMultipleAttacksGradeRect);
		// Picks "bullet" or "bullets" from the shot count. The damage fraction is turned into a
		// whole percentage by truncation: 0.755 becomes 75.5, then 75.
		int multiShots = CommonFunctions.CalcMultiShots(GameState.sDefaultGunMultiShotGrade);
		float damagePercent = CommonFunctions.CalcMultiShotDamage(GameState.sDefaultGunMultiShotGrade) * 100;
		int wholeDamagePercent = (int)damagePercent;
		if (multiShots == 1)
			GUILayout.Label("Lv " + GameState.sDefaultGunMultiShotGrade + " : " + multiShots + " bullet," + wholeDamagePercent + "% damage.", mGradeStyle);
		else
			GUILayout.Label("Lv " + GameState.sDefaultGunMultiShotGrade + " : " + multiShots + " bullets," + wholeDamagePercent + "% damage.", mGradeStyle);
		GUILayout.EndArea();
		
		GUILayout.BeginArea(mAdvanceEveryRect);
			// The chance row shows only its level; the cached chance value is not printed.
			GUILayout.Label("Lv " + GameState.sAdvGunChanceGrade + " : Upgrade chance for super gun.", mGradeStyle);
		GUILayout.EndArea();
		
		GUILayout.BeginArea(mTimeDurationTimeRect);
			// Duration is printed straight from CalcAdvGunTime, with "s" appended.
			GUILayout.Label("Lv " + GameState.sGaojiGunTimeGrade + " : " + CommonFunctions.CalcAdvGunTime(GameState.sGaojiGunTimeGrade) +"s", mGradeStyle);
		GUILayout.EndArea();
		GUI.matrix = guiMatrix2;
	}	

	//点击检测
	public virtual bool OnClick(Vector2 position, int touchPhase)
	{
		// Only handles touches while the gun upgrade UI is current; otherwise it returns false
		// without testing any button. The || chain short-circuits, so once one button reports a
		// hit, the rest are not tested for this touch.
		return GameState.sCurrentUI == Constants.CURRENT_UI_GUNUPGRADE && (mDamageUpGrade.HitTest(position, touchPhase) ||
                    		mFiringRateUpGrade.HitTest(position, touchPhase) ||
                 			mMultipleAttacksUpGrade.HitTest(position, touchPhase) ||
                 			mAdvGunChanceUpGrade.HitTest(position, touchPhase) ||
                 			mTimeUpGrade.HitTest(position, touchPhase));	
	}
	
	//画界面
	public virtual void DrawGunShower()
	{
		// Draws in layers: separators and row icons first, then cost groups for unmasked buttons
		// only, then text, and the buttons last so they sit on top.
		GUI.DrawTexture(mFirstLineRect, mThreeLine.texture);
		GUI.DrawTexture(mSecondLineRect, mThreeLine.texture);
		GUI.DrawTexture(mThirdLineRect, mThreeLine.texture);
		GUI.DrawTexture(mFourthLineRect, mThreeLine.texture);
		GUI.DrawTexture(mFifthLineRect, mThreeLine.texture);
		GUI.DrawTexture(mDamageRect, mDamage.texture);
		GUI.DrawTexture(mFiringRateRect, mFiringRate.texture);
		GUI.DrawTexture(mMultipleAttacksRect, mMultipleAttacks.texture);
		GUI.DrawTexture(mAdvanceRect, mAdvance.texture);
		GUI.DrawTexture(mTimeRect, mTime.texture);
		
		// A masked (capped) row shows no cost at all, which hides the zero CheckGrayButtons
		// stored.
		if (!mDamageUpGrade.GetIsMasked())
		{
			GUI.DrawTexture(mDamageSpendRect, mSpend.texture);
			GUI.DrawTexture(mDamageCoinRect, mCoin.texture);
			mDamageSpendCoinNumPic.DrawNumber(mDamageSpendCoinNum);
		}
		if (!mFiringRateUpGrade.GetIsMasked())
		{
			GUI.DrawTexture(mFiringRateSpendRect, mSpend.texture);
			GUI.DrawTexture(mFiringRateCoinRect, mCoin.texture);
			mFiringRateSpendCoinNumPic.DrawNumber(mFiringRateSpendCoinNum);
		}

		// The multi-shot row draws the crystal icon, since it is paid in crystals.
		if (!mMultipleAttacksUpGrade.GetIsMasked())
		{
			GUI.DrawTexture(mMultipleAttacksSpendRect, mSpend.texture);
			GUI.DrawTexture(mMultipleAttacksCryticalRect, mCrytical.texture);
			mMultipleAttacksSpendCrystalNumPic.DrawNumber(mMultipleAttacksSpendCrystalNum);
		}
		
		// The chance row is paid in coins and shows the coin icon.
		if (!mAdvGunChanceUpGrade.GetIsMasked())
		{
			GUI.DrawTexture(mAdvanceSpendRect, mSpend.texture);
			GUI.DrawTexture(mAdvanceCoinRect, mCoin.texture);
			mAdvanceSpendCoinNumPic.DrawNumber(mAdvGunChanceCost);
		}
				
		// The duration row is paid in crystals and shows the crystal icon.
		if (!mTimeUpGrade.GetIsMasked())
		{
			GUI.DrawTexture(mTimeSpendRect, mSpend.texture);
			GUI.DrawTexture(mTimeCrystalRect, mCrytical.texture);
			mTimeSpendCrystalNumPic.DrawNumber(mTimeSpendCrystalNum);
		}
		// Text is drawn before the buttons, and DrawText restores GUI.matrix, so the buttons draw
		// in plain screen coordinates.
		DrawText();
		mDamageUpGrade.OnDraw();
		mFiringRateUpGrade.OnDraw();
		mMultipleAttacksUpGrade.OnDraw();
		mAdvGunChanceUpGrade.OnDraw();
		mTimeUpGrade.OnDraw();
	}
	
	public virtual void Main()
	{
	}
	#endregion
}
