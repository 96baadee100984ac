/*
 * Keeps an elite marker over a monster for up to two seconds after ShowForMonster, moving its
 * parent container to the monster's projected UI position each frame. When the timer runs out the
 * icon hides and frees its slot in the elite icon container; the monster's death or its hit flag
 * ends the timer early. Its scale comes from the distance, at show time, between the monster and
 * the player position taken in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class UIEliteIcon : MonoBehaviour
{
	private Monster mMonsterScript;
	private float mTimer = 0.0f;
	[NonSerialized]
	private float DISPLAY_TIME = 2f;
	private GameObject mGameObject;
	private string mMonsterName;
	private int mIdx = 0;
	private Transform mTransform;
	private Vector3 mPlayerPosition = Vector3.zero;
	private Vector3 mOrigScale = Vector3.zero;
	private Vector3 mShowPosition = Vector3.zero;
	private GameObject mContainer;
	private float MIN_SIZE = 0.8f;
	public virtual void Start()
	{
		mGameObject = gameObject;
		mTransform = transform;
		mPlayerPosition = GameObject.FindWithTag("Player").transform.position;
		// The parent container is what moves on screen; this object only changes scale inside it.
		mContainer = mTransform.parent.gameObject;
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
		mShowPosition = aMonsterScript.GetBloodBarPosition3D();
	}

	public virtual void Update()
	{
		if (!(mTimer < DISPLAY_TIME))
		{
			mGameObject.SetActiveRecursively(false);
			GameState.sEliteIconContainer.InUse[mIdx] = false;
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
			// UIBloodBar sets this hit flag when its bar for a non-boss monster expires, so the
			// icon closes once such a bar has been shown and gone.
			if (mMonsterScript.IsDead() || mMonsterScript.GetHasBeenHitted())
			{
				mTimer = DISPLAY_TIME;
				return;
			}
			Vector3 position3D = mMonsterScript.GetBloodBarPosition3D();
			mContainer.transform.position = CommonFunctions.ConvertCamPosition(GameState.sMainCamera, GameState.sUICamera, position3D);
			// Distance is measured from mShowPosition, where the monster was when the icon was
			// shown, so the scale does not follow the monster as it moves.
			float distance = (mShowPosition - mPlayerPosition).magnitude;
			float acturalMagnitude = -0.05f * distance + 1.5f;
			if (acturalMagnitude > 1.5f)
			{
				acturalMagnitude = 1.5f;
			}
			if (acturalMagnitude < MIN_SIZE)
			{
				acturalMagnitude = MIN_SIZE;
			}
			mTransform.localScale = mOrigScale * acturalMagnitude;
		}
	}

	public virtual void ResetTimer()
	{
		mTimer = 0f;
	}

	public virtual void Main()
	{
	}

	public UIEliteIcon()
	{
		MIN_SIZE = 0.8f;
	}
}
