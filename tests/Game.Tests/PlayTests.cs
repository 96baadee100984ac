using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PlayTests : GameRun
{
	/// <summary>A fresh game at level, through the cover and the upgrade screen, with Fight pressed
	/// and the default gun in hand; random draws repeat from run to run.</summary>
	static void Fight(int level)
	{
		PlayerPrefs.SetInt("CurrentLevel", level);
		ToCover();
		Tap(400, 195);
		Tap(650, 415);
		Wait(0.2f);
	}

	/// <summary>A monster from the level's pool, at distance z ahead (x to the side), its root at
	/// height y, alone: the factory's are gone and it makes no more.</summary>
	static Monster Place(GameObject prefab, float y, float z, float x = 0)
	{
		MonsterFactory.sDontGenAnyMore = true;
		GameState.sSpawner.DestroyAllByTag("Monster");
		return Spawner.Spawn(prefab, new Vector3(x, y, z), Quaternion.identity).GetComponent<Monster>();
	}

	/// <summary>A monster at the waypoint of a lane, killed by turning to the lane with drags (5
	/// pixels a degree) and holding fire.</summary>
	static void KillFromLane(int lane)
	{
		Vector3 at = GameObject.FindWithTag("Waypoint" + lane).transform.position;
		Place(GameState.sMonsterFactory.mFirstMonster, -0.75f, at.z, at.x);
		int kills = GameState.sTotalKilledMonsters;
		float yaw = GameObject.FindWithTag("Player").transform.eulerAngles.y;
		Drag((float)Math.Atan2(at.x, at.z) * Mathf.Rad2Deg - (yaw > 180 ? yaw - 360 : yaw), 0, 5);
		Input.Press(new Vector2(400, 240));
		for (int i = 0; i < 20 && GameState.sTotalKilledMonsters == kills; i++)
			Wait(1);
		Input.Release();
		Engine.Frame(kFrame);
		Assert.Equal(kills + 1, GameState.sTotalKilledMonsters);
	}

	static bool AnyActive(GameObject[] objects)
	{
		return Array.Exists(objects, o => o.active);
	}

	/// <summary>A touch from the middle of the screen, moved steps times by (dx, dy).</summary>
	static void Drag(float dx, float dy, int steps)
	{
		Vector2 at = new Vector2(400, 240);
		Input.Press(at);
		Engine.Frame(kFrame);
		for (int i = 0; i < steps; i++)
		{
			at += new Vector2(dx, dy);
			Input.Drag(at);
			Engine.Frame(kFrame);
		}
		Input.Release();
		Engine.Frame(kFrame);
	}

	[Fact]
	public void FightStartsLevelOneWithItsGunMonstersAndTips()
	{
		Fight(1);
		Assert.Equal(Constants.CURRENT_UI_PLAYING, GameState.sCurrentUI);
		Assert.Equal("Gun_2_0", GameState.sCurrentGunName);
		// The first tip comes after 3 s of play and pauses it; a tap counts after 2 s.
		Wait(5.5f);
		Assert.True(GameState.sIsShowHelp && GameState.sIsPaused);
		Assert.Contains(GUI.LastRepaint, d => d.text == "Fire");
		int monsters = GameState.sMonsterInfoAL.Count;
		Assert.True(monsters > 0);
		Tap(400, 240);
		Assert.False(GameState.sIsShowHelp || GameState.sIsPaused);
		Wait(5);
		Assert.True(GameState.sMonsterInfoAL.Count > monsters);
	}

	[Fact]
	public void ABirthPointOffTheGroundIsPassedOverAndPlayGoesOn()
	{
		Fight(2);
		GameObject.FindWithTag("MonsterBirthPosition").transform.position += new Vector3(1000, 0, 0);
		// Frames run on another thread, so that a hang fails the test instead of stopping the run.
		Assert.True(Task.Run(() => Wait(10)).Wait(60000));
		Assert.NotEmpty(GameState.sMonsterInfoAL);
	}

	[Fact]
	public void HoldingFireKillsTheMonsterInTheCrosshair()
	{
		Fight(2);
		Monster monster = Place(GameState.sMonsterFactory.mFirstMonster, -0.75f, 15);
		int money = GameState.sPlayerMoney;
		Input.Press(new Vector2(400, 240));
		Wait(0.5f);
		Assert.True(monster.GetBloodPercent() < 1);
		Assert.Contains(true, GameState.sBloodBars.InUse);
		Wait(2);
		Assert.Equal(1, GameState.sTotalKilledMonsters);
		Assert.True(GameState.sPlayerMoney > money);
		Assert.Empty(GameState.sMonsterInfoAL);
		// Scene "1" turns least: the crosshair still reaches the leftmost and the rightmost lane.
		Input.Release();
		Engine.Frame(kFrame);
		KillFromLane(1);
		KillFromLane(5);
	}

	// Two monsters that meet far out are pushed apart, not left blocking each other.
	[Fact]
	public void MonstersPutInsideEachOtherBothComeWithinRange()
	{
		Fight(2);
		Monster first = Place(GameState.sMonsterFactory.mFirstMonster, -0.75f, 40);
		Monster second = Spawner.Spawn(GameState.sMonsterFactory.mFirstMonster, new Vector3(0.5f, -0.75f, 40.5f), Quaternion.identity).GetComponent<Monster>();
		for (int i = 0; i < 60 && !(first.IsWithInAttackRange() && second.IsWithInAttackRange()); i++)
			Wait(1);
		Assert.True(first.IsWithInAttackRange() && second.IsWithInAttackRange());
	}

	[Fact]
	public void MonstersComeAtThePlayerAndHurtItAndElitesAreMarked()
	{
		// Half the blows are dodged, so that the player lives to see an elite.
		PlayerPrefs.SetInt("PlayerDodgeLevel", 40);
		Fight(49);
		bool elite = false;
		for (int i = 0; i < 60 && !(elite && GameState.sPlayerDamage.GetPlayerCurrentBlood() < 100); i++)
		{
			Wait(1);
			elite |= Array.Exists(GameState.sEliteIconContainer.InUse, u => u);
		}
		Assert.True(elite);
		Assert.True(GameState.sPlayerDamage.GetPlayerCurrentBlood() < 100);
	}

	[Fact]
	public void BloodButtonUsesAPackThenRefills()
	{
		Fight(2);
		Tap(150, 420);
		Tap(150, 420);
		Assert.Equal(2, GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX]);
		Wait(3.2f);
		Tap(150, 420);
		Assert.Equal(1, GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX]);
	}

	[Fact]
	public void DragTurnsTheBodyWithinTheSceneLimitsThenTheHand()
	{
		Fight(2);
		Transform body = GameObject.FindWithTag("Player").transform;
		Transform hand = GameObject.FindWithTag("HandContainer").transform;
		// 30 pixels turn 6 degrees; scene "1" lets the body turn to 31, the hand 15 further.
		Drag(30, 0, 10);
		Assert.Equal(31, body.eulerAngles.y, 3);
		Assert.Equal(15, hand.localEulerAngles.y, 3);
		// Back: the hand returns first, then the body turns.
		Drag(-30, 0, 4);
		Assert.Equal(0, hand.localEulerAngles.y, 3);
		Assert.Equal(25, body.eulerAngles.y, 3);
		// Up pitches the camera up.
		Drag(0, 30, 1);
		Assert.Equal(354, body.FindChild("Camera1").localEulerAngles.x, 3);
	}

	[Theory]
	[InlineData(false, 2, true)]
	[InlineData(true, 1, false)]
	public void HeadHitsAreCriticalAndDoubleTheDamageExceptOnBosses(bool boss, float factor, bool fatal)
	{
		Fight(2);
		// A body hit at the crosshair, then, the monster lowered, a head hit.
		Monster monster = Place(boss ? GameState.sMonsterFactory.mBigBoss : GameState.sMonsterFactory.mFirstMonster, -0.75f, 15);
		Tap(400, 240);
		float body = 1 - monster.GetBloodPercent();
		Assert.DoesNotContain(true, GameState.sFatalContainer.InUse);
		monster.transform.position += new Vector3(0, -0.95f, 0);
		Wait(0.5f);
		Tap(400, 240);
		Assert.Equal(factor, (1 - monster.GetBloodPercent() - body) / body, 3);
		Assert.Equal(fatal, Array.Exists(GameState.sFatalContainer.InUse, u => u));
	}

	[Fact]
	public void HeldFireShootsOncePerCooldown()
	{
		Fight(2);
		Monster boss = Place(GameState.sMonsterFactory.mBigBoss, -0.75f, 15);
		Tap(400, 240);
		float one = 1 - boss.GetBloodPercent();
		Wait(0.5f);
		// The default gun at firing rate grade 1 fires 150 a minute: held 1.1 s, it shoots at 0, 0.4
		// and 0.8 s, three shots more than the tap.
		Input.Press(new Vector2(400, 240));
		Wait(1.1f);
		Assert.Equal(4, (1 - boss.GetBloodPercent()) / one, 3);
	}

	[Theory]
	[InlineData(1, 60, 30, 100, 100)]
	[InlineData(3, 1, 119, 120, 1)]
	[InlineData(3, 1, 120, 120, 0)]
	public void PlayerDamageDodgesOrBleedsToGameOver(int lifeGrade, int dodgeLevel, float damage, float max, float left)
	{
		PlayerPrefs.SetInt("PlayerLifeCurrentGrade", lifeGrade);
		// From dodge level 57 on, the dodge chance passes 1.
		PlayerPrefs.SetInt("PlayerDodgeLevel", dodgeLevel);
		Fight(2);
		Assert.Equal(max, GameState.sPlayerDamage.GetPlayerMaxBlood());
		// This seed draws no dodge at chance 0.1.
		UnityEngine.Random.seed = 1;
		GameState.sPlayerDamage.ApplyDamage(damage, Vector3.forward);
		Assert.Equal(left, GameState.sPlayerDamage.GetPlayerCurrentBlood());
		Assert.Equal(left == max, AnyActive(GameState.sMissContainer.mMissGOs));
		Assert.Equal(left < max, AnyActive(GameState.sScreenBloodsScript.mBloods));
		Assert.Equal(left == 0, GameState.sCurrentUI == Constants.CURRENT_UI_GAMEOVER);
		// Splatters fade, but game over stops time.
		Wait(2);
		Assert.Equal(left == 0, AnyActive(GameState.sScreenBloodsScript.mBloods));
	}

	[Theory]
	[InlineData(false, 8)]
	[InlineData(true, 18)]
	public void CloseBlowsAndRangedShotsLandOnThePlayer(bool bee, float z)
	{
		Fight(2);
		// The first monster strikes within 9, the bee fires within 20; Fight's seed draws no dodge.
		Place(bee ? GameState.sMonsterFactory.mThirdMonster : GameState.sMonsterFactory.mFirstMonster, -0.75f, z);
		Wait(3);
		Assert.True(GameState.sPlayerDamage.GetPlayerCurrentBlood() < 100);
	}

	[Theory]
	[InlineData(3, 4, null)]
	[InlineData(10, 3, "SmallBoss1(Clone)0")]
	[InlineData(50, 3, "BigBoss(Clone)0")]
	public void LevelsRunTheirWavesAndBossLevelsEndWithOneBoss(int level, int waves, string boss)
	{
		Assert.Equal(waves, CommonFunctions.CalcLevelWaveAmount(level));
		// Past level 360 the largest wave still grows.
		Assert.True(CommonFunctions.CalcMostOneWaveMonsters(360 + level) >= CommonFunctions.CalcMostOneWaveMonsters(360));
		PlayerPrefs.SetInt("PlayerDodgeLevel", 60);
		Fight(level);
		// The player clears the field every second and notes the bosses, till 3 s after the end.
		List<string> bosses = new List<string>();
		for (int left = 3; left > 0 && Time.time < 60; left -= GameState.sMonsterFactory.IsGenMonstersFinished() ? 1 : 0)
		{
			Wait(1);
			foreach (MonsterInfo info in GameState.sMonsterInfoAL.ToArray())
				if (!info.mName.Contains("Boss"))
					Spawner.Destroy(info.mMonsterScript.gameObject);
				else if (!bosses.Contains(info.mName))
					bosses.Add(info.mName);
		}
		Assert.True(GameState.sMonsterFactory.IsGenMonstersFinished());
		Assert.Equal(boss == null ? new string[0] : new[] { boss }, bosses);
	}
}
