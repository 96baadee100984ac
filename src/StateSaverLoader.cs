/*
 * Keeps player progress in PlayerPrefs and relays platform calls to the Android activity.
 * LoadState fills GameState in one of two ways: from saved keys with starting defaults, or, in
 * level selection, from fresh values built for the chosen level. It then sets the next help step,
 * reads the help flags, sets sLoadingFinished and asks the activity to check ad rewards. SaveState
 * writes the same keys back but does nothing until sLoadingFinished is set, so defaults cannot
 * overwrite a save before loading. Each remaining platform method fetches
 * UnityPlayer.currentActivity and calls a named Java method on it, and the ad display methods
 * track sShowADState to skip calls that would not change it.
 */
using UnityEngine;

[System.Serializable]
public class StateSaverLoader : MonoBehaviour
{
	/// <summary>
	/// Holds comma-separated scene names, one per block of 50 levels, and CalcSceneToLoad splits it
	/// on each call.
	/// </summary>
	[System.NonSerialized]
	private static string sLevelNames = "1,2,3";
	
	public static void LoadState (){
		// In level selection sCurrentLevel is not read from PlayerPrefs; the value already in
		// GameState is used to build the starting state.
		if (!GameState.sIsUsingLevelSelection) {
			// Levels.
			GameState.sCurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
			// Money.
			GameState.sPlayerMoney = PlayerPrefs.GetInt("PlayerMoney", 100);
			// Crystal.
			GameState.sPlayerCrystal = PlayerPrefs.GetInt("PlayerCrystal", 5);
			// Life grade.
			GameState.sPlayerLifeCurrentGrade = PlayerPrefs.GetInt("PlayerLifeCurrentGrade", 1);
			// Sound effect on or off.
			GameState.sIsSoundEffectOn = PlayerPrefs.GetInt("IsSoundEffectOn", 1);
			// Music on or off.
			GameState.sIsMusicOn = PlayerPrefs.GetInt("IsMusicOn", 1);
			// Default gun damage grade.
			GameState.sDefaultGunDamageGrade = PlayerPrefs.GetInt("DefaultGunDamageGrade", 1);
			// Default gun bullet rate.
			GameState.sDefaultGunFiringRateGrade = PlayerPrefs.GetInt("DefaultGunFiringRateGrade", 1);
			// Default gun multi-shot grade.
			GameState.sDefaultGunMultiShotGrade = PlayerPrefs.GetInt("DefaultGunMultiShotGrade", 1);
			// Gaoji gun time grade.
			GameState.sGaojiGunTimeGrade = PlayerPrefs.GetInt("GaojiGunTimeGrade", 1);
			// Assistance nums.
			GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] = PlayerPrefs.GetInt("AssistanceBloodNum", 3);
			GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX] = PlayerPrefs.GetInt("AssistanceBombNum", 3);
			// 敏捷等级。
			GameState.sPlayerDodgeLevel = PlayerPrefs.GetInt("PlayerDodgeLevel", 1);
			// Adv gun chance grade.
			GameState.sAdvGunChanceGrade = PlayerPrefs.GetInt("AdvGunChanceGrade", 1);
			// 小地图。
			GameState.sShowSmallMap = PlayerPrefs.GetInt("ShowSmallMap", 1);
			// 最大未解锁枪械索引。
			GameState.sShownGunMaxIdx = PlayerPrefs.GetInt("ShownGunMaxIdx", -1);
			// 紧急爆破使用次数。
			GameState.sUseUrgentBombTimes = PlayerPrefs.GetInt("UseUrgentBombTimes", 0);
		} else {
			// Starts from the same base as the saved-state defaults, 100 money and 5 crystals, and
			// adds what CommonFunctions computes for reaching the chosen level. Every grade and
			// count below is reset to its starting value rather than loaded.
			GameState.sPlayerMoney = 100 + CommonFunctions.CalcMoneyToLevel(GameState.sCurrentLevel);
			GameState.sPlayerCrystal = 5 + CommonFunctions.CalcCrystalToLevel(GameState.sCurrentLevel);
			GameState.sPlayerLifeCurrentGrade = 1;
			GameState.sIsSoundEffectOn = 1;
			GameState.sIsMusicOn = 1;
			GameState.sDefaultGunDamageGrade = 1;
			GameState.sDefaultGunFiringRateGrade = 1;
			GameState.sDefaultGunMultiShotGrade = 1;
			GameState.sGaojiGunTimeGrade = 1;
			GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] = 3;
			GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX] = 3;
			GameState.sPlayerDodgeLevel = 1;
			GameState.sAdvGunChanceGrade = 1;
			GameState.sShowSmallMap = 1;
			GameState.sShownGunMaxIdx = -1;
			GameState.sContinuousFailedTime = 0;
			GameState.sUseUrgentBombTimes = 0;
		}
		
		// Level 1 starts help at step 1 and levels 2 to 50 start at step 5; for any other level
		// sNextHelp keeps whatever value it already had.
		if (GameState.sCurrentLevel == 1)
			GameState.sNextHelp = 1;
		else if (GameState.sCurrentLevel > 1 && GameState.sCurrentLevel <= 50)
			GameState.sNextHelp = 5;
		// 备战教学。
		// Has show equip gun help.
		GameState.sHasShowEquipGunHelp = PlayerPrefs.GetInt("HasShowEquipGunHelp", 0);
		// Has show gun time help.
		GameState.sHasShowGunTimeHelp = PlayerPrefs.GetInt("HasShowGunTimeHelp", 0);
		// Has show quicklly monster help.
		GameState.sHasShowQuicklyMonsterHelp = PlayerPrefs.GetInt("HasShowQuicklyMonsterHelp", 0);
		// 连续失败时间。
		GameState.sContinuousFailedTime = PlayerPrefs.GetInt("ContinuousFailedTime", 0);
		
		// From here on SaveState is allowed to write. The help flags and failure time above are
		// read from PlayerPrefs in both branches.
		GameState.sLoadingFinished = true;
		
		// CheckAdReward is an instance method, so the static LoadState reaches it through
		// GameState.sStateSaverLoader, which must already be set.
		GameState.sStateSaverLoader.CheckAdReward();
	}
	
	/// <summary>
	/// 从 Record 的 BackupMyLevel 中读取信息。
	/// </summary>
	public static void LoadFromMyRecord() {
		// Writes a fixed set of progress values into GameState. Unlike LoadState, it leaves the
		// help flags, sNextHelp and sLoadingFinished untouched and saves nothing.
		GameState.sCurrentLevel = 101;
		GameState.sPlayerMoney = 3440;
		GameState.sPlayerCrystal = 21;
		GameState.sPlayerLifeCurrentGrade = 4;
		GameState.sIsSoundEffectOn = 1;
		GameState.sIsMusicOn = 1;
		GameState.sDefaultGunDamageGrade = 27;
		GameState.sDefaultGunFiringRateGrade = 19;
		GameState.sDefaultGunMultiShotGrade = 2;
		GameState.sGaojiGunTimeGrade = 1;
		GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX] = 3;
		GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX] = 0;
		GameState.sPlayerDodgeLevel = 1;
		GameState.sAdvGunChanceGrade = 3;
		GameState.sShowSmallMap = 1;
		GameState.sShownGunMaxIdx = -1;
		GameState.sContinuousFailedTime = 0;
		GameState.sUseUrgentBombTimes = 0;
	}
	
	public static void SaveState (){
		if (!GameState.sLoadingFinished)
			return;
		
		// Levels.
		PlayerPrefs.SetInt("CurrentLevel", GameState.sCurrentLevel);
		// Money.
		PlayerPrefs.SetInt("PlayerMoney", GameState.sPlayerMoney);
		// Crystal.
		PlayerPrefs.SetInt("PlayerCrystal", GameState.sPlayerCrystal);
		// Life grade.
		PlayerPrefs.SetInt("PlayerLifeCurrentGrade", GameState.sPlayerLifeCurrentGrade);
		// Sound effect on or off.
		PlayerPrefs.SetInt("IsSoundEffectOn", GameState.sIsSoundEffectOn);
		// Music on or off.
		PlayerPrefs.SetInt("IsMusicOn", GameState.sIsMusicOn);
		// Default gun damage grade.
		PlayerPrefs.SetInt("DefaultGunDamageGrade", GameState.sDefaultGunDamageGrade);
		// Default gun bullet rate.
		PlayerPrefs.SetInt("DefaultGunFiringRateGrade", GameState.sDefaultGunFiringRateGrade);
		// Default gun multi-shot grade.
		PlayerPrefs.SetInt("DefaultGunMultiShotGrade", GameState.sDefaultGunMultiShotGrade);
		// Gaoji gun time grade.
		PlayerPrefs.SetInt("GaojiGunTimeGrade", GameState.sGaojiGunTimeGrade);
		// Assistance num.
		PlayerPrefs.SetInt("AssistanceBloodNum", GameState.sAssistanceNums[Constants.ASSISTANCE_BLOOD_INDEX]);
		PlayerPrefs.SetInt("AssistanceBombNum", GameState.sAssistanceNums[Constants.ASSISTANCE_BOMB_INDEX]);
		// 敏捷等级。
		PlayerPrefs.SetInt("PlayerDodgeLevel", GameState.sPlayerDodgeLevel);
		// Adv gun chance grade.
		PlayerPrefs.SetInt("AdvGunChanceGrade", GameState.sAdvGunChanceGrade);
		// 小地图。
		PlayerPrefs.SetInt("ShowSmallMap", GameState.sShowSmallMap);
		// 最大未解锁枪械索引。
		PlayerPrefs.SetInt("ShownGunMaxIdx", GameState.sShownGunMaxIdx);
		// Has show equip gun help.
		PlayerPrefs.SetInt("HasShowEquipGunHelp", GameState.sHasShowEquipGunHelp);
		// Has show gun time help.
		PlayerPrefs.SetInt("HasShowGunTimeHelp", GameState.sHasShowGunTimeHelp);
		// Has show quicklly monster help.
		PlayerPrefs.SetInt("HasShowQuicklyMonsterHelp", GameState.sHasShowQuicklyMonsterHelp);
		// Continuous failed time.
		PlayerPrefs.SetInt("ContinuousFailedTime", GameState.sContinuousFailedTime);
		// 紧急爆破使用次数。
		PlayerPrefs.SetInt("UseUrgentBombTimes", GameState.sUseUrgentBombTimes);
			
		// PlayerPrefs.Save writes the keys set above to persistent storage at once.
		PlayerPrefs.Save();
	}
	
	public static string CalcSceneToLoad (int level){
		string[] levelNames = sLevelNames.Split(new char [] {','});
		// Levels map to three scenes in blocks of 50 that repeat every 150. Level 1 gives (0 %
		// 150) / 50 = 0, scene 1; level 51 gives 1, scene 2; level 150 gives 149 / 50 = 2, scene
		// 3; level 151 wraps back to 0. Positive levels always give an index from 0 to 2.
		int type = ((level - 1) % 150) / 50;
		return (levelNames[type]);
	}
	
	/// <summary>
	/// 计算某个等级对应的加载界面类型。
	/// </summary>
	/// <returns>
	/// The loading type.
	/// </returns>
	/// <param name='level'>
	/// 关卡级数。
	/// </param>
	public static int CalcLoadingType (int level){
		// Uses the same formula as CalcSceneToLoad, so the loading type equals the index of the
		// scene that level loads.
		return ((level - 1) % 150) / 50;
	}
	
	/// <summary>
	/// 检查IAB是否支持。获取购买商店数据。
	/// </summary>
	public virtual void checkPurchaseSupportted() {
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("checkPurchaseSupportted");
	}
	
	/// <summary>
	/// 获取andoird上下文。
	/// </summary>
	/// <returns>Is activity.</returns>
	public virtual AndroidJavaObject GetAndroidActivity() {
		// The activity is fetched from UnityPlayer on each call, and every Java wrapper below goes
		// through here, so they need an Android player.
		AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		return activityClass.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	/// <summary>
	/// 设置AD是否免费。
	/// </summary>
	public virtual void SetADFree(int newValue) {
		// The flag is saved to storage at once instead of waiting for SaveState.
		PlayerPrefs.SetInt("ADFree", newValue);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// AD是否已经免费。
	/// </summary>
	/// <returns>true or false.</returns>
	public virtual bool IsADFree() {
		int hasSet = PlayerPrefs.GetInt("ADFree", 0);
		// Only a stored value of exactly 1 counts as ad-free, and the key defaults to 0.
		return hasSet == 1 ? true : false;
	}
	
	/// <summary>
	/// 检查广告奖励。
	/// </summary>
	public virtual void CheckAdReward() {
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("CheckAdReward");
	}
	
	/// <summary>
	/// 检查免费金币奖励。
	/// </summary>
	public virtual void CheckRewardFreeCoins(string amountStr) {
		// amountStr must be a plain integer because int.Parse throws otherwise; an amount of 0
		// changes nothing and is not logged.
		int amount = int.Parse(amountStr);
		if (amount != 0) {
			// The event is logged with the level and the amount before the crystals are added.
			logEvent("OfferWall", "GameLevel," + GameState.sCurrentLevel + ";crystals," + amount);
			GameState.sPlayerCrystal += amount;
			PlayerPrefs.Save();
			// SaveState writes the new crystal total only if loading has finished; otherwise the
			// credit stays in memory until a later save.
			SaveState(); // 以免游戏中断丢失记录。
		}
	}
	
	/// <summary>
	/// 屏幕切换监听器。
	/// </summary>
	public virtual void OnApplicationPause() {
		// The pause or resume state comes from the onpause_or_onresume PlayerPrefs key, not from a
		// Unity argument, and is compared with Constants.PAUSE and Constants.RESUME.
		int state = PlayerPrefs.GetInt("onpause_or_onresume", 0);
		if (state == Constants.PAUSE) {
			// 避免在PC上unity运行的时候，状态栏切换后导致的保存游戏问题。
			if (Application.platform != RuntimePlatform.WindowsEditor) {
				SaveState();
				// Resetting the state to not showing lets the next ShowAD call pass its guard
				// after the app returns.
				GameState.sShowADState = Constants.AD_NOT_SHOWING;
				// A time scale of 0 means the game is already paused, so only the audio listener
				// is disabled. Otherwise an unpaused playing screen is paused by invoking the
				// pause button's OnClick.
				if (Time.timeScale == 0)
					GameState.sSoundPlayer.DisableAudioListener();
				else if (GameState.sCurrentUI == Constants.CURRENT_UI_PLAYING) {
					// 如果是在游戏界面，并且没有暂停，则暂停。
					(GameState.sPauseButton.GetComponent(typeof(PauseButton)) as PauseButton).OnClick();
				}
			}
		} else if (state == Constants.RESUME) {
			// sShopShower is checked for null before its wait-for-purchase flag is reset.
			if (GameState.sShopShower != null)
				GameState.sShopShower.ResetIsWaitingForBuyResult();
			// Ad rewards are checked on resume only once LoadState has finished, matching the call
			// LoadState makes at its end.
			if (GameState.sLoadingFinished)
				CheckAdReward();
		}
	}
	
	/// <summary>
	/// 在顶部展示广告。
	/// </summary>
	public virtual void ShowADOnTop() {
		// Calls into Java only when the requested position differs from sShowADState, and updates
		// the state after the call. ShowADOnBottom, ShowADOnBottomLeft and HideAD follow the same
		// pattern.
		if (GameState.sShowADState == Constants.AD_SHOWING_TOP)
			return;
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("ShowADOnTop");
		GameState.sShowADState = Constants.AD_SHOWING_TOP;
	}
	
	/// <summary>
	/// 在底部展示广告。
	/// </summary>
	public virtual void ShowADOnBottom() {
		if (GameState.sShowADState == Constants.AD_SHOWING_BOTTOM)
			return;
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("ShowADOnBottom");
		GameState.sShowADState = Constants.AD_SHOWING_BOTTOM;
	}
	
	/// <summary>
	/// 在左下角展示广告。
	/// </summary>
	public virtual void ShowADOnBottomLeft() {
		if (GameState.sShowADState == Constants.AD_SHOWING_BOTTOM_LEFT)
			return;
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("ShowADOnBottomLeft");
		GameState.sShowADState = Constants.AD_SHOWING_BOTTOM_LEFT;
	}
	
	/// <summary>
	/// 隐藏广告。
	/// </summary>
	public virtual void HideAD() {
		if (GameState.sShowADState == Constants.AD_NOT_SHOWING)
			return;
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("HideAD");
		GameState.sShowADState = Constants.AD_NOT_SHOWING;
	}
	
	/// <summary>
	/// 展示更多界面。
	/// </summary>
	public virtual void ShowMore() {
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("ShowMore");
	}
	
	/// <summary>
	/// 展示插播界面。
	/// </summary>
	public virtual void ShowInterstitial() {
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("ShowInterstitial");
	}
	
	/// <summary>
	/// 进入奖励列表页面。
	/// </summary>
	public virtual void goToFreeCoinsList() {
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("goToFreeCoinsList");
	}
	
	/// <summary>
	/// 分享到社交平台。
	/// </summary>
	public virtual void Share() {
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("Share");
	}
	
	/// <summary>
	/// 去评价这款游戏。
	/// </summary>
	public virtual void Rate() {
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("Rate");
	}
	
	/// <summary>
	/// 记录日志事件。
	/// </summary>
	public virtual void logEvent(string eventId, string paramsStr) {
		AndroidJavaObject activity = GetAndroidActivity();
		// Both the event id and the parameter string are passed through to the Java method as
		// strings.
		activity.Call("logEvent", eventId, paramsStr);
	}
	
	/// <summary>
	/// 请求购买内购商品。
	/// </summary>
	/// <param name="itemIdx">Item index.</param>
	public virtual void RequestPurchaseItem(int itemIdx) {
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("requestPurchaseItem", itemIdx);
	}
	/// <summary>
	/// 检查是否有 New More 游戏。
	/// </summary>
	/// <returns>true or false.</returns>
	public virtual bool HasNewMore (){
		AndroidJavaObject activity = GetAndroidActivity();
		// Call<bool> returns the Java method's boolean result directly.
		return activity.Call<bool>("HasNewMore");
	}
	/// <summary>
	/// Shows the billing not supported dlg.
	/// </summary>
	public virtual void ShowBillingNotSupportedDlg() {
		AndroidJavaObject activity = GetAndroidActivity();
		activity.Call("ShowBillingNotSupportedDlg");
	}
}
