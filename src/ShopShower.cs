/*
 * Draws a full-screen shop overlay with six purchase buttons, a close button and a free-coins
 * button, and turns clicks into purchase requests through GameState.sStateSaverLoader. Init must
 * run first: it lays out every rect from the current screen size, builds the clickable textures
 * and number showers, and fills the amount and price tables that the draw methods read. Each
 * frame, myOnGUI draws the frame, buttons, amounts and prices, while OnClick forwards touches to
 * the buttons. A buy click sets a waiting flag that blocks further requests until
 * PurchaseFinished, BillingNotSupported or ResetIsWaitingForBuyResult clears it. PurchaseFinished
 * adds coins for slots 0 to 2 and crystals for slots 3 to 5.
 */
using UnityEngine;

[System.Serializable]
public class ShopShower : MonoBehaviour {
	/// <summary>
	/// Inspector-assigned GUITextures. Only their texture and pixelInset size are read, and Init
	/// multiplies each inset size by the scale factors.
	/// </summary>
	public GUITexture mShopLeft;
	public GUITexture mShopRight;
	public GUITexture mShopUp;
	public GUITexture mShopDown;
	public GUITexture mShopFilled;
	public GUITexture mBlackBack;
	public GUITexture mBigBuyButton;
	public GUITexture mBigBuyButtonPressed;
	public GUITexture mCrystalBigBuyButton;
	public GUITexture mCrystalBigBuyButtonPressed;
	public GUITexture mShopNumPic;
	public GUITexture mClose;
	public GUITexture mClosePressed;
	public GUITexture mFreeCoins;
	public GUITexture mFreeCoinsPressed;
	public Font mTextFont;	
	
	/// <summary>
	/// Screen-space rects for the border pieces, fill and backdrop, all filled by Init.
	/// </summary>
	private Rect mShopLeftRect;
	private Rect mShopRightRect;
	private Rect mShopUpRect;
	private Rect mShopDownRect;
	private Rect mShopFilledRect;
	private Rect mShopBgRect;
	
	/// <summary>
	/// Six buy-button rects in two columns of three rows: the left column holds slots 0 to 2 and
	/// the right column slots 3 to 5, matching the lambdas built in the constructor.
	/// </summary>
	private Rect mBigBuyButtonLeftUpRect;
	private Rect mBigBuyButtonLeftMidRect;
	private Rect mBigBuyButtonLeftDownRect;
	private Rect mBigBuyButtonRightUpRect;
	private Rect mBigBuyButtonRightMidRect;
	private Rect mBigBuyButtonRightDownRect;
	private Rect mLeftUpPicNumShowerRect;
	private Rect mLeftMidPicNumShowerRect;
	private Rect mLeftDownPicNumShowerRect;
	private Rect mRightUpPicNumShowerRect;
	private Rect mRightMidPicNumShowerRect;
	private Rect mRightDownPicNumShowerRect;
	/// <summary>
	/// Price label rects are in the coordinate space of mTransformMatrix, not screen pixels; their
	/// construction in Init undoes that scale.
	/// </summary>
	private Rect mLeftUpMoneyShowRect;
	private Rect mLeftMidMoneyShowRect;
	private Rect mLeftDownMoneyShowRect;
	private Rect mRightUpMoneyShowRect;
	private Rect mRightMidMoneyShowRect;
	private Rect mRightDownMoneyShowRect;
	private Rect mCloseButtonRect;	
	private Rect mFreeCoinsRect;	
	
	private ClickableTexture mBigBuyButtonLeftUpClickTexture;
	private ClickableTexture mBigBuyButtonLeftMidClickTexture;
	private ClickableTexture mBigBuyButtonLeftDownClickTexture;
	private ClickableTexture mBigBuyButtonRightUpClickTexture;
	private ClickableTexture mBigBuyButtonRightMidClickTexture;
	private ClickableTexture mBigBuyButtonRightDownClickTexture;
	private ClickableTexture mCloseButtonClickTexture;
	private ClickableTexture mFreeCoinsClickTexture;
	
	private PicNumShower mLeftUpPicNumShower;
	private PicNumShower mLeftMidPicNumShower;
	private PicNumShower mLeftDownPicNumShower;
	private PicNumShower mRightUpPicNumShower;
	private PicNumShower mRightMidPicNumShower;
	private PicNumShower mRightDownPicNumShower;
	
	/// <summary>
	/// True from a purchase request until a result callback clears it; while set, PurchaseItem and
	/// the free-coins button do nothing.
	/// </summary>
	private bool mIsWaitingBuyResult;
	
	[System.NonSerialized]
	private const bool sDirectlyAddMoney = false;
	
	/// <summary>
	/// Click callbacks handed to the ClickableTextures, built once in the constructor so every call
	/// to Init reuses them.
	/// </summary>
	private System.Action mLeftUpClickFunc;
	private System.Action mLeftMidClickFunc;
	private System.Action mLeftDownClickFunc;
	private System.Action mRightUpClickFunc;
	private System.Action mRightMidClickFunc;
	private System.Action mRightDownClickFunc;
	private System.Action mCloseButtonClickFunc;
	private System.Action mFreeCoinsClickFunc;
	
	private float mScaleWidth;
	private float mScaleHeight;
	private GUIStyle mTextFontStyle;
	/// <summary>
	/// Scale set on mTransformMatrix for the price text; it equals 1.5 times mScaleWidth and
	/// mScaleHeight.
	/// </summary>
	private float mXScale;
	private float mYScale;
	private Matrix4x4 mTransformMatrix;
	private int NUM_OF_LINES;
	/// <summary>
	/// Parallel tables indexed by slot 0 to 5, holding the amount granted and the displayed price.
	/// They are sized in the constructor and filled in Init.
	/// </summary>
	private float[] mPriceArray;
	private int[] mAmountArray;
	
	public ShopShower()
	{
		// Each lambda fixes its slot index, so all six buttons share one purchase path; slot order
		// is left column top to bottom, then right column top to bottom.
		mLeftUpClickFunc = () => PurchaseItem(0);
		mLeftMidClickFunc = () => PurchaseItem(1);
		mLeftDownClickFunc = () => PurchaseItem(2);
		mRightUpClickFunc = () => PurchaseItem(3);
		mRightMidClickFunc = () => PurchaseItem(4);
		mRightDownClickFunc = () => PurchaseItem(5);
		mCloseButtonClickFunc = OnClickButtonClose;
		mFreeCoinsClickFunc = OnClickButtonFreeCoins;
		
		NUM_OF_LINES = 6;
		mPriceArray = new float[NUM_OF_LINES];
		mAmountArray = new int[NUM_OF_LINES];
	}
	
	private void PurchaseItem(int itemIdx)
	{
		// Only one request may be outstanding, so repeated taps while waiting are dropped rather
		// than queued. If no result arrives, buttons stay blocked until
		// ResetIsWaitingForBuyResult, BillingNotSupported, PurchaseFinished or Init clears the
		// flag.
		if ( mIsWaitingBuyResult == false )
		{
			GameState.sStateSaverLoader.RequestPurchaseItem(itemIdx);
			mIsWaitingBuyResult = true;
		}
	}
	
	/// <summary>
	/// Clears the waiting flag without granting anything, which re-enables buy and free-coins
	/// clicks.
	/// </summary>
	public virtual void ResetIsWaitingForBuyResult()
	{
		mIsWaitingBuyResult = false;
	}
	
	public virtual void Init()
	{
		// Re-running Init also cancels any pending wait.
		mIsWaitingBuyResult = false;
		
		// Scale factors relative to an 800 by 480 layout: a 1600 by 960 screen gives 2 and 2,
		// doubling every inset size.
		mScaleWidth = Screen.width * 1.0f / 800.0f;
		mScaleHeight = Screen.height * 1.0f / 480.0f;
		
		// The side pieces start below the scaled height of the top strip; the left piece is flush
		// with x = 0 and the right piece with the right screen edge.
		mShopLeftRect = new Rect(0,
						mShopUp.pixelInset.height * mScaleHeight,
						mShopLeft.pixelInset.width * mScaleWidth,
						mShopLeft.pixelInset.height * mScaleHeight);
		mShopRightRect = new Rect(Screen.width - mShopRight.pixelInset.width * mScaleWidth,
						mShopUp.pixelInset.height * mScaleHeight,
						mShopRight.pixelInset.width * mScaleWidth,
						mShopRight.pixelInset.height * mScaleHeight);
		mShopUpRect = new Rect(0, 
						0,
						Screen.width,
						mShopUp.pixelInset.height * mScaleHeight);
		mShopDownRect = new Rect(0,
						Screen.height - mShopDown.pixelInset.height * mScaleHeight,
						Screen.width,
						mShopDown.pixelInset.height * mScaleHeight);
		// The fill and the half-transparent backdrop both cover the whole screen.
		mShopFilledRect = new Rect(0, 0,
							Screen.width, Screen.height);
		mShopBgRect = new Rect(0, 0,
							Screen.width, Screen.height);
		
		// Screen.width / 21 is integer division, so an 800-pixel screen gives 38 before the 0.9
		// factor, a left margin of 34.2. Row tops use float division: at 480 pixels high, 480 /
		// 12.68 is about 37.85, which puts the three row tops near 66.2, 192.3 and 318.7.
		mBigBuyButtonLeftUpRect = new Rect(Screen.width / 21 * 0.9f, 
			Screen.height / 12.68f * 1.75f,
			mBigBuyButton.pixelInset.width * mScaleWidth,
			mBigBuyButton.pixelInset.height * mScaleHeight);
		mBigBuyButtonLeftMidRect = new Rect(Screen.width / 21 * 0.9f, 
			Screen.height / 12.68f * 5.08f,
			mBigBuyButton.pixelInset.width * mScaleWidth,
			mBigBuyButton.pixelInset.height * mScaleHeight);
		mBigBuyButtonLeftDownRect = new Rect(Screen.width / 21 * 0.9f, 
			Screen.height / 12.68f * 8.42f,
			mBigBuyButton.pixelInset.width * mScaleWidth,
			mBigBuyButton.pixelInset.height * mScaleHeight);
		// The right column mirrors the left margin. Its x is the screen width minus the margin
		// minus the scaled button width, so each button ends the same distance from the right
		// edge.
		mBigBuyButtonRightUpRect = new Rect(Screen.width - Screen.width / 21 * 0.9f - mBigBuyButton.pixelInset.width * mScaleWidth, 
			Screen.height / 12.68f * 1.75f,
			mBigBuyButton.pixelInset.width * mScaleWidth,
			mBigBuyButton.pixelInset.height * mScaleHeight);
		mBigBuyButtonRightMidRect = new Rect(Screen.width - Screen.width / 21 * 0.9f - mBigBuyButton.pixelInset.width * mScaleWidth, 
			Screen.height / 12.68f * 5.08f,
			mBigBuyButton.pixelInset.width * mScaleWidth,
			mBigBuyButton.pixelInset.height * mScaleHeight);
		mBigBuyButtonRightDownRect = new Rect(Screen.width - Screen.width / 21 * 0.9f - mBigBuyButton.pixelInset.width * mScaleWidth, 
			Screen.height / 12.68f * 8.42f,
			mBigBuyButton.pixelInset.width * mScaleWidth,
			mBigBuyButton.pixelInset.height * mScaleHeight);
			
		// The number picture sits a fraction of the button width inside the button. Its y adds
		// half the height difference to center it vertically: a 100-pixel button and a 40-pixel
		// picture give an offset of 30.
		mLeftUpPicNumShowerRect = new Rect(Screen.width / 21 * 0.6f + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 2.8f - 8 * mScaleWidth, 
			Screen.height / 12.68f * 1.75f + (mBigBuyButton.pixelInset.height * mScaleHeight - mShopNumPic.pixelInset.height * mScaleHeight)/2,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);
		mLeftMidPicNumShowerRect = new Rect(Screen.width / 21 * 0.6f + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 2.8f - 8 * mScaleWidth, 
			Screen.height / 12.68f * 5.08f+ (mBigBuyButton.pixelInset.height * mScaleHeight - mShopNumPic.pixelInset.height * mScaleHeight)/2,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);	
		mLeftDownPicNumShowerRect = new Rect(Screen.width / 21 * 0.6f + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 2.8f - 8 * mScaleWidth, 
			Screen.height / 12.68f * 8.42f+ (mBigBuyButton.pixelInset.height * mScaleHeight - mShopNumPic.pixelInset.height * mScaleHeight)/2,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);
		mRightUpPicNumShowerRect = new Rect(Screen.width - Screen.width / 21 * 0.9f - mBigBuyButton.pixelInset.width * mScaleWidth + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 2.8f - 6 * mScaleWidth, 
			Screen.height / 12.68f * 1.75f+ (mBigBuyButton.pixelInset.height * mScaleHeight - mShopNumPic.pixelInset.height * mScaleHeight)/2,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);
		mRightMidPicNumShowerRect = new Rect(Screen.width - Screen.width / 21 * 0.9f - mBigBuyButton.pixelInset.width * mScaleWidth + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 2.8f - 6 * mScaleWidth, 
			Screen.height / 12.68f * 5.08f+ (mBigBuyButton.pixelInset.height * mScaleHeight - mShopNumPic.pixelInset.height * mScaleHeight)/2,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);	
		mRightDownPicNumShowerRect = new Rect(Screen.width - Screen.width / 21 * 0.9f - mBigBuyButton.pixelInset.width * mScaleWidth + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 2.8f - 6 * mScaleWidth, 
			Screen.height / 12.68f * 8.42f+ (mBigBuyButton.pixelInset.height * mScaleHeight - mShopNumPic.pixelInset.height * mScaleHeight)/2,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);	
			
		// While prices are drawn, GUI.matrix scales by mXScale and mYScale, which are 1.5 times
		// mScaleWidth and mScaleHeight. Dividing the screen position by 1.5 and the scale factor
		// cancels that scale, so the label lands at the computed screen point. The y is a fifth of
		// the button height below the row top.
		mLeftUpMoneyShowRect = new Rect(
			(Screen.width / 21 * 0.9f + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 6.57f) / 1.5f / mScaleWidth ,
			(Screen.height / 12.68f * 1.75f + mBigBuyButton.pixelInset.height * mScaleHeight / 5) / 1.5f / mScaleHeight,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);
		mLeftMidMoneyShowRect = new Rect(
			(Screen.width / 21 * 0.9f + mBigBuyButton.pixelInset.width * mScaleWidth/ 8.9f * 6.57f) / 1.5f / mScaleWidth ,
			(Screen.height / 12.68f * 5.08f + mBigBuyButton.pixelInset.height * mScaleHeight  / 5) / 1.5f / mScaleHeight,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);
		mLeftDownMoneyShowRect = new Rect(
			(Screen.width / 21 * 0.9f + mBigBuyButton.pixelInset.width * mScaleWidth/ 8.9f * 6.57f) / 1.5f / mScaleWidth ,
			(Screen.height / 12.68f * 8.42f + mBigBuyButton.pixelInset.height * mScaleHeight  / 5) / 1.5f / mScaleHeight,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);
		mRightUpMoneyShowRect = new Rect(
			(Screen.width - Screen.width / 21 * 0.9f - mBigBuyButton.pixelInset.width * mScaleWidth + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 6.57f) / 1.5f / mScaleWidth ,
			(Screen.height / 12.68f * 1.75f+ mBigBuyButton.pixelInset.height * mScaleHeight / 5) / 1.5f / mScaleHeight,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);
		mRightMidMoneyShowRect = new Rect(
			(Screen.width - Screen.width / 21 * 0.9f - mBigBuyButton.pixelInset.width * mScaleWidth + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 6.57f) / 1.5f / mScaleWidth ,
			(Screen.height / 12.68f * 5.08f+ mBigBuyButton.pixelInset.height * mScaleHeight / 5) / 1.5f / mScaleHeight,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);	
		mRightDownMoneyShowRect = new Rect(
			(Screen.width - Screen.width / 21 * 0.9f - mBigBuyButton.pixelInset.width * mScaleWidth + mBigBuyButton.pixelInset.width * mScaleWidth / 8.9f * 6.57f) / 1.5f / mScaleWidth ,
			(Screen.height / 12.68f * 8.42f+ mBigBuyButton.pixelInset.height * mScaleHeight / 5) / 1.5f / mScaleHeight,
			mShopNumPic.pixelInset.width * mScaleWidth,
			mShopNumPic.pixelInset.height * mScaleHeight);
		
		// The close and free-coins buttons sit on the top edge; this margin divides by the float
		// 21.0f, unlike the buy-button margins.
		mCloseButtonRect = new Rect(Screen.width / 21.0f * 1.2f,
								  0, mClose.pixelInset.width * mScaleWidth,
								  mClose.pixelInset.height * mScaleHeight);
		mFreeCoinsRect = new Rect(Screen.width / 21.0f * 15.65f,
								  0, mFreeCoins.pixelInset.width * mScaleWidth,
								  mFreeCoins.pixelInset.height * mScaleHeight);
		
		// Left buttons use the coin button textures and right buttons the crystal textures,
		// matching PurchaseFinished, which credits coins for slots below 3.
		mBigBuyButtonLeftUpClickTexture = new ClickableTexture( mBigBuyButtonLeftUpRect, mBigBuyButton.texture, mBigBuyButtonPressed.texture, null, null, null, 0.0f, mLeftUpClickFunc);
		mBigBuyButtonLeftMidClickTexture = new ClickableTexture( mBigBuyButtonLeftMidRect, mBigBuyButton.texture, mBigBuyButtonPressed.texture, null, null, null, 0.0f, mLeftMidClickFunc);
		mBigBuyButtonLeftDownClickTexture = new ClickableTexture( mBigBuyButtonLeftDownRect, mBigBuyButton.texture, mBigBuyButtonPressed.texture, null, null, null, 0.0f, mLeftDownClickFunc);
		mBigBuyButtonRightUpClickTexture = new ClickableTexture( mBigBuyButtonRightUpRect, mCrystalBigBuyButton.texture, mCrystalBigBuyButtonPressed.texture, null, null, null, 0.0f, mRightUpClickFunc);
		mBigBuyButtonRightMidClickTexture = new ClickableTexture( mBigBuyButtonRightMidRect, mCrystalBigBuyButton.texture, mCrystalBigBuyButtonPressed.texture, null, null, null, 0.0f, mRightMidClickFunc);
		mBigBuyButtonRightDownClickTexture = new ClickableTexture( mBigBuyButtonRightDownRect, mCrystalBigBuyButton.texture, mCrystalBigBuyButtonPressed.texture, null, null, null, 0.0f, mRightDownClickFunc);
		
		mCloseButtonClickTexture = new ClickableTexture( mCloseButtonRect,
														mClose.texture,
														mClosePressed.texture,
														null, null, null, 0.0f,
														mCloseButtonClickFunc);
		mFreeCoinsClickTexture = new ClickableTexture( mFreeCoinsRect,
														mFreeCoins.texture,
														mFreeCoinsPressed.texture,
														null, null, null, 0.0f,
														mFreeCoinsClickFunc);
		
		// All six showers share mShopNumPic and left alignment; DrawPicNum feeds each one its
		// slot's amount.
		mLeftUpPicNumShower = new PicNumShower( mLeftUpPicNumShowerRect,
												10, PicNumShower.ALIGN_TYPE_LEFT, mShopNumPic);
		mLeftMidPicNumShower = new PicNumShower( mLeftMidPicNumShowerRect,
												10, PicNumShower.ALIGN_TYPE_LEFT, mShopNumPic);
		mLeftDownPicNumShower = new PicNumShower( mLeftDownPicNumShowerRect,
												10, PicNumShower.ALIGN_TYPE_LEFT, mShopNumPic);
		mRightUpPicNumShower = new PicNumShower( mRightUpPicNumShowerRect,
												10, PicNumShower.ALIGN_TYPE_LEFT, mShopNumPic);
		mRightMidPicNumShower = new PicNumShower( mRightMidPicNumShowerRect,
												10, PicNumShower.ALIGN_TYPE_LEFT, mShopNumPic);
		mRightDownPicNumShower = new PicNumShower( mRightDownPicNumShowerRect,
												10, PicNumShower.ALIGN_TYPE_LEFT, mShopNumPic);
		
		// A single style serves all price labels and uses the inspector font.
		mTextFontStyle = new GUIStyle();
		mTextFontStyle.font = mTextFont;
		mTextFontStyle.normal.textColor = new Color(45/255.0f, 221/255.0f, 255/255.0f);
		
		mXScale = Screen.width / 800.0f * 1.5f;
		mYScale = Screen.height / 480.0f * 1.5f;
		
		Vector3 pos = new Vector3(0,0,0);
		Quaternion rotation = Quaternion.Euler(0,0,0);	
		Vector3 scale = new Vector3(mXScale , mYScale , 1);

		// Scale-only matrix, applied to GUI.matrix in DrawText.
		mTransformMatrix = Matrix4x4.TRS(pos, rotation, scale);	
	
		// Amounts for slots 0 to 2 are coins and for slots 3 to 5 crystals, following the split in
		// PurchaseFinished.
		mAmountArray[ 0] = 8000;
		mAmountArray[ 1] = 25000;
		mAmountArray[ 2] = 60000;
		mAmountArray[ 3] = 50;
		mAmountArray[ 4] = 150;
		mAmountArray[ 5] = 540;
		
		// Prices are only drawn as labels; nothing in this class charges them.
		mPriceArray[ 0] = 1.99f;
		mPriceArray[ 1] = 4.99f;
		mPriceArray[ 2] = 9.99f;
		mPriceArray[ 3] = 1.99f;
		mPriceArray[ 4] = 4.99f;
		mPriceArray[ 5] = 14.99f;
	}
	
	/// <summary>
	/// Returns false when the shop is not the current UI. Otherwise the || chain stops at the first
	/// button whose HitTest returns true, so later buttons are not tested for that event, and the
	/// result is true if any button took it.
	/// </summary>
	public virtual bool OnClick(Vector2 position, int touchPhase)
	{
		if ( GameState.sCurrentUI != Constants.CURRENT_UI_SHOP )
			return false;
		
		return (  	mBigBuyButtonLeftUpClickTexture.HitTest(position, touchPhase) ||
					mBigBuyButtonLeftMidClickTexture.HitTest(position, touchPhase) ||
					mBigBuyButtonLeftDownClickTexture.HitTest(position, touchPhase) ||
					mBigBuyButtonRightUpClickTexture.HitTest(position, touchPhase) ||
					mBigBuyButtonRightMidClickTexture.HitTest(position, touchPhase) ||
					mBigBuyButtonRightDownClickTexture.HitTest(position, touchPhase) ||
					mCloseButtonClickTexture.HitTest(position, touchPhase) ||
					mFreeCoinsClickTexture.HitTest(position, touchPhase)
				);	
	}
	
	/// <summary>
	/// Called from myOnGUI after the border pieces, so the buttons draw above them.
	/// </summary>
	public virtual void DrawBuyButton()
	{
		mBigBuyButtonLeftUpClickTexture.OnDraw();
		mBigBuyButtonLeftMidClickTexture.OnDraw();
		mBigBuyButtonLeftDownClickTexture.OnDraw();
		mBigBuyButtonRightUpClickTexture.OnDraw();
		mBigBuyButtonRightMidClickTexture.OnDraw();
		mBigBuyButtonRightDownClickTexture.OnDraw();	
		
		mCloseButtonClickTexture.OnDraw();
		mFreeCoinsClickTexture.OnDraw();
	}
	
	/// <summary>
	/// Each shower draws its slot's entry from mAmountArray, so editing the table changes the
	/// numbers shown.
	/// </summary>
	public virtual void DrawPicNum()
	{
		mLeftUpPicNumShower.DrawNumber(mAmountArray[0]);
		mLeftMidPicNumShower.DrawNumber(mAmountArray[1]);
		mLeftDownPicNumShower.DrawNumber(mAmountArray[2]);
		mRightUpPicNumShower.DrawNumber(mAmountArray[3]);
		mRightMidPicNumShower.DrawNumber(mAmountArray[4]);
		mRightDownPicNumShower.DrawNumber(mAmountArray[5]);
	}
	
	public virtual void DrawText()
	{
		// The previous matrix is saved and restored so that GUI drawn after the shop is not scaled
		// by mTransformMatrix.
		Matrix4x4 oldMatrix = GUI.matrix;
		GUI.matrix = mTransformMatrix;
		
		GUILayout.BeginArea(mLeftUpMoneyShowRect);
		// Concatenating a float uses its default string form, so 1.99f shows as $1.99, while a
		// price of 5.0f would show as $5 with no trailing zeros.
		GUILayout.Label("$"+mPriceArray[0], mTextFontStyle);
		GUILayout.EndArea();
		
		GUILayout.BeginArea(mLeftMidMoneyShowRect);
		GUILayout.Label("$"+mPriceArray[1], mTextFontStyle);
		GUILayout.EndArea();
		
		GUILayout.BeginArea(mLeftDownMoneyShowRect);
		GUILayout.Label("$"+mPriceArray[2], mTextFontStyle);		
		GUILayout.EndArea();
		
		GUILayout.BeginArea(mRightUpMoneyShowRect);
		GUILayout.Label("$"+mPriceArray[3], mTextFontStyle);		
		GUILayout.EndArea();
		
		GUILayout.BeginArea(mRightMidMoneyShowRect);
		GUILayout.Label("$"+mPriceArray[4], mTextFontStyle);
		GUILayout.EndArea();
		
		GUILayout.BeginArea(mRightDownMoneyShowRect);
		GUILayout.Label("$"+mPriceArray[5], mTextFontStyle);
		GUILayout.EndArea();
		
		GUI.matrix = oldMatrix;
	}
	
	/// <summary>
	/// Returns false and draws nothing unless the shop is the current UI. It uses GUI calls and the
	/// rects and controls built by Init, so it must run from OnGUI after Init.
	/// </summary>
	public virtual bool myOnGUI()
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_SHOP)
			return false;	
		
		// The ad is hidden on every frame the shop is drawn.
		GameState.sStateSaverLoader.HideAD();
		
		// The backdrop is drawn at half alpha, then GUI.color is reset to opaque so the frame and
		// buttons are not tinted.
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		GUI.DrawTexture(mShopBgRect, mBlackBack.texture);
		GUI.color = new Color(1, 1, 1, 1);
		
		// Later draws cover earlier ones: fill, four border strips, buttons, amounts, then prices.
		GUI.DrawTexture(mShopFilledRect, mShopFilled.texture);
		GUI.DrawTexture(mShopLeftRect, mShopLeft.texture);
		GUI.DrawTexture(mShopRightRect, mShopRight.texture);
		GUI.DrawTexture(mShopUpRect, mShopUp.texture);
		GUI.DrawTexture(mShopDownRect, mShopDown.texture);
		
		DrawBuyButton();
		
		DrawPicNum();
		
		DrawText();
		
		return true;
	}
	
	/// <summary>
	/// Result callback that carries the slot index as a string. parseInt turns it into an int, and
	/// an index outside 0 to 5 only clears the waiting flag and grants nothing.
	/// </summary>
	public virtual void PurchaseFinished(string idxStr)
	{
		int purchaseIdx = UnityScript.Lang.UnityBuiltins.parseInt(idxStr);
		if ( purchaseIdx < 0 || purchaseIdx >= mAmountArray.Length )
		{
			mIsWaitingBuyResult = false;
			return;
		}
		
		// Slots 0 to 2 credit coins and slots 3 to 5 credit crystals. For example, "4" adds 150
		// crystals and logs a purchase crystals event with the current level and amount.
		if ( purchaseIdx < 3 )
		{
			GameState.sPlayerMoney += mAmountArray[purchaseIdx];
			
			GameState.sStateSaverLoader.logEvent("purchase coins", "GameLevel," + GameState.sCurrentLevel + ";amount," + mAmountArray[purchaseIdx]);
		}
		else
		{
			GameState.sPlayerCrystal += mAmountArray[purchaseIdx];
			
			GameState.sStateSaverLoader.logEvent("purchase crystals", "GameLevel," + GameState.sCurrentLevel + ";amount," + mAmountArray[purchaseIdx]);
		}
		
		// State is saved after the credit, then SetADFree(1) is requested on every successful
		// purchase, whatever the slot.
		StateSaverLoader.SaveState();
		
		GameState.sStateSaverLoader.SetADFree(1);
		
		// The flag is cleared last, so a new request is possible only after the credit and save
		// are done.
		mIsWaitingBuyResult = false;
	}
	
	/// <summary>
	/// Failure callback that clears the waiting flag and credits nothing.
	/// </summary>
	public virtual void BillingNotSupported()
	{
		mIsWaitingBuyResult = false;
	}
	
	public virtual void Main()
	{
	}
	
	private void OnClickButtonClose()
	{
		// Returns to the UI recorded as the previous one, then has the armor and gun showers
		// re-check their gray buttons. Unlike the free-coins button, closing is allowed while a
		// purchase is pending, and the flag stays set.
		GameState.sCurrentUI = GameState.sLastUI;
		GameState.sArmorShower.CheckGrayButtons();
		GameState.sGunShower.CheckGrayButtons();
		
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mCloseWindow,
												1.0f);
	}
	
	private void OnClickButtonFreeCoins()
	{
		// Ignored while a purchase is pending, before any sound plays.
		if ( mIsWaitingBuyResult == true )
			return;

		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked,
												1.0f);
		
		GameState.sStateSaverLoader.goToFreeCoinsList();
	}
}
