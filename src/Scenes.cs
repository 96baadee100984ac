/*
 * Builds each game scene in code from its name: Build declares the tags first, makes the shared
 * prefabs the first time only, then lays out the named scene and fills its scripts' public fields
 * with prefabs, textures, clips and child objects. Every prefab is made in one pass guarded by
 * sSoundObject, so each later scene reuses the same ones. Textures the scripts read as data come
 * from Tex, which needs StartTexs to have named an owner in the same scene and hands back one
 * GUITexture per name. The level layout adds a world of box colliders, a player rig holding every
 * gun, spawn points, object caches and an NGUI HUD placed far below the world.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code when the engine loads one: "Logo", "LoadingScene",
/// "LevelSelection" and the level scenes "1", "2", "3", which share one layout. The prefabs the
/// scripts spawn are built once and kept in static fields, since prefabs survive scene loads.
/// Missing art is a blank placeholder named after its field.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Index 2 is Unity's built-in Ignore Raycast layer; projectiles are put on it.
	/// </summary>
	const int IGNORE_RAYCAST_LAYER = 2;
	/// <summary>
	/// The layer both UI cameras render; Child copies a parent's layer, so everything built under a
	/// GUI-layer object lands on it.
	/// </summary>
	const int GUI_LAYER = 9;

	// The NGUI hierarchy sits far below the world, seen by the UI camera from 10 units in front:
	// world rays never reach it and UI rays never reach the world. One local unit under the UI
	// root is one screen pixel, with the origin at the centre of the screen.
	static readonly Vector3 UI_ORIGIN = new Vector3(0, -1000, 0);
	/// <summary>
	/// With orthographicSize 1 the UI camera sees 2 world units from bottom to top, and the screen
	/// is 480 pixels high, so scaling the root by 1/240 makes one local unit one pixel: a widget at
	/// y 220 sits 20 pixels below the top edge.
	/// </summary>
	const float UI_PIXEL = 1f / 240f;

	// GUITextures that the scripts only read as data, one per field name, under one owner.
	static GameObject sTexOwner;
	/// <summary>
	/// Replaced by StartTexs for each scene, so a name is shared only within one scene.
	/// </summary>
	static Dictionary<string, GUITexture> sTexs;

	/// <summary>
	/// Set by BuildPrefabs and kept across scene loads; sSoundObject among them decides whether
	/// BuildPrefabs runs again.
	/// </summary>
	static GameObject sBullet, sRotatingBullet, sMonsterBullet, sFeiDan, sFeiDanExplosion;
	static GameObject sPenXue1, sPenXue2, sSoundObject;
	static GameObject[] sPickups;
	static GameObject sFirstMonster, sSecondMonster, sThirdMonster, sBigBoss;
	static GameObject[] sSmallBosses;

	public static void Build(string sceneName)
	{
		// Declared on every build, before any object is tagged; every tag Tag assigns in this
		// class is in the list.
		Engine.DeclareTags("GameController", "OnGUIController", "Player", "MainCamera", "CoverCamera", "UICamera",
			"PlayingUIRoot", "UIPanel", "UIRedPoints", "Hand", "HandContainer", "SceneGameController", "CoverMonsters",
			"BombDropper", "MonsterBirthPosition", "BossBirthPosition", "Waypoint1", "Waypoint2", "Waypoint3",
			"Waypoint4", "Waypoint5", "Waypoint6", "ForbiddenArea", "WayPointStartPosition", "Monster", "Assistance",
			"SoundGameObject", "BGMGameObject");
		// Runs before any scene builder, since they read the prefab fields: the loading scene
		// reads sPickups, sPenXue1, sPenXue2 and sSoundObject, the level nearly all of them.
		BuildPrefabs();
		// An unknown name logs an error and builds nothing but the prefabs.
		if (sceneName == "Logo")
			BuildLogo();
		else if (sceneName == "LoadingScene")
			BuildLoadingScene();
		else if (sceneName == "LevelSelection")
			BuildLevelSelection();
		else if (sceneName == "1" || sceneName == "2" || sceneName == "3")
			BuildLevel();
		else
			Debug.LogError("No scene named " + sceneName);
	}

	// ---- scenes ----

	static void BuildLogo()
	{
		LogoShower logo = new GameObject("LogoShower").AddComponent<LogoShower>();
		// StartTexs must come before the first Tex call; the logo's textures become children of
		// LogoShower.
		StartTexs(logo.gameObject);
		// Width and height become both the texture size and the pixelInset size; mBg fills the
		// 800x480 screen.
		logo.mBg = Tex("mBg", 800, 480);
		logo.mLine = Tex("mLine", 600, 10);
		logo.mLorraTia = Tex("mLorraTia", 300, 60);
		logo.mLorraTiaShine = Tex("mLorraTiaShine", 340, 80);
		logo.mLorraTiaD1 = Tex("mLorraTiaD1", 120, 120);
		logo.mLorraTiaD2 = Tex("mLorraTiaD2", 120, 120);
		logo.mLorraTiaD3 = Tex("mLorraTiaD3", 120, 120);
		logo.mLorraTiaD4 = Tex("mLorraTiaD4", 120, 120);
		logo.mLorraTiaD5 = Tex("mLorraTiaD5", 120, 120);
		logo.mLorraTiaDShine = Tex("mLorraTiaDShine", 160, 160);
		logo.mGame = Tex("mGame", 200, 50);
		logo.mGameShine = Tex("mGameShine", 240, 70);
		logo.mLogoMusic = Clip("mLogoMusic");
	}

	/// <summary>
	/// The GameController, kept by GameState.Awake, which holds every menu and the sounds, and the
	/// OnGUIController that draws the menus. GameState.Awake loads the level scene at once.
	/// </summary>
	static void BuildLoadingScene()
	{
		// Created and tagged first, since the components added next and every Tex call hang off
		// it.
		GameObject gc = Tag(new GameObject("GameController"), "GameController");
		// From here each distinct texture name gets one child GUITexture of the GameController.
		StartTexs(gc);

		GameState state = gc.AddComponent<GameState>();
		// The same two prefabs are also pooled in the level's shared caches.
		state.mPenXue1 = sPenXue1;
		state.mPenXue2 = sPenXue2;
		gc.AddComponent<StateSaverLoader>();
		gc.AddComponent<InputHandler>();
		gc.AddComponent<FPSDisplay>();
		gc.AddComponent<DontDestroy>();

		GunItemShower items = gc.AddComponent<GunItemShower>();
		items.mBg = Tex("mBg", 800, 480);
		items.mItemGunBgLeft = Tex("mItemGunBgLeft", 40, 360);
		items.mItemGunBgRight = Tex("mItemGunBgRight", 40, 360);
		items.mItemGunBgDown = Tex("mItemGunBgDown", 720, 20);
		items.mItemGunBgFilled = Tex("mItemGunBgFilled", 720, 320);
		items.mGun = Tex("mGun", 150, 50);
		items.mGunPressed = Tex("mGunPressed", 150, 50);
		items.mArmor = Tex("mArmor", 150, 50);
		items.mArmorPressed = Tex("mArmorPressed", 150, 50);
		items.mFight = Tex("mFight", 150, 60);
		items.mFightPressed = Tex("mFightPressed", 150, 60);
		items.mRuteLine = Tex("mRuteLine", 600, 4);
		items.mLevel = Tex("mLevel", 60, 30);
		items.mCrystal = Tex("mCrystal", 30, 30);
		items.mCoin = Tex("mCoin", 30, 30);
		items.mMultipleSign = Tex("mMultipleSign", 20, 20);
		items.mNum = Tex("mNum", 200, 24);
		items.mShop = Tex("mShop", 60, 40);
		items.mShopPressed = Tex("mShopPressed", 60, 40);

		ShopShower shop = gc.AddComponent<ShopShower>();
		shop.mShopLeft = Tex("mShopLeft", 30, 440);
		shop.mShopRight = Tex("mShopRight", 30, 440);
		shop.mShopUp = Tex("mShopUp", 800, 20);
		shop.mShopDown = Tex("mShopDown", 800, 20);
		shop.mShopFilled = Tex("mShopFilled", 800, 480);
		// mBlackBack is made here at 800x480; the new-gun, air-support and reward dialogs ask for
		// it again by name and get this same GUITexture.
		shop.mBlackBack = Tex("mBlackBack", 800, 480);
		shop.mBigBuyButton = Tex("mBigBuyButton", 340, 100);
		shop.mBigBuyButtonPressed = Tex("mBigBuyButtonPressed", 340, 100);
		shop.mCrystalBigBuyButton = Tex("mCrystalBigBuyButton", 340, 100);
		shop.mCrystalBigBuyButtonPressed = Tex("mCrystalBigBuyButtonPressed", 340, 100);
		shop.mShopNumPic = Tex("mShopNumPic", 200, 24);
		shop.mClose = Tex("mClose", 100, 50);
		shop.mClosePressed = Tex("mClosePressed", 100, 50);
		shop.mFreeCoins = Tex("mFreeCoins", 150, 50);
		shop.mFreeCoinsPressed = Tex("mFreeCoinsPressed", 150, 50);
		shop.mTextFont = new Font("mTextFont");

		LoadingShower loading = gc.AddComponent<LoadingShower>();
		loading.mLoadingTexture1_3 = Tex("mLoadingTexture1_3", 800, 480);
		loading.mLoadingTexture4_6 = Tex("mLoadingTexture4_6", 800, 480);
		loading.mLoadingTexture7_9 = Tex("mLoadingTexture7_9", 800, 480);
		loading.mLoadingBlack = Tex("mLoadingBlack", 600, 30);
		loading.mLoadingRed = Tex("mLoadingRed", 590, 24);
		loading.mLoadingOutline = Tex("mLoadingOutline", 620, 40);
		loading.mLoadingShining = Tex("mLoadingShining", 40, 40);

		CheckCanGetNewGun_New newGun = gc.AddComponent<CheckCanGetNewGun_New>();
		newGun.mBlackBack = Tex("mBlackBack", 800, 480);
		newGun.mGunBg = Tex("mGunBg", 400, 300);
		newGun.mGun_1 = Tex("mGun_1", 300, 150);
		newGun.mGun_2 = Tex("mGun_2", 300, 150);
		newGun.mGun_3 = Tex("mGun_3", 300, 150);
		newGun.mGun_5 = Tex("mGun_5", 300, 150);
		newGun.mGun_6 = Tex("mGun_6", 300, 150);

		UrgentAirSurportShower urgent = gc.AddComponent<UrgentAirSurportShower>();
		urgent.mBlackBack = Tex("mBlackBack", 800, 480);
		urgent.mUrgentAirSurportBg = Tex("mUrgentAirSurportBg", 500, 300);
		urgent.mUrgentAirSurportTitle = Tex("mUrgentAirSurportTitle", 300, 50);
		urgent.mUseTenCrystal = Tex("mUseTenCrystal", 150, 60);
		urgent.mUseTenCrystalPressed = Tex("mUseTenCrystalPressed", 150, 60);
		urgent.mNo = Tex("mNo", 150, 60);
		urgent.mNoPressed = Tex("mNoPressed", 150, 60);
		// A new Font each time, so the help screen's mFont is a different object from this one;
		// only GUITextures are shared by name.
		urgent.mFont = new Font("mFont");

		RewardCalc reward = gc.AddComponent<RewardCalc>();
		reward.mBlackBack = Tex("mBlackBack", 800, 480);
		reward.mSettleMentUp = Tex("mSettleMentUp", 500, 20);
		reward.mSettleMentLeft = Tex("mSettleMentLeft", 20, 300);
		reward.mSettleMentFilled = Tex("mSettleMentFilled", 460, 300);
		reward.mSettleMentLine = Tex("mSettleMentLine", 460, 4);
		reward.mVictory = Tex("mVictory", 300, 60);
		reward.mVictoryNum = Tex("mVictoryNum", 200, 24);
		reward.mKills = Tex("mKills", 150, 30);
		reward.mLife = Tex("mLife", 150, 30);
		reward.mKillBonusGUITexture = Tex("mKillBonusGUITexture", 150, 30);
		reward.mLifeBonusGUITexture = Tex("mLifeBonusGUITexture", 150, 30);
		reward.mStageBonusGUITexture = Tex("mStageBonusGUITexture", 150, 30);
		reward.mTotal = Tex("mTotal", 150, 30);
		reward.mTouch = Tex("mTouch", 300, 40);
		reward.mCoin = Tex("mCoin", 30, 30);
		reward.mCrystal = Tex("mCrystal", 30, 30);

		HelpShower help = gc.AddComponent<HelpShower>();
		help.mLeft = Tex("mLeft", 60, 60);
		help.mUp = Tex("mUp", 60, 60);
		help.mThumb = Tex("mThumb", 60, 60);
		help.mHelpBg = Tex("mHelpBg", 500, 250);
		help.mHelpBgLeftUp = Tex("mHelpBgLeftUp", 400, 200);
		help.mFont = new Font("mFont");

		GameOverShower gameOver = gc.AddComponent<GameOverShower>();
		gameOver.mGameOver = Tex("mGameOver", 400, 100);
		gameOver.mTouchToReTry = Tex("mTouchToReTry", 300, 40);

		PauseUIShower pause = gc.AddComponent<PauseUIShower>();
		pause.mPauseBg = Tex("mPauseBg", 800, 480);
		pause.mThreeButtonBg = Tex("mThreeButtonBg", 500, 150);
		pause.mHome = Tex("mHome", 120, 100);
		pause.mHomePressed = Tex("mHomePressed", 120, 100);
		pause.mRestar = Tex("mRestar", 120, 100);
		pause.mRestarPressed = Tex("mRestarPressed", 120, 100);
		pause.mContinue = Tex("mContinue", 120, 100);
		pause.mContinuePressed = Tex("mContinuePressed", 120, 100);

		// The gun and armour panels share the item screen's frame, tab and digits.
		GunShower guns = gc.AddComponent<GunShower>();
		// These three names were already made for the item screen, so Tex returns its GUITextures;
		// names first seen here, such as mDamage, get new ones.
		guns.mGun = Tex("mGun", 150, 50);
		guns.mItemGunBgLeft = Tex("mItemGunBgLeft", 40, 360);
		guns.mItemGunBgDown = Tex("mItemGunBgDown", 720, 20);
		guns.mDamage = Tex("mDamage", 50, 50);
		guns.mFiringRate = Tex("mFiringRate", 50, 50);
		guns.mMultipleAttacks = Tex("mMultipleAttacks", 50, 50);
		guns.mAdvance = Tex("mAdvance", 50, 50);
		guns.mTime = Tex("mTime", 50, 50);
		guns.mMax = Tex("mMax", 110, 40);
		guns.mUpGrade = Tex("mUpGrade", 110, 40);
		guns.mUpGradePressed = Tex("mUpGradePressed", 110, 40);
		guns.mThreeLine = Tex("mThreeLine", 700, 4);
		guns.mSpend = Tex("mSpend", 50, 30);
		guns.mCoin = Tex("mCoin", 30, 30);
		// mCrytical differs from mCrystal, so it gets a texture of its own.
		guns.mCrytical = Tex("mCrytical", 30, 30);
		guns.mNum = Tex("mNum", 200, 24);
		guns.mNameFont = new Font("mNameFont");

		ArmorShower armor = gc.AddComponent<ArmorShower>();
		// The armour panel gets the same shared textures as the gun panel, plus its own names such
		// as mArmorHP and mBuy.
		armor.mGun = Tex("mGun", 150, 50);
		armor.mItemGunBgLeft = Tex("mItemGunBgLeft", 40, 360);
		armor.mItemGunBgDown = Tex("mItemGunBgDown", 720, 20);
		armor.mArmorHP = Tex("mArmorHP", 50, 50);
		armor.mArmorDodge = Tex("mArmorDodge", 50, 50);
		armor.mMissile = Tex("mMissile", 50, 50);
		armor.mItemNumBg = Tex("mItemNumBg", 40, 30);
		armor.mMax = Tex("mMax", 110, 40);
		armor.mUpGrade = Tex("mUpGrade", 110, 40);
		armor.mUpGradePressed = Tex("mUpGradePressed", 110, 40);
		armor.mBuy = Tex("mBuy", 110, 40);
		armor.mBuyPressed = Tex("mBuyPressed", 110, 40);
		armor.mThreeLine = Tex("mThreeLine", 700, 4);
		armor.mSpend = Tex("mSpend", 50, 30);
		armor.mCoin = Tex("mCoin", 30, 30);
		armor.mCrystal = Tex("mCrystal", 30, 30);
		armor.mNum = Tex("mNum", 200, 24);
		armor.mNameFont = new Font("mNameFont");

		CoverShower cover = gc.AddComponent<CoverShower>();
		cover.mShare = Tex("mShare", 60, 60);
		cover.mSharePressed = Tex("mSharePressed", 60, 60);
		cover.mMusicOn = Tex("mMusicOn", 60, 60);
		cover.mMusicOnPressed = Tex("mMusicOnPressed", 60, 60);
		cover.mMusicOff = Tex("mMusicOff", 60, 60);
		cover.mMusicOffPressed = Tex("mMusicOffPressed", 60, 60);
		cover.mSoundEffectOn = Tex("mSoundEffectOn", 60, 60);
		cover.mSoundEffectOnPressed = Tex("mSoundEffectOnPressed", 60, 60);
		cover.mSoundEffectOff = Tex("mSoundEffectOff", 60, 60);
		cover.mSoundEffectOffPressed = Tex("mSoundEffectOffPressed", 60, 60);
		cover.mStart = Tex("mStart", 200, 70);
		cover.mStartPressed = Tex("mStartPressed", 200, 70);
		cover.mMore = Tex("mMore", 200, 70);
		cover.mMorePressed = Tex("mMorePressed", 200, 70);
		cover.mMoreShine = Tex("mMoreShine", 200, 70);
		cover.mRate = Tex("mRate", 200, 70);
		cover.mRatePressed = Tex("mRatePressed", 200, 70);
		cover.mTitle = Tex("mTitle", 400, 80);

		AssistanceFactory assistance = gc.AddComponent<AssistanceFactory>();
		// sPickups[i] is Assistance_Gun_(i+3), so index 0 is gun 3 and index 6 is gun 9.
		assistance.mAssistance_Gun_3 = sPickups[0];
		assistance.mAssistance_Gun_4 = sPickups[1];
		assistance.mAssistance_Gun_5 = sPickups[2];
		assistance.mAssistance_Gun_6 = sPickups[3];
		assistance.mAssistance_Gun_7 = sPickups[4];
		assistance.mAssistance_Gun_8 = sPickups[5];
		assistance.mAssistance_Gun_9 = sPickups[6];

		SoundPlayer sound = gc.AddComponent<SoundPlayer>();
		// The sound prefab itself; the level scene also pools 16 copies of it in a shared cache.
		sound.mSoundGameObject = sSoundObject;
		sound.mBGMEgypt = Clip("mBGMEgypt");
		sound.mBGMForest = Clip("mBGMForest");
		sound.mBGMCastle = Clip("mBGMCastle");
		sound.mBoss1EarthQuake = Clip("mBoss1EarthQuake");
		sound.mBoss2DragonFire = Clip("mBoss2DragonFire");
		sound.mFeiDanExplode = Clip("mFeiDanExplode");
		sound.mPlayerAttacked2 = Clip("mPlayerAttacked2");
		sound.mAddBlood = Clip("mAddBlood");
		sound.mBuyItem = Clip("mBuyItem");
		sound.mGameOver = Clip("mGameOver");
		sound.mRewardCalcRecomend = Clip("mRewardCalcRecomend");
		sound.mWin = Clip("mWin");
		sound.mFight = Clip("mFight");
		sound.mButtonClicked = Clip("mButtonClicked");
		sound.mCloseWindow = Clip("mCloseWindow");
		sound.mAdvGunAppear = Clip("mAdvGunAppear");
		sound.mDefaultGun = Clip("mDefaultGun");
		sound.mCritGunCrit1 = Clip("mCritGunCrit1");
		sound.mFastGun = Clip("mFastGun");
		sound.mHeavyGun = Clip("mHeavyGun");
		sound.mShortGun = Clip("mShortGun");
		sound.mFireGun = Clip("mFireGun");
		sound.mLaserGun = Clip("mLaserGun");
		sound.mLighteningGun = Clip("mLighteningGun");

		// A root of its own: play switches it off as a whole.
		Tag(new GameObject("OnGUIController"), "OnGUIController").AddComponent<OnGUIController>();
	}

	/// <summary>
	/// The scene and level pickers: 27 GUITextures hit-tested on screen. The level buttons take
	/// the place of the scene buttons once a scene is picked.
	/// </summary>
	static void BuildLevelSelection()
	{
		// The buttons are made children of this object, while Button places each at the world
		// origin with no scale.
		LevelSelectionDisplay display = new GameObject("LevelSelectionDisplay").AddComponent<LevelSelectionDisplay>();
		GameObject d = display.gameObject;
		// Insets have their origin at the bottom left: three rows of five, at y 340, 220 and 100,
		// columns 155 apart, each 140x100. Tapping GUI point (90, 90) gives screen point (90,
		// 390), inside scene1's 20..160 by 340..440.
		display.scene1 = Button(d, "scene1", 20, 340, 140, 100);
		display.scene2 = Button(d, "scene2", 175, 340, 140, 100);
		display.scene3 = Button(d, "scene3", 330, 340, 140, 100);
		display.scene4 = Button(d, "scene4", 485, 340, 140, 100);
		display.scene5 = Button(d, "scene5", 640, 340, 140, 100);
		display.scene6 = Button(d, "scene6", 20, 220, 140, 100);
		display.scene7 = Button(d, "scene7", 175, 220, 140, 100);
		display.scene8 = Button(d, "scene8", 330, 220, 140, 100);
		display.scene9 = Button(d, "scene9", 485, 220, 140, 100);
		display.scene10 = Button(d, "scene10", 640, 220, 140, 100);
		display.scene11 = Button(d, "scene11", 20, 100, 140, 100);
		display.scene12 = Button(d, "scene12", 175, 100, 140, 100);
		display.scene13 = Button(d, "scene13", 330, 100, 140, 100);
		display.scene14 = Button(d, "scene14", 485, 100, 140, 100);
		display.scene15 = Button(d, "scene15", 640, 100, 140, 100);
		// The two wide buttons sit 15 pixels above the bottom, one at each side: 20..220 and
		// 580..780, leaving 20 pixels to each edge.
		display.improveHardness = Button(d, "improveHardness", 20, 15, 200, 60);
		display.continuePlaying = Button(d, "continuePlaying", 580, 15, 200, 60);
		// level1 to level10 use exactly the rectangles of scene1 to scene10, the top two rows.
		display.level1Texture = Button(d, "level1Texture", 20, 340, 140, 100);
		display.level2Texture = Button(d, "level2Texture", 175, 340, 140, 100);
		display.level3Texture = Button(d, "level3Texture", 330, 340, 140, 100);
		display.level4Texture = Button(d, "level4Texture", 485, 340, 140, 100);
		display.level5Texture = Button(d, "level5Texture", 640, 340, 140, 100);
		display.level6Texture = Button(d, "level6Texture", 20, 220, 140, 100);
		display.level7Texture = Button(d, "level7Texture", 175, 220, 140, 100);
		display.level8Texture = Button(d, "level8Texture", 330, 220, 140, 100);
		display.level9Texture = Button(d, "level9Texture", 485, 220, 140, 100);
		display.level10Texture = Button(d, "level10Texture", 640, 220, 140, 100);

		// A root of its own holding a GUIText and the HardnessDisplay script.
		GameObject hardness = new GameObject("HardnessDisplay");
		hardness.AddComponent<GUIText>();
		hardness.AddComponent<HardnessDisplay>();
	}

	/// <summary>
	/// The layout of the three level scenes; the scene name, read by PlayerRotation, sets the
	/// turn limits.
	/// </summary>
	static void BuildLevel()
	{
		GameObject ground = new GameObject("Ground");
		// NameToLayer looks the layer up by its name, "Terrain".
		ground.layer = LayerMask.NameToLayer("Terrain");
		// Centred 0.5 below the origin and 1 thick, so the top face is at y 0; 400 units square
		// around the origin.
		Box(ground, new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400), false);

		// Player: the body yaws, Camera1 pitches, the hand holds every gun.
		GameObject player = Tag(new GameObject("Player"), "Player");
		// The player's box spans y -0.5 to 2.5 and z -1 to 2 around its origin.
		Box(player, new Vector3(0, 1, 0.5f), new Vector3(2, 3, 3), false);
		player.AddComponent<SceneInit>();
		player.AddComponent<PlayerRotation>();
		player.AddComponent<PlayerDamage>();
		player.AddComponent<LevelMonsterController>();
		player.AddComponent<AudioListener>();
		// Camera1 sits 1.6 above the player's origin.
		GameObject camera1 = Child(player, "Camera1", 0, 1.6f, 0);

		// Tagged MainCamera so Camera.main finds it; no other scene builds a camera with this tag.
		GameObject mainCamera = Tag(Child(camera1, "MainCamera", 0, 0, 0), "MainCamera");
		// TelescopeEffect zooms from 40 to 20 and back.
		mainCamera.AddComponent<Camera>().fieldOfView = 40;
		mainCamera.AddComponent<PlayerWeapons>();
		// Clips carry only names and lengths: 0.5 and 1 second.
		Anim(mainCamera, 0.5f, "PuTongQiangCameraShake");
		Anim(mainCamera, 1f, "FeiDanCameraShake");
		// Button with no parent makes a root; the rect (750, 5, 45, 45) is the bottom right
		// corner, 5 pixels from each edge since 750 + 45 = 795.
		mainCamera.AddComponent<TelescopeEffect>().telescopeButton = Button(null, "TelescopeButton", 750, 5, 45, 45);

		// 0.3 right, 0.3 down and 0.4 ahead of Camera1, and a child of it, so the hand pitches
		// with the view.
		GameObject handContainer = Tag(Child(camera1, "HandContainer", 0.3f, -0.3f, 0.4f), "HandContainer");
		handContainer.AddComponent<HandRotation>();
		Anim(handContainer, 1f, "SwitchWeapon");
		GameObject hand = Tag(Child(handContainer, "Hand", 0, 0, 0), "Hand");
		hand.AddComponent<Renderer>();
		Anim(hand, 0.5f, "PuTongQiangHandShake");
		Anim(hand, 0.3f, "JiGuangQiangHandShake");
		// Six DefaultGun objects, Gun_2_0 to Gun_2_5, all firing sBullet.
		for (int i = 0; i <= 5; i++)
			Gun<DefaultGun>(hand, "Gun_2_" + i).mBulletPrefab = sBullet;
		Gun<CritHitGun>(hand, "Gun_3").mBulletPrefab = sBullet;
		Gun<FastGun>(hand, "Gun_4").mBulletPrefab = sBullet;
		// Only the heavy gun fires sRotatingBullet.
		Gun<HeavyGun>(hand, "Gun_5").mBulletPrefab = sRotatingBullet;
		Gun<ShortGun>(hand, "Gun_6").mBulletPrefab = sBullet;
		FireGun fire = Gun<FireGun>(hand, "Gun_7");
		// The fire effect sits 2 units ahead of the gun.
		fire.mFireEffect = Sprite<PNGAnimationScript>(Child(fire.gameObject, "FireEffect", 0, 0, 2)).transform;
		LaserGun laser = Gun<LaserGun>(hand, "Gun_8");
		// Beam and ball start 0.4 ahead of the gun, where its MuzzleFlashContainer is; LaserLine
		// then stretches the beam's z scale to the target distance.
		laser.mLaserLine = Child(laser.gameObject, "LaserLine", 0, 0, 0.4f).transform;
		laser.mLaserLine.gameObject.AddComponent<LaserLine>();
		laser.mLaserBall = Child(laser.gameObject, "LaserBall", 0, 0, 0.4f).transform;
		LighteningGun lightening = Gun<LighteningGun>(hand, "Gun_9");
		lightening.mLighteningBolt = Child(lightening.gameObject, "LighteningBolt", 0, 0, 0.4f).transform;
		lightening.mLighteningBolt.gameObject.AddComponent<LighteningBolt>();
		lightening.mLighteningSurroundings = Child(lightening.gameObject, "LighteningSurroundings", 0, 0, 0.4f).transform;
		// Sparkle is a child of LighteningSurroundings and plays the self-hiding sprite.
		Sprite<PNGAnimationSelfHide>(Child(lightening.mLighteningSurroundings.gameObject, "Sparkle", 0, 0, 0));

		GameObject coverCamera = Tag(new GameObject("CoverCamera"), "CoverCamera");
		// A new object's rotation is the identity, so the cover camera looks along +z from 6
		// behind and 4 above the player's origin, toward the CoverMonsters at z 15.
		coverCamera.transform.position = new Vector3(0, 4, -6);
		coverCamera.AddComponent<Camera>();
		Anim(coverCamera, 2f, "CameraSlowlyShifting");

		BuildPlayingUI();

		GameObject sceneController = Tag(new GameObject("SceneGameController"), "SceneGameController");
		// The factory is given one prefab per monster kind; the same prefabs head the Spawner's
		// scene caches.
		MonsterFactory factory = sceneController.AddComponent<MonsterFactory>();
		factory.mFirstMonster = sFirstMonster;
		factory.mSecondMonster = sSecondMonster;
		factory.mThirdMonster = sThirdMonster;
		factory.mSmallBoss1 = sSmallBosses[0];
		factory.mSmallBoss2 = sSmallBosses[1];
		factory.mSmallBoss3 = sSmallBosses[2];
		factory.mSmallBoss4 = sSmallBosses[3];
		factory.mBigBoss = sBigBoss;
		Spawner spawner = sceneController.AddComponent<Spawner>();
		// Each cache gets cacheSize copies of its prefab when it is filled: 24 of each ordinary
		// monster, 2 of each boss, 20 of each kind of bullet and 6 FeiDan.
		spawner.mSceneCaches = new ObjectCache[] {
			Cache(sFirstMonster, 24), Cache(sSecondMonster, 24), Cache(sThirdMonster, 24),
			Cache(sSmallBosses[0], 2), Cache(sSmallBosses[1], 2), Cache(sSmallBosses[2], 2), Cache(sSmallBosses[3], 2), Cache(sBigBoss, 2),
			Cache(sBullet, 20), Cache(sRotatingBullet, 20), Cache(sMonsterBullet, 20), Cache(sFeiDan, 6) };
		// The shared caches hold 16 sound objects, 4 of each blood spray and 2 of each gun pickup.
		spawner.mSharedCaches = new ObjectCache[] {
			Cache(sSoundObject, 16), Cache(sPenXue1, 4), Cache(sPenXue2, 4),
			Cache(sPickups[0], 2), Cache(sPickups[1], 2), Cache(sPickups[2], 2), Cache(sPickups[3], 2),
			Cache(sPickups[4], 2), Cache(sPickups[5], 2), Cache(sPickups[6], 2) };

		// Spawn points ahead of the player, over the ground. Every shot goes through the screen
		// centre, and scene "1" turns the body only from -15 to 31 degrees, so the lanes come in
		// at -8 to 22 degrees, with a monster's width to spare at either end.
		float[] birthX = { -4, 0, 4, 8, 12 };
		// Waypoint5, at x 12 and z 30, lies atan(12/30) ≈ 22 degrees right of straight ahead, and
		// Waypoint1, at x -4, atan(4/30) ≈ 8 degrees left.
		for (int i = 0; i < birthX.Length; i++)
		{
			// Birth points are roots 5 above the ground and 40 ahead, named BirthPosition1 to
			// BirthPosition5.
			Tag(Child(null, "BirthPosition" + (i + 1), birthX[i], 5, 40), "MonsterBirthPosition").AddComponent<BirthPosition>();
			// A waypoint 10 ahead of each, tagged Waypoint1..5: a monster walks to the nearest one,
			// its own, then comes at the player.
			Tag(Child(null, "Waypoint" + (i + 1), birthX[i], 0, 30), "Waypoint" + (i + 1));
		}
		// The boss spawns straight ahead at z 55, 15 farther than the other monsters.
		Tag(Child(null, "BossBirthPosition", 0, 5, 55), "BossBirthPosition").AddComponent<BirthPosition>();
		// The bomb dropper hangs 30 up and 25 ahead.
		Tag(Child(null, "BombDropper", 0, 30, 25), "BombDropper");

		GameObject coverMonsters = Tag(Child(null, "CoverMonsters", 0, 0, 15), "CoverMonsters");
		// Two cover monsters at x -3 and 3 under CoverMonsters, which stands 15 ahead.
		for (int i = 0; i < 2; i++)
		{
			GameObject coverMonster = Child(coverMonsters, "CoverMonster" + i, -3 + 6 * i, 0, 0);
			Anim(coverMonster, 1f, "standby");
			coverMonster.AddComponent<CoverMonster>();
		}

		// Bottom left corner, 5 pixels from each edge; Button returns the GUITexture, so its
		// object takes the script.
		GameObject backButton = Button(null, "BackButton", 5, 5, 45, 45).gameObject;
		backButton.AddComponent<BackButton>();
	}

	/// <summary>
	/// The in-play NGUI HUD: UIRoot / UICamera / Anchor / UIPanel, the panel's children in pixels
	/// from the centre of an 800x480 screen, buttons on the GUI layer with colliders.
	/// </summary>
	static void BuildPlayingUI()
	{
		GameObject root = new GameObject("UIRoot");
		// Set before the children are made, since Child copies the layer only when it creates an
		// object.
		root.layer = GUI_LAYER;
		root.transform.position = UI_ORIGIN;
		root.transform.localScale = new Vector3(UI_PIXEL, UI_PIXEL, UI_PIXEL);
		// -2400 local units times 1/240 puts the camera 10 world units back from the root plane,
		// which it faces, inside its 0.3 to 20 clip range.
		GameObject uiCamera = Tag(Child(root, "UICamera", 0, 0, -2400), "UICamera");
		UICam(uiCamera);
		uiCamera.AddComponent<UICamera>();
		// The anchor's +2400 undoes the camera's -2400, putting the panel back on the root's plane
		// at the screen centre.
		GameObject panel = Tag(Child(Child(uiCamera, "Anchor", 0, 0, 2400), "UIPanel", 0, 0, 0), "UIPanel");
		panel.AddComponent<SmallMapController>();
		panel.AddComponent<ShiningAlphaUpdater>();

		// A second root, unscaled, at UI_ORIGIN moved 10 back, where UICamera also sits in world
		// space; UICam gives it a camera but no UICamera script, so the state command's widget
		// list does not use it.
		GameObject playingRoot = Tag(new GameObject("PlayingUIRoot"), "PlayingUIRoot");
		playingRoot.layer = GUI_LAYER;
		playingRoot.transform.position = UI_ORIGIN + new Vector3(0, 0, -10);
		UICam(playingRoot);

		// y 220 is 20 pixels below the top of the 480-pixel screen; the labels run from x -220 to
		// 140 along it.
		Widget<UILabel>(panel, "FPSLabel", -220, 220);
		Widget<UILabel>(panel, "MoneyLabel", -60, 220);
		Widget<UILabel>(panel, "CrystalLabel", 40, 220);
		Widget<UILabel>(panel, "LevelLabel", 140, 220);
		// Widgets at (0, 0) start at the screen centre.
		Widget<UIWidget>(panel, "UnderAttack", 0, 0).AddComponent<ScaleToFill>();
		Widget<UILabel>(panel, "BossComing", 0, 80).AddComponent<FadeOut>();
		Widget<UILabel>(panel, "ShootBossNow", 0, 40).AddComponent<ShineLikeStar>();
		Widget<UISlider>(panel, "BossForceProgress", 0, 160).AddComponent<BossForceProgress>();
		// GunTimeProgress at y -200 is 40 pixels above the bottom edge.
		Widget<UISlider>(panel, "GunTimeProgress", 0, -200).AddComponent<GunTimeProgress>();

		AimStarContainer aim = Widget<UIWidget>(panel, "AimStarContainer", 0, 0).AddComponent<AimStarContainer>();
		aim.mNormalAimStars = new GameObject[] { Widget<UIWidget>(aim.gameObject, "NormalAimStar", 0, 0) };
		aim.mRedAimStars = new GameObject[] { Widget<UIWidget>(aim.gameObject, "RedAimStar", 0, 0) };

		ScreenBloods bloods = Widget<UIWidget>(panel, "ScreenBloods", 0, 0).AddComponent<ScreenBloods>();
		// Four splatters, each a widget of its own named Blood0 to Blood3 under ScreenBloods.
		bloods.mBloods = new GameObject[4];
		for (int i = 0; i < bloods.mBloods.Length; i++)
		{
			bloods.mBloods[i] = Widget<UIWidget>(bloods.gameObject, "Blood" + i, 0, 0);
			bloods.mBloods[i].AddComponent<FitWidth>();
			bloods.mBloods[i].AddComponent<FitHeight>();
			// Nothing else hides a splatter, and ScreenBloods only shows hidden ones.
			bloods.mBloods[i].AddComponent<FadeOut>();
		}

		MissContainer misses = Widget<UIWidget>(panel, "MissContainer", 0, 0).AddComponent<MissContainer>();
		// Three miss labels, Miss0 to Miss2.
		misses.mMissGOs = new GameObject[3];
		for (int i = 0; i < misses.mMissGOs.Length; i++)
		{
			misses.mMissGOs[i] = Widget<UILabel>(misses.gameObject, "Miss" + i, 0, 0);
			misses.mMissGOs[i].AddComponent<UIMiss>();
		}

		BloodBars bars = Widget<UIWidget>(panel, "BloodBars", 0, 0).AddComponent<BloodBars>();
		bars.mMonsterBloodBarsGOs = new GameObject[6];
		for (int i = 0; i < bars.mMonsterBloodBarsGOs.Length; i++)
		{
			bars.mMonsterBloodBarsGOs[i] = Widget<UISlider>(bars.gameObject, "MonsterBloodBar" + i, 0, 0);
			bars.mMonsterBloodBarsGOs[i].AddComponent<UIBloodBar>();
		}
		// The boss bar is a child of BloodBars but not in mMonsterBloodBarsGOs; it sits 180 above
		// the centre.
		Widget<UISlider>(bars.gameObject, "BossBloodBar", 0, 180).AddComponent<UIBloodBar>();

		FatalContainer fatals = Widget<UIWidget>(panel, "FatalContainer", 0, 0).AddComponent<FatalContainer>();
		fatals.mFatalGOs = new GameObject[4];
		for (int i = 0; i < fatals.mFatalGOs.Length; i++)
		{
			fatals.mFatalGOs[i] = Widget<UILabel>(fatals.gameObject, "Fatal" + i, 0, 0);
			fatals.mFatalGOs[i].AddComponent<UIFatal>();
		}

		// Each elite icon has a holder of its own, which the icon moves over its monster.
		EliteIconContainer elites = Widget<UIWidget>(panel, "EliteIconContainer", 0, 0).AddComponent<EliteIconContainer>();
		elites.mEliteIconGOs = new GameObject[4];
		for (int i = 0; i < elites.mEliteIconGOs.Length; i++)
		{
			// The holder is a plain child of the container, with no widget; the icon widget is its
			// only child.
			elites.mEliteIconGOs[i] = Widget<UIWidget>(Child(elites.gameObject, "EliteIconHolder" + i, 0, 0, 0), "EliteIcon", 0, 0);
			elites.mEliteIconGOs[i].AddComponent<UIEliteIcon>();
		}

		UIUnderBossEffectAttack bossEffect = Widget<UIWidget>(panel, "UnderBossEffectAttack", 0, 0).AddComponent<UIUnderBossEffectAttack>();
		// 300 pixels either side of the centre puts each poison widget 100 pixels in from its edge
		// of the 800-pixel screen.
		bossEffect.mPoisonedLeft = Widget<UIWidget>(bossEffect.gameObject, "PoisonedLeft", -300, 0);
		bossEffect.mPoisonedRight = Widget<UIWidget>(bossEffect.gameObject, "PoisonedRight", 300, 0);
		bossEffect.mFlame = Widget<UIWidget>(bossEffect.gameObject, "Flame", 0, -150);
		// Faint sits inside a container of its own.
		bossEffect.mFaint = Widget<UIWidget>(Child(bossEffect.gameObject, "FaintContainer", 0, 0, 0), "Faint", 0, 0);

		// Buttons: pause top right, the two maps top left, blood and bomb at the bottom.
		UIButton(panel, "PauseButton", 360, 200, 60, 60).AddComponent<PauseButton>();
		// Both map buttons take the same 50x50 spot, centred 30 pixels from the left and top
		// edges, so their colliders overlap.
		UIButton(panel, "MapStretch", -370, 210, 50, 50).AddComponent<MapStretchButton>();
		UIButton(panel, "MapUnStretch", -370, 210, 50, 50).AddComponent<MapUnStretchButton>();

		// 250 right of and 180 below the centre is GUI point (650, 420).
		GameObject bombGO = UIButton(panel, "BombButton", 250, -180, 90, 90);
		BombButton bomb = bombGO.AddComponent<BombButton>();
		bomb.mBomb = sFeiDan;
		bomb.mBombTexture = Widget<UIWidget>(bombGO, "BombTexture", 0, 0);
		bomb.mPlus = Widget<UIWidget>(bombGO, "Plus", 0, 0);
		bomb.mShining = Widget<UIWidget>(bombGO, "Shining", 0, 0);
		bomb.mShining.AddComponent<Shining>();
		// The count sits 30 right of and 30 below the button's centre; the script gets the
		// UILabel, not its object.
		bomb.mNumLabel = Widget<UILabel>(bombGO, "NumLabel", 30, -30).GetComponent<UILabel>();
		// This progress bar is not handed to BombButton.
		Widget<UISlider>(bombGO, "ProgressBar", 0, -50);

		// Mirrors the bomb button, at GUI point (150, 420).
		GameObject bloodGO = UIButton(panel, "BloodButton", -250, -180, 90, 90);
		BloodButton blood = bloodGO.AddComponent<BloodButton>();
		blood.mShining = Widget<UIWidget>(bloodGO, "Shining", 0, 0);
		blood.mShining.AddComponent<Shining>();
		blood.mNumLabel = Widget<UILabel>(bloodGO, "NumLabel", 30, -30).GetComponent<UILabel>();
		Widget<UISlider>(bloodGO, "ProgressBar", 0, -50);

		// The minimap, 100 pixels high, top left, and its dots.
		GameObject mapContainer = Widget<UIWidget>(panel, "MapBGContainer", -330, 170);
		// Scaled to 100, the map background is 100 pixels on a side.
		Widget<UIWidget>(mapContainer, "MapBG", 0, 0).transform.localScale = new Vector3(100, 100, 1);
		GameObject mapPlayer = Widget<UIWidget>(mapContainer, "MapPlayerPosition", 0, 0);
		Widget<UIWidget>(mapContainer, "RadarContainer", 0, 0);
		// A sibling of the map container at the same point, not a child of it.
		GameObject redPointsGO = Tag(Widget<UIWidget>(panel, "RedPoints", -330, 170), "UIRedPoints");
		UIRedPoints redPoints = redPointsGO.AddComponent<UIRedPoints>();
		redPoints.mMapPlayerGameObject = mapPlayer;
		redPoints.mBossRedPoint = Widget<UIWidget>(redPointsGO, "BossRedPoint", 0, 0);
		// 18 monster dots and 6 elite dots, each its own widget.
		redPoints.mMonsterRedPoints = new GameObject[18];
		for (int i = 0; i < redPoints.mMonsterRedPoints.Length; i++)
			redPoints.mMonsterRedPoints[i] = Widget<UIWidget>(redPointsGO, "MonsterRedPoint" + i, 0, 0);
		redPoints.mEliteRedPoints = new GameObject[6];
		for (int i = 0; i < redPoints.mEliteRedPoints.Length; i++)
		{
			redPoints.mEliteRedPoints[i] = Widget<UIWidget>(redPointsGO, "EliteRedPoint" + i, 0, 0);
			redPoints.mEliteRedPoints[i].AddComponent<EliteRedPoint>();
		}
	}

	// ---- prefabs ----

	static void BuildPrefabs()
	{
		// Engine.Start destroys every object, prefabs included.
		if (sSoundObject != null)
			return;

		// Made first and the one the guard checks, so it stands for the whole set.
		sSoundObject = Tag(Engine.CreatePrefab("SoundObject"), "SoundGameObject");
		sSoundObject.AddComponent<AudioSource>();

		sPenXue1 = Engine.CreatePrefab("PenXue1");
		// The first spray is a sprite that destroys itself; the second a renderer destroyed after
		// 0.4 seconds.
		Sprite<PNGAnimationSelfDestroy>(Child(sPenXue1, "PenXueSprite", 0, 0, 0));
		sPenXue2 = Engine.CreatePrefab("PenXue2");
		sPenXue2.AddComponent<Renderer>();
		sPenXue2.AddComponent<SelfDestroy>().mLifeTime = 0.4f;

		// Projectiles ignore raycasts, so that they block no shot. Names with "Monster" would
		// count as monsters.
		sBullet = BulletPrefab<SimpleBullet>("Bullet");
		sRotatingBullet = BulletPrefab<RotatingBullet>("RotatingBullet");
		sMonsterBullet = Engine.CreatePrefab("EnemyBullet");
		sMonsterBullet.layer = IGNORE_RAYCAST_LAYER;
		sMonsterBullet.AddComponent<Rigidbody>();
		Box(sMonsterBullet, Vector3.zero, new Vector3(0.4f, 0.4f, 0.4f), false);
		// The monster bullet's box is solid, not a trigger, unlike the player's bullets; it moves
		// at speed 2.
		sMonsterBullet.AddComponent<MonsterSimpleBullet>().speed = 2;

		sFeiDanExplosion = Engine.CreatePrefab("FeiDanExplosion");
		sFeiDanExplosion.AddComponent<GrenadeExplosion>();
		sFeiDan = Engine.CreatePrefab("FeiDan");
		sFeiDan.layer = IGNORE_RAYCAST_LAYER;
		sFeiDan.AddComponent<Rigidbody>();
		Box(sFeiDan, Vector3.zero, new Vector3(0.5f, 0.5f, 1.5f), false);
		// Each FeiDan is given the explosion prefab to make.
		sFeiDan.AddComponent<FeiDan>().feidanExplosion = sFeiDanExplosion;

		sPickups = new GameObject[7];
		for (int i = 0; i < sPickups.Length; i++)
		{
			// Seven pickups, Assistance_Gun_3 to Assistance_Gun_9, tagged Assistance so the state
			// command's seen list finds them.
			GameObject pickup = Tag(Engine.CreatePrefab("Assistance_Gun_" + (i + 3)), "Assistance");
			// GUN_diao carries the GunRotate; AssistanceGun carries the trigger box and the
			// AssistanceDamageReceiver.
			Child(pickup, "GUN_diao", 0, 0, 0).AddComponent<GunRotate>();
			GameObject body = Child(pickup, "AssistanceGun", 0, 0, 0);
			body.AddComponent<Rigidbody>();
			Box(body, Vector3.zero, new Vector3(1.5f, 1, 1.5f), true);
			body.AddComponent<AssistanceDamageReceiver>();
			sPickups[i] = pickup;
		}

		// Arguments are blood, speed, attack range, damage, size and sprite: the first monster has
		// 100 blood, moves at 3, attacks from 9 for 5 and has size 1.
		sFirstMonster = MonsterPrefab<Monster>("Monster_First", 100, 3, 9, 5, 1, false);
		// The second monster is the one animated by a sprite sheet.
		sSecondMonster = MonsterPrefab<Monster>("Monster_Second", 150, 4, 9, 8, 1, true);
		// The bee attacks from 20, farther than any other monster, and gets the monster bullet
		// prefab.
		Bee bee = MonsterPrefab<Bee>("Monster_Bee", 80, 4, 20, 4, 1, false).GetComponent<Bee>();
		bee.mBulletPrefab = sMonsterBullet;
		sThirdMonster = bee.gameObject;
		sSmallBosses = new GameObject[4];
		for (int i = 0; i < sSmallBosses.Length; i++)
			sSmallBosses[i] = MonsterPrefab<Monster>("SmallBoss" + (i + 1), 800 + 200 * i, 2.5f, 11, 15, 1.5f, false);
		// Size 2 makes the big boss's body box 6 high.
		sBigBoss = MonsterPrefab<Monster>("BigBoss", 3000, 2, 13, 25, 2, false);
	}

	/// <summary>
	/// A monster: tagged Monster, a body collider 3 units high times size and a head collider
	/// above it, the blood bar anchor, and one part that flashes when hit. A sprite monster
	/// animates through its MonsterAnimation child, the others through root clips.
	/// </summary>
	static GameObject MonsterPrefab<T>(string name, float blood, float speed, float range, float damage, float size, bool sprite) where T : Monster
	{
		GameObject root = Tag(Engine.CreatePrefab(name), "Monster");
		// Centred at 1.5 × size with height 3 × size, the body box runs up from the root's origin:
		// for size 2, from 0 to 6.
		Box(root, new Vector3(0, 1.5f * size, 0), new Vector3(2, 3, 2) * size, false);
		// The head cube, 0.6 × size, is centred at 3.3 × size, so at size 1 it spans 3.0 to 3.6,
		// right on top of the body.
		Box(Child(root, "MonsterHead", 0, 3.3f * size, 0), Vector3.zero, new Vector3(0.6f, 0.6f, 0.6f) * size, false);
		// The bar anchor at 3.8 × size is just above the head.
		Child(root, "BloodBarPosition", 0, 3.8f * size, 0);
		T monster = root.AddComponent<T>();
		monster.mMaxBlood = blood;
		monster.mMovingSpeed = speed;
		monster.mAttackRange = range;
		monster.mAttackDamage = damage;
		// Drag 2 slows the monster's rigidbody, and freezeRotation keeps physics from turning it.
		root.rigidbody.drag = 2;
		root.rigidbody.freezeRotation = true;
		GameObject body;
		if (sprite)
		{
			body = Child(root, "MonsterAnimation", 0, 1.5f * size, 0);
			body.AddComponent<Renderer>();
			MonsterAnimationScript animation = body.AddComponent<MonsterAnimationScript>();
			// The four arrays are parallel, in the order attack, dead, move, standby; each sheet
			// has 4 columns and 1 row.
			animation.mTextures = new Texture[] { new Texture2D(256, 64) { name = "attack" }, new Texture2D(256, 64) { name = "dead" }, new Texture2D(256, 64) { name = "move" }, new Texture2D(256, 64) { name = "standby" } };
			animation.mColCounts = new int[] { 4, 4, 4, 4 };
			animation.mRowCounts = new int[] { 1, 1, 1, 1 };
			animation.mTotalCells = new int[] { 8, 8, 4, 4 };
		}
		else
		{
			body = Child(root, "Body", 0, 1.5f * size, 0);
			body.AddComponent<Renderer>();
			// Root clips: dead, move and standby last 1 second, closeAttack 1.2.
			Anim(root, 1f, "dead", "move", "standby");
			Anim(root, 1.2f, "closeAttack");
			root.AddComponent<AnimationInit>();
		}
		// Only the body flashes: it is the one entry of mChangeColorParts.
		body.AddComponent<ChangeColorScript>();
		monster.mChangeColorParts = new GameObject[] { body };
		return root;
	}

	static GameObject BulletPrefab<T>(string name) where T : SimpleBullet
	{
		GameObject bullet = Engine.CreatePrefab(name);
		bullet.layer = IGNORE_RAYCAST_LAYER;
		bullet.AddComponent<Rigidbody>();
		// Player bullets have trigger boxes, 0.2 by 0.2 by 0.6.
		Box(bullet, Vector3.zero, new Vector3(0.2f, 0.2f, 0.6f), true);
		bullet.AddComponent<T>();
		return bullet;
	}

	/// <summary>A gun on the hand, with its muzzle (and flash) where bullets start.</summary>
	static T Gun<T>(GameObject hand, string name) where T : Gun
	{
		// The gun sits 0.2 ahead of the hand and its muzzle flash 0.4 further, 0.6 ahead of the
		// hand.
		GameObject gun = Child(hand, name, 0, 0, 0.2f);
		Child(Child(gun, "MuzzleFlashContainer", 0, 0, 0.4f), "MuzzleFlash", 0, 0, 0).AddComponent<Renderer>();
		return gun.AddComponent<T>();
	}

	/// <summary>A sprite sheet of 4 cells on one row, played at 10 frames a second.</summary>
	static GameObject Sprite<T>(GameObject go) where T : PNGAnimationScript
	{
		go.AddComponent<Renderer>();
		T sprite = go.AddComponent<T>();
		// colCount × rowCount gives 4 cells, all of them used.
		sprite.colCount = 4;
		sprite.rowCount = 1;
		sprite.totalCells = 4;
		sprite.fps = 10;
		return go;
	}

	static ObjectCache Cache(GameObject prefab, int size)
	{
		// Only configured here; its copies are made when Initialize runs.
		ObjectCache cache = new ObjectCache();
		cache.prefab = prefab;
		cache.cacheSize = size;
		return cache;
	}

	// ---- helpers ----

	static GameObject Tag(GameObject go, string tag)
	{
		// Returns the object so a tag can be set inside one expression.
		go.tag = tag;
		return go;
	}

	/// <summary>A new object at a local position under parent (or a root), on its parent's layer.</summary>
	static GameObject Child(GameObject parent, string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			// The layer is copied once, at creation; a later change to the parent's layer does not
			// reach children already made.
			go.layer = parent.layer;
			go.transform.parent = parent.transform;
		}
		// Set after parenting, so the position is in the parent's space, which under the UI root
		// means pixels.
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool isTrigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = isTrigger;
		return box;
	}

	static Animation Anim(GameObject go, float length, params string[] clips)
	{
		// An existing Animation is reused, so several Anim calls on one object add clips to the
		// same component.
		Animation animation = go.animation;
		if (animation == null)
			animation = go.AddComponent<Animation>();
		foreach (string clip in clips)
			animation.AddClip(new AnimationClip { name = clip, length = length }, clip);
		return animation;
	}

	static AudioClip Clip(string name)
	{
		// 44100 samples at 44100 Hz on one channel make a one-second clip.
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	static void StartTexs(GameObject owner)
	{
		sTexOwner = owner;
		// A fresh dictionary per scene, so textures made for an earlier scene are never handed
		// out.
		sTexs = new Dictionary<string, GUITexture>();
	}

	/// <summary>
	/// A GUITexture read only as data (texture and pixelInset size): disabled, so Unity does not
	/// draw it too. Fields of one name share one texture.
	/// </summary>
	static GUITexture Tex(string name, float width, float height)
	{
		GUITexture texture;
		// The first call of a name fixes its size; later calls get the same GUITexture whatever
		// size they pass.
		if (sTexs.TryGetValue(name, out texture))
			return texture;
		texture = Child(sTexOwner, name, 0, 0, 0).AddComponent<GUITexture>();
		// The int casts truncate; every size passed is whole.
		texture.texture = new Texture2D((int)width, (int)height) { name = name };
		texture.pixelInset = new Rect(0, 0, width, height);
		texture.enabled = false;
		sTexs[name] = texture;
		return texture;
	}

	/// <summary>
	/// A GUITexture hit-tested on screen: enabled, at the world origin with no scale, so that its
	/// screen rect is its pixel inset (origin bottom left).
	/// </summary>
	static GUITexture Button(GameObject parent, string name, float x, float y, float width, float height)
	{
		GameObject go = Child(parent, name, 0, 0, 0);
		// Placed in world space after parenting, so the parent's position makes no difference.
		go.transform.position = Vector3.zero;
		go.transform.localScale = Vector3.zero;
		GUITexture texture = go.AddComponent<GUITexture>();
		texture.texture = new Texture2D((int)width, (int)height) { name = name };
		// The inset's origin is the bottom left of the screen.
		texture.pixelInset = new Rect(x, y, width, height);
		return texture;
	}

	/// <summary>An orthographic camera over the whole UI, seeing only the GUI layer.</summary>
	static Camera UICam(GameObject go)
	{
		Camera camera = go.AddComponent<Camera>();
		camera.orthographic = true;
		// Half the view height is 1 unit, so the full 480 pixels span 2 units.
		camera.orthographicSize = 1;
		camera.nearClipPlane = 0.3f;
		camera.farClipPlane = 20;
		// Only the GUI layer, so these cameras never draw the world.
		camera.cullingMask = 1 << GUI_LAYER;
		return camera;
	}

	/// <summary>An NGUI object at (x, y) pixels from the centre of the screen.</summary>
	static GameObject Widget<T>(GameObject parent, string name, float x, float y) where T : Component
	{
		GameObject go = Child(parent, name, x, y, 0);
		// The new component is not returned; callers use GetComponent or add scripts to the
		// object.
		go.AddComponent<T>();
		return go;
	}

	/// <summary>An NGUI button: a widget whose collider, width by height pixels, the UI camera hits.</summary>
	static GameObject UIButton(GameObject parent, string name, float x, float y, float width, float height)
	{
		GameObject go = Widget<UIWidget>(parent, name, x, y);
		// Width and height are in local units, pixels under the UI root; the box is 10 deep.
		Box(go, Vector3.zero, new Vector3(width, height, 10), false);
		return go;
	}
}
