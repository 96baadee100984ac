/*
 * Keeps one object alive across scenes that drives the immediate-mode GUI of the showers held on
 * the GameController object. Start finds that object by tag and caches each of its components in
 * static fields. OnGUI then calls each one's GUI method in a fixed order, ending with input
 * handling, help and, when assigned, player rotation.
 */
using UnityEngine;

[System.Serializable]
public class OnGUIController : MonoBehaviour
{
	[System.NonSerialized]
	public static LoadingShower sLoadingShower;

    [System.NonSerialized]
    public static CheckCanGetNewGun_New sGetANewGun;

    [System.NonSerialized]
    public static UrgentAirSurportShower  sUrgentAirSupportShower;

    [System.NonSerialized]
    public static RewardCalc sRewardCalc;

    [System.NonSerialized]
    public static GameOverShower sGameOverShower;

	[System.NonSerialized]
	public static CoverShower sCoverShower;

	[System.NonSerialized]
	public static FPSDisplay sFPSDisplay;

	[System.NonSerialized]
	public static GunItemShower sGunItemShower;

	[System.NonSerialized]
	public static ShopShower sShopShower;

	[System.NonSerialized]
	public static InputHandler sInputHandler;

    [System.NonSerialized]
    public static PauseUIShower sPauseUIShower;

	[System.NonSerialized]
	public static HelpShower sHelpShower;

	public OnGUIController()
	{
	}

	// Use this for initialization
	
	public void Start ()
	{
		// Keeps this object across scene loads; GameState.Awake destroys an earlier one found by
		// the OnGUIController tag, so only the newest stays.
		DontDestroyOnLoad(this);


		// Each lookup searches for the GameController tag again. That object, carrying every one
		// of these components, must exist when Start runs, or the casts leave nulls that OnGUI
		// then calls into.
		sLoadingShower=(LoadingShower)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(LoadingShower));

		sGetANewGun=(CheckCanGetNewGun_New)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(CheckCanGetNewGun_New));

		sUrgentAirSupportShower=(UrgentAirSurportShower)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(UrgentAirSurportShower));

        sRewardCalc=(RewardCalc)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(RewardCalc));

        sGameOverShower=(GameOverShower)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameOverShower));

        sCoverShower=(CoverShower)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(CoverShower));

        sFPSDisplay=(FPSDisplay)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(FPSDisplay));

        sGunItemShower=(GunItemShower)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GunItemShower));
        sShopShower=(ShopShower)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(ShopShower));
		sInputHandler=(InputHandler)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(InputHandler));

        sPauseUIShower=(PauseUIShower)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(PauseUIShower));
		sHelpShower=(HelpShower)UnityEngine.GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(HelpShower));
	}

	public void OnGUI ()
	{
			
		// Unity calls this for each GUI event, possibly several times a frame. Calls run in this
		// order, so later showers draw over earlier ones. Every cached static except
		// sPlayerRotation is used without a check.
		sLoadingShower.myOnGUI();
        sRewardCalc.myOnGUI();

		sGetANewGun.myOnGUI();

        sUrgentAirSupportShower.myOnGUI();

        sGameOverShower.myOnGUI();
		sCoverShower.myOnGUI();
        
        sGunItemShower.myOnGUI();
        sShopShower.myOnGUI();
        sPauseUIShower.myOnGUI();

        // Editor mouse input is handled after the showers have drawn, through
        // InputHandler.myOnGUI.
        sInputHandler.myOnGUI();

        sHelpShower.myGUI();

		if(GameState.sPlayerRotation!=null)
			GameState.sPlayerRotation.myOnGUI();

	}
}
