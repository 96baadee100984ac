/*
 * Draws a three-row upgrade panel (HP, dodge and bomb purchase) and turns taps on its buttons into
 * spending from the shared GameState. Init must run first. It scales every rectangle from an
 * 800×480 layout to the screen, builds the number displays and the three ClickableTexture buttons
 * wired to the constructor's delegates, and sets which buttons are grey. DrawArmorShower paints
 * the panel, and OnClick forwards touches while the armor upgrade UI is current. A purchase
 * updates GameState, recomputes the next price, rechecks the grey buttons and saves; when the
 * player cannot afford it, the UI switches to the shop instead.
 */
using UnityEngine;

/// <summary>
/// 升级装甲界面
/// </summary>
[System.Serializable]public class ArmorShower : MonoBehaviour
{
	#region Instance Variables
	/// <summary>
	/// GUITextures assigned in the Inspector and used only as sources: their textures are drawn,
	/// and their pixelInset sizes, scaled in Init, give each element its on-screen size.
	/// </summary>
	public GUITexture mGun;
	public GUITexture mItemGunBgLeft;
	public GUITexture mItemGunBgDown;
	public GUITexture mArmorHP;
	public GUITexture mArmorDodge;
	public GUITexture mMissile;
	public GUITexture mSpend;
	public GUITexture mCoin;
	public GUITexture mCrystal;
	public GUITexture mNum;
	public GUITexture mItemNumBg;
	public GUITexture mThreeLine;
	public GUITexture mUpGrade;
	public GUITexture mUpGradePressed;
	public GUITexture mBuy;
    public GUITexture mBuyPressed;
	public GUITexture mMax;
	public Font mNameFont;
	/// <summary>
	/// One style is shared by every label. DrawText switches its text color between white and blue
	/// and leaves it white.
	/// </summary>
	private GUIStyle mNameGUIStyle;
	
	private Rect mArmorHPRect;
	private Rect mHPTextRect;
	private Rect mBloodVolumeTextRect;
	//第一个的花费
	private Rect mFirstSpendRect;
	//第一个的金币
	private Rect mFirstCoinRect;
	//第一个的金币数字
	private Rect mFirstCoinNumRect;
	
	private Rect mFirstUpgradeButtonRect;
	private Rect mFirstLineRect;
	
	private Rect mArmorDodgeRect;
	//第二个的文字
	private Rect mDodgeTextRect;
	private Rect mDodgeGradeTextRect;
	//第二个的花费
	private Rect mSecondSpnedRect;
	//第二个的灵质
	private Rect mSecondCrystalRect;
	//第二个的灵质数字
	private Rect mSecondCrystalNumRect;
	
	private Rect mSecondUpgradeButtonRect;
	private Rect mSecondLineRect;
	
	private Rect mMissileRect;
	//第三个的文字
	private Rect mMissileTextRect;
	//第三个的文字1
	private Rect mFullScreenTextRect;
	private Rect mFullScreenText1Rect;
	
	private Rect mMissileNumBgRect;
	private Rect mMissileNumPicRect;
	//第三个的花费
	private Rect mThirdSpendRect;
	//第三个的灵质
	private Rect mThirdCrystalRect;
	//第三个的灵质数字
	private Rect mThirdCrystalNumRect;
	
	private Rect mUpGradeRect;
	private Rect mThirdLineRect;
	
	//第一个的金币
	private PicNumShower mArmorHPSpendCoinNumPic;
	//第二个的灵质
	private PicNumShower mAddDodgeSpendCrystalNumPic;
	//炸弹数量
    private PicNumShower mItemBombNumPic;
	//第三个的灵质
	private PicNumShower mMissileSpendCrystalNumPic;

	private ClickableTexture mLifeUpgradeClickableTexture;
	private ClickableTexture mDodgeUpgradeClickableTexture;
	private ClickableTexture mMissileBuyClickableTexture;
	
	//升级生命值后,升级一次需要花费的金钱
	private int mLifeUpGradeSpendCoinNum;
	//升级闪避地球板后花费的灵质
	private int mDodgeUpgradeSpnedCrystalNum;
	//升级装甲消耗的金币
	private int mArmorUpgradeSpendCoinNum;

	/// <summary>
	/// These are the ratios of the screen to the 800×480 reference layout. On a 1600×960 screen
	/// both are 2, so every inset size doubles.
	/// </summary>
	private float mScaleWidth;
	private float mScaleHeight;
	/// <summary>
	/// Top-left corner and size of the item background box that every row, line and text rectangle
	/// is measured from.
	/// </summary>
	private float mItemGunBgX;
	private float mItemGunBgY;
	private float mItemGunBgWidth;
	private float mItemGunBgHeight;
	//买一颗炸弹花多少灵质
	private readonly int mItemBombSpendCrystalNum;
	//显示文字的参数
	private float mXScale;
	private float mYScale;
	/// <summary>
	/// Scale-only GUI matrices used by DrawText. The text rectangles are pre-divided by the same
	/// factors, so labels land at screen positions while their glyphs grow by 1.288 or 1.188 times
	/// the screen ratio.
	/// </summary>
	private Matrix4x4 mTransformMatrix;
	private float mXScaleLv;
	private float mYScaleLv;
	private Matrix4x4 mTransformMatrixLv;

	/// <summary>
	/// Bound once in the constructor to the three purchase handlers and handed to the buttons in
	/// Init.
	/// </summary>
	private System.Action mLifeUpgradeButtonClickFunc;
	private System.Action mDodgeUpgradeButtonClickFunc;
	private System.Action mMissileBuyClickFunc;
	#endregion
	
	#region Construct
	/// <summary>
	/// The bomb price is set here because a readonly field can only be assigned in a constructor or
	/// initializer. The delegates are bound here so that Init can pass them on.
	/// </summary>
	public ArmorShower()
	{
		mItemBombSpendCrystalNum = 5;
		mLifeUpgradeButtonClickFunc = lifeUpgradeButtonClickFunc;
		mDodgeUpgradeButtonClickFunc = dodgeUpgradeButtonClickFunc;
		mMissileBuyClickFunc = missileBuyButtonClickFunc;
	}
	#endregion
	
	#region Class Methods
	/// <summary>
	/// Greys out buttons whose stat has reached its cap: life grade 21, dodge level 40 or five
	/// bombs. Life and dodge masks are only ever set here. The bomb mask is set or cleared on each
	/// call from the current count, so a count below five re-enables that button on the next call.
	/// </summary>
	public virtual void CheckGrayButtons()
	{
		//升级生命值按钮是否灰色
		if(GameState.sPlayerLifeCurrentGrade >= 21)
		{
			mLifeUpgradeClickableTexture.SetMasked(true);
		}
		
		//升级闪避按钮是否灰色
		if(GameState.sPlayerDodgeLevel >= 40)
		{
			mDodgeUpgradeClickableTexture.SetMasked(true);
		}
		
		//炸弹购买按钮是否灰色
		if(GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX] >= 5)
		{
			//鉴于1.7.0版本的炸弹上限已经固定为5个,所以这里,当炸弹数量为5时,显示灰色按钮
			mMissileBuyClickableTexture.SetMasked(true);
		}
		else
		{
			mMissileBuyClickableTexture.SetMasked(false);
		}
	}
	
	/// <summary>
	/// Coin price of the next HP upgrade from the current grade: 2000 plus 1500 per grade above 1.
	/// Grade 1 costs 2000 and grade 3 costs 5000.
	/// </summary>
	public virtual int CalcLifeUpgradeCost(int grade)
	{
		return (2000 + (grade - 1) * 1500);
	}
	
	/// <summary>
	/// Crystal price of the next dodge level: 5 per level. Level 1 costs 5 and level 4 costs 20.
	/// </summary>
	public virtual int CalcDodgeUpGradeCost(int grade)
	{
		return (5 + (grade - 1) * 5);
	}
	
	//计算升级装甲耐久值的花费
	public virtual int CalcArmorUpGradeCost(int grade)
	{
		// Same linear pattern with a base of 1000 and a step of 800, so grade 2 costs 1800.
		return (1000 + (grade - 1) * 800);
	}
	
	/// <summary>
	/// Must run after the Inspector fields are set and before any draw or click call, because the
	/// buttons and number displays used there are created here. Rectangles depend on Screen size at
	/// the moment of the call.
	/// </summary>
	public virtual void Init()
	{
		mScaleWidth = Screen.width * 1.0f / 800f;
        mScaleHeight = Screen.height * 1.0f / 480f;

		// Prices are seeded from the stored grades, so the panel shows the next cost rather than
		// the first one.
		mLifeUpGradeSpendCoinNum = CalcLifeUpgradeCost(GameState.sPlayerLifeCurrentGrade);
		mDodgeUpgradeSpnedCrystalNum = CalcDodgeUpGradeCost(GameState.sPlayerDodgeLevel);

		mItemGunBgX = (0);
		// Centres the gun header plus the background box vertically, then drops below the header.
		// With scale 1, a 480-high screen, a header of 60 and a box of 360, this gives (480 − 60 −
		// 360) / 2 + 60 = 90.
		mItemGunBgY = (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgLeft.pixelInset.height * mScaleHeight) / 2 + mGun.pixelInset.height * mScaleHeight;
		// Box width is two left-side strips plus the bottom strip.
		mItemGunBgWidth = 2 * mItemGunBgLeft.pixelInset.width * mScaleWidth + mItemGunBgDown.pixelInset.width * mScaleWidth;
		mItemGunBgHeight = mItemGunBgLeft.pixelInset.height * mScaleHeight;

		// Row icons sit 0.8/21 of the box width from its left edge. The three rows start at 0.85,
		// 3.6 and 6.6 times the box height divided by 11.5.
		mArmorHPRect = new Rect(mItemGunBgX + mItemGunBgWidth / 21 * 0.8f, mItemGunBgY + mItemGunBgHeight / 11.5f * 0.85f, mArmorHP.pixelInset.width * mScaleWidth, mArmorHP.pixelInset.height * mScaleHeight);
		//血量字的那个rect
		mHPTextRect = new Rect((mItemGunBgX + mItemGunBgWidth / 20.8f * 3.2f) / 1.288f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight / 11.5f * 0.85f + mArmorHP.pixelInset.height * mScaleHeight / 8) / 1.288f / mScaleHeight, mItemGunBgWidth / 20.8f * 3.5f, mItemGunBgHeight / 11.5f * 0.5f);
		//血量数字那个rect
		mBloodVolumeTextRect = new Rect((mItemGunBgX + mItemGunBgWidth / 20.8f * 3.2f) / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight / 11.5f * 0.85f + mArmorHP.pixelInset.height * mScaleHeight / 8 * 4.5f) / 1.188f / mScaleHeight, mItemGunBgWidth / 20.8f * 4.5f, mItemGunBgHeight / 11.5f * 0.5f);
		//第一个的花费
		mFirstSpendRect = new Rect(Screen.width / 21 * 11.5f, mItemGunBgY + mItemGunBgHeight * 1.2f / 11.6f, mSpend.pixelInset.width * mScaleWidth, mSpend.pixelInset.height * mScaleWidth);
		//第一个的金币
		mFirstCoinRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 1.2f / 11.6f, mCoin.pixelInset.width * mScaleWidth, mCoin.pixelInset.height * mScaleWidth);
		//第一个的金币数值
		mFirstCoinNumRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth + mCoin.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 1.25f / 11.6f, mNum.pixelInset.width * mScaleWidth, mNum.pixelInset.height * mScaleWidth);
		
		// Screen.width / 21 is integer division and truncates before the float multiply. On an
		// 800-wide screen it gives 38, placing buttons at 38 × 16.88 ≈ 641 and cost icons at 38 ×
		// 11.5 = 437.
		mFirstUpgradeButtonRect = new Rect(Screen.width / 21 * 16.88f, mItemGunBgY + mItemGunBgHeight * 0.95f / 11.6f, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleWidth);
		// Separator lines are centred horizontally and fall at 3, 6 and 9 times the box height
		// divided by 11.5, between and below the rows.
		mFirstLineRect = new Rect((Screen.width - mThreeLine.pixelInset.width * mScaleWidth) / 2, mItemGunBgY + mItemGunBgHeight / 11.5f * 3, mThreeLine.pixelInset.width * mScaleWidth, mThreeLine.pixelInset.height * mScaleHeight);
		
		mArmorDodgeRect = new Rect(mItemGunBgX + mItemGunBgWidth / 21 * 0.8f, mItemGunBgY + mItemGunBgHeight / 11.5f * 3.6f, mArmorDodge.pixelInset.width * mScaleWidth, mArmorDodge.pixelInset.height * mScaleHeight);
		//增加第二类型装甲闪避地球板的动画次数的文字
		mDodgeTextRect = new Rect((mItemGunBgX + mItemGunBgWidth / 20.8f * 3.2f) / 1.288f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight / 11.5f * 3.6f + mArmorDodge.pixelInset.height * mScaleHeight / 8) / 1.288f / mScaleHeight, mItemGunBgWidth / 20.8f * 3.5f, mItemGunBgHeight / 11.5f * 0.5f);
		//增加第二类型装甲升级后的加成文字
		mDodgeGradeTextRect = new Rect((mItemGunBgX + mItemGunBgWidth / 20.8f * 3.2f) / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight / 11.5f * 3.6f + mArmorDodge.pixelInset.height * mScaleHeight / 8 * 4.5f) / 1.188f / mScaleHeight, mItemGunBgWidth / 20.8f * 12, mItemGunBgHeight / 11.5f * 0.5f);
		//第二个的花费
		mSecondSpnedRect = new Rect(Screen.width / 21 * 11.5f, mItemGunBgY + mItemGunBgHeight * 4.2f / 11.6f, mSpend.pixelInset.width * mScaleWidth, mSpend.pixelInset.height * mScaleWidth);
		//第二个的灵质
		mSecondCrystalRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 4.2f / 11.6f, mCrystal.pixelInset.width * mScaleWidth, mCrystal.pixelInset.height * mScaleWidth);
		//第二个的灵质数字
		mSecondCrystalNumRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth + mCrystal.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 4.25f / 11.6f, mNum.pixelInset.width * mScaleWidth, mNum.pixelInset.height * mScaleWidth);
		
		mSecondUpgradeButtonRect = new Rect(Screen.width / 21 * 16.88f, mItemGunBgY + mItemGunBgHeight * 3.95f / 11.6f, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleWidth);
		mSecondLineRect = new Rect((Screen.width - mThreeLine.pixelInset.width * mScaleWidth) / 2, mItemGunBgY + mItemGunBgHeight / 11.5f * 6, mThreeLine.pixelInset.width * mScaleWidth, mThreeLine.pixelInset.height * mScaleHeight);

		// Text positions are divided by 1.288 and by the screen ratio because DrawText draws them
		// under mTransformMatrix, whose scale is that ratio times 1.288, so the matrix multiplies
		// them back to screen pixels. Widths and heights are not divided and grow with the matrix.
		mMissileTextRect = new Rect((mItemGunBgX + mItemGunBgWidth / 20.8f * 3.2f) / 1.288f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight / 11.3f * 6.4f) / 1.288f / mScaleHeight, mItemGunBgWidth / 20.8f * 6, mItemGunBgHeight / 11.5f * 0.5f);
		//使用全屏炸弹
		mFullScreenTextRect = new Rect((mItemGunBgX + mItemGunBgWidth / 20.8f * 3.2f) / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight / 11.3f * 7.1f) / 1.188f / mScaleHeight, mItemGunBgWidth / 20.8f * 8, mItemGunBgHeight / 11.5f * 0.5f);
		// Rectangles drawn under mTransformMatrixLv are divided by 1.188 instead, matching that
		// matrix's factor.
		mFullScreenText1Rect = new Rect((mItemGunBgX + mItemGunBgWidth / 20.8f * 3.2f) / 1.188f / mScaleWidth, (mItemGunBgY + mItemGunBgHeight / 11.3f * 7.8f) / 1.188f / mScaleHeight, mItemGunBgWidth / 20.8f * 8, mItemGunBgHeight / 11.5f * 0.5f);
		
		mMissileRect = new Rect(mItemGunBgX + mItemGunBgWidth / 21 * 0.8f, mItemGunBgY + mItemGunBgHeight / 11.5f * 6.6f, mMissile.pixelInset.width * mScaleWidth, mMissile.pixelInset.height * mScaleHeight);
		mMissileNumBgRect = new Rect(mItemGunBgX + mItemGunBgWidth / 20.8f * 6.7f, mItemGunBgY + mItemGunBgHeight / 11.3f * 6.3f, mItemNumBg.pixelInset.width * mScaleWidth, mItemNumBg.pixelInset.height * mScaleHeight);
		// Centres a strip one tenth of mNum's width horizontally, and mNum's full height
		// vertically, inside the bomb count background.
		mMissileNumPicRect = new Rect(mItemGunBgX + mItemGunBgWidth / 20.8f * 6.7f + (mItemNumBg.pixelInset.width * mScaleWidth - mNum.pixelInset.width * mScaleWidth / 10) / 2, mItemGunBgY + mItemGunBgHeight / 11.3f * 6.3f + (mItemNumBg.pixelInset.height * mScaleHeight - mNum.pixelInset.height * mScaleHeight) / 2, mNum.pixelInset.width * mScaleWidth, mNum.pixelInset.height * mScaleHeight);
		
		//第三个的花费
		mThirdSpendRect = new Rect(Screen.width / 21 * 11.5f, mItemGunBgY + mItemGunBgHeight * 7.2f / 11.6f, mSpend.pixelInset.width * mScaleWidth, mSpend.pixelInset.height * mScaleWidth);
		//第三个的灵质
		mThirdCrystalRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 7.2f / 11.6f, mCrystal.pixelInset.width * mScaleWidth, mCrystal.pixelInset.height * mScaleWidth);
		//第三个的灵质数字
		mThirdCrystalNumRect = new Rect(Screen.width / 21 * 11.5f + mSpend.pixelInset.width * mScaleWidth + mCrystal.pixelInset.width * mScaleWidth, mItemGunBgY + mItemGunBgHeight * 7.25f / 11.6f, mNum.pixelInset.width * mScaleWidth, mNum.pixelInset.height * mScaleWidth);
		
		mUpGradeRect = new Rect(Screen.width / 21 * 16.88f, mItemGunBgY + mItemGunBgHeight * 6.95f / 11.6f, mUpGrade.pixelInset.width * mScaleWidth, mUpGrade.pixelInset.height * mScaleWidth);
		mThirdLineRect = new Rect((Screen.width - mThreeLine.pixelInset.width * mScaleWidth) / 2, mItemGunBgY + mItemGunBgHeight / 11.5f * 9, mThreeLine.pixelInset.width * mScaleWidth, mThreeLine.pixelInset.height * mScaleHeight);
		
		//第一个的花费
		mArmorHPSpendCoinNumPic = new PicNumShower(mFirstCoinNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mNum);
		//第二个的灵质
		mAddDodgeSpendCrystalNumPic = new PicNumShower(mSecondCrystalNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mNum);
		//炸弹数量
		mItemBombNumPic = new PicNumShower(mMissileNumPicRect, 10,  PicNumShower.ALIGN_TYPE_LEFT, mNum);
		//第三个的灵质
		mMissileSpendCrystalNumPic = new PicNumShower(mThirdCrystalNumRect, 10, PicNumShower.ALIGN_TYPE_LEFT, mNum);
		
		// Each button takes its normal and pressed textures, mMax's texture, the screen width
		// ratio and the bound handler. The bomb row uses the buy textures in place of the upgrade
		// ones.
		mLifeUpgradeClickableTexture = new ClickableTexture(mFirstUpgradeButtonRect, mUpGrade.texture, mUpGradePressed.texture, null, mMax.texture, null, mScaleWidth, mLifeUpgradeButtonClickFunc);
		mDodgeUpgradeClickableTexture = new ClickableTexture(mSecondUpgradeButtonRect, mUpGrade.texture, mUpGradePressed.texture, null, mMax.texture, null, mScaleWidth, mDodgeUpgradeButtonClickFunc);
		mMissileBuyClickableTexture = new ClickableTexture(mUpGradeRect, mBuy.texture, mBuyPressed.texture, null, mMax.texture, null, mScaleWidth, mMissileBuyClickFunc);
		/**
		 * 检查哪些按钮是灰色的
		 */
		CheckGrayButtons();
		
		//游戏中显示字符串的函数
		mNameGUIStyle = new GUIStyle(); 
		mNameGUIStyle.font = mNameFont;
		
		//构建显示文字的3D矩阵
        Vector3 position = new Vector3(0, 0, 0);
		Quaternion angel = Quaternion.Euler(0, 0, 0);
		
		// On an 800×480 screen mXScale is exactly 1.288, so the white labels are drawn 28.8%
		// larger than the reference layout.
		mXScale = Screen.width / 800f * 1.288f;
		mYScale = Screen.height / 480f * 1.288f;
		
		Vector3 scale = new Vector3(mXScale, mYScale, 1);
		//第一文字变换矩阵
		mTransformMatrix = Matrix4x4.TRS(position, angel, scale);
		
		mXScaleLv = Screen.width / 800f * 1.188f;
		mYScaleLv = Screen.height / 480f * 1.188f;

		Vector3 scaleLv = new Vector3(mXScaleLv, mYScaleLv, 1);
		//第二,第三段文字变换矩阵
		mTransformMatrixLv = Matrix4x4.TRS(position, angel, scaleLv);
	}
	
	/// <summary>
	/// Draws labels in two passes: white names under the 1.288 matrix, then blue level lines under
	/// the 1.188 matrix. GUI.matrix is restored after each pass so later GUI drawing is not scaled.
	/// </summary>
	public virtual void DrawText()
	{
		//第一种文字的输出
		//右边的白字
		Matrix4x4 oriMatrix = GUI.matrix;
		GUI.matrix = mTransformMatrix;
	
		mNameGUIStyle.normal.textColor = Color.white;
		GUILayout.BeginArea(mHPTextRect);
		GUILayout.Label("HP", mNameGUIStyle);
		GUILayout.EndArea();

		GUILayout.BeginArea(mDodgeTextRect);
		GUILayout.Label("Dodge", mNameGUIStyle);
		GUILayout.EndArea();

		GUILayout.BeginArea(mMissileTextRect);
		GUILayout.Label("Air Support", mNameGUIStyle);
		GUILayout.EndArea();
		GUI.matrix = oriMatrix;

		//第二种文字的输出
		//右边的蓝字
		Matrix4x4 oriMatrixLv = GUI.matrix;
		GUI.matrix = mTransformMatrixLv;
		mNameGUIStyle.normal.textColor = new Color(0.17647f, 0.8667f, 1.0f);
		GUILayout.BeginArea(mBloodVolumeTextRect);
		//每级加成的血量是10,与升级生命值时增加的最大血量一致
		int values=100+10*(GameState.sPlayerLifeCurrentGrade-1);
		// HP shown is 100 plus 10 per grade above 1, so grade 3 shows 120, matching the 10 max
		// blood added per life upgrade.
		GUILayout.Label("Lv " + GameState.sPlayerLifeCurrentGrade + " : " + values, mNameGUIStyle);
		GUILayout.EndArea();

		GUILayout.BeginArea(mDodgeGradeTextRect);
		GUILayout.Label("Lv " + GameState.sPlayerDodgeLevel + " : Upgrade dodge chance.", mNameGUIStyle);
		GUILayout.EndArea();

		GUILayout.BeginArea(mFullScreenTextRect);
		GUILayout.Label("Call for air support to", mNameGUIStyle);
		GUILayout.EndArea();
		GUILayout.BeginArea(mFullScreenText1Rect);
		GUILayout.Label("drop bombs.", mNameGUIStyle);
		GUILayout.EndArea();
		mNameGUIStyle.normal.textColor = Color.white;
		GUI.matrix = oriMatrixLv;
	}
	
	/// <summary>
	/// A row's cost icon and price are drawn only while its button is unmasked. A capped row keeps
	/// its icon and separator line but shows no price.
	/// </summary>
	public virtual void DrawTexture()
	{
		//装甲的图片
		GUI.DrawTexture(mArmorHPRect, mArmorHP.texture);
		GUI.DrawTexture(mArmorDodgeRect, mArmorDodge.texture);
		GUI.DrawTexture(mMissileRect, mMissile.texture);
		
		GUI.DrawTexture(mMissileNumBgRect, mItemNumBg.texture);
		// The bomb count is read from GameState on every call, so a purchase shows on the next
		// draw.
		mItemBombNumPic.DrawNumber(GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]);
		
		//第一次升级花费的东西
		if(mLifeUpgradeClickableTexture.GetIsMasked() == false)
		{
			GUI.DrawTexture(mFirstSpendRect, mSpend.texture);
			GUI.DrawTexture(mFirstCoinRect, mCoin.texture);
			mArmorHPSpendCoinNumPic.DrawNumber(mLifeUpGradeSpendCoinNum);
		}
		GUI.DrawTexture(mFirstLineRect, mThreeLine.texture);
	
		//第二次升级花费的东西
		if(mDodgeUpgradeClickableTexture.GetIsMasked() == false)
		{
			GUI.DrawTexture(mSecondSpnedRect, mSpend.texture);
			GUI.DrawTexture(mSecondCrystalRect, mCrystal.texture);
		
			mAddDodgeSpendCrystalNumPic.DrawNumber(mDodgeUpgradeSpnedCrystalNum);
		}
		GUI.DrawTexture(mSecondLineRect, mThreeLine.texture);

		//购买炸弹花费的灵质
		if(mMissileBuyClickableTexture.GetIsMasked() == false)
		{
			GUI.DrawTexture(mThirdSpendRect, mSpend.texture);
			GUI.DrawTexture(mThirdCrystalRect, mCrystal.texture);
			mMissileSpendCrystalNumPic.DrawNumber(mItemBombSpendCrystalNum);			
		}
		GUI.DrawTexture(mThirdLineRect, mThreeLine.texture);
	}
	
	//画购买按钮
	public virtual void DrawButton()
	{
		mLifeUpgradeClickableTexture.OnDraw();
		mDodgeUpgradeClickableTexture.OnDraw();
		mMissileBuyClickableTexture.OnDraw();
	}
	
	/// <summary>
	/// Immediate-mode GUI paints in call order, so text lands on top of buttons and buttons on top
	/// of textures.
	/// </summary>
	public virtual void DrawArmorShower()
	{
		DrawTexture();
		DrawButton();
		DrawText();
	}
	
	/// <summary>
	/// Input is ignored unless the armor upgrade UI is current. The else-if chain stops at the
	/// first button whose HitTest returns true, so later buttons are not tested for that touch. The
	/// result tells the caller whether any button took the touch.
	/// </summary>
	public virtual bool OnClick(Vector2 position, int touchPhase)
	{
		bool result = false;
		//升级装甲时才进行触发
		if(GameState.sCurrentUI == Constants.CURRENT_UI_ARMORUPGRADE)
		{
			if(mLifeUpgradeClickableTexture.HitTest(position, touchPhase))
			{
				result = true;
			}
			else if(mDodgeUpgradeClickableTexture.HitTest(position, touchPhase))
			{
				result = true;
			}
			else if(mMissileBuyClickableTexture.HitTest(position, touchPhase))
			{
				result = true;
			}
		}
		return result;
	}
	
	public virtual void Main()
	{
	}
	/**
	 * 提高生命值的方法
	 */
	
	internal void lifeUpgradeButtonClickFunc()
	{
		//已经灰掉的按钮不支持
		if(mLifeUpgradeClickableTexture.GetIsMasked())
		{
			// A greyed button does nothing even if its handler is invoked.
			return;
		}
		// Too few coins sends the player to the shop instead of buying.
		if(GameState.sPlayerMoney >= mLifeUpGradeSpendCoinNum)
		{
			GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBuyItem, 1f);
			// Max blood rises by 10, matching the HP text in DrawText. The old grade's price is
			// deducted before the grade increments, and the next price is then computed from the
			// new grade. Example: at grade 20 the player pays 30500, reaches 21, and
			// CheckGrayButtons greys the button.
			GameState.sPlayerDamage.SetPlayerMaxBlood(GameState.sPlayerDamage.GetPlayerMaxBlood() + 10);
			GameState.UpdatePlayerMoney(-mLifeUpGradeSpendCoinNum);
			GameState.sPlayerLifeCurrentGrade++;
			mLifeUpGradeSpendCoinNum = CalcLifeUpgradeCost(GameState.sPlayerLifeCurrentGrade);
			CheckGrayButtons();
			GameState.sStateSaverLoader.logEvent("upgrade life",
					"GameLevel,"+GameState.sCurrentLevel+";to level,"+GameState.sPlayerLifeCurrentGrade);
			StateSaverLoader.SaveState();
		}
		else
		{
			GameState.sCurrentUI = Constants.CURRENT_UI_SHOP;
		}
	}
	
	/**
	 * 使用第二种装甲的操作
	 */
	internal void dodgeUpgradeButtonClickFunc()
	{
		if(mDodgeUpgradeClickableTexture.GetIsMasked())
		{
			return;
		}
		
		if(GameState.sPlayerCrystal >= mDodgeUpgradeSpnedCrystalNum)
		{
			GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBuyItem, 1f);
			// Level 39 costs 195 crystals. After paying, the level becomes 40 and the recheck
			// greys the button.
			GameState.sPlayerDodgeLevel++;
			GameState.UpdatePlayerCrystal(-mDodgeUpgradeSpnedCrystalNum);
			mDodgeUpgradeSpnedCrystalNum = CalcDodgeUpGradeCost(GameState.sPlayerDodgeLevel);
			CheckGrayButtons();
			GameState.sStateSaverLoader.logEvent("upgrade dodge",
					"GameLevel,"+GameState.sCurrentLevel+";to level,"+GameState.sPlayerDodgeLevel);
			StateSaverLoader.SaveState();
		}
		else
		{
			GameState.sCurrentUI = Constants.CURRENT_UI_SHOP;
		}
	}
	
	/**
	 * 购买炸弹的操作
	 */
	internal void missileBuyButtonClickFunc()
	{
		if(mMissileBuyClickableTexture.GetIsMasked())
		{
			return;
		}
					
		// The bomb price is the fixed 5 crystals set in the constructor, and too few crystals
		// opens the shop.
		if(GameState.sPlayerCrystal >= mItemBombSpendCrystalNum)
		{
			GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBuyItem, 1f);
			//购买成功的逻辑
			GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]=GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]+1;
			GameState.UpdatePlayerCrystal(-mItemBombSpendCrystalNum);
			//重新检查哪个按钮是灰色的
			CheckGrayButtons();
			// The in-game bomb button keeps its own count label, so it is found by child name
			// under GameState.sUIPanel and told to refresh after the count changes.
			BombButton bombButton = (BombButton)GameState.sUIPanel.transform.FindChild("BombButton").GetComponent(typeof(BombButton));
			bombButton.UpdateNumLabel();
			GameState.sStateSaverLoader.logEvent("buy bomb",
					"GameLevel,"+GameState.sCurrentLevel+";amount after buy,"+GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]);
			StateSaverLoader.SaveState();
		}
		else
		{
			GameState.sCurrentUI = Constants.CURRENT_UI_SHOP;
		}
	}
	#endregion
}
