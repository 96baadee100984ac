/*
 * Prepares a freshly loaded game scene. Init first caches scene objects and components into
 * GameState statics through InitReferences, then runs each controller's per-scene setup and hides
 * transient UI. It leaves only the cover camera running, records the player's start position, and
 * stores the monster factory, spawner and audio listener. It jumps straight to the gun upgrade
 * screen when the cover is not to be shown. Every lookup is by tag or child name, so the objects
 * must already exist in the loaded scene.
 */
using UnityEngine;

[System.Serializable]
public class SceneInit : MonoBehaviour
{
	private GameObject mMainCamera;
	
	/// <summary>
	/// InitReferences has to come first, because later lines read fields that only it assigns:
	/// sUIPanel, sGunTimeProgress, sUnderAttack, sAimStarContainerScript, sFPSLabel and the camera
	/// fields.
	/// </summary>
	public virtual void  Init ()
	{
		// References.
		InitReferences();
		
		// Other init.
		ForbiddenAreas.Init();
		(GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(SoundPlayer)) as SoundPlayer).Init();
		(GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(PauseUIShower)) as PauseUIShower).InitForScene();
		(GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(InputHandler)) as InputHandler).InitForScene();
		(GameObject.FindGameObjectWithTag("HandContainer").GetComponent(typeof(HandRotation)) as HandRotation).InitForScene();
		(GameObject.FindGameObjectWithTag("UIRedPoints").GetComponent(typeof(UIRedPoints)) as UIRedPoints).InitForScene();
		(GameState.sUIPanel.GetComponent(typeof(SmallMapController)) as SmallMapController).InitForScene();
		(GameState.sUIPanel.transform.FindChild("BombButton").GetComponent(typeof(BombButton)) as BombButton).InitForScene();
		(GameState.sUIPanel.transform.FindChild("BloodButton").GetComponent(typeof(BloodButton)) as BloodButton).InitForScene();
		// The progress bar, the under-attack warning and the boss banners all start hidden, and
		// SetActiveRecursively switches off their children as well.
		GameState.sGunTimeProgress.SetActiveRecursively(false);
		GameState.sUnderAttack.SetActiveRecursively(false);
		GameState.sAimStarContainerScript.InitForScene();
		GameState.sBossComing.active = false;
		GameState.sShootTheBossNow.active = false;
		// The FPS label stays visible only when sShowFPS is set, and it is never switched on here.
		if (!GameState.sShowFPS)
			GameState.sFPSLabel.SetActiveRecursively(false);
		
		// Camera init.
		GameState.sMainCamera.camera.active = false;
		// The main, UI and UI root cameras are switched off so that only the cover camera renders
		// when the scene opens.
		GameState.sUICamera.camera.active = false;
		GameState.sUIRootCamera.camera.active = false;
		GameState.sCoverCamera.camera.active = true;
		GameState.sCoverCamera.animation.Play("CameraSlowlyShifting");
		
		// Other
		GameState.sPlayerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
		GameObject.FindGameObjectWithTag("Hand").transform.renderer.enabled = false;
		// The factory is stored in GameState before Init is called on it, so it is already
		// reachable through GameState while its own Init runs.
		GameState.sMonsterFactory = GameObject.FindGameObjectWithTag("SceneGameController").GetComponent(typeof(MonsterFactory)) as MonsterFactory;
		GameState.sMonsterFactory.Init();
		GameState.sSpawner = GameObject.FindGameObjectWithTag("SceneGameController").GetComponent(typeof(Spawner)) as Spawner;
		GameState.sAudioListener = GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(AudioListener)) as AudioListener;
		// 如果是从更新界面开始的，强制转回来。
		if (!GameState.sShouldShowCover)
			SwitchToGunUpgrade();
	}
	
	public virtual void  InitReferences (){
		GameState.sCoverCamera = GameObject.FindGameObjectWithTag("CoverCamera");
		GameState.sUICamera = GameObject.FindWithTag("UICamera").camera;
		GameState.sUIRootCamera = GameObject.FindWithTag("PlayingUIRoot").camera;
		GameState.sMainCamera = GameObject.FindWithTag("MainCamera").camera;
		GameState.sUIPanel = GameObject.FindGameObjectWithTag("UIPanel");
		// All FindChild lookups below search the children of sUIPanel, so it must be assigned
		// first, as on the previous line.
		GameState.sFPSLabel = GameState.sUIPanel.transform.FindChild("FPSLabel").gameObject;
		GameState.sMissContainer = GameState.sUIPanel.transform.FindChild("MissContainer").GetComponent(typeof(MissContainer)) as MissContainer;
		GameState.sUnderAttack = GameState.sUIPanel.transform.FindChild("UnderAttack").gameObject;
		GameState.sAimStarContainerScript = GameState.sUIPanel.transform.FindChild("AimStarContainer").gameObject.GetComponent(typeof(AimStarContainer)) as AimStarContainer;
		GameState.sScreenBloodsScript = GameState.sUIPanel.transform.FindChild("ScreenBloods").gameObject.GetComponent(typeof(ScreenBloods)) as ScreenBloods;
		GameState.sBossComing = GameState.sUIPanel.transform.FindChild("BossComing").gameObject;
		GameState.sShootTheBossNow = GameState.sUIPanel.transform.FindChild("ShootBossNow").gameObject;
		GameState.sPlayerRotation = GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerRotation)) as PlayerRotation;
		// This relies on sMainCamera from above, since the weapons script is read from the main
		// camera object.
		GameState.sPlayerWeapons = GameState.sMainCamera.GetComponent(typeof(PlayerWeapons)) as PlayerWeapons;
		GameState.sPlayerDamage = GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerDamage)) as PlayerDamage;
		GameState.sBloodBars = GameState.sUIPanel.transform.FindChild("BloodBars").GetComponent(typeof(BloodBars)) as BloodBars;
		GameState.sFatalContainer = GameState.sUIPanel.transform.FindChild("FatalContainer").GetComponent(typeof(FatalContainer)) as FatalContainer;
		GameState.sEliteIconContainer = GameState.sUIPanel.transform.FindChild("EliteIconContainer").GetComponent(typeof(EliteIconContainer)) as EliteIconContainer;
		// The three labels are fetched by type name string, and the as cast leaves the field null
		// if no UILabel is found.
		GameState.sPlayerMoneyLabel = GameState.sUIPanel.transform.FindChild("MoneyLabel").GetComponent("UILabel") as UILabel;
		GameState.sPlayerCrystalLabel = GameState.sUIPanel.transform.FindChild("CrystalLabel").GetComponent("UILabel") as UILabel;
		GameState.sLevelLabel = GameState.sUIPanel.transform.FindChild("LevelLabel").GetComponent("UILabel") as UILabel;
		GameState.sBossForceProgress = GameState.sUIPanel.transform.FindChild("BossForceProgress").gameObject;
		GameState.sPauseButton = GameState.sUIPanel.transform.FindChild("PauseButton").gameObject;
		GameState.sBossForceProgressScript = GameState.sBossForceProgress.GetComponent(typeof(BossForceProgress)) as BossForceProgress;
		GameState.sGunTimeProgress = GameState.sUIPanel.transform.FindChild("GunTimeProgress").gameObject;
		GameState.sFPSLabelScript = GameState.sFPSLabel.GetComponent(typeof(UILabel)) as UILabel;
		GameState.sAimStarContainer = GameObject.FindGameObjectWithTag("UIPanel").transform.FindChild("AimStarContainer");
	}
	
	/// <summary>
	/// Marks the gun-upgrade screen as current before switching the UI to the cover camera, then
	/// refreshes which gun buttons are grayed. sGunShower is not assigned in this file and must be
	/// set before Init reaches here.
	/// </summary>
	public virtual void SwitchToGunUpgrade() {
		GameState.sCurrentUI = Constants.CURRENT_UI_GUNUPGRADE;
		
		CommonFunctions.ChangeUIToCoverCamera();
		
		GameState.sGunShower.CheckGrayButtons();
	}
}
