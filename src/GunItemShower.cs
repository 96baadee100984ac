/*
 * Lays out and draws the header and frame of the gun upgrade, armor upgrade and item purchase
 * screens, and routes touches to their buttons. Init has to run before myOnGUI or OnClick, because
 * it builds every Rect, ClickableTexture and PicNumShower from the GUITexture pixel insets, scaled
 * from an 800x480 layout. myOnGUI draws, and OnClick responds, only while GameState.sCurrentUI is
 * one of those three screens. Both pass the active tab's contents and touches on to the GunShower
 * or ArmorShower component on the same object. The click handlers change GameState.sCurrentUI and
 * other global state, and OnFightClick leaves the menus and starts the level.
 */
using UnityEngine;

[System.Serializable]
//  used for item display
public class GunItemShower : MonoBehaviour
{
	//	API from other module
	//	start - GUITexture
	public GUITexture mRuteLine;
	
	/// <summary>
	/// Normal and pressed fight textures, shared by both fight buttons (mFightRect and
	/// mFight1Rect).
	/// </summary>
	public GUITexture mFight;
	public GUITexture mFightPressed;
	
	public GUITexture mGun;
	public GUITexture mGunPressed;
	
	public GUITexture mArmor;
	public GUITexture mArmorPressed;
	
	/// <summary>
	/// Pieces of the framed panel: side pieces, a bottom strip whose texture is also drawn mirrored
	/// as the top strip, and the fill between them.
	/// </summary>
	public GUITexture mItemGunBgLeft;
	public GUITexture mItemGunBgRight;
	public GUITexture mItemGunBgDown;
	public GUITexture mItemGunBgFilled;
		
	public GUITexture mBg;
	
	public GUITexture mLevel;
	
	public GUITexture mCrystal;
	public GUITexture mSpend;
	
	public GUITexture mCoin;
	public GUITexture mMultipleSign;
	public GUITexture mNum;
	
	public GUITexture mShop;
	public GUITexture mShopPressed;
	
	public GUITexture mThreeLine;
	//  end - GUITexture
	
	
	//	rect used for Drawing
	//	start
	Rect mRuteLineRect;
	
	/// <summary>
	/// The centered fight button is used when the player is ad-free; mFight1Rect, placed further
	/// right, is used otherwise.
	/// </summary>
	Rect mFightRect;
	
	Rect mFight1Rect;
	
	Rect mGunRect;
	
	Rect mArmorRect;
	
	Rect mItemGunBgLeftRect;
	Rect mItemGunBgRightRect;
	Rect mItemGunBgDownRect;
	/// <summary>
	/// The top strip has no texture of its own; Init gives this rect a negative width and height so
	/// the bottom strip's texture is drawn flipped on both axes.
	/// </summary>
	Rect mItemGunBgUpRect;
	Rect mItemGunBgFilledRect;
		
	Rect mBgRect;
	
	Rect mLevelRect;
	Rect mLevelNumRect;
	
	Rect mCrystalRect;
	Rect mCrystalMultipleSignRect;
	Rect mCrystalNumRect;
	
	Rect mCoinRect;
	Rect mMultipleSignRect;
	Rect mCoinNumRect;
	
	Rect mShopRect;
	//	end
	
	//	Clickable object
	//	start
	ClickableTexture mGunClickableTexture;
	ClickableTexture mArmorClickableTexture;
	ClickableTexture mFightClickableTexture;
	ClickableTexture mFight1ClickableTexture;
	ClickableTexture mShopClickableTexture;
	//  end
	
	//	PicNumShower used
	//	start
	PicNumShower mLevelNumPicNumShower;
	PicNumShower mCrystalNumPicNumShower;
	PicNumShower mCoinNumPicNumShower;
	//  end
	
	//	Assist members
	//	start
	float mScaleWidth;
	/// <summary>
	/// Ratio of the screen to the 800x480 layout; a 1600x960 screen gives 2 and 2.
	/// </summary>
	float mScaleHeight;
	
	
	/// <summary>
	/// Panel position and size worked out in Init and reused by most of the other rects.
	/// </summary>
	float mItemGunBgX;
	float mItemGunBgY;
	float mItemGunBgWidth;
	float mItemGunBgHeight;
	//	end
	
	//	delegate function
	//	start
	System.Action mGunTitleClickFunc;
	System.Action mArmorTitleClickFunc;
	System.Action mShopButtonClickFunc;
	System.Action mFightClickFunc;
	//	end
	
	public GunItemShower()
	{
		// Each handler is wrapped once here so Init can give the same delegate instances to the
		// buttons; both fight buttons share mFightClickFunc.
		mGunTitleClickFunc = new System.Action(OnGunTitleClick);
		mArmorTitleClickFunc = new System.Action(OnArmorTitleClick);
		mShopButtonClickFunc = new System.Action(OnShopButtonClick);
		mFightClickFunc = new System.Action(OnFightClick);
	}
	
	/// <summary>
	/// Reads Screen size and the GUITexture insets at call time, so a resolution change after this
	/// call leaves every rect at the old layout.
	/// </summary>
	public void Init()
	{
		// The multiply by 1f forces float division; 1024x600 gives 1.28 and 1.25.
		mScaleWidth = Screen.width * 1f / 800f;
		mScaleHeight = Screen.height * 1f / 480f;
		
		
		mItemGunBgX = 0;
		// Two side pieces plus one bottom strip; with 40-wide sides, a 720-wide strip and scale 1
		// this is 800.
		mItemGunBgWidth = 2 * mItemGunBgLeft.pixelInset.width * mScaleWidth + mItemGunBgDown.pixelInset.width * mScaleWidth;
		mItemGunBgHeight = mItemGunBgLeft.pixelInset.height * mScaleHeight;
		// The gun tab and the panel are centered together as one block, with the panel under the
		// tab; on a 480-high screen with a 50-high tab and 380-high panel, the block starts at 25
		// and the panel at 75.
		mItemGunBgY = (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2 
					  + mGun.pixelInset.height * mScaleHeight;
		
		mGunRect = new Rect((Screen.width - mItemGunBgWidth) / 2, 
							(Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2, 
							mGun.pixelInset.width * mScaleWidth, 
							mGun.pixelInset.height * mScaleHeight);
				
		// The armor tab starts 0.77 of a gun-tab width to the right, so the two tabs overlap.
		mArmorRect = new Rect((Screen.width - mItemGunBgWidth) / 2 + mGun.pixelInset.width * mScaleWidth * 0.77f, 
							  (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2, 
							  mArmor.pixelInset.width * mScaleWidth, 
							  mArmor.pixelInset.height * mScaleHeight);
		
		// The side pieces are pinned to the screen edges, not to the centered block, and the
		// strips start right after the left piece.
		mItemGunBgLeftRect = new Rect(0,
									  mItemGunBgY,
									  mItemGunBgLeft.pixelInset.width * mScaleWidth,
									  mItemGunBgLeft.pixelInset.height * mScaleHeight);
			
		mItemGunBgRightRect = new Rect(Screen.width - mItemGunBgRight.pixelInset.width * mScaleWidth,
									   mItemGunBgY,
									   mItemGunBgRight.pixelInset.width * mScaleWidth,
									   mItemGunBgRight.pixelInset.height * mScaleHeight);	
		
		// With negative size, the rect reaches back from its right and bottom edge to the top
		// strip's area, the bottom strip's width and height below mItemGunBgY.
		mItemGunBgUpRect = new Rect(mItemGunBgLeft.pixelInset.width * mScaleWidth + mItemGunBgDown.pixelInset.width * mScaleWidth,
									   mItemGunBgY + mItemGunBgDown.pixelInset.height * mScaleHeight,
									   -mItemGunBgDown.pixelInset.width * mScaleWidth,
									   -mItemGunBgDown.pixelInset.height * mScaleHeight);	
		
		// Bottom strip, aligned to the panel's bottom edge.
		mItemGunBgDownRect = new Rect(mItemGunBgLeft.pixelInset.width * mScaleWidth,
									   mItemGunBgY + mItemGunBgLeft.pixelInset.height * mScaleHeight - mItemGunBgDown.pixelInset.height * mScaleHeight,
									   mItemGunBgDown.pixelInset.width * mScaleWidth,
									   mItemGunBgDown.pixelInset.height * mScaleHeight);		
		
		// The fill spans the panel height minus the top and bottom strips.
		mItemGunBgFilledRect = new Rect(mItemGunBgLeft.pixelInset.width * mScaleWidth,
									   mItemGunBgY + mItemGunBgDown.pixelInset.height * mScaleHeight,
									   mItemGunBgDown.pixelInset.width * mScaleWidth,
									   mItemGunBgLeft.pixelInset.height * mScaleHeight - 2 * mItemGunBgDown.pixelInset.height * mScaleHeight);	
		
		// Centered on the fight button row, which sits 9.45/11.3 (about 84%) of the way down the
		// panel.
		mRuteLineRect = new Rect((Screen.width - mRuteLine.pixelInset.width * mScaleWidth) / 2,
								 mItemGunBgY + mItemGunBgHeight * 9.45f / 11.3f + (mFight.pixelInset.height * mScaleHeight - mRuteLine.pixelInset.height * mScaleHeight) / 2,
								 mRuteLine.pixelInset.width * mScaleWidth,
								 mRuteLine.pixelInset.height * mScaleHeight);
			
		mFightRect = new Rect((Screen.width - mFight.pixelInset.width * mScaleWidth) / 2,
							  mItemGunBgY + mItemGunBgHeight * 9.45f / 11.3f,
							  mFight.pixelInset.width * mScaleWidth,
							  mFight.pixelInset.height * mScaleHeight);
		// Screen.width is an int, so Screen.width/21 is truncated before the multiply: 800 gives
		// 38 * 15.15 = 575.7, not 577.1. The same holds for the other Screen.width/21 positions
		// below.
		mFight1Rect = new Rect(Screen.width/21*15.15f,
							   mItemGunBgY + mItemGunBgHeight * 9.45f / 11.3f,
							   mFight.pixelInset.width * mScaleWidth,
							   mFight.pixelInset.height * mScaleHeight);
		
		mBgRect = new Rect(0,
							 0,
							 Screen.width,
							 Screen.height);
		
		// Header icons sit at fixed twenty-firsts of the screen width and are centered vertically
		// within the gun tab's height; each number rect starts right after its icon.
		mLevelRect = new Rect(Screen.width/21*10.1f,
							  (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2
							  + (mGun.pixelInset.height * mScaleHeight - mLevel.pixelInset.height * mScaleHeight) / 2,
							  mLevel.pixelInset.width * mScaleWidth,
							  mLevel.pixelInset.height * mScaleHeight);
		
		mLevelNumRect = new Rect(Screen.width/21*10.1f + mLevel.pixelInset.width * mScaleWidth,
								 (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2
							     + (mGun.pixelInset.height * mScaleHeight - mNum.pixelInset.height * mScaleHeight) / 2,
							     mNum.pixelInset.width * mScaleWidth,
							     mNum.pixelInset.height * mScaleHeight);
		
		mCrystalRect = new Rect(Screen.width/21*13.1f,
							    (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2
							    + (mGun.pixelInset.height * mScaleHeight - mCrystal.pixelInset.height * mScaleHeight) / 2,
							    mCrystal.pixelInset.width * mScaleWidth,
							    mCrystal.pixelInset.height * mScaleHeight);
		
		mCrystalMultipleSignRect = new Rect(Screen.width/21*12.4f + mCrystal.pixelInset.width * mScaleWidth,
								  (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2
							      + (mGun.pixelInset.height * mScaleHeight - mMultipleSign.pixelInset.height * mScaleHeight) / 2,
							      mMultipleSign.pixelInset.width * mScaleWidth,
							      mMultipleSign.pixelInset.height * mScaleHeight);		
		
		mCrystalNumRect = new Rect(Screen.width/21*13.1f + mCrystal.pixelInset.width * mScaleWidth,
								  (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2
							      + (mGun.pixelInset.height * mScaleHeight - mNum.pixelInset.height * mScaleHeight) / 2,
							      mNum.pixelInset.width * mScaleWidth,
							      mNum.pixelInset.height * mScaleHeight);	
		
		// The coin's height is scaled by mScaleWidth, like its width, so it keeps its aspect
		// ratio; it is then moved one scaled pixel down.
		mCoinRect = new Rect(Screen.width/21*15.7f,
							 (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2
							 + (mGun.pixelInset.height * mScaleHeight - mCoin.pixelInset.height * mScaleWidth) / 2 + 1f * mScaleHeight,
						    mCoin.pixelInset.width * mScaleWidth,
						    mCoin.pixelInset.height * mScaleWidth);
		
		mMultipleSignRect = new Rect(Screen.width/21*15.7f + mCoin.pixelInset.width * mScaleWidth,
							          (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2
							          + (mGun.pixelInset.height * mScaleHeight - mMultipleSign.pixelInset.height * mScaleHeight) / 2,
							          mMultipleSign.pixelInset.width * mScaleWidth,
							          mMultipleSign.pixelInset.height * mScaleHeight);	
		
		mCoinNumRect = new Rect(Screen.width/21*15.7f + mCoin.pixelInset.width * mScaleWidth,
							          (Screen.height - mGun.pixelInset.height * mScaleHeight - mItemGunBgHeight) / 2
							          + (mGun.pixelInset.height * mScaleHeight - mNum.pixelInset.height * mScaleHeight) / 2,
							          mNum.pixelInset.width * mScaleWidth,
							          mNum.pixelInset.height * mScaleHeight);	
		
		// Shop button at the top edge, 19/21 of the way across.
		mShopRect = new Rect(Screen.width/21*19f,
							 0,
							 mShop.pixelInset.width * mScaleWidth,
							 mShop.pixelInset.height * mScaleHeight);	
		
		// Tab buttons; a hit runs OnGunTitleClick or OnArmorTitleClick.
		mGunClickableTexture = new ClickableTexture(mGunRect,
													mGun.texture,
													mGunPressed.texture,
													null,
													null,
													null,
													0f,
													mGunTitleClickFunc,
													1f,
													2f);
		
		mArmorClickableTexture = new ClickableTexture(mArmorRect,
													mArmor.texture,
													mArmorPressed.texture,
													null,
													null,
													null,
													0f,
													mArmorTitleClickFunc,
													1f,
													2f);
		
		
		// Both fight buttons are built, but OnClick and DrawClickableTexture use only one of them,
		// picked by IsADFree.
		mFightClickableTexture = new ClickableTexture(mFightRect,
													mFight.texture,
													mFightPressed.texture,
													null,
													null,
													null,
													0f,
													mFightClickFunc);
		
		mFight1ClickableTexture = new ClickableTexture(mFight1Rect,
													mFight.texture,
													mFightPressed.texture,
													null,
													null,
													null,
													0f,
													mFightClickFunc);
		
		mShopClickableTexture = new ClickableTexture(mShopRect,
													mShop.texture,
													mShopPressed.texture,
													null,
													null,
													null,
													0f,
													mShopButtonClickFunc,
													12f,
													1.3f);
		
		// The three counters share the mNum digit texture and are left-aligned at their rects.
		mLevelNumPicNumShower = new PicNumShower(mLevelNumRect, 
												 10,
												 PicNumShower.ALIGN_TYPE_LEFT,
												 mNum);
		mCoinNumPicNumShower = new PicNumShower(mCoinNumRect, 
												 10,
												 PicNumShower.ALIGN_TYPE_LEFT,
												 mNum);	
		mCrystalNumPicNumShower = new PicNumShower(mCrystalNumRect, 
												 10,
												 PicNumShower.ALIGN_TYPE_LEFT,
												 mNum);
	}
	
	//	处理点击函数
	public bool OnClick(Vector2 position, int touchPhase)
	{
		// Returns true at the first target that takes the touch, in this order: fight, gun tab,
		// armor tab, shop, GunShower, ArmorShower; outside the three screens nothing is tested and
		// it returns false.
		if(GameState.sCurrentUI == Constants.CURRENT_UI_GUNUPGRADE ||
		   GameState.sCurrentUI == Constants.CURRENT_UI_ITEMPURCHASE ||
		   GameState.sCurrentUI == Constants.CURRENT_UI_ARMORUPGRADE)
		{

			// Same choice as in DrawClickableTexture, so the button that is hit-tested is the one
			// on screen.
			if (GameState.sStateSaverLoader.IsADFree())
			{
				if(mFightClickableTexture.HitTest(position, touchPhase))
					return true;
			} else {
				if(mFight1ClickableTexture.HitTest(position, touchPhase))
					return true;
			}
	   		
	   		if(mGunClickableTexture.HitTest(position, touchPhase))
				return true;
			
			if(mArmorClickableTexture.HitTest(position, touchPhase))
				return true;

			if(mShopClickableTexture.HitTest(position, touchPhase))
				return true;
			
			// Both GunShower and ArmorShower on this GameObject are asked, whichever tab is
			// active.
			if(((GunShower)transform.GetComponent(typeof(GunShower))).OnClick(position, touchPhase))
				return true;
			
			if(((ArmorShower)transform.GetComponent(typeof(ArmorShower))).OnClick(position, touchPhase))
				return true;
		}

		return false;
	}
	
	//	just draw clickable on GUITexture
	public void DrawClickableTexture()
	{
		// Tabs are drawn straight from the textures, not through ClickableTexture.OnDraw; the
		// active tab shows its normal texture and the other its pressed one. On the item purchase
		// screen no tabs are drawn.
		if(GameState.sCurrentUI == Constants.CURRENT_UI_GUNUPGRADE)
		{
			GUI.DrawTexture(mGunRect, mGun.texture);
			GUI.DrawTexture(mArmorRect, mArmorPressed.texture);

		}
		else if(GameState.sCurrentUI == Constants.CURRENT_UI_ARMORUPGRADE) 
		{
			GUI.DrawTexture(mGunRect, mGunPressed.texture);
			GUI.DrawTexture(mArmorRect, mArmor.texture);
		}

		if (GameState.sStateSaverLoader.IsADFree())
			mFightClickableTexture.OnDraw();
		else 
			mFight1ClickableTexture.OnDraw();

		mShopClickableTexture.OnDraw();
	}
	
	/// <summary>
	/// Level and crystal counters, each an icon followed by a number from GameState.
	/// </summary>
	public void DrawCurrentLevel()
	{
		GUI.DrawTexture(mLevelRect, mLevel.texture);
		mLevelNumPicNumShower.DrawNumber(GameState.sCurrentLevel);
		
		GUI.DrawTexture(mCrystalRect, mCrystal.texture);
		mCrystalNumPicNumShower.DrawNumber(GameState.sPlayerCrystal);
	}
	
	public void DrawPlayerMoney()
	{
		GUI.DrawTexture(mCoinRect, mCoin.texture);
		mCoinNumPicNumShower.DrawNumber(GameState.sPlayerMoney);
		
		mCrystalNumPicNumShower.DrawNumber(GameState.sPlayerCrystal);
	}
	
	public void myOnGUI()
	{
		// Leaves before any drawing on screens other than the three this class handles.
		if(GameState.sCurrentUI != Constants.CURRENT_UI_GUNUPGRADE && 
		   GameState.sCurrentUI != Constants.CURRENT_UI_ITEMPURCHASE &&
		   GameState.sCurrentUI != Constants.CURRENT_UI_ARMORUPGRADE)
			return;
		// Draws only during Layout and Repaint events, skipping input events.
		if(Event.current.type != EventType.Layout && Event.current.type != EventType.Repaint)
			return;
		
		GameState.sStateSaverLoader.ShowADOnBottomLeft();

		// The full-screen background is drawn at half alpha; GUI.color must be reset to opaque
		// afterwards or everything drawn later would also be translucent.
		GUI.color = new Color(1, 1, 1, 0.5f);
		GUI.DrawTexture(mBgRect, mBg.texture);

		GUI.color = new Color(1, 1, 1, 1);
		
		// Drawn back to front: the frame, the route line, the buttons, the counters, and last the
		// active tab's contents.
		GUI.DrawTexture(mItemGunBgLeftRect, mItemGunBgLeft.texture);
		GUI.DrawTexture(mItemGunBgRightRect, mItemGunBgRight.texture);
		
		GUI.DrawTexture(mItemGunBgDownRect, mItemGunBgDown.texture);
		
		GUI.DrawTexture(mItemGunBgUpRect, mItemGunBgDown.texture);
		
		GUI.DrawTexture(mItemGunBgFilledRect, mItemGunBgFilled.texture);
		
		GUI.DrawTexture (mRuteLineRect, mRuteLine.texture);
		
		DrawClickableTexture();
		
		DrawCurrentLevel();
		
		DrawPlayerMoney();
		
		// The item purchase screen draws neither shower here.
		if(GameState.sCurrentUI == Constants.CURRENT_UI_GUNUPGRADE) {
			((GunShower)transform.GetComponent(typeof(GunShower))).DrawGunShower();
		}
		else if(GameState.sCurrentUI == Constants.CURRENT_UI_ARMORUPGRADE) {
			((ArmorShower)transform.GetComponent(typeof(ArmorShower))).DrawArmorShower();
		}
			
			
	}
	
	public void Main()
	{
		return;	
	}
	
	/// <summary>
	/// Sets both the current and the last UI to gun upgrade, refreshes the gun screen's gray
	/// buttons and plays the click sound.
	/// </summary>
	void OnGunTitleClick() {
		GameState.sCurrentUI = Constants.CURRENT_UI_GUNUPGRADE; 
		GameState.sLastUI = Constants.CURRENT_UI_GUNUPGRADE;
		GameState.sGunShower.CheckGrayButtons();
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked, 1.0f);
	}

	/// <summary>
	/// Same as the gun tab, for the armor screen.
	/// </summary>
	void OnArmorTitleClick() {
		GameState.sCurrentUI = Constants.CURRENT_UI_ARMORUPGRADE;
		GameState.sArmorShower.CheckGrayButtons();
		GameState.sLastUI = Constants.CURRENT_UI_ARMORUPGRADE;
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked, 1.0f);
	}

	/// <summary>
	/// Opens the shop and leaves sLastUI unchanged.
	/// </summary>
	void OnShopButtonClick() {
		GameState.sCurrentUI = Constants.CURRENT_UI_SHOP;
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mButtonClicked, 1.0f);
	}

	/// <summary>
	/// Leaves the menus and starts the level: it unpauses, switches cameras, shows the hand, resets
	/// the help delay and kill count, removes the cover monsters, selects the default gun, starts
	/// the level's monsters and resets the bomb button.
	/// </summary>
	void OnFightClick() {
		GameState.sIsPaused = false;
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mFight, 1.0f);
		GameState.sCoverCamera.camera.active = false;
		GameState.sUICamera.camera.active = true;
		GameState.sUIRootCamera.camera.active = true;
		// The main camera is turned off and then back on in the same call, so it ends active.
		GameState.sMainCamera.camera.active = false;
		GameState.sMainCamera.camera.active = true;
	
		//	open hand
		GameObject.FindGameObjectWithTag("Hand").transform.renderer.enabled = true;
		
		//	添加让下次出现教学的代码
		((HelpShower)transform.GetComponent(typeof(HelpShower))).ResetDelayHelpTime();
		
		//	so that killed monster num will be calculated from this level
		GameState.sTotalKilledMonsters = 0;
		Destroy(GameObject.FindGameObjectWithTag("CoverMonsters"));
		
		// The screen switches to gameplay here, so on later passes myOnGUI and OnClick return at
		// their state checks.
		GameState.sCurrentUI = Constants.CURRENT_UI_PLAYING;
		GameState.UpdatePlayerMoney(0);
		GameState.UpdatePlayerCrystal(0);
		
		//	start play bgm every time start to play in new level
		GameState.sSoundPlayer.EnableAudioListener();
		GameState.sSoundPlayer.PlayBGM();		
		
		// The default gun is recomputed for each level, made current, and selected through a
		// coroutine on the MainCamera's PlayerWeapons.
		GameState.sDefaultGunName = CommonFunctions.CalcCurrentDefaultGuneName();
		GameState.sCurrentGunName = GameState.sDefaultGunName;
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PlayerWeapons>().StartCoroutine(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<PlayerWeapons>().SelectWeapon(GameState.sCurrentGunName));
		
		//	start monster automatically when player enter level first time
		GameObject.FindWithTag("Player").GetComponent<LevelMonsterController>().LevelInit();
		((BombButton)GameState.sUIPanel.transform.FindChild("BombButton").GetComponent(typeof(BombButton))).Reset();

		// In the Windows editor the OnGUI controller stays active and the ad stays shown.
		if ( Application.platform != RuntimePlatform.WindowsEditor) {
			GameState.sOnGUIController.SetActiveRecursively(false);
			GameState.sStateSaverLoader.HideAD();
		}

	}
}
