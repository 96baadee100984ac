/*
 * Tests in-play mechanics against the live level: super-gun damage and cooldown, beam damage and
 * position, chained lightning explosions, the bomb button and its crystal offer, the minimap, the
 * zoom and the FPS label. Fight brings a level to armed play, Monsters waits for spawns, Place
 * moves a spawned monster into the aim line, and Equip switches guns the way a pickup does. Damage
 * is measured in hit points through Blood, before and after a shot. Where a random draw matters,
 * the seed is fixed first so each run draws the same.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In play: gun pickups and super guns, bombs and urgent air support, minimap, zoom, FPS.</summary>
public class InPlayTests : GameRun
{
	const float X = 400, Y = 240;	// the aim star, the middle of the screen

	/// <summary>From the cover of the level: Start, then Fight, then 3.5 s for the bomb bar to fill and arm.</summary>
	static void Fight(int level)
	{
		PlayerPrefs.SetInt("CurrentLevel", level);
		ToCover(); Tap(400, 195); Wait(0.5f); Tap(650, 415); Wait(3.5f);
	}

	/// <summary>Waits for n monsters on the field and returns them.</summary>
	static Monster[] Monsters(int n)
	{
		// Polls for up to 30 s (60 × 0.5 s). If fewer than n monsters spawned by then, the array
		// holds fewer than n.
		for (int i = 0; i < 60 && GameState.sMonsterInfoAL.Count < n; i++) Wait(0.5f);
		// The Cast is needed because sMonsterInfoAL holds untyped items.
		return GameState.sMonsterInfoAL.Cast<MonsterInfo>().Select(info => info.mMonsterScript).ToArray();
	}

	/// <summary>Equips a gun as a picked-up one is, PlayerWeapons.SelectWeapon, past its help.</summary>
	static void Equip(string gun)
	{
		// Marking the gun-time help as seen stops it from opening when the gun is selected.
		GameState.sHasShowGunTimeHelp = 1;
		// SelectWeapon is a coroutine, so it has to run on the PlayerWeapons component; 0.3 s
		// gives it time to finish.
		GameState.sPlayerWeapons.StartCoroutine(GameState.sPlayerWeapons.SelectWeapon(gun));
		Wait(0.3f);
	}

	/// <summary>Stands a monster at (x, z) on the ground, times scale in size.</summary>
	static Monster Place(Monster m, float x, float z, float scale = 1)
	{
		// The monster keeps its height and moves only on the ground plane. A scale of 3 enlarges
		// it so the shot at the aim star hits it.
		m.transform.position = new Vector3(x, m.transform.position.y, z);
		m.transform.localScale = Vector3.one * scale;
		return m;
	}

	static float Blood(Monster m)
	{
		// Converts the blood fraction into hit points by scaling max blood up for the level. At
		// level 2 the multiplier is 2 × MONSTER_BLOOD_INCREASE_COEF + 1.
		return m.GetBloodPercent() * m.mMaxBlood * (Constants.MONSTER_BLOOD_INCREASE_COEF * GameState.sCurrentLevel + 1);
	}

	static GameObject UI(string path) { return GameState.sUIPanel.transform.FindChild(path).gameObject; }

	[Fact]
	public void AKilledCarrierDropsAGunThatIsEquippedUntilItsTimeRunsOut()
	{
		PlayerPrefs.SetInt("AdvGunChanceGrade", 200);	// every monster carries a gun
		PlayerPrefs.SetInt("HasShowGunTimeHelp", 1);
		Fight(5);
		// Six monsters are awaited so the bomb kills several carriers at once.
		Monsters(6);
		Tap(650, 420);	// the bomb
		Wait(3);
		Assert.Contains(GUI.LastRepaint, d => d.text != null && d.text.StartsWith("Equip"));	// the equip-gun help
		Wait(2); Tap(X, Y); Wait(1);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Assistance"));
		Tap(X, Y);	// shoots the pickup straight ahead, which flies to the hand
		Wait(2);
		Assert.Equal("Gun_3", GameState.sCurrentGunName);
		Assert.True(GameState.sGunTimeProgress.active);
		// Ten seconds later the gun's time has run out, and level 5's default tier-0 gun is back.
		Wait(10);
		Assert.Equal("Gun_2_0", GameState.sCurrentGunName);
		Assert.False(GameState.sGunTimeProgress.active);
	}

	[Theory]
	[InlineData("Gun_3", 1, 2)]		// CritHitGun, when the hit is not critical
	[InlineData("Gun_4", 0.4, 2)]	// FastGun
	[InlineData("Gun_5", 0.7, 6)]	// HeavyGun: triple, and every hit critical (double)
	[InlineData("Gun_6", 0.7, 4)]	// ShortGun: ten pellets of 0.4
	public void ASuperGunShotScalesTheDefaultDamageAndCooldown(string gun, float cooldown, float damage)
	{
		Fight(2);
		Monster m = Place(Monsters(1)[0], 0, 12, 3);
		Equip(gun);
		float before = Blood(m);
		// The seed is fixed just before the shot, so the critical draw repeats and the expected
		// multiplier holds.
		UnityEngine.Random.seed = 1;
		Tap(X, Y);
		float baseDamage = CommonFunctions.CalGunDamage(GameState.sDefaultGunDamageGrade);
		// Expected loss is the factor times the default gun's damage. For example, Gun_6's ten
		// pellets of 0.4 give 4.
		Assert.Equal(damage * baseDamage, before - Blood(m), 2);
		// The cooldown is the default gun's period, 60 / CalcGunFiringRate, times the gun's
		// factor, checked to 4 places.
		Assert.Equal(cooldown * 60f / CommonFunctions.CalcGunFiringRate(GameState.sDefaultGunFiringRateGrade), GameState.sCurrentGunScript.GetCDTime(), 4);
	}

	[Theory]
	[InlineData("Gun_7", 15)]	// FireGun: ten rays of 1.5
	[InlineData("Gun_8", 4)]	// LaserGun
	[InlineData("Gun_9", 4)]	// LighteningGun
	public void ABeamSpreadsItsDamageOverTheCooldownFrameByFrame(string gun, float damage)
	{
		Fight(2);
		Monster m = Place(Monsters(1)[0], 0, 12, 3);
		Equip(gun);
		Input.Press(new Vector2(X, Y));
		// Two frames pass first so the beam is already hitting; only the third frame is measured.
		Engine.Frame(kFrame); Engine.Frame(kFrame);
		float before = Blood(m);
		Engine.Frame(kFrame);
		// Each frame deals the share kFrame / cooldown of a full shot. FireGun's 15 is ten rays of
		// 1.5.
		float perCooldown = CommonFunctions.CalGunDamage(GameState.sDefaultGunDamageGrade) * kFrame / GameState.sCurrentGunScript.GetCDTime();
		Assert.Equal(damage * perCooldown, before - Blood(m), 2);
	}

	[Theory]
	[InlineData("Gun_8", "LaserLine")]
	[InlineData("Gun_9", "LighteningBolt")]
	public void ABeamRunsFromTheGunToWhatItHitsWhileFiring(string gun, string beamName)
	{
		Fight(2);
		Monster m = Place(Monsters(1)[0], 0, 12);
		Equip(gun);
		Transform beam = GameState.sCurrentGunObj.transform.FindChild(beamName);
		Input.Press(new Vector2(X, Y));
		Wait(0.2f);
		Assert.True(beam.gameObject.active);
		// The beam's z scale is its length, so a point just past its tip must lie inside the
		// monster's collider.
		Assert.True(m.collider.bounds.Contains(beam.position + beam.forward * (beam.localScale.z + 0.01f)));
		Input.Release(); Engine.Frame(kFrame);
		Assert.False(beam.gameObject.active);
	}

	[Fact]
	public void ALighteningKillHurtsTheMonstersWithinThreeUnits()
	{
		PlayerPrefs.SetInt("DefaultGunDamageGrade", 110);	// explodes on every kill
		Fight(2);
		Monster[] ms = Monsters(3);
		// ms[1] is √5 ≈ 2.24 units from ms[0], inside the three units, and ms[2] is 6 units away,
		// outside them.
		Place(ms[0], 0, 12); Place(ms[1], 2, 13); Place(ms[2], 6, 12);
		Equip("Gun_9");
		Input.Press(new Vector2(X, Y));
		Wait(0.1f);
		Assert.True(ms[0].IsDead());
		Assert.InRange(ms[1].GetBloodPercent(), 0.01f, 0.99f);
		Assert.Equal(1, ms[2].GetBloodPercent());
	}

	[Fact]
	public void LighteningExplosionsChainThroughWoundedMonsters()
	{
		PlayerPrefs.SetInt("DefaultGunDamageGrade", 110);
		Fight(2);
		Monster[] ms = Monsters(3);
		// Stopping spawns keeps these three as the only monsters.
		MonsterFactory.sDontGenAnyMore = true;
		// At 2 units from each other: one in the crosshair and the last two listed, nearly dead.
		Monster a = ms[ms.Length - 2], b = ms[ms.Length - 1];
		// The three points lie about 2 units apart, since √(1 + 1.73²) ≈ 2. Each explosion reaches
		// the next monster.
		Place(ms[0], 0, 12); Place(a, 1, 13.73f); Place(b, 2, 12);
		// Leaving a and b at 1% blood means any explosion finishes them.
		foreach (Monster m in new[] { a, b }) m.StartCoroutine(m.ApplyDamage(Blood(m) * 0.99f));
		Equip("Gun_9");
		Input.Press(new Vector2(X, Y));
		Wait(0.1f);
		Assert.True(ms[0].IsDead() && a.IsDead() && b.IsDead());
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(1, 0.1)]
	[InlineData(11, 0.124)]	// 0.1 grows by 1 + 0.0214 a damage grade
	public void LighteningGunExplodesAtAChanceThatGrowsWithTheDamageGrade(int grade, float chance)
	{
		PlayerPrefs.SetInt("DefaultGunDamageGrade", grade);
		Fight(2);
		Equip("Gun_9");
		LighteningGun gun = (LighteningGun)GameState.sCurrentGunScript;
		UnityEngine.Random.seed = 1;
		// 10000 seeded draws keep the measured rate within ±0.01 of the expected chance.
		int n = Enumerable.Range(0, 10000).Count(i => gun.ShouldExplode());
		Assert.InRange(n / 10000f, chance - 0.01f, chance + 0.01f);
	}

	[Fact]
	public void TheBombButtonDropsBombsThatKillTheMonsters()
	{
		Fight(2);
		int n = Monsters(3).Length;
		Tap(650, 420);
		// One tap uses one bomb right away, leaving 2.
		Assert.Equal(2, GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]);
		Wait(3);
		Assert.True(GameState.sTotalKilledMonsters >= n);
	}

	[Fact]
	public void TheBombButtonRefillsInThreeSecondsBeforeItDropsAgain()
	{
		Fight(2);
		Tap(650, 420);
		// At 2.5 s the button has not refilled, so this tap is ignored; by 3.1 s it drops a bomb.
		Wait(2.5f); Tap(650, 420);
		Assert.Equal(2, GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]);
		Wait(0.6f); Tap(650, 420);
		Assert.Equal(1, GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]);
	}

	[Fact]
	public void WithNoBombsAndUnderTenCrystalsTheButtonIsNotArmed()
	{
		PlayerPrefs.SetInt("AssistanceBombNum", 0);
		PlayerPrefs.SetInt("PlayerCrystal", 9);
		Fight(2);
		Tap(650, 420);
		Assert.False(GameState.sIsCallUrgentAirSupport);
		// Without bombs, and without the ten crystals the offer needs, the plus sign stays hidden
		// and a tap calls no air support.
		Assert.False(UI("BombButton").GetComponent<BombButton>().mPlus.active);
	}

	[Theory]
	[InlineData("use", 15)]
	[InlineData("no", 25)]
	[InlineData("back", 25)]
	public void UrgentAirSupportOffersTenCrystalsForTheBombs(string answer, int crystals)
	{
		PlayerPrefs.SetInt("AssistanceBombNum", 0);
		PlayerPrefs.SetInt("PlayerCrystal", 25);
		Fight(2);
		int n = Monsters(2).Length;
		Assert.True(UI("BombButton").GetComponent<BombButton>().mPlus.active);
		Tap(650, 420);
		Assert.True(GameState.sIsCallUrgentAirSupport);
		// Time stops while the offer is open and starts again once it is answered.
		Assert.Equal(0, Time.timeScale);
		// Using the offer costs 10 of the 25 crystals, leaving 15; declining it or pressing Back
		// costs nothing, and only using it drops bombs.
		if (answer == "use") Tap(291, 356);
		else if (answer == "no") Tap(518, 356);
		else Back();
		Assert.False(GameState.sIsCallUrgentAirSupport);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(crystals, GameState.sPlayerCrystal);
		Wait(3);
		Assert.Equal(answer == "use", GameState.sTotalKilledMonsters >= n);
	}

	static void Back()
	{
		Input.PressKey(KeyCode.Escape); Engine.Frame(kFrame);
		Input.ReleaseKey(KeyCode.Escape); Engine.Frame(kFrame);
	}

	[Fact]
	public void TheMapButtonsHideAndShowTheMinimapAndThePauseSavesTheChoice()
	{
		Fight(2);
		// The same tap toggles between the dot map and the stretched map; a third tap hides the
		// dots again before the pause.
		Tap(30, 30);
		Assert.False(UI("RedPoints").active);
		Assert.True(UI("MapStretch").active);
		Tap(30, 30);
		Assert.True(UI("RedPoints").active);
		Assert.False(UI("MapStretch").active);
		Tap(30, 30);
		Back();	// pauses, which saves
		Assert.Equal(0, PlayerPrefs.GetInt("ShowSmallMap"));
	}

	[Fact]
	public void TheMinimapHasADotForEachMonsterAndAnEliteDotForAnElite()
	{
		Fight(2);
		Monster[] ms = Monsters(3);
		ms[0].SetIsElite(true);
		Wait(0.3f);
		UIRedPoints dots = UI("RedPoints").GetComponent<UIRedPoints>();
		// Unused dots are parked at x = -200. The elite shows an elite dot instead of a normal
		// one, so normal dots number one fewer than monsters.
		Assert.Equal(ms.Length - 1, dots.mMonsterRedPoints.Count(d => d.transform.position.x != -200));
		Assert.Equal(1, dots.mEliteRedPoints.Count(d => d.transform.position.x != -200));
	}

	[Fact]
	public void TheMinimapPutsTheFarthestSpawnPointAtItsEdge()
	{
		Fight(2);
		Monster m = Monsters(1)[0];
		Place(m, 0, 40);
		Wait(0.2f);
		float farthest = GameObject.FindGameObjectsWithTag("MonsterBirthPosition").Max(g => g.transform.position.z);
		float dotY = UI("RedPoints").GetComponent<UIRedPoints>().mMonsterRedPoints[0].transform.position.y - UI("MapBGContainer/MapPlayerPosition").transform.position.y;
		float halfMap = UI("MapBGContainer/MapBG").transform.lossyScale.y / 2;
		// The dot's offset divided by the monster's z gives the map scale; times the farthest
		// spawn z it should equal half the map's height, a ratio of 1.
		Assert.Equal(1, dotY / m.transform.position.z * farthest / halfMap, 2);
	}

	[Fact]
	public void TheTelescopeButtonZoomsTheMainCameraInAndOut()
	{
		Fight(2);
		Assert.Equal(40, Camera.main.fieldOfView);
		Tap(772, 452);
		// The button halves the field of view from 40 to 20, and a second tap restores it.
		Assert.Equal(20, Camera.main.fieldOfView);
		Tap(772, 452);
		Assert.Equal(40, Camera.main.fieldOfView);
	}

	[Fact]
	public void TheFPSLabelShowsTheFramesPerSecond()
	{
		GameState.sShowFPS = true;
		Fight(2);
		Wait(1.5f);
		Assert.True(GameState.sFPSLabel.active);
		// At kFrame 0.02 the engine runs 50 frames a second, so the label should read 45 to 50.
		Assert.InRange(int.Parse(GameState.sFPSLabelScript.text), 45, 50);
	}
}
