/*
 * Spawns enemy waves for a Unity level. Init fills the per-theme monster name tables, and
 * InitForLevel collects the tagged spawn points, resets the per-level counters and starts the
 * myUpdate coroutine. That coroutine paces small and big waves, holds off while the live count is
 * at Constants.MAX_MONSTERS, and spawns a boss on levels divisible by 10 once all big waves are
 * out. Each spawn goes through GenerateARandomMonster, which picks a theme from the level's
 * loading type, and then InstantiateAMonster, which maps the name to a prefab, takes a spawn point
 * and drops the monster onto the ground below it. The static sDontGenAnyMore flag halts both the
 * loop and pending spawns. MonsterGenInfo parses one comma-separated spawn record.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Object=UnityEngine.Object;
using Random=UnityEngine.Random;


[Serializable]
public class MonsterFactory : MonoBehaviour
{
	/// <summary>
	/// Prefabs chosen by InstantiateAMonster: each theme's three regular monster names map onto the
	/// first three, the Boss1/2/3 names map onto mBigBoss, and the numbered boss names map onto the
	/// four small-boss prefabs.
	/// </summary>
	public GameObject mFirstMonster;
	public GameObject mSecondMonster;
	public GameObject mThirdMonster;
	public GameObject mBigBoss;
	public GameObject mSmallBoss1;
	public GameObject mSmallBoss2;
	public GameObject mSmallBoss3;
	public GameObject mSmallBoss4;
	
	
	private float mLevelLastWaveTime;
	
	/// <summary>
	/// Spawn points still free for regular monsters. InstantiateAMonster removes each point it
	/// uses, and BuildBirthPositions refills the list once it is empty, so no point is reused until
	/// the list has been used up.
	/// </summary>
	[NonSerialized]
	private static ArrayList sBirthPositionsAL;
	
	
	
	[NonSerialized]
	private static ArrayList sCurLevelMonsterGenInfoAL;
	
	private float mRandomMonsterIntervalTime;
	
	private float mLastRandomMonsterTime;
	
	private float mLastGenTime;
	
	
	private float mMaxMonsterPosition;
	
	private float mMinMonsterX;
	
	
	private float mMaxMonsterX;

	/// <summary>
	/// Raycast mask covering the Terrain and Default layers, built in InitForLevel and used to find
	/// the ground beneath a spawn point.
	/// </summary>
	private int mLayerMask;
	
	
	String[] mDessertMonsters;
	String[] mForestMonsters;
	String[] mNightMonsters;
	
	
	
	
	/// <summary>
	/// Once this is set, myUpdate exits on its next pass and InstantiateAMonster skips or abandons
	/// its spawn. InitForLevel clears it.
	/// </summary>
	[NonSerialized]
	public static bool sDontGenAnyMore;
	
	private float mFarthestZ;
	/// <summary>
	/// Sum of the wave sizes spawned by myUpdate this level; zero means no wave has run yet.
	/// </summary>
	private int mMainThreadGenedMonsterAmount;
	private float mNextWaveTime;
	private float mEachMonsterChance;
	private int mHasGunMonsterIdx;
	private int mGenedGuns;
	
	/// <summary>
	/// Set by GenBoss so the boss is spawned once per level.
	/// </summary>
	private bool mIsBossGen;
	private int mWaveNum;
	
	private float mLevelStartedTime;
	
	/// <summary>
	/// Number of big waves the level needs, compared against mBigWaveAmount, which counts the big
	/// waves already started.
	/// </summary>
	private int mLevelWaveAmount;
	private int mBigWaveAmount;
	/// <summary>
	/// Grows by mUpdateInterval on each pass while no monster is alive; reaching 1 forces the next
	/// wave early.
	/// </summary>
	private float mNoMonsterTime;
	
	/// <summary>
	/// Real-time stamp for the level-1 cutoff; zero means the timer has not started.
	/// </summary>
	private float mDontGenAnyMoreDelay;
	private bool mCanDelay;
	
	/// <summary>
	/// Sets the loop's base tick, so each pass of myUpdate waits between 0.2 and 0.4 seconds.
	/// </summary>
	public MonsterFactory()
	{
		mMinMonsterX = 999;
		mUpdateInterval = 0.2f;
		
	}
	
	private float mUpdateInterval;
	
	/// <summary>
	/// Must run before any spawn, since the theme generators index these arrays. Order matters
	/// because Random.Range(0, kindAmount) picks from the front, so early levels of a theme only
	/// get the first entry.
	/// </summary>
	public virtual void Init()
	{
		mDessertMonsters = new String[3];
		mDessertMonsters[0] = "Monster_3_2";
		mDessertMonsters[1] = "Monster_3_1";
		mDessertMonsters[2] = "Monster_3_3";
		
		mForestMonsters = new String[3];
		mForestMonsters[0] = "Monster_1_2";
		mForestMonsters[1] = "Monster_1_3";
		mForestMonsters[2] = "Monster_1_1";
		
		mNightMonsters = new String[3];
		mNightMonsters[0] = "Monster_2_1";
		mNightMonsters[1] = "Monster_2_3";
		mNightMonsters[2] = "Monster_2_2";
	}
	
	private int mOneMonsterTimes;
	
	public virtual void InitForLevel()
	{
		BuildBirthPositions();
		
		mLastGenTime = Time.time;
		
		mLayerMask = (1 << LayerMask.NameToLayer("Terrain")) | (1 << LayerMask.NameToLayer("Default"));
		
		mRandomMonsterIntervalTime = CommonFunctions.CalcRandomMonsterInsterval(GameState.sCurrentLevel);
		
		sDontGenAnyMore = false;
		
		mDontGenAnyMoreDelay = 0;
		mCanDelay = false;
		
		
		
		mMainThreadGenedMonsterAmount = 0;
		
		mEachMonsterChance = CommonFunctions.CalcAdvGunChance(GameState.sAdvGunChanceGrade);
		// A next-wave time of 0 makes the first pass of myUpdate start a wave at once.
		mNextWaveTime = 0;
		mGenedGuns = 0;
		
		mIsBossGen = false;
		
		mWaveNum = 0;
		
		mLevelStartedTime = Time.time;
		
		mBigWaveAmount = 0;
		
		mLevelWaveAmount =  CommonFunctions.CalcLevelWaveAmount(GameState.sCurrentLevel);
		
		StartCoroutine(myUpdate());
	}
	
	/// <summary>
	/// True when generation was halted, or when every big wave has started and the level either has
	/// no boss or its boss has been spawned. Example: on level 20 with all waves out but mIsBossGen
	/// false, it returns false.
	/// </summary>
	public virtual bool IsGenMonstersFinished()
	{
		return sDontGenAnyMore || (!(ShouldGenBoss() && (!mIsBossGen)) && mBigWaveAmount >= mLevelWaveAmount)? true : false;
		
	}
	
	public virtual IEnumerator myUpdate()
	{
		while(true)
		{
			if(GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
			{
				yield break;
			}
			
			if(sDontGenAnyMore)
			{
				yield break;
			}
			
			// On level 1, once sNextHelp passes 4, the first pass records the real time and a pass
			// at least 6 real seconds later halts generation. Real time keeps counting even if
			// Time.timeScale changes.
			if(GameState.sCurrentLevel == 1 && GameState.sNextHelp > 4)
			{
				if(mDontGenAnyMoreDelay == 0)
				{
					mDontGenAnyMoreDelay = Time.realtimeSinceStartup;
				}
				else if(Time.realtimeSinceStartup - mDontGenAnyMoreDelay >= 6)
				{
					sDontGenAnyMore = true;
					mCanDelay = false;
				}
			}
			
			
			bool directlyGenBoss = false;
			if(directlyGenBoss)
			{
				if(ShouldGenBoss() && !mIsBossGen)
				{
					GenBoss();
					yield break;
				}
			}
			
			// After the last big wave the loop only idles; on boss levels it spawns the boss the
			// first time through.
			if(mBigWaveAmount >= mLevelWaveAmount)
			{
				if(GameState.sCurrentLevel % 10 == 0)
				{
					if(!mIsBossGen)
						GenBoss();
				}
				
				
				yield return new WaitForSeconds(Random.Range(mUpdateInterval, 2 * mUpdateInterval));
				continue;
			}
			
			// This is only true before the first wave, so the level opens with 2 or 3
			// single-monster waves, because the int overload of Random.Range excludes its maximum.
			if(mMainThreadGenedMonsterAmount == 0)
				mOneMonsterTimes = Random.Range(2, 4);
				
			
			if(GameState.sMonsterInfoAL.Count == 0)
				mNoMonsterTime += mUpdateInterval;
			else
				mNoMonsterTime = 0;
			
			
			// A wave starts when its timer expires or after about five empty passes (5 × 0.2 = 1).
			// Single waves come first, and waveAmount is always 1 there because Random.Range(1, 2)
			// returns 1. When the singles run out, a big wave is counted and sized by
			// CalcWaveMonsterAmount, and the single counter resets to 2. The resulting pattern is
			// 2–3 singles, big wave 1, 2 singles, big wave 2, and so on.
			if(Time.time >= mNextWaveTime || mNoMonsterTime >= 1)
			{
				int waveAmount = 0;
				if(mOneMonsterTimes > 0)
				{
					waveAmount = Random.Range(1, 2);
					mOneMonsterTimes--;
				}
				else
				{
					mBigWaveAmount++;
					
					waveAmount = CommonFunctions.CalcWaveMonsterAmount(mBigWaveAmount);
					
					if(waveAmount < 4)
						mOneMonsterTimes = Random.Range(2, 3);
					else if(waveAmount < 7)
						mOneMonsterTimes = Random.Range(2, 3);
					else
						mOneMonsterTimes = Random.Range(2, 3);
				}
					
				
				// i advances only when a monster is actually started, so while the live count is
				// at MAX_MONSTERS the loop waits and retries. Each monster independently gets an
				// assist gun with probability mEachMonsterChance.
				for(int i = 0; i < waveAmount; )
				{
					if(GameState.sMonsterInfoAL.Count < Constants.MAX_MONSTERS)
					{
						String assistance = String.Empty;
						float randomValue = Random.Range(0, 1.0f);
						if(randomValue < mEachMonsterChance)
						{
							assistance = CommonFunctions.GetRandomAssistGunNameForLevel(GameState.sCurrentLevel);
							mGenedGuns++;
						}
	
						StartCoroutine(GenerateARandomMonster(assistance));
						i++;
					}
					else
						yield return new WaitForSeconds(Random.Range(mUpdateInterval, 2 * mUpdateInterval));
				}
				
				mLastGenTime = Time.time;
				
				
				mMainThreadGenedMonsterAmount += waveAmount;
				
				
				float waitTime = CommonFunctions.CalcWaveWaitTime(waveAmount);
				
				
				mNextWaveTime = Time.time + waitTime;
				
				mWaveNum++;
			}

			// Beyond level 10, once more than 8 monsters have come from waves, extra single
			// monsters trickle in every mRandomMonsterIntervalTime seconds, apart from the wave
			// timer.
			if(GameState.sCurrentLevel > 10)
			{
				if(mMainThreadGenedMonsterAmount > 8 && Time.time - mLastRandomMonsterTime >= mRandomMonsterIntervalTime)
				{
					StartCoroutine(GenerateARandomMonster(String.Empty));
					mLastRandomMonsterTime = Time.time;
				}
			}
						
			yield return new WaitForSeconds(Random.Range(mUpdateInterval, 2 * mUpdateInterval));

		}
		
	}
	
	/// <summary>
	/// Collects every object tagged MonsterBirthPosition. On non-boss levels the boss spawn point
	/// also joins the pool used by regular monsters.
	/// </summary>
	public virtual void BuildBirthPositions()
	{
		if(null == sBirthPositionsAL)
			sBirthPositionsAL = new ArrayList();
				
		sBirthPositionsAL.Clear();

		GameObject[] positionGOArray = GameObject.FindGameObjectsWithTag("MonsterBirthPosition"); 
		
		
		foreach (GameObject positionItem in positionGOArray)
		{
			sBirthPositionsAL.Add(positionItem);
		}
		
		// Add boss position	
		if(GameState.sCurrentLevel % 10 != 0)
		{
			sBirthPositionsAL.Add(GameObject.FindGameObjectWithTag("BossBirthPosition"));
		}
		
		
		FindMostFarPositionZ();
	
	}
	
	/// <summary>
	/// Largest z among the spawn points, starting from 0, so it stays 0 when every point has z ≤ 0.
	/// </summary>
	public virtual void FindMostFarPositionZ()
	{
		mFarthestZ = 0;
		foreach(GameObject positionItem in sBirthPositionsAL)
		{
			if(positionItem.transform.position.z > mFarthestZ)
			{
				mFarthestZ = positionItem.transform.position.z;
			}
		}
	}
	
	/// <summary>
	/// Picks the theme from the level's loading type; a type matching none of the three spawns
	/// nothing.
	/// </summary>
	public virtual IEnumerator GenerateARandomMonster(String assistance)
	{	
		int bigLevel = StateSaverLoader.CalcLoadingType(GameState.sCurrentLevel);
		
		if(bigLevel == LoadingShower.LOADING_TYPE_DESERT)
		{
			StartCoroutine(GenADessertMonster(assistance));
		}
		else if(bigLevel == LoadingShower.LOADING_TYPE_FOREST)
		{
			GenAForestMonster(assistance);
		}
		else if(bigLevel == LoadingShower.LOADING_TYPE_NIGHT)
		{
			GenANightMonster(assistance);
		}

		yield return new WaitForSeconds( 0.1f );
	}
	
	public virtual void GenerateARandomMonsterForBoss()
	{
		StartCoroutine(GenerateARandomMonster(String.Empty));
	}
	
	public virtual bool ShouldGenBoss()
	{
		return GameState.sCurrentLevel % 10 == 0;
	}
	
	
	
	
	/// <summary>
	/// Divisors are tested from 150 down, so the largest matching one wins. Level 200 fails 150
	/// through 110 and gets Boss1; level 60 gets Boss1_1 even though 30, 20 and 10 also divide it.
	/// mIsBossGen is set whichever branch runs.
	/// </summary>
	public virtual void GenBoss()
	{
		if(GameState.sCurrentLevel % 150 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss2", String.Empty));
		}
		else if(GameState.sCurrentLevel % 140 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss2_4", String.Empty));
		}
		else if(GameState.sCurrentLevel % 130 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss2_3", String.Empty));
		}
		else if(GameState.sCurrentLevel % 120 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss2_2", String.Empty));
		}
		else if(GameState.sCurrentLevel % 110 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss2_1", String.Empty));
		}
		else if(GameState.sCurrentLevel % 100 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss1", String.Empty));
		}
		else if(GameState.sCurrentLevel % 90 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss1_4", String.Empty));
		}
		else if(GameState.sCurrentLevel % 80 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss1_3", String.Empty));
		}
		else if(GameState.sCurrentLevel % 70 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss1_2", String.Empty));
		}
		else if(GameState.sCurrentLevel % 60 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss1_1", String.Empty));
		}
		else if(GameState.sCurrentLevel % 50 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss3", String.Empty));
		}
		else if(GameState.sCurrentLevel % 40 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss3_4", String.Empty));
		}
		else if(GameState.sCurrentLevel % 30 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss3_3", String.Empty));
		}
		else if(GameState.sCurrentLevel % 20 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss3_2", String.Empty));
		}
		else if(GameState.sCurrentLevel % 10 == 0)
		{
			StartCoroutine(InstantiateAMonster("Boss3_1", String.Empty));
		}
		
		mIsBossGen = true;
	}

	
	
	/// <summary>
	/// Kinds unlock by level: up to 5 only index 0, 6 to 10 indices 0–1, and above 10 all three, so
	/// level 7 yields Monster_3_2 or Monster_3_1. The method returns the spawn enumerator, which
	/// GenerateARandomMonster starts.
	/// </summary>
	public virtual IEnumerator GenADessertMonster(String assistance)
	{
		int kindAmount = 3;
		
		if(GameState.sCurrentLevel > 10)
			kindAmount = 3;
		else if(GameState.sCurrentLevel > 5)
			kindAmount = 2;
		else
			kindAmount = 1;
		
		return InstantiateAMonster(mDessertMonsters[Random.Range(0, kindAmount)], assistance);
	}

	/// <summary>
	/// Same scheme with thresholds 55 and 60, so level 58 picks Monster_1_2 or Monster_1_3.
	/// </summary>
	public virtual void GenAForestMonster(String assistance)
	{
		int kindAmount = 3;
		
		if(GameState.sCurrentLevel > 60)
			kindAmount = 3;
		else if(GameState.sCurrentLevel > 55)
			kindAmount = 2;
		else
			kindAmount = 1;
		
		StartCoroutine(InstantiateAMonster(mForestMonsters[Random.Range(0, kindAmount)], assistance));
	}
	
	/// <summary>
	/// Same scheme with thresholds 105 and 110, so up to level 105 only Monster_2_1 appears.
	/// </summary>
	public virtual void GenANightMonster(String assistance)
	{
		int kindAmount = 3;
		
		if(GameState.sCurrentLevel > 110)
			kindAmount = 3;
		else if(GameState.sCurrentLevel > 105)
			kindAmount = 2;
		else
			kindAmount = 1;
		
		StartCoroutine(InstantiateAMonster(mNightMonsters[Random.Range(0, kindAmount)], assistance));
	}
	
	
	
	public virtual IEnumerator InstantiateAMonster(String type, String assistance)
	{
		// Checking the halt flag first lets queued spawns stop when generation ends.
		if(sDontGenAnyMore)	
			yield break;
		
		
		GameObject monsterToCreate = null;
		
		// Names are matched exactly, and an unmatched name is logged.
		if(type == "Monster_1_1") monsterToCreate = mThirdMonster;
		else if(type == "Monster_1_2") monsterToCreate = mFirstMonster;
		else if(type == "Monster_1_3") monsterToCreate = mSecondMonster;
		else if(type == "Boss1") monsterToCreate = mBigBoss;
		
		else if(type == "Monster_2_1") monsterToCreate = mFirstMonster;
		else if(type == "Monster_2_2") monsterToCreate = mThirdMonster;
		else if(type == "Monster_2_3") monsterToCreate = mSecondMonster;
		else if(type == "Boss2") monsterToCreate = mBigBoss;
		
		else if(type == "Monster_3_1") monsterToCreate = mSecondMonster;
		else if(type == "Monster_3_2") monsterToCreate = mFirstMonster;
		else if(type == "Monster_3_3") monsterToCreate = mThirdMonster;
		else if(type == "Boss3") monsterToCreate = mBigBoss;
		
		else if(type == "Boss3_1") monsterToCreate = mSmallBoss1;
		else if(type == "Boss3_2") monsterToCreate = mSmallBoss2;
		else if(type == "Boss3_3") monsterToCreate = mSmallBoss3;
		else if(type == "Boss3_4") monsterToCreate = mSmallBoss4;
		
		else if(type == "Boss1_1") monsterToCreate = mSmallBoss1;
		else if(type == "Boss1_2") monsterToCreate = mSmallBoss2;
		else if(type == "Boss1_3") monsterToCreate = mSmallBoss3;
		else if(type == "Boss1_4") monsterToCreate = mSmallBoss4;
		
		else if(type == "Boss2_1") monsterToCreate = mSmallBoss1;
		else if(type == "Boss2_2") monsterToCreate = mSmallBoss2;
		else if(type == "Boss2_3") monsterToCreate = mSmallBoss3;
		else if(type == "Boss2_4") monsterToCreate = mSmallBoss4;
		
		else
		{
			Debug.Log("Wrong Monster name!!!!");
		}

		

		GameObject positionObject = null;
		
		
		// Boss names always use the boss point. Other names draw a random point and remove it from
		// the pool, so later spawns get different points until the pool is rebuilt.
		if(type.Contains("Boss"))
		{
			positionObject = GameObject.FindGameObjectWithTag("BossBirthPosition"); 
		}
		else
		{				
			if(sBirthPositionsAL.Count == 0)
				BuildBirthPositions();
			
			
			int chosenIdx = Random.Range(0, sBirthPositionsAL.Count);
			
	
			positionObject = (GameObject)sBirthPositionsAL[chosenIdx];		
		
			
			sBirthPositionsAL.RemoveAt(chosenIdx);
			
		}
		
		

		// Casts 100 units straight down from the spawn point onto Terrain or Default. A hit on an
		// object whose name contains Monster counts as occupied, and the spawn retries every 2
		// seconds until the spot is clear or generation is halted.
		RaycastHit hit = new RaycastHit();
		while(true)
		{
	
			if(Physics.Raycast(positionObject.transform.position, Vector3.down, out hit, 100, mLayerMask))
			{		
				//如果射线射到怪物，等一会				
				if(hit.transform.name.Contains("Monster"))
				{
					if(sDontGenAnyMore)	
						break;
					
					yield return new WaitForSeconds(2);
					
				}
				else
				{
	
					// Sinks the monster below the hit point by half its collider's half-height:
					// with extents.y of 1 it appears 0.5 below the contact point.
					Vector3 creatPosition = new Vector3(hit.point.x, hit.point.y - monsterToCreate.collider.bounds.extents.y * 0.5f, hit.point.z);
					
					// Spawns only if play is still on, since the waits may have outlasted the
					// level. Regular monsters then roll elite status against
					// CalcEliteMonsterChance.
					if(GameState.sCurrentUI == Constants.CURRENT_UI_PLAYING)
					{
						GameObject newMonster =  Spawner.Spawn(monsterToCreate, creatPosition, positionObject.transform.rotation);
						Monster monsterScript = newMonster.GetComponent(typeof(Monster)) as Monster;
						monsterScript.SetAssistance(assistance);
						
						if(type.Contains("Boss") == false)
						{						
							if(UnityEngine.Random.Range(0, 1.0f) <= CommonFunctions.CalcEliteMonsterChance(GameState.sCurrentLevel))
								monsterScript.SetIsElite(true);
							else
								monsterScript.SetIsElite(false);
						}
						
					}

					break;
				}
				
			}
			// Nothing below the point to stand on: no monster comes from it.
			else
				break;
			
		}
		
	}
	
	
	
	
	public virtual void Main()
	{
	}
}


#region MonsterGenInfo

/// <summary>
/// One spawn record, parsed from text such as "1.5,3,Monster_1_1,elite" into interval 1.5, amount
/// 3, type Monster_1_1 and elite true.
/// </summary>
[Serializable]
public class MonsterGenInfo
{
	
	public float mGenInterval;
	
	
	public int mAmount;
	public String mMonsterType;
	public String mAssistance;
	public bool mIsElite;
	
	public MonsterGenInfo(String genInfoStr)
	{
		mIsElite = false;
		
		// Splits on the comma character. Fewer than three fields throws on indexing, and
		// float.Parse follows the current culture's decimal separator.
		String[] fields = genInfoStr.Split(","[0]);
		
		mGenInterval = float.Parse(fields[0]);
		mAmount = int.Parse(fields[1]);
		mMonsterType = fields[2];
		
		
		// The optional fourth and fifth fields are flags, and each else binds to its inner if.
		// Either field may hold an Assistance name, stored whole, or the word elite; if both hold
		// Assistance, the fifth wins.
		if(fields.Length > 3)
		if(fields[3].Contains("Assistance"))
		{
			mAssistance = fields[3];
		}
		else if(fields[3].Contains("elite"))
		{
			mIsElite = true;
		}
		
		if(fields.Length > 4)
		if(fields[4].Contains("Assistance"))
		{
			mAssistance = fields[4];
		}
		else if(fields[4].Contains("elite"))
		{
			mIsElite = true;
		}
		
	}
}
#endregion
