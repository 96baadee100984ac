/*
 * Shows a monster's health bar for two seconds after ShowForMonster hands it a monster, then hides
 * itself and gives back its slot. Each frame it projects the monster's 3D bar position from the
 * main camera into UI space, scales the bar by the monster's distance from the player position
 * taken in Start, and copies the monster's health fraction into the slider. A name containing
 * "Boss" clears the shared boss flag instead of the slot chosen by SetIdx.
 */
using System;
using UnityEngine;

[Serializable]
public class UIBloodBar : MonoBehaviour
{
	private UISlider mUISlider;
	private Monster mMonsterScript;
	private float mTimer = 0.0f;
	[NonSerialized]
	private float DISPLAY_TIME = 2f;
	private string mMonsterName;
	private int mIdx = 0;
	private Transform mTransform;
	private Vector3 mPlayerPosition = Vector3.zero;
	private Vector3 mOrigScale = Vector3.zero;
	private GameObject mGameObject;
	private float MIN_SIZE = 0.8f;
	public virtual void Start()
	{
		mUISlider = (UISlider)transform.GetComponent(typeof(UISlider));
		mGameObject = gameObject;
		mTransform = transform;
		mGameObject = gameObject;
		mPlayerPosition = GameObject.FindWithTag("Player").transform.position;
		mOrigScale = mTransform.localScale;
	}

	public virtual void SetIdx(int idx)
	{
		mIdx = idx;
	}

	public virtual string GetMonsterName()
	{
		return mMonsterName;
	}

	public virtual void ShowForMonster(Monster aMonsterScript, string monsterName)
	{
		mMonsterScript = aMonsterScript;
		mMonsterName = monsterName;
		mTimer = 0f;
	}

	public virtual void Update()
	{
		// A monster's death also leads here, because IsDead pushes mTimer to DISPLAY_TIME and the
		// next frame takes this branch.
		if (!(mTimer < DISPLAY_TIME))
		{
			mGameObject.SetActiveRecursively(false);
			if (mMonsterName.Contains("Boss"))
			{
				GameState.sBloodBars.mIsShowingBossBloodBar = false;
			}
			else
			{
				GameState.sBloodBars.InUse[mIdx] = false;
				mMonsterScript.SetHasBeenHitted();
			}
		}
		else
		{
			if (GameState.sUICamera == null)
			{
				return;
			}
			if (mMonsterScript == null)
			{
				return;
			}
			mTimer += Time.deltaTime;
			if (mMonsterScript.IsDead())
			{
				mTimer = DISPLAY_TIME;
				return;
			}
			Vector3 position3D = mMonsterScript.GetBloodBarPosition3D();
			Vector3 newPosition = CommonFunctions.ConvertCamPosition(GameState.sMainCamera, GameState.sUICamera, position3D);
			float distance = (position3D - mPlayerPosition).magnitude;
			// Scale falls off linearly with distance and is clamped to [MIN_SIZE, 1.5]: at 6 units
			// it is 1.2, and from 14 units on it stays at 0.8.
			float acturalMagnitude = -0.05f * distance + 1.5f;
			if (acturalMagnitude > 1.5f)
			{
				acturalMagnitude = 1.5f;
			}
			if (acturalMagnitude < MIN_SIZE)
			{
				acturalMagnitude = MIN_SIZE;
			}
			mTransform.position = newPosition;
			mTransform.localScale = mOrigScale * acturalMagnitude;
			mUISlider.sliderValue = mMonsterScript.GetBloodPercent();
		}
	}

	public virtual void ResetTimer()
	{
		mTimer = 0f;
	}

	public virtual void Main()
	{
	}

	public UIBloodBar()
	{
		MIN_SIZE = 0.8f;
	}
}
