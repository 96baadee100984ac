/*
 * Turns the first touch on Android, or mouse events in the Windows editor, into player rotation. A
 * horizontal drag turns this transform around Y within limits set per scene, and a vertical drag
 * tilts the "Camera1" child around X. The radar UI is turned the other way around the map player
 * marker by each yaw step so it keeps up with the player's heading. When the yaw would cross a
 * limit, or while HandRotation reports its hand is away from its original angle, the drag goes to
 * HandRotation instead. Boss skill coroutines apply damage over time, and the Boss1 effect also
 * blocks rotation input while it runs.
 */
using UnityEngine;
using System.Collections;

public class PlayerRotation : MonoBehaviour
{
	private Transform cameraPivot;
	private float rotationSpeedX = 0.2f;
	private float rotationSpeedY = 0.2f;

	/// <summary>
	/// Set to 0 in Start, so the &gt;= tests always pass, even for zero movement (|0| &gt;= 0).
	/// </summary>
	private float moveThreadHold; // minimum amount of movement to be treated as a drag

	private Vector2 lastNotButtonPosition; // the last position in the 'else' category, not in a button handling case

	private Vector2 thisNotButtonPosition; // the current position in the 'else' category, not in a button handling case


	/// <summary>
	/// Midpoint of the yaw limits; in scene "1" it is (31 + -15) * 0.5 = 8.
	/// </summary>
	private float mRotationYCenter;
	private float mMinYAngle;
	private float mMaxYAngle;
	private float mMinXAngle;
	private float mMaxXAngle;

	/// <summary>
	/// Boss1 blocks RotateControl; the Boss2 and Boss3 loops check their flags on each tick, so
	/// clearing them ends those effects early.
	/// </summary>
	private bool mIsInBoss1SkillEffect;
	private bool mIsInBoss2SkillEffect;
	private bool mIsInBoss3SkillEffect;

	/// <summary>
	/// Multiplies drag into degrees; every assignment here sets it to 1.
	/// </summary>
	private float mSpeedFactor;


	private Transform mTransform;

	private HandRotation mHandRotation;

	[System.NonSerializedAttribute]
	private static Transform sRadar;

	private Transform mPivot;

	public void Start()
	{
		mTransform = this.transform;
		cameraPivot = mTransform.FindChild("Camera1");

		lastNotButtonPosition.x = 0;
		lastNotButtonPosition.y = 0;
		// Limits must be set before any drag is tested against them.
		SetRotateLimitBasedOnScene();


		mIsInBoss1SkillEffect = false;
		mSpeedFactor = 1;

		moveThreadHold = 0;

		mHandRotation = (HandRotation)mTransform.FindChild("Camera1/HandContainer").GetComponent(typeof(HandRotation));

		
		mPivot = GameObject.FindGameObjectWithTag("UIPanel").transform.FindChild("MapBGContainer/MapPlayerPosition");
		sRadar = GameObject.FindGameObjectWithTag("UIPanel").transform.FindChild("MapBGContainer/RadarContainer");
		// Turns the radar by the negative of the starting yaw so the map matches the player's
		// first heading; it needs mPivot, which is found on the line above.
		sRadar.transform.RotateAround(mPivot.position,Vector3.forward,-GetCurrentRotationY());
		
		
		
	}
	
	public void SetRotateLimitBasedOnScene()
	{
		// If the scene name matches none of these, the limits keep their old values, which are all
		// zero before the first match, so only a yaw of 0 would pass.
		if (Application.loadedLevelName == "1")
		{
			mMinYAngle = -15;
			mMaxYAngle = 31;
			mMinXAngle = -30;
			mMaxXAngle = 25;
		}
		else if (Application.loadedLevelName == "2")
		{
			mMinYAngle = -30;
			mMaxYAngle = 35;
			mMinXAngle = -30;
			mMaxXAngle = 25;
		}
		else if (Application.loadedLevelName == "3")
		{
			mMinYAngle = -35;
			mMaxYAngle = 35;
			mMinXAngle = -30;
			mMaxXAngle = 25;
		}
		
		mRotationYCenter = (mMaxYAngle + mMinYAngle) * 0.5f;
	}

	
	public void Update()
	{
		// Android polls touches every frame, while the editor path reads GUI events through
		// myOnGUI, which is not a Unity message and runs only when called.
		if(Application.platform == RuntimePlatform.Android)
			RotateControlOnAndroid();
	}

	public void myOnGUI()
	{
		if(Application.platform == RuntimePlatform.WindowsEditor)
			RotateControlOnWindows();
	}

    public void RotateControlOnAndroid()
    {
        if (GameState.sIsPaused || GameState.sHasWon)
            return;

        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            // The phase is passed as an int so both input paths share one RotateControl.
            RotateControl(touch.position, (int)touch.phase);
        }
    }
    public void RotateControlOnWindows()
    {
        if (GameState.sIsPaused || GameState.sHasWon)
            return;

        // Other GUI events, such as repaint or layout, are ignored so each mouse action is handled
        // once.
        if (Event.current.type != EventType.MouseDown && Event.current.type != EventType.MouseDrag && Event.current.type != EventType.MouseUp)
            return;

        int touchPhase = CommonFunctions.WindowsPhaseToTouchPhase((int)Event.current.type);
        // Input.mousePosition, like Touch.position, has its origin at the bottom left, so both
        // paths give the same deltas.
        Vector2 position = Input.mousePosition;

        RotateControl(position, touchPhase);
    }
	public void RotateControl(Vector2 position, int touchPhase)
	{
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
			return;

		if (mIsInBoss1SkillEffect)
			return;

		Vector2 rotationSpeed = Vector2.zero;


		// Phase 1 Began
		if(touchPhase == (int)TouchPhase.Began)
		{
			// Stores the anchor, so the first Moved delta is measured from where the touch began.
			lastNotButtonPosition = position;
		}

		// Phase 2 Moved
		else if(touchPhase == (int)TouchPhase.Moved)
		{
			thisNotButtonPosition = position;
			
			float xMovementInPixels = thisNotButtonPosition.x - lastNotButtonPosition.x;
			float yMovementInPixels = thisNotButtonPosition.y - lastNotButtonPosition.y;
			
			float realMovement = Mathf.Max(Mathf.Abs(xMovementInPixels * Time.deltaTime), Mathf.Abs(yMovementInPixels * Time.deltaTime));
			
			mSpeedFactor = 1;
			
			
			if (Mathf.Abs(xMovementInPixels) >= moveThreadHold)
			{
				// Pixels become degrees at 0.2 per pixel; a 50 px drag gives 10 degrees.
				rotationSpeed.x = xMovementInPixels * rotationSpeedX * mSpeedFactor;
				
				// While the hand is off its original angle, horizontal drag turns only the hand.
				if (mHandRotation.IsBackToOrigAngle())
				{
					if (WhetherRotate(mTransform.rotation.eulerAngles.y, rotationSpeed.x, mMinYAngle, mMaxYAngle))
					{
						mTransform.Rotate(0, rotationSpeed.x, 0);
						// The radar is turned by the opposite sign, so the map turns against the
						// player.
						sRadar.transform.RotateAround(mPivot.position,Vector3.forward,- rotationSpeed.x);
						
					}
					else
					{
						// The step would cross a limit, so the body turns only as far as the
						// limit. Example with limits -15..31: yaw 350 (-10) and a -10 step gives
						// delta = -15 - (350 - 360) = -5, and the hand gets -10 - (-5) = -5.
						float delta = 0;
						if ((mTransform.rotation.eulerAngles.y < mMaxYAngle) && (xMovementInPixels > 0))
						{
							if (mTransform.rotation.eulerAngles.y <= mMaxYAngle)
								delta = mMaxYAngle - mTransform.rotation.eulerAngles.y;
							else
								delta = mMaxYAngle + 360 - mTransform.rotation.eulerAngles.y;
							
							mTransform.Rotate(0, delta, 0);
							sRadar.transform.RotateAround(mPivot.position,Vector3.forward,- delta);
						}
						else if ((mTransform.rotation.eulerAngles.y > mMinYAngle) && (xMovementInPixels < 0))
						{
							if (mTransform.rotation.eulerAngles.y <= mMaxYAngle)
								delta = mMinYAngle - mTransform.rotation.eulerAngles.y;
							else
								delta = mMinYAngle - (mTransform.rotation.eulerAngles.y - 360);
							
							mTransform.Rotate(0, delta, 0);
							sRadar.transform.RotateAround(mPivot.position,Vector3.forward, - delta);
						}
						
						// The part of the drag the body could not take goes to the hand.
						mHandRotation.Rotate(rotationSpeed.x - delta);
					}
				}
				else
					mHandRotation.Rotate(rotationSpeed.x);
				
			}
			
			if (Mathf.Abs(yMovementInPixels) >= moveThreadHold)
			{
				// drag vertical
				rotationSpeed.y = yMovementInPixels * rotationSpeedY * mSpeedFactor;
				
				// The sign is inverted, so an upward drag gives a negative X rotation. A step that
				// would leave the range is dropped without clamping, so pitch can stop short of
				// its limit.
				if (WhetherRotate(cameraPivot.rotation.eulerAngles.x, -rotationSpeed.y, mMinXAngle, mMaxXAngle))
					cameraPivot.Rotate(-rotationSpeed.y, 0, 0);
			}
			
			// Moves the anchor forward so each Moved event handles only its own increment.
			lastNotButtonPosition = thisNotButtonPosition;
		}
		
		// Phase 4 Ended
		else if(touchPhase == (int)TouchPhase.Ended)
		{
		}
	}
	
	public bool WhetherRotate(float currentAngle, float deltaAngle, float minAngle, float maxAngle)
	{
		
		// The sum goes through GetConvertedAngle before the test, so the signed limits are
		// compared with the converted value and not the raw 0..360 Euler angle.
		float angle = CommonFunctions.GetConvertedAngle(currentAngle + deltaAngle);
		
		// Both bounds are inclusive.
		if (((angle >= minAngle) && (angle <= maxAngle)))
		{
			
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public float GetCurrentRotationY()
	{
		return CommonFunctions.GetConvertedAngle(mTransform.rotation.eulerAngles.y);
	}
	/// <summary>
	/// Clearing the Boss2 and Boss3 flags stops their loops before the next damage tick.
	/// </summary>
	public void ResetBossSkillEffects()
	{
		mIsInBoss1SkillEffect = false;
		mIsInBoss2SkillEffect = false;
		mIsInBoss3SkillEffect = false;
	}
	
	public float GetRotationYCenter()
	{
		return mRotationYCenter;
	}
	public IEnumerator Boss1SkillEffect()
	{
		// Locks rotation for 2 seconds and deals the full skill damage in one hit.
		mIsInBoss1SkillEffect = true;
		
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBoss1EarthQuake, 1f);
		
		GameState.sPlayerDamage.ApplyDamage(GameState.sBigBossSkillDamage,mTransform.forward);
		
		yield return new WaitForSeconds(2);
		
		mIsInBoss1SkillEffect = false;
	}
	public bool IsInBoss1SkillEffect()
	{
		return mIsInBoss1SkillEffect;
	}
	
	public IEnumerator Boss2SkillEffect()
	{
		mIsInBoss2SkillEffect = true;
		
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mBoss2DragonFire, 1f);
		
		// Five ticks of one fifth each, 0.5 s apart, deal the full damage over about 2.5 s.
		for (int i = 0; i < 5; i++)
		{
			if (mIsInBoss2SkillEffect)
			{
				GameState.sPlayerDamage.ApplyDamage(GameState.sBigBossSkillDamage / 5f, mTransform.forward);
				yield return new WaitForSeconds(0.5f);
			}
			else
				break;
		}
		
		mIsInBoss2SkillEffect = false;
	}
	public bool IsInBoss2SkillEffect()
	{
		return mIsInBoss2SkillEffect;
	}
	
	public IEnumerator Boss3SkillEffect()
	{
		mIsInBoss3SkillEffect = true;
		
		// Same total as Boss2, but spread over about 5 s at 1 s per tick.
		for (int i = 0; i < 5; i++)
		{
			if (mIsInBoss3SkillEffect)
			{
				GameState.sPlayerDamage.ApplyDamage(GameState.sBigBossSkillDamage / 5f, mTransform.forward);
				yield return new WaitForSeconds(1);
			}
			else
				break;
		}
		
		mIsInBoss3SkillEffect = false;
	}
	
	public bool IsInBoss3SkillEffect()
	{
		return mIsInBoss3SkillEffect;
	}
	public float GetSpeedFactor()
	{
		
		return mSpeedFactor;
	}
}
