/*
 * Shows overlays while the player is under boss skills, checking every 0.1 seconds on levels whose
 * number is a multiple of ten while the playing UI is current. The poison overlays follow
 * IsInBoss3SkillEffect and the flame follows IsInBoss2SkillEffect; each sits either at its saved
 * position or parked at x = -200. The faint effect follows IsInBoss1SkillEffect and is placed by
 * projecting the active gun's muzzle flash container from the main camera into UI space.
 */
using System;
using UnityEngine;

[Serializable]
public class UIUnderBossEffectAttack : MonoBehaviour
{
	public GameObject mPoisonedLeft;
	public GameObject mPoisonedRight;
	public GameObject mFlame;
	public GameObject mFaint;
	private GameObject mFaintContainer;
	private Vector3 mPoisonedLeftPosition = Vector3.zero;
	private Vector3 mPoisonedRightPosition = Vector3.zero;
	private Vector3 mFlamePosition = Vector3.zero;
	private float mBossFaintScale = 0.0f;
	private float mUpdateInterval = 0.1f;
	public virtual void OnEnable()
	{
		// The designed positions are saved before the overlays are parked off screen, so they can
		// be restored while an effect is active. A later enable finds them parked and keeps the
		// saved ones.
		if (mFaintContainer == null)
		{
			mPoisonedLeftPosition = mPoisonedLeft.transform.position;
			mPoisonedRightPosition = mPoisonedRight.transform.position;
			mFlamePosition = mFlame.transform.position;
		}
		mPoisonedLeft.transform.position = new Vector3(-200, 0, 0);
		mPoisonedRight.transform.position = new Vector3(-200, 0, 0);
		mFlame.transform.position = new Vector3(-200, 0, 0);
		// The faint icon moves with its parent, so the parent is what gets placed and parked.
		mFaintContainer = mFaint.transform.parent.gameObject;
		mFaintContainer.transform.position = new Vector3(-200, 0, 0);
		StartCoroutine(myUpdate());
	}

	public virtual System.Collections.IEnumerator myUpdate()
	{
		while (true)
		{
			// On other levels or screens the overlays stay where they last were, and the wait is
			// randomized between 0.1 and 0.2 seconds.
			if (GameState.sCurrentLevel % 10 != 0 || GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
			{
				yield return new WaitForSeconds(UnityEngine.Random.Range(mUpdateInterval, 2 * mUpdateInterval));
				continue;
			}
			if (!GameState.sPlayerRotation.IsInBoss3SkillEffect())
			{
				mPoisonedLeft.transform.position = new Vector3(-200, 0, 0);
				mPoisonedRight.transform.position = new Vector3(-200, 0, 0);
			}
			else
			{
				mPoisonedLeft.transform.position = mPoisonedLeftPosition;
				mPoisonedRight.transform.position = mPoisonedRightPosition;
			}
			if (!GameState.sPlayerRotation.IsInBoss2SkillEffect())
			{
				mFlame.transform.position = new Vector3(-200, 0, 0);
			}
			else
			{
				mFlame.transform.position = mFlamePosition;
			}
			if (!GameState.sPlayerRotation.IsInBoss1SkillEffect())
			{
				mFaintContainer.transform.position = new Vector3(-200, 0, 0);
			}
			else
			{
				Vector3 PlayerFaintedPosition = FindDrawPlayerFaintedPosition();
				mFaintContainer.transform.position = CommonFunctions.ConvertCamPosition(GameState.sMainCamera, GameState.sUICamera, PlayerFaintedPosition);
			}
			yield return new WaitForSeconds(mUpdateInterval);
		}
	}

	/// <summary>
	/// Searches the hand's children for an active object whose name contains "Gun" and returns the
	/// world position of its first child whose name contains "MuzzleFlashContainer". If none is
	/// found it returns the zero vector, so the faint effect is drawn at the projection of the
	/// world origin.
	/// </summary>
	public virtual Vector3 FindDrawPlayerFaintedPosition()
	{
		Vector3 NoContainerPosition = default(Vector3);
		Transform HandTransform = GameObject.FindWithTag("Player").transform.FindChild("Camera1").transform.FindChild("HandContainer").transform.FindChild("Hand").transform;
		for (int i = 0; i < HandTransform.childCount; i++)
		{
			if (!(HandTransform.GetChild(i).gameObject.name.Contains("Gun")))
			{
				continue;
			}
			if (!HandTransform.GetChild(i).gameObject.active)
			{
				continue;
			}
			Transform GunTransform = HandTransform.GetChild(i).transform;
			for (int j = 0; j < GunTransform.childCount; j++)
			{
				if (GunTransform.GetChild(j).gameObject.name.Contains("MuzzleFlashContainer"))
				{
					return GunTransform.GetChild(j).transform.position;
				}
			}
		}
		return NoContainerPosition;
	}

	public virtual void Main()
	{
	}
}
