/*
 * Turns the Escape key and raw touch or mouse input into UI changes. Update handles the back key
 * every frame, and unless NGUI is taking input it sends the first Android touch to handleAInput.
 * myOnGUI, called from OnGUIController.OnGUI, does the same for mouse events in the Windows
 * editor. handleAInput flips y to a top-left origin and gives the input to help when help is
 * shown. Otherwise it offers the input to each shower in turn, and fires if none takes it while
 * playing. InitForScene must run before CheckNGUIPlayUI can return anything but false.
 */
using UnityEngine;

[System.Serializable]
public class InputHandler : MonoBehaviour
{
    GameObject mAssistanceShow;
    /// <summary>
    /// Stays null until InitForScene runs; until then CheckNGUIPlayUI returns false, so raw touch
    /// and mouse handling goes on.
    /// </summary>
    UICamera mUICameraScript;

    public InputHandler()
    {
    }

    public void Start()
    {
    }

    public void InitForScene()
    {
        // Needs an object tagged UICamera that carries a UICamera component in the current scene.
        mUICameraScript=(UICamera)UnityEngine.GameObject.FindWithTag("UICamera").GetComponent(typeof(UICamera));
    }

   public void Update()
   {
       // The back key is handled every frame, while touches go on only when NGUI is not taking
       // input.
       HandleBackKeyPressed();
       if (CheckNGUIPlayUI() == false)
           HandleAndroidTouchEvents();
   }

    public void HandleBackKeyPressed()
    {
            // On the cover screen the back key only saves; with level selection in use, it also
            // loads that scene. In level selection a back key that goes down there quits, so the
            // key-up of the press that opened it does not.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (GameState.sCurrentUI == Constants.CURRENT_UI_COVER)
                {
                    if (GameState.sIsUsingLevelSelection == true)
                    {
                        StateSaverLoader.SaveState();
                        Application.LoadLevel("LevelSelection");

                        GameState.sCurrentUI = Constants.CURRENT_UI_LEVEL_SELECTION;
                        return ;
                    }
                  
                    StateSaverLoader.SaveState();
                }
                else if (GameState.sCurrentUI == Constants.CURRENT_UI_LEVEL_SELECTION)
                {
                    Application.Quit();
                }
            }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // While help is shown, every key-up action is skipped.
            if (GameState.sIsShowHelp == true)
                return;

            if (GameState.sCurrentUI == Constants.CURRENT_UI_SHOP)
            {
                GameState.sCurrentUI = Constants.CURRENT_UI_GUNUPGRADE;
                GameState.sGunShower.CheckGrayButtons();

                GameState.sSoundPlayer.PlaySound(GameState.sSoundPlayer.mCloseWindow);
                
            }
            else if (GameState.sCurrentUI == Constants.CURRENT_UI_REWARD_CALC)
            {
                // Leaving the reward screen waits until its display has finished; a press before
                // then does nothing.
                if(GameState.sRewardCalc.GetDisplayFinished()==true)
                {
                    GameState.sCurrentUI = Constants.CURRENT_UI_GUNUPGRADE;
                    CommonFunctions.ChangeUIToCoverCamera();
                    GameState.sGunShower.CheckGrayButtons();
                    GameState.sArmorShower.CheckGrayButtons();
                    GameState.sSoundPlayer.PlaySound(GameState.sSoundPlayer.mCloseWindow);
                }
                
            }
            else if (GameState.sCurrentUI == Constants.CURRENT_UI_PLAYING)
            {
                // During urgent air support the key returns to play; otherwise it acts as a tap on
                // the pause button.
                if (GameState.sIsCallUrgentAirSupport == true)
                    GameState.sUrgentAirSupportShower.TurnUrgentAirSupportToPlaying();
                else
                    ((PauseButton)GameState.sPauseButton.GetComponent(typeof(PauseButton))).OnClick();
            }
            else if (GameState.sCurrentUI == Constants.CURRENT_UI_GUNUPGRADE ||
                GameState.sCurrentUI == Constants.CURRENT_UI_ARMORUPGRADE ||
                GameState.sCurrentUI == Constants.CURRENT_UI_ITEMPURCHASE)
            {
                GameState.sCurrentUI = Constants.CURRENT_UI_COVER;
                GameState.sHasNewMore = false;
                GameState.sHasNewMore = GameState.sStateSaverLoader.HasNewMore();
                // Writes ExitUnityActivity as 1 and saves the preferences at once instead of
                // waiting for a later save.
                PlayerPrefs.SetInt("ExitUnityActivity", 1);
                PlayerPrefs.Save();

                GameState.sSoundPlayer.PlaySound(GameState.sSoundPlayer.mCloseWindow);
            }
            else if (GameState.sCurrentUI == Constants.CURRENT_UI_COVER)
            {
                return ;
            }
        }
    }

 public void HandleAndroidTouchEvents()
 {
     if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0)
     {
         // Only the first touch is read, and its phase is passed on as an int.
         Touch touch = Input.GetTouch(0);

         handleAInput(touch.position, (int)touch.phase);
     }
 }

 public void HandleWindowsClickEvent()
 {
     if (Application.platform == RuntimePlatform.WindowsEditor)
     {
         // Event.current is set only during OnGUI, which is why this runs from myOnGUI and not
         // from Update.
         if (Input.GetButton("Fire1") || Event.current.type == EventType.MouseDown || Event.current.type == EventType.mouseDrag  ||Event.current.type==EventType.MouseUp)
         {
             // Maps the event type onto the touch-phase numbering, so handleAInput treats mouse
             // input and touch input alike.
             int touchPhase = CommonFunctions.WindowsPhaseToTouchPhase((int)Event.current.type);
             Vector2 pos = Input.mousePosition;
             handleAInput(pos, touchPhase);
         }
     }
 }

 public void handleAInput(Vector2 position, int touchPhase)
 {
     bool isLandScape = true;

     Vector2 pos;
     pos.x = position.x;

     // Flips y to a top-left origin: on a screen 800 pixels high, input at y 100 becomes 700.
     pos.y = (Screen.height) - position.y;
     // isLandScape is always true here, so this tests whether help is shown; if so, help takes
     // every input.
     if (GameState.sIsShowHelp ==isLandScape)
     {
        
         GameState.sHelpShower.OnClick(pos, touchPhase);
     }
     else
     {
         // The showers get the input in this order, and the first one that returns true consumes
         // it; firing happens only if none of them does.
         if (GameState.sGameOverShower.OnClick(touchPhase))
         {
             return;
         }

         if (GameState.sCoverShower.OnClick(pos, touchPhase))
         {
             return;
         }

         if (GameState.sPauseUIShower.OnClick(pos, touchPhase))
         {
             return;
         }

         if (GameState.sShopShower.OnClick(pos, touchPhase))
         {
             return;
         }

         if (GameState.sGunItemShower.OnClick(pos, touchPhase))
         {

             return;
         }

         if (GameState.sRewardCalcShower.OnClick(pos, touchPhase))
             return;

         if (GameState.sGetNewGun.OnClick(pos, touchPhase))
             return;

         if (GameState.sUrgentAirSupportShower.OnClick(pos, touchPhase))
             return;

         if (GameState.sCurrentUI == Constants.CURRENT_UI_PLAYING)
         {
             // PlayerWeapons may not be assigned yet, so it is tested before firing.
             if (GameState.sPlayerWeapons != null)
                 GameState.sPlayerWeapons.AutoFire(touchPhase);
         }
     }


 }

 public void myOnGUI()
 {
     if (CheckNGUIPlayUI() == false)
         HandleWindowsClickEvent();
 }

 //if the menu is in play status the GUI can't handle click event
 //and C#'s UICamera.controlScheme can't works. so I check it by myself.
 public bool CheckNGUIPlayUI()
 {
     if (mUICameraScript == null)
         return false;

     if (GameState.sIsPaused)
         return false;

   // UICamera's own update runs here; this method is called from Update and again on each myOnGUI
   // call.
   return mUICameraScript.myUpdate();
 }
}
