/*
 * Holds the game's shared state in static fields that other scripts read and write, and caches the
 * UI and helper components that sit on this object. Awake resets the per-game flags through
 * InitGame, loads saved state, fetches each shower and calls its Init, then starts myUpdate.
 * myUpdate is a loop that wakes every 0.1 to 0.2 seconds. While the current UI is the playing
 * screen, that loop clears the under-attack flag. Once monster generation has finished and no
 * monster info is left, it calls EndGame, which logs the level result, calls GetANewGun, restores
 * the default weapon, saves state and clears the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GameState : MonoBehaviour
{
	/// <summary>
	/// Recomputed from StateSaverLoader.HasNewMore when the back key leaves the upgrade or purchase
	/// screens.
	/// </summary>
	[System.NonSerialized]
	public static bool sHasNewMore = false;

  /// <summary>
  /// Three slots, all zeroed on every Awake, with sDamegeTimeUpdateIndex reset to 0 alongside them.
  /// </summary>
  [System.NonSerialized]
  public static float[] sDamageTimeDurTwoSecArray;
  [System.NonSerialized]
  public static int sDamegeTimeUpdateIndex=0;

  /// <summary>
  /// Read from the BigLevel preference in InitGame, where a missing value (0) becomes 1;
  /// SetBigLevel does not touch it.
  /// </summary>
  [System.NonSerialized]
	public static int sBigLevel=0;

	[System.NonSerialized]
	public static int sCurrentLevel;

	/// <summary>
	/// Changed through UpdatePlayerMoney so that sPlayerMoneyLabel stays in step with it.
	/// </summary>
	[System.NonSerialized]
	public static int sPlayerMoney=0;
    [System.NonSerialized]
    public static int sPlayerCrystal = 0;

	/// <summary>
	/// Grows by 0.1 on each myUpdate pass while playing; sIsUnderAttack is cleared once this passes
	/// 0.1, and the timer then restarts from 0.
	/// </summary>
	[System.NonSerialized]
	public static float sUnderAttackClearTimer=0;

	/// <summary>
	/// Grows by 0.1 on each myUpdate pass that finds generation finished and no monster info left;
	/// EndGame runs once it reaches 1.
	/// </summary>
	float mDelayGameOverShow=0;

	/// <summary>
	/// Set by SetIsUnderAttack and cleared by myUpdate on its next or second pass, because setting
	/// the flag does not restart the clear timer.
	/// </summary>
	[System.NonSerialized]
	public static bool sIsUnderAttack=false;

	[System.NonSerialized]
	public static bool sIsPaused=false;

	[System.NonSerialized]
	public static bool sIsCallUrgentAirSupport=false;

	[System.NonSerialized]
	public static bool sIsPauseButtonClick=false;

	/// <summary>
	/// True after EndGame, and InitGame sets it back to false; EndGame writes sGameEndTime only
	/// while this is still false, so the first end time is kept.
	/// </summary>
	[System.NonSerialized]
	public static bool sHasWon=false;

	[System.NonSerialized]
	public static bool sGameIsOver=false;

	[System.NonSerialized]
	public static float sGameBeginTime=0;

	[System.NonSerialized]
	public static float sGameEndTime=0;

	[System.NonSerialized]
	public static int sTotalKilledMonsters=0;

	[System.NonSerialized]
	public static int sLevelStartedTime=0;

	[System.NonSerialized]
	public static int sPlayerLifeCurrentGrade;

	[System.NonSerialized]
	public static int sDefaultGunDamageGrade=1;

	[System.NonSerialized]
	public static int sDefaultGunFiringRateGrade=1;

	[System.NonSerialized]
	public static int sDefaultGunMultiShotGrade=1;

	[System.NonSerialized]
	public static string sDefaultGunName;
	[System.NonSerialized]
	public static string sCurrentGunName;

	[System.NonSerialized]
	public static int sCurrentGunBulletNum;

	[System.NonSerialized]
	public static int sGaojiGunTimeGrade=0;

	/// <summary>
	/// Holds the names Gun1 to Gun4 whose preference equals 1, in that order; InitGame creates it
	/// and RefreshGunAL rebuilds it.
	/// </summary>
	[System.NonSerialized]
	public static ArrayList sGunAL;

	[System.NonSerialized]
	public static bool sIsShowingLoad=false;

	[System.NonSerialized]
	public static bool sIsnewLevelLoaded=false;

	float currentHP;

	[System.NonSerialized]
	public static int[] sAssistanceNums;

	[System.NonSerialized]
	public static bool sShouldShowCover=false;
	/// <summary>
	/// Holds one of the Constants.CURRENT_UI_ values; myUpdate does its game work only while this
	/// equals CURRENT_UI_PLAYING, and the back-key handling branches on it.
	/// </summary>
	[System.NonSerialized]
	public static int sCurrentUI;

	[System.NonSerialized]
	public static int sLastUI;

	[System.NonSerialized]
	private static bool sHasInitialized=false;

	[System.NonSerialized]
	public static Vector2 sAimStarPosition;

	[System.NonSerialized]
	public static int sHardness=0;

	[System.NonSerialized]
	public static bool sIsSwitchingGun;

	[System.NonSerialized]
	public static int sIsSoundEffectOn;

	[System.NonSerialized]
	public static GameObject sCurrentGunObj;

	[System.NonSerialized]
	public static Gun sCurrentGunScript;

	[System.NonSerialized]
	public static SoundPlayer sSoundPlayer;

	public GameObject mPenXue1;
	public GameObject mPenXue2;

	public GameObject mLighteningGunExplode;

	[System.NonSerialized]
	public static LoadingShower sLoadingShower;

	[System.NonSerialized]
	public static HelpShower sHelpShower;

	[System.NonSerialized]
	public static CheckCanGetNewGun_New sGetNewGun;

	[System.NonSerialized]
	public static UrgentAirSurportShower sUrgentAirSupportShower;

	[System.NonSerialized]
	public static RewardCalc sRewardCalc;

	[System.NonSerialized]
	public static GameOverShower sGameOverShower;

	[System.NonSerialized]
	public static RewardCalc sRewardCalcShower;

	[System.NonSerialized]
	public static GunShower sGunShower;

	[System.NonSerialized]
	public static ArmorShower sArmorShower;

	[System.NonSerialized]
	public static GunItemShower sGunItemShower;

	[System.NonSerialized]
	public static ShopShower sShopShower;

	[System.NonSerialized]
	public static AssistanceFactory sAssistanceFactory;

	[System.NonSerialized]
	public static PlayerRotation sPlayerRotation;

	[System.NonSerialized]
	public static CoverShower sCoverShower;

	[System.NonSerialized]
	public static PlayerWeapons sPlayerWeapons;

	[System.NonSerialized]
	public static PlayerDamage sPlayerDamage;

	[System.NonSerialized]
	public static MonsterFactory sMonsterFactory;

	[System.NonSerialized]
	public static PauseUIShower sPauseUIShower;

	[System.NonSerialized]
	public static GameObject sOnGUIController;

	/// <summary>
	/// Replaced by an empty list on each Awake; once generation is finished, myUpdate treats a
	/// count of 0 as every monster being gone.
	/// </summary>
	[System.NonSerialized]
	public static ArrayList sMonsterInfoAL;

	[System.NonSerialized]
	public static Camera sUICamera;

	[System.NonSerialized]
	public static Camera sUIRootCamera;

	[System.NonSerialized]
	public static Camera sMainCamera;

	[System.NonSerialized]
	public static UILabel sPlayerMoneyLabel;

	[System.NonSerialized]
	public static UILabel sPlayerCrystalLabel;

	[System.NonSerialized]
	public static UILabel sLevelLabel;

	[System.NonSerialized]
	public static BloodBars sBloodBars;

	[System.NonSerialized]
	public static FatalContainer sFatalContainer;


	[System.NonSerialized]
	public static EliteIconContainer sEliteIconContainer;

	[System.NonSerialized]
	public static MissContainer sMissContainer;

	[System.NonSerialized]
	public static GameObject sBossComing;

	[System.NonSerialized]
	public static GameObject sShootTheBossNow;

	[System.NonSerialized]
	public static GameObject sBossForceProgress;

	[System.NonSerialized]
	public static BossForceProgress sBossForceProgressScript;

	[System.NonSerialized]
	public static GameObject sGunTimeProgress;

	[System.NonSerialized]
	public static GameObject sUIPanel;

	[System.NonSerialized]
	public static GameObject sPauseButton;

	[System.NonSerialized]
	public static GameObject sCoverCamera;

	[System.NonSerialized]
	public static bool sIsUsingLevelSelection=false;

	[System.NonSerialized]
	public static GameObject sFPSLabel;

	[System.NonSerialized]
	public static UILabel sFPSLabelScript;

	[System.NonSerialized]
	public static bool sIsShowHelp=false;

	[System.NonSerialized]
	public static bool sShowFPS=true;	


	[System.NonSerialized]
	public static int sNextHelp=0;

	[System.NonSerialized]
	public static int sHasShowEquipGunHelp=0;

	[System.NonSerialized]
	public static int sHasShowGunTimeHelp=0;

	[System.NonSerialized]
	public static int sHasShowQuicklyMonsterHelp=0;

	[System.NonSerialized]
	public static int sContinuousFailedTime=0;

	[System.NonSerialized]
	public static GameObject sUnderAttack;

	[System.NonSerialized]
	public static int sPlayerDodgeLevel=0;

	[System.NonSerialized]
	public static int sIsMusicOn;

	[System.NonSerialized]
	public static int sAdvGunChanceGrade;

	[System.NonSerialized]
	public static AimStarContainer sAimStarContainerScript;

	[System.NonSerialized]
	public static ScreenBloods sScreenBloodsScript;

	[System.NonSerialized]
	public static int sShowSmallMap=0;

	/// <summary>
	/// myUpdate clears this after sDropBombTimer passes 1, on any screen, because that check runs
	/// before the playing-screen test.
	/// </summary>
	[System.NonSerialized]
	public static bool sIsDroppingBomb=false;

	[System.NonSerialized]
	public static float sDropBombTimer=0;


	[System.NonSerialized]
	public static Vector3 sPlayerPosition;

	[System.NonSerialized]
	public static Spawner sSpawner;

	[System.NonSerialized]
	public static Transform sAimStarContainer;

	[System.NonSerialized]
	public static int sShownGunMaxIdx=0;


	[System.NonSerialized]
	public static int[] sDefaultGunUnlockLevels;

	[System.NonSerialized]
	public static bool sLoadingFinished=false;

	[System.NonSerialized]
	public static StateSaverLoader sStateSaverLoader;

	[System.NonSerialized]
	public static int sUseUrgentBombTimes=0;

	[System.NonSerialized]
	public static float sBigBossSkillDamage=0;

	[System.NonSerialized]
	public static AudioListener sAudioListener;

	[System.NonSerialized]
	public static float sStageBonusForBoss=0;

	[System.NonSerialized]
	public static int sShowADState=Constants.AD_NOT_SHOWING;

	/// <summary>
	/// Field initializers run before this body, so mUpdateInterval is 0 first and 0.1 after it;
	/// myUpdate steps all its timers by this amount.
	/// </summary>
	public GameState()
	{
		mUpdateInterval=0.1f;
	}

	public void Awake()
	{
		// Caps rendering at 50 frames per second on platforms that honour targetFrameRate.
		Application.targetFrameRate=50;

		// Keeps this object, and every component cached below from it, alive when a new scene is
		// loaded. Each load of LoadingScene brings its own GameController and OnGUIController: the
		// ones kept from an earlier load go at once, so that only the new ones go on.
		if(sStateSaverLoader) DestroyImmediate(sStateSaverLoader.gameObject);
		if(sOnGUIController) DestroyImmediate(sOnGUIController);
		DontDestroyOnLoad(this);
		// A fresh list on each Awake drops any monster info left from an earlier load.
		sMonsterInfoAL=new ArrayList();
		InitGame();
		Constants.Init();

		sIsSwitchingGun=false;

		sAssistanceNums=new int[Constants.ASSISTANCE_TYPES];

		// LoadState below is static, so it does not depend on this lookup; later users such as
		// EndGame and the back-key handler read the cached reference.
		sStateSaverLoader=(StateSaverLoader)transform.GetComponent(typeof(StateSaverLoader));

		StateSaverLoader.LoadState();

		sShouldShowCover=true;
		// The game starts on the loading screen, so myUpdate only advances the bomb timer until
		// some other code switches the UI to playing.
		sCurrentUI=Constants.CURRENT_UI_LOADING;

		sLastUI=Constants.CURRENT_UI_GUNUPGRADE;

		((GunItemShower)transform.GetComponent(typeof(GunItemShower))).Init();
		((ShopShower)transform.GetComponent(typeof(ShopShower))).Init();

		sLoadingShower=(LoadingShower)transform.GetComponent(typeof(LoadingShower));
		sLoadingShower.SetShowLoading();

		sGetNewGun=(CheckCanGetNewGun_New)transform.GetComponent(typeof(CheckCanGetNewGun_New));
		sGetNewGun.Init();

		sUrgentAirSupportShower=(UrgentAirSurportShower)transform.GetComponent(typeof(UrgentAirSurportShower));
		sUrgentAirSupportShower.Init();
		sRewardCalc=(RewardCalc)transform.GetComponent(typeof(RewardCalc));
		sRewardCalc.Init();


		sHelpShower=(HelpShower)transform.GetComponent(typeof(HelpShower));
		sHelpShower.Init();


		sGameOverShower=(GameOverShower)transform.GetComponent(typeof(GameOverShower));
		sGameOverShower.Init();

		// This is the same RewardCalc component as sRewardCalc, held under a second name that
		// handleAInput uses.
		sRewardCalcShower=(RewardCalc)transform.GetComponent(typeof(RewardCalc));

		sPauseUIShower=(PauseUIShower)transform.GetComponent(typeof(PauseUIShower));
		sPauseUIShower.Init();

		sGunShower=(GunShower)transform.GetComponent(typeof(GunShower));
		sGunShower.Init();

		sArmorShower=(ArmorShower)transform.GetComponent(typeof(ArmorShower));
		sArmorShower.Init();

		sGunItemShower=(GunItemShower)transform.GetComponent(typeof(GunItemShower));
		sGunItemShower.Init();

		sShopShower=(ShopShower)transform.GetComponent(typeof(ShopShower));
		sShopShower.Init();

		sCoverShower=(CoverShower)transform.GetComponent(typeof(CoverShower));

		sAssistanceFactory=(AssistanceFactory)transform.GetComponent(typeof(AssistanceFactory));

		sHardness=0;

		sSoundPlayer=(SoundPlayer)transform.GetComponent(typeof(SoundPlayer));

		// Found by tag rather than on this object; the next Awake destroys that object through
		// this reference.
		sOnGUIController=GameObject.FindWithTag("OnGUIController");

		       
        // A fixed table of five ascending values, rebuilt on each Awake.
        sDefaultGunUnlockLevels = new int[5];
        
        sDefaultGunUnlockLevels[0]=20;
        sDefaultGunUnlockLevels[1]=40;
        sDefaultGunUnlockLevels[2]=90;
        sDefaultGunUnlockLevels[3]=140;
        sDefaultGunUnlockLevels[4]=190;

        sDamageTimeDurTwoSecArray=new float[3];
        sDamageTimeDurTwoSecArray[0]=0;
        sDamageTimeDurTwoSecArray[1]=0;
        sDamageTimeDurTwoSecArray[2]=0;

        sDamegeTimeUpdateIndex=0;

		sShowADState=Constants.AD_NOT_SHOWING;
		// StartCoroutine_Auto binds myUpdate to this component, and the DontDestroyOnLoad call
		// above keeps it running across scene loads.
		StartCoroutine_Auto(myUpdate());
	}

	public static void StartANewLevel()
	{
	}

	/// <summary>
	/// Writes only the saved value; sBigLevel itself stays unchanged.
	/// </summary>
	public static void SetBigLevel(int bigLevel)
	{
		PlayerPrefs.SetInt("BigLevel",bigLevel);
	}

	/// <summary>
	/// Returns 0 when no BigLevel has been saved, which is the PlayerPrefs default; InitGame maps
	/// that 0 to 1.
	/// </summary>
	public static int GetBigLevel()
	{
		return PlayerPrefs.GetInt("BigLevel");
	}

	/// <summary>
	/// A negative delta spends money: 120 plus -50 gives 70, and the label shows "70".
	/// sPlayerMoneyLabel must already be assigned before this is called.
	/// </summary>
	public static void UpdatePlayerMoney(int deltaMoney)
	{
		sPlayerMoney+=deltaMoney;
		sPlayerMoneyLabel.text=""+sPlayerMoney;
	}
    /// <summary>
    /// Follows the same steps as UpdatePlayerMoney, applied to the crystal count and its label.
    /// </summary>
    public static void UpdatePlayerCrystal(int delta)
    {
        sPlayerCrystal+=delta;
        sPlayerCrystalLabel.text = "" + sPlayerCrystal;
    }
	/// <summary>
	/// Rebuilds the list in the fixed order Gun1 to Gun4. A key that was never saved reads 0 and is
	/// left out, so with only Gun2 and Gun4 set to 1 the list becomes Gun2, Gun4. sGunAL must
	/// already exist, which InitGame ensures.
	/// </summary>
	public static void RefreshGunAL()
	{
		if(sGunAL.Count>0)
			sGunAL.Clear();

		if(PlayerPrefs.GetInt("Gun1")==1)
			sGunAL.Add("Gun1");

		if(PlayerPrefs.GetInt("Gun2")==1)				
			sGunAL.Add("Gun2");

		if(PlayerPrefs.GetInt("Gun3")==1)
			sGunAL.Add("Gun3");

		if(PlayerPrefs.GetInt("Gun4")==1)
			sGunAL.Add("Gun4");
	}

	/// <summary>
	/// Resets only the preferences; sGunAL keeps its entries until RefreshGunAL runs.
	/// </summary>
	public static void ClearGunAL()
	{
		PlayerPrefs.SetInt("Gun1",0);
		PlayerPrefs.SetInt("Gun2",0);
		PlayerPrefs.SetInt("Gun3",0);
		PlayerPrefs.SetInt("Gun4",0);
	}

	public static void SetCurrentGun(string gunName)
	{
		sCurrentGunName=gunName;
	}

	public static void SetIsUnderAttack()
	{
		sIsUnderAttack=true;
	}

	public void InitGame()
	{
		// Sets scaled time back to normal speed, which myUpdate's WaitForSeconds also depends on.
		Time.timeScale=1;
		sIsPaused=false;
		sHasWon=false;
		sGameIsOver=false;
		// Records the start time, which pairs with the sGameEndTime that EndGame records.
		sGameBeginTime=Time.time;

		sBigLevel=GetBigLevel();
		if(sBigLevel==0)
			sBigLevel=1;

		sGunAL=new ArrayList();
		RefreshGunAL();

	}

  float mUpdateInterval=0;
	/// <summary>
	/// Loops forever. Each pass counts as 0.1 for the timers, while the wait at the end is random
	/// between 0.1 and 0.2 scaled seconds, so a counter that reaches 1 after ten passes takes
	/// between 1 and 2 seconds.
	/// </summary>
	public IEnumerator  myUpdate() 
	{
		while(true)
		{
		    if(sIsDroppingBomb)
			{
			    sDropBombTimer+=mUpdateInterval;
				if(sDropBombTimer>1f)
				    sIsDroppingBomb=false;
			}

			// Off the playing screen only the bomb timer advances; the under-attack and
			// end-of-level checks wait.
			if(sCurrentUI!=Constants.CURRENT_UI_PLAYING)
			{
			    yield return new WaitForSeconds(mUpdateInterval);
				continue;
			}

			sUnderAttackClearTimer+=mUpdateInterval;
			// With float sums, the first pass leaves exactly 0.1, which is not above 0.1, and the
			// second pass leaves 0.2, so the flag is cleared on every second pass.
			if(sUnderAttackClearTimer>0.1f)
			{
			    sIsUnderAttack=false;
				sUnderAttackClearTimer=0;

			}

			// sMonsterFactory must be assigned before the UI turns to playing, because it is used
			// here without a null test.
			if(sMonsterFactory.IsGenMonstersFinished())
			{				
				if(sMonsterInfoAL.Count==0)
				{
					mDelayGameOverShow+=mUpdateInterval;
					// Ten passes in this state reach 1; EndGame then runs and the counter restarts
					// at 0.
					if(mDelayGameOverShow>=1)
					{
						EndGame();
						mDelayGameOverShow=0;
					}
				}
			}

			yield return new WaitForSeconds(Random.Range(mUpdateInterval, 2 * mUpdateInterval));
		}
	}

	public void EndGame()
	{
		sSoundPlayer.StopBGM();

		// Only the first call records the end time; a repeated call leaves it unchanged.
		if(sHasWon==false)
		    sGameEndTime=Time.time;
		sHasWon=true;

		// Logs key,value pairs joined by semicolons, for example "GameLevel,3;damage,2;..." and
		// ending with the bomb count; sAssistanceNums must hold the bomb index.
		sStateSaverLoader.logEvent("level passed","GameLevel,"+sCurrentLevel+";damage,"+sDefaultGunDamageGrade+";firing rate,"+sDefaultGunFiringRateGrade+";multiple shot,"+sDefaultGunMultiShotGrade+";adv gun chance,"+sAdvGunChanceGrade+";adv gun time,"+sGaojiGunTimeGrade+";life,"+sPlayerLifeCurrentGrade+";dodge,"+sPlayerDodgeLevel+";bombs,"+sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]);


		sGameIsOver=true;

		((CheckCanGetNewGun_New)transform.GetComponent(typeof(CheckCanGetNewGun_New))).GetANewGun();
		sCurrentGunScript.EndFiring();

		// A current gun whose name lacks Gun_2 is swapped back to the default gun through a
		// PlayerWeapons coroutine.
		if(sCurrentGunName.Contains("Gun_2")==false)
		    sPlayerWeapons.StartCoroutine(sPlayerWeapons.SelectWeapon(sDefaultGunName));

		// Turns off both UI cameras and activates the OnGUIController tree, so display moves to
		// the OnGUI showers.
		sUICamera.camera.active=false;

		sUIRootCamera.camera.active=false;
		sOnGUIController.SetActiveRecursively(true);
		// Saves state before the playing UI is reset and the spawner is cleared.
		StateSaverLoader.SaveState();

		CommonFunctions.ResetPlayingUI();
		sSpawner.CleanEveryThing();
	}

}
