/*
 * Tests menu flows, upgrade pricing, shop purchases, the pause and back keys, level selection and
 * saved progress by driving the real scenes. Press taps the centre of a texture drawn in the last
 * repaint, so buttons are found by name rather than position. AndroidCalls captures the engine log
 * to check calls to the Android activity, and Rerun reloads PlayerPrefs to simulate a later
 * launch. Most assertions compare GameState statics or saved keys with the UI numbers listed in
 * the class summary.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menus (cover, upgrades, shop, pause, back key, level selection) and saved progress.
/// UI numbers: 1 cover, 2 playing, 3 reward, 5 gun upgrade, 6 armour upgrade, 8 shop.</summary>
public class MenuTests : GameRun
{
	static void ToUpgrade(bool armour)
	{
		ToCover();
		Press("mStart");
		if (armour) Press("mArmorPressed");
	}

	static void ToPlay(int level)
	{
		PlayerPrefs.SetInt("CurrentLevel", level);
		ToUpgrade(false);
		Press("mFight");
		Wait(1);
	}

	/// <summary>A second run of the game: PlayerPrefs read again from their file.</summary>
	static void Rerun()
	{
		// Assigning the path to itself makes PlayerPrefs read the file again.
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		ToCover();
	}

	/// <summary>Taps the middle of the nth texture of that name that the last frame drew.</summary>
	static void Press(string texture, int nth = 0)
	{
		// The nth index picks among rows that draw the same texture; ElementAt throws if fewer
		// were drawn.
		Rect r = GUI.LastRepaint.Where(d => d.name == texture).ElementAt(nth).rect;
		Tap(r.center.x, r.center.y);
	}

	static void Back()
	{
		Input.PressKey(KeyCode.Escape);
		Engine.Frame(kFrame);
		Input.ReleaseKey(KeyCode.Escape);
		Engine.Frame(kFrame);
	}

	static string AndroidCalls(Action run)
	{
		StringWriter log = new StringWriter();
		Engine.Log = log;
		// The finally block restores the log even if the action throws, so later output still goes
		// to Console.Error.
		try { run(); } finally { Engine.Log = Console.Error; }
		return log.ToString();
	}

	[Fact]
	public void CoverTogglesSettingsReachesTheActivityAndStarts()
	{
		ToCover();
		string log = AndroidCalls(() => { Press("mMusicOn"); Press("mSoundEffectOn"); Press("mShare"); Press("mMore"); Press("mRate"); });
		Assert.Equal(0, GameState.sIsMusicOn);
		Assert.Equal(0, GameState.sIsSoundEffectOn);
		foreach (string call in new[] { "Share()", "ShowMore()", "Rate()" })
			Assert.Contains("android: " + call, log);
		Press("mMusicOff");
		Press("mSoundEffectOff");
		Assert.Equal(1, GameState.sIsMusicOn);
		Assert.Equal(1, GameState.sIsSoundEffectOn);
		Press("mStart");
		// Start opens the gun upgrade screen, UI 5.
		Assert.Equal(5, GameState.sCurrentUI);
	}

	// Two purchases from two below the cap: each charges the price of the grade it leaves, the
	// button then greys and a third tap does nothing (not even the shop, with no money left).
	[Theory]
	[InlineData(false, "mUpGrade", 0, "DefaultGunDamageGrade", 99, 24500, 24750, false)]
	[InlineData(false, "mUpGrade", 1, "DefaultGunFiringRateGrade", 60, 17600, 17900, false)]
	[InlineData(false, "mUpGrade", 2, "DefaultGunMultiShotGrade", 10, 190, 210, true)]
	[InlineData(false, "mUpGrade", 3, "AdvGunChanceGrade", 40, 39000, 40000, false)]
	[InlineData(false, "mUpGrade", 4, "GaojiGunTimeGrade", 26, 240, 250, true)]
	[InlineData(true, "mUpGrade", 0, "PlayerLifeCurrentGrade", 21, 29000, 30500, false)]
	[InlineData(true, "mUpGrade", 1, "PlayerDodgeLevel", 40, 190, 195, true)]
	[InlineData(true, "mBuy", 0, "AssistanceBombNum", 5, 5, 5, true)]
	public void UpgradeChargesItsPriceAndGreysAtItsCap(bool armour, string button, int row, string grade, int cap, int price1, int price2, bool crystals)
	{
		// Starting two grades below the cap with exactly both prices saved means two presses spend
		// everything. For example, damage grade 97 costs 24500 and then 24750.
		PlayerPrefs.SetInt(grade, cap - 2);
		PlayerPrefs.SetInt(crystals ? "PlayerCrystal" : "PlayerMoney", price1 + price2);
		ToUpgrade(armour);
		// The third press hits a greyed button, so it neither buys nor opens the shop.
		for (int i = 0; i < 3; i++) Press(button, row);
		Assert.Equal(cap, PlayerPrefs.GetInt(grade, 0));
		Assert.Equal(0, crystals ? GameState.sPlayerCrystal : GameState.sPlayerMoney);
		Assert.Equal(armour ? 6 : 5, GameState.sCurrentUI);
		Assert.Single(GUI.LastRepaint, d => d.name == "mMax");
		// Max blood is 100 plus 10 for each life grade above 1, so the life-grade case at 21 gives
		// 300.
		Assert.Equal(100 + 10 * (GameState.sPlayerLifeCurrentGrade - 1), GameState.sPlayerDamage.GetPlayerMaxBlood());
	}

	[Theory]
	[InlineData(false, "mUpGrade", 0)]
	[InlineData(false, "mUpGrade", 1)]
	[InlineData(false, "mUpGrade", 2)]
	[InlineData(false, "mUpGrade", 3)]
	[InlineData(false, "mUpGrade", 4)]
	[InlineData(true, "mUpGrade", 0)]
	[InlineData(true, "mUpGrade", 1)]
	[InlineData(true, "mBuy", 0)]
	public void UpgradeWithoutTheMoneyOpensTheShopWhichClosesBack(bool armour, string button, int row)
	{
		PlayerPrefs.SetInt("PlayerMoney", 0);
		PlayerPrefs.SetInt("PlayerCrystal", 0);
		ToUpgrade(armour);
		Press(button, row);
		// Without enough money or crystals, the press opens the shop (UI 8), and Close returns to
		// the screen it came from.
		Assert.Equal(8, GameState.sCurrentUI);
		Press("mClose");
		Assert.Equal(armour ? 6 : 5, GameState.sCurrentUI);
	}

	[Fact]
	public void ShopBuyUnpaidGrantsNothingAndTakesTheNextTap()
	{
		ToUpgrade(false);
		Press("mShop");
		string log = AndroidCalls(() => { Press("mBigBuyButton"); Press("mCrystalBigBuyButton", 2); Press("mFreeCoins"); });
		Assert.Contains("android: requestPurchaseItem(0)", log);
		Assert.Contains("android: requestPurchaseItem(5)", log);
		Assert.Contains("android: goToFreeCoinsList()", log);
		// A fresh save's 100 money and 5 crystals stay unchanged when the purchase is not paid.
		Assert.Equal(100, GameState.sPlayerMoney);
		Assert.Equal(5, GameState.sPlayerCrystal);
		Assert.False(GameState.sStateSaverLoader.IsADFree());
	}

	[Theory]
	[InlineData("mBigBuyButton", 8100, 5)]
	[InlineData("mCrystalBigBuyButton", 100, 55)]
	public void ShopBuyPaidGrantsSavesAndSetsADFree(string button, int money, int crystal)
	{
		ToUpgrade(false);
		Press("mShop");
		AndroidJavaObject.AnswerPurchasesPaid(true);
		// Paid answers are turned on only for this press and reset in finally, so other tests see
		// unpaid purchases.
		try { Press(button); } finally { AndroidJavaObject.AnswerPurchasesPaid(false); }
		// One frame lets the grant be saved. The paid buttons add 8000 money (100 to 8100) or 50
		// crystals (5 to 55).
		Wait(kFrame);
		Assert.Equal(money, PlayerPrefs.GetInt("PlayerMoney", 0));
		Assert.Equal(crystal, PlayerPrefs.GetInt("PlayerCrystal", 0));
		Assert.True(GameState.sStateSaverLoader.IsADFree());
	}

	[Theory]
	[InlineData("mContinue", 2)]
	[InlineData("mHome", 1)]
	[InlineData("mRestar", 5)]
	public void PauseButtonStopsTimeAndEachChoiceRestartsIt(string choice, int ui)
	{
		ToPlay(2);
		Tap(760, 40);
		Assert.True(GameState.sIsPaused);
		Assert.Equal(0, Time.timeScale);
		// Continue returns to play (2), Home to the cover (1), and Restart to the gun upgrade (5).
		Press(choice);
		Assert.Equal(ui, GameState.sCurrentUI);
		Assert.False(GameState.sIsPaused);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void BackKeyClosesEachMenuAsItsRuleSays()
	{
		ToCover();
		Back();
		Assert.Equal(1, GameState.sCurrentUI);
		// Back on the cover stays there when level selection is not in use, and the save still
		// holds the starting 100.
		Assert.Equal(100, PlayerPrefs.GetInt("PlayerMoney", 0));
		Press("mStart");
		Press("mShop");
		Back();
		Assert.Equal(5, GameState.sCurrentUI);
		Back();
		Assert.Equal(1, GameState.sCurrentUI);
	}

	// Level 1 opens its first help a few seconds into play; while it shows, the back key waits.
	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void BackKeyInPlayPausesUnlessHelpShows(int level, bool pauses)
	{
		ToPlay(level);
		Wait(4);
		Back();
		Assert.Equal(!pauses, GameState.sIsShowHelp);
		Assert.Equal(pauses, GameState.sIsPauseButtonClick);
		Assert.Equal(2, GameState.sCurrentUI);
	}

	[Fact]
	public void BackKeyLeavesTheRewardOnlyOnceItIsShown()
	{
		ToPlay(2);
		GameObject.FindWithTag("GameController").GetComponent<GameState>().EndGame();
		Back();
		// During the reward count, Back is ignored; once six seconds have passed it goes to the
		// gun upgrade.
		Assert.Equal(3, GameState.sCurrentUI);
		Wait(6);
		Back();
		Assert.Equal(5, GameState.sCurrentUI);
	}

	// With level selection in use the back key on the cover opens it and leaves it open; the next
	// back key there quits.
	[Fact]
	public void BackKeyOnCoverGoesToLevelSelectionWhereTheNextBackQuits()
	{
		Engine.Start("LevelSelection");
		Tap(90, 90);
		Tap(90, 90);
		Wait(2);
		Assert.Equal(1, GameState.sCurrentUI);
		Back();
		Wait(1);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.False(Engine.QuitRequested);
		Back();
		Assert.True(Engine.QuitRequested);
	}

	// The level's back button returns to level selection; the next level picked there runs with
	// one GameController, so one tap acts once.
	[Fact]
	public void LevelSelectionRoundTripLeavesOneGameController()
	{
		Engine.Start("LevelSelection");
		Tap(245, 90);
		Tap(245, 90);
		Wait(12);
		Tap(27, 452);
		Wait(1);
		Assert.Equal(Constants.CURRENT_UI_LEVEL_SELECTION, GameState.sCurrentUI);
		Tap(400, 90);
		Tap(400, 90);
		Wait(12);
		// The second pick ran at level 23. The music press and the upgrade below prove one
		// controller: a duplicate would act twice per tap.
		Assert.Equal(23, GameState.sCurrentLevel);
		Press("mMusicOn");
		Assert.Equal(0, GameState.sIsMusicOn);
		Press("mStart");
		GameState.sPlayerMoney = 20000;
		Press("mUpGrade");
		// One press with ample money raises the damage grade by exactly one, to 2.
		Assert.Equal(2, GameState.sDefaultGunDamageGrade);
	}

	[Fact]
	public void BackButtonOpensLevelSelectionWhereHardnessSceneAndLevelPickTheLevel()
	{
		ToCover();
		Tap(27, 452);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Tap(120, 435);
		Assert.Equal("HardNess:1", ((GUIText)UnityEngine.Object.FindObjectOfType(typeof(GUIText))).text);
		Tap(90, 210);
		Tap(90, 90);
		Wait(2);
		// The hardness, scene and level picked map to level 201 in scene "2".
		Assert.Equal(201, GameState.sCurrentLevel);
		Assert.Equal("2", Application.loadedLevelName);
	}

	[Fact]
	public void LevelSelectionContinueLoadsTheSavedProgress()
	{
		PlayerPrefs.SetInt("CurrentLevel", 7);
		PlayerPrefs.SetInt("PlayerMoney", 1234);
		Engine.Start("LevelSelection");
		Tap(680, 435);
		Wait(2);
		// Continue skips the level picks and opens the cover with the saved level and money.
		Assert.Equal(1, GameState.sCurrentUI);
		Assert.Equal(7, GameState.sCurrentLevel);
		Assert.Equal(1234, GameState.sPlayerMoney);
	}

	[Fact]
	public void SecondRunContinuesTheFirst()
	{
		PlayerPrefs.SetInt("CurrentLevel", 3);
		PlayerPrefs.SetInt("PlayerMoney", 600);
		ToCover();
		Press("mMusicOn");
		Press("mStart");
		Press("mUpGrade");
		Press("mArmorPressed");
		Press("mBuy");
		Rerun();
		Assert.Equal(3, GameState.sCurrentLevel);
		// 600 money less the 500 upgrade leaves 100. The bomb bought with a fresh save's 5
		// crystals leaves 0 crystals and raises the 3 bombs to 4.
		Assert.Equal(100, GameState.sPlayerMoney);
		Assert.Equal(0, GameState.sPlayerCrystal);
		Assert.Equal(2, GameState.sDefaultGunDamageGrade);
		Assert.Equal(4, GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]);
		Assert.Equal(0, GameState.sIsMusicOn);
	}

	[Fact]
	public void ShownGunIndexIsSavedSoTheNextRunHandsOutTheNextGun()
	{
		ToCover();
		CommonFunctions.GetRandomAssistGunNameForLevel(25);
		// Back on the cover saves the index that the gun pick just set, so the rerun reads 0.
		Back();
		Rerun();
		Assert.Equal(0, GameState.sShownGunMaxIdx);
	}

	[Fact]
	public void HiddenMapStaysHiddenInTheNextRun()
	{
		ToPlay(2);
		Tap(30, 30);
		Back();
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		ToPlay(2);
		Assert.Equal(0, GameState.sShowSmallMap);
		// With the map hidden and saved, the next run does not create the map container at all.
		Assert.Null(GameObject.Find("MapBGContainer"));
	}

	// A 100x40 button at (100,100) whose hit area is twice its height (80..160).
	[Theory]
	[InlineData(true, 0, 150, 120, true, true, 0)]
	[InlineData(true, 1, 150, 90, true, true, 0)]
	[InlineData(true, 2, 150, 70, false, false, 0)]
	[InlineData(true, 3, 150, 120, true, false, 1)]
	[InlineData(true, 3, 50, 120, false, false, 0)]
	[InlineData(true, 4, 150, 120, false, false, 0)]
	[InlineData(false, 3, 150, 120, false, false, 0)]
	public void ClickableTextureClicksOnlyOnReleaseInside(bool enabled, int phase, float x, float y, bool hit, bool pressed, int clicks)
	{
		int n = 0;
		// The callback counts clicks in n.
		ClickableTexture button = new ClickableTexture(new Rect(100, 100, 100, 40), null, null, null, null, null, 0, () => n++, 1, 2);
		button.SetEnabled(enabled);
		// A y of 70 lies outside the 80..160 hit area and an x of 50 is left of the button, so
		// both miss. A disabled button never hits, and only a release inside counts as a click.
		Assert.Equal(hit, button.HitTest(new Vector2(x, y), phase));
		Assert.Equal(pressed, button.IsPressed());
		Assert.Equal(clicks, n);
	}
}
