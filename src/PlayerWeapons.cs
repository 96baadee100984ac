/*
 * Changes the gun held in the player's hand and fires the current one. Start selects "None"
 * through the SelectWeapon coroutine. SelectWeapon plays the switch animation and, at its
 * midpoint, shows the matching gun child of the "Hand" object and hides the others. It then stores
 * that gun in the GameState globals and, when the animation ends, sets the hand and camera shake
 * speeds from the gun's cooldown. The GameState.sIsSwitchingGun flag is set for the whole switch,
 * and AutoFire refuses to fire while it is set.
 */
using UnityEngine;
using System.Collections;

public class PlayerWeapons : MonoBehaviour
{
	private Vector2 position;
	private bool showCrosshair;
	private float time;
	private Vector2 beginPosition;
	
	private System.Collections.ArrayList guiTextureAL;
	
	private float touchHoldTime;
	
	private bool isLeftBtnChecked;
	private bool isRightBtnChecked;
	
	private int i;
	
	private bool textureTouched;
	
	private string mSelectedGun;
	
	/// <summary>
	/// Each of the two half-waits lasts clip length * 0.5 / 8, so a 1 s clip gives 0.0625 s.
	/// </summary>
	private float SWITCH_WEAPON_ANIM_SPEED = 8;
	
	[System.NonSerializedAttribute]
	public static Vector3 GUN_ROTATION = new Vector3(359.5563f,355.6235f,331.1102f);
	
	public void Start()
	{
		time = Time.time; // actually this variable usage can be avoided.
		// Takes in only the GUITextures that exist at Start.
		GUITexture[] guiTextures = (GUITexture[])GameObject.FindObjectsOfType(typeof(GUITexture));
		guiTextureAL = new System.Collections.ArrayList(guiTextures);

		// If no child is named "None", every "Gun" child is hidden, the current gun stays
		// unchanged and cdTime stays at 0.3.
		StartCoroutine(SelectWeapon("None"));
	}
	
	public void Update()
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
		{
			return;
		}
	}

    public IEnumerator SelectWeapon(string name)
    {
        // Set first, so AutoFire ignores input until the switch finishes.
        GameState.sIsSwitchingGun = true;

        Transform handTransform = GameObject.FindGameObjectWithTag("Hand").transform;
        Transform handContainerTransform = GameObject.FindGameObjectWithTag("Hand").transform.parent;

        handContainerTransform.animation["SwitchWeapon"].speed = SWITCH_WEAPON_ANIM_SPEED;
        handContainerTransform.animation.Play("SwitchWeapon");

        // Waits half of the sped-up clip, so the guns swap in the middle of the animation.
        yield return new WaitForSeconds(handContainerTransform.animation["SwitchWeapon"].length * 0.5f / SWITCH_WEAPON_ANIM_SPEED);


        float cdTime = 0.3f;

        bool isContinousGun = false;


        for (int i = 0; i < handTransform.childCount; i++)
        {
            if (handTransform.GetChild(i).gameObject.name.Contains("Gun"))
            {
                if (handTransform.GetChild(i).gameObject.name == name)
                {
                    // Ends the previous gun's firing before it is replaced, so it does not keep
                    // shooting.
                    if (GameState.sCurrentGunObj != null)
                        GameState.sCurrentGunScript.EndFiring();

                    GameState.sCurrentGunObj = handTransform.GetChild(i).gameObject;
                    GameState.sCurrentGunObj.SetActiveRecursively(true);
                    GameState.sCurrentGunScript = (Gun)GameState.sCurrentGunObj.GetComponent(typeof(Gun));

                    GameState.sCurrentGunScript.Init();

                    cdTime = GameState.sCurrentGunScript.GetCDTime();

                    GameState.sCurrentGunObj.transform.localRotation = Quaternion.Euler(GUN_ROTATION);
					GameState.SetCurrentGun(name);

					if (GameState.sCurrentGunObj.GetComponent(typeof(ContinuousAttackGun)) != null)
					{
						isContinousGun = true;
					}

                    // Turning the progress object off and then on makes it disable and enable each
                    // time a non-default gun is picked.
                    if (GameState.sDefaultGunName != GameState.sCurrentGunName)
                    {
                        GameState.sGunTimeProgress.SetActiveRecursively(false);
                        GameState.sGunTimeProgress.SetActiveRecursively(true);
                    }
                }
                else
                {
                    handTransform.GetChild(i).gameObject.SetActiveRecursively(false);
                }
            }
            else
            {
                // Hides every child that is not a gun, except AddBloodEffectPosition.
                if (handTransform.GetChild(i).gameObject.name == "AddBloodEffectPosition")
                {
                    handTransform.GetChild(i).gameObject.SetActiveRecursively(true);
                }
                else
                {
                    handTransform.GetChild(i).gameObject.SetActiveRecursively(false);
                }
            }
        }

        yield return new WaitForSeconds(handContainerTransform.animation["SwitchWeapon"].length * 0.5f / SWITCH_WEAPON_ANIM_SPEED);


        if (name != GameState.sDefaultGunName && GameState.sCurrentUI == Constants.CURRENT_UI_PLAYING)
            GameState.sHelpShower.ShowHelp(Constants.SHOW_GUN_TIME_HELP);


        if (!isContinousGun)
        {
            // Caps the cooldown so the shake clips are never slowed past that maximum.
            if (cdTime > Constants.MAX_PUTONGQIANG_HAND_ANIM_TIME)
                cdTime = Constants.MAX_PUTONGQIANG_HAND_ANIM_TIME;

            handTransform.animation["PuTongQiangHandShake"].wrapMode = WrapMode.Once;
            // Speed = length / cd * 1.2, so the clip plays in cd / 1.2. A 0.5 s clip with cd 0.25
            // gets speed 2.4 and finishes in about 0.21 s, inside the cooldown.
            handTransform.animation["PuTongQiangHandShake"].speed = (handTransform.animation["PuTongQiangHandShake"].length / cdTime) * 1.2f;
            // The bare animation is this object's own Animation component, which plays the camera
            // shake.
            animation["PuTongQiangCameraShake"].speed = (animation["PuTongQiangCameraShake"].length / cdTime) * 1.2f;
        }

        GameState.sIsSwitchingGun = false;
    }
	
	public void btnHitTest(Vector3 position)
	{
	}
	public Vector3 ConvertScreenPositionToWorldPosition(Vector2 position)
	{
		// Convert a GUI pixel position into a world position
		Ray ray = Camera.mainCamera.ScreenPointToRay(position);
		
		RaycastHit hit;
	       
		// Returns Vector3.zero when nothing is hit, which looks the same as a real hit at the
		// origin.
		if (Physics.Raycast(ray, out hit, float.PositiveInfinity))
		{
			if (hit.collider)
			{
				return hit.point;
			}
			else
			{
				return Vector3.zero;
			}
		}
		else
		{
			return Vector3.zero;
		}
		
	}

	public void AutoFire(int touchPhase)
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
			return;
		
		if(GameState.sIsPaused)
			return;

        if (GameState.sIsSwitchingGun)
            return;


		// Fire is called on every accepted call, whatever the phase. The switch below only starts
		// or ends firing, and phases it does not list, such as Canceled, just fire.
		GameState.sCurrentGunScript.Fire(GameState.sAimStarPosition);

        switch (touchPhase)
        {
            case (int)TouchPhase.Began:
            case (int)TouchPhase.Moved:
            case (int)TouchPhase.Stationary:
                GameState.sCurrentGunScript.StartFiring();
                break;
            case (int)TouchPhase.Ended:
                GameState.sCurrentGunScript.EndFiring();
                break;

        }
		
	}
}
