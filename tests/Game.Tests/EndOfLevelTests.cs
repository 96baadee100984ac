/*
 * Plays levels through GameRun's frame loop and checks what follows the end of play: the reward
 * screen's money and crystal totals, game over and its retry, the new-gun screen at unlock levels,
 * and the bonus and default-gun formulas in CommonFunctions. Scenario tests put a level in
 * PlayerPrefs and reach the upgrade screen with OpenLevel. FightKillingAll then explodes every
 * listed monster each frame until the UI leaves the playing state. Assertions read GameState's
 * static fields, so they depend on GameRun turning off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndOfLevelTests : GameRun
{
	/// <summary>Starts at the saved level's upgrade screen, through the cover's Start, for a player
	/// who has seen the tip that a monster's dropped gun brings.</summary>
	static void OpenLevel(int level)
	{
		// Both keys must be written before ToCover, because the loading scene reads the saved
		// state when it starts.
		PlayerPrefs.SetInt("CurrentLevel", level);
		PlayerPrefs.SetInt("HasShowEquipGunHelp", 1);
		ToCover();
		Tap(400, 195);
	}

	/// <summary>Fight, a hit of damage on the player, then each monster dies as it comes, by the
	/// bomb's kill, until play ends. Returns the kills counted before the level's end cleared them.</summary>
	static int FightKillingAll(float damage = 0)
	{
		Tap(651, 416);
		Wait(0.5f);
		if (damage > 0)
		{
			// This seed draws no dodge.
			UnityEngine.Random.seed = 1;
			// The hit lands once, just after Fight, so the blood left at the level's end is 100
			// minus the damage; the win test passes that remainder as its blood parameter.
			GameState.sPlayerDamage.ApplyDamage(damage, Vector3.forward);
		}
		int kills = 0;
		// The 5000-frame cap (100 s at kFrame 0.02) ends the loop if play never ends; normally the
		// UI check stops it as soon as the level ends.
		for (int i = 0; i < 5000 && GameState.sCurrentUI == Constants.CURRENT_UI_PLAYING; i++)
		{
			// Looping over a ToArray copy lets explosions change sMonsterInfoAL without disturbing
			// the loop.
			foreach (MonsterInfo m in GameState.sMonsterInfoAL.ToArray()) m.mMonsterScript.FeiDanExplode();
			// This is read before each frame, so the value returned comes from the last frame that
			// was still in play.
			kills = GameState.sTotalKilledMonsters;
			Engine.Frame(kFrame);
		}
		return kills;
	}

	/// <summary>
	/// This matches a texture's name or a label's text from the last repaint, so one helper finds
	/// both.
	/// </summary>
	static bool Drawn(string name) { return GUI.LastRepaint.Any(d => d.name == name || d.text == name); }

	[Theory]
	[InlineData(20, "1", 100)]
	[InlineData(50, "2", 100)]
	[InlineData(2, "1", 20)]
	public void WinLeadsThroughTheRewardScreenToTheNextLevel(int level, string nextScene, int blood)
	{
		OpenLevel(level);
		int crystal = GameState.sPlayerCrystal;
		// For blood 100 the damage is 0 and the hit is skipped, so the player ends at full blood.
		int kills = FightKillingAll(100 - blood);
		// Money is captured after the fight, so only what the reward screen adds is compared
		// below.
		int money = GameState.sPlayerMoney;
		// Level 20 is an unlock level, so the new-gun screen comes first and needs a tap after a
		// second to move on to the reward screen.
		if (level == 20)
		{
			Assert.Equal(Constants.CURRENT_UI_GETNEWGUN, GameState.sCurrentUI);
			Wait(1);
			Tap(400, 240);
			Wait(0.5f);
		}
		Assert.Equal(Constants.CURRENT_UI_REWARD_CALC, GameState.sCurrentUI);
		// The four seconds let the reward count finish before the totals are checked.
		Wait(4);
		// The life bonus is the blood left in percent, doubled from 30 percent on, which also
		// brings a crystal more.
		Assert.Equal(money + CommonFunctions.CalcKillBonus(level, kills) + (blood >= 30 ? 2 : 1) * blood + CommonFunctions.CalcStageBonus(level), GameState.sPlayerMoney);
		// Example: the third case has blood 20, which is under 30. It adds a life bonus of 20 and
		// no extra crystal; CalcCrystalNum(2) is 1 per the bonus test.
		Assert.Equal(crystal + CommonFunctions.CalcCrystalNum(level) + (blood >= 30 ? 1 : 0), GameState.sPlayerCrystal);
		// Leaving the reward screen saves the next level and loads its scene: level 21 runs in
		// scene "1" and level 51 in scene "2".
		Tap(400, 240);
		Wait(2);
		Assert.Equal(level + 1, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(nextScene, Application.loadedLevelName);
		Assert.Equal(Constants.CURRENT_UI_GUNUPGRADE, GameState.sCurrentUI);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LosingShowsGameOverAndTheThirdLossInARowBringsTheBombTip()
	{
		// With two losses already saved, this loss is the third in a row.
		PlayerPrefs.SetInt("ContinuousFailedTime", 2);
		OpenLevel(2);
		Tap(651, 416);
		Wait(0.5f);
		for (int i = 0; i < 100 && GameState.sCurrentUI == Constants.CURRENT_UI_PLAYING; i++)
			GameState.sPlayerDamage.ApplyDamage(30, Vector3.forward);
		Assert.Equal(Constants.CURRENT_UI_GAMEOVER, GameState.sCurrentUI);
		Assert.Equal(0, Time.timeScale);
		// A tap made right away is ignored. After three seconds the retry prompt is drawn and a
		// tap takes effect.
		Tap(400, 240);
		Assert.Equal(Constants.CURRENT_UI_GAMEOVER, GameState.sCurrentUI);
		Wait(3);
		Assert.True(Drawn("mTouchToReTry"));
		Tap(400, 240);
		// A retry returns to the gun upgrade of the same level and restores normal time.
		Assert.Equal(Constants.CURRENT_UI_GUNUPGRADE, GameState.sCurrentUI);
		Assert.Equal(2, GameState.sCurrentLevel);
		Assert.Equal(1, Time.timeScale);
		Tap(651, 416);
		// The bomb tip is expected about 17 s into the replayed fight; the tap a second later
		// closes it and clears the loss counter.
		Wait(17);
		Assert.True(Drawn("Always fail?"));
		Wait(1);
		Tap(400, 240);
		Assert.False(GameState.sIsShowHelp);
		Assert.Equal(0, GameState.sContinuousFailedTime);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterBackClosesTheRewardScreenTapsNeitherAdvanceNorSkipTheNextOne()
	{
		OpenLevel(2);
		FightKillingAll();
		Wait(4);
		// Escape is pressed for one frame and released for another, the same way Tap presses and
		// releases.
		Input.PressKey(KeyCode.Escape);
		Engine.Frame(kFrame);
		Input.ReleaseKey(KeyCode.Escape);
		Engine.Frame(kFrame);
		Assert.Equal(Constants.CURRENT_UI_GUNUPGRADE, GameState.sCurrentUI);
		Tap(400, 460);
		// After Back, a tap there neither reopens the reward nor advances the level.
		Assert.Equal(Constants.CURRENT_UI_GUNUPGRADE, GameState.sCurrentUI);
		Assert.Equal(2, GameState.sCurrentLevel);
		// The next reward screen ignores a touch in its first second, as the first one did.
		FightKillingAll();
		// This tap falls inside the first second of the new reward screen, so the screen stays
		// open and the level stays at 2.
		Tap(400, 240);
		Assert.Equal(Constants.CURRENT_UI_REWARD_CALC, GameState.sCurrentUI);
		Assert.Equal(2, GameState.sCurrentLevel);
	}

	[Theory]
	[InlineData(19, null)]
	[InlineData(40, "mGun_2")]
	[InlineData(90, "mGun_3")]
	[InlineData(140, "mGun_5")]
	[InlineData(190, "mGun_6")]
	public void OnlyTheUnlockLevelsShowTheirNewGun(int level, string gun)
	{
		PlayerPrefs.SetInt("CurrentLevel", level);
		// GetANewGun is called directly on the loaded scene, with no fight, to isolate the unlock
		// check.
		Engine.Start("LoadingScene");
		Wait(3);
		GameState.sGetNewGun.GetANewGun();
		Wait(0.5f);
		// At a level with no unlock the call goes straight to the reward screen; at an unlock
		// level the gun's texture is drawn.
		Assert.Equal(gun == null ? Constants.CURRENT_UI_REWARD_CALC : Constants.CURRENT_UI_GETNEWGUN, GameState.sCurrentUI);
		if (gun != null) Assert.True(Drawn(gun));
	}

	[Theory]
	[InlineData(2, 10, 20, 44, 1)]
	[InlineData(2, 40, 134, 44, 1)]
	[InlineData(10, 40, 63, 140, 2)]
	[InlineData(50, 40, 131, 620, 4)]
	public void RewardBonusesFollowTheLevelAndKills(int level, int kills, int killBonus, int stageBonus, int crystals)
	{
		// Both statics are set first, so results do not depend on what an earlier test left there.
		// Example: level 2 with 10 kills gives 20, and with 40 kills gives 134.
		GameState.sCurrentLevel = level;
		GameState.sStageBonusForBoss = 0;
		Assert.Equal(killBonus, CommonFunctions.CalcKillBonus(level, kills));
		Assert.Equal(stageBonus, CommonFunctions.CalcStageBonus(level));
		Assert.Equal(crystals, CommonFunctions.CalcCrystalNum(level));
	}

	[Theory]
	[InlineData(20, 0)]
	[InlineData(21, 1)]
	[InlineData(190, 4)]
	[InlineData(191, 5)]
	public void TheDefaultGunTierRisesPastEachUnlockLevel(int level, int tier)
	{
		Engine.Start("LoadingScene");
		GameState.sCurrentLevel = level;
		// The default gun's name and effect share one tier. It is 0 up to level 20, becomes 1 at
		// 21, is 4 at 190 and becomes 5 at 191.
		Assert.Equal("Gun_2_" + tier, CommonFunctions.CalcCurrentDefaultGuneName());
		Assert.Equal(tier, CommonFunctions.CalcCurrentDefaultGunEffect());
	}
}
