/*
 * A continuous-attack gun with four times the base damage. Its explode chance grows with the
 * default gun's damage grade by the same 2.14% per grade formula as CritHitGun. Its visual is a
 * bolt aimed at each hit point, optional sparks, and surrounding effects. Its looping sound plays
 * and stops through SoundPlayer.
 */
using System;
using UnityEngine;

[Serializable]
public class LighteningGun : ContinuousAttackGun
{
	private float mChanceToExplode;

	private float mExplodeDamage;

	public Transform mLighteningBolt;

	public Transform mLighteningSparks;

	public Transform mLighteningSurroundings;

	public GameObject mLighteningExplode;

	private readonly float mStep = 0.0214455128f;

	public override void InitProperties()
	{
		base.InitProperties();
		mDamage *= 4f;
		int damageGrade = GameState.sDefaultGunDamageGrade;
		// Grade 1 gives 0.1, and each extra grade multiplies the chance by 1.0214455, e.g. grade
		// 11 gives about 0.124.
		mChanceToExplode = 0.1f * Mathf.Pow(1 + mStep, damageGrade - 1);
	}

	public override void Update()
	{
		base.Update();
	}

	public override void ShowBullet(RaycastHit hit)
	{
		mLighteningBolt.gameObject.SetActiveRecursively(true);
		// Sparks are optional and checked for null, while the bolt and surroundings must be
		// assigned.
		if (mLighteningSparks != null)
		{
			mLighteningSparks.gameObject.SetActiveRecursively(true);
		}
		mLighteningSurroundings.gameObject.SetActiveRecursively(true);
		((LighteningBolt)mLighteningBolt.GetComponent(typeof(LighteningBolt))).SetTargetPosition(hit.point);
	}

	public override void HideBullet()
	{
		mLighteningBolt.gameObject.SetActiveRecursively(false);
		if (mLighteningSparks != null)
		{
			mLighteningSparks.gameObject.SetActiveRecursively(false);
		}
		mLighteningSurroundings.gameObject.SetActiveRecursively(false);
	}

	public override void PlayContinuousSound()
	{
		GameState.sSoundPlayer.StartCoroutine(GameState.sSoundPlayer.PlaySound(GameState.sSoundPlayer.mLighteningGun, GameState.sPlayerPosition, 0.5f, true));
	}

	public override void StopContinuousSound()
	{
		SoundPlayer.StopSound(GameState.sSoundPlayer.mLighteningGun);
	}

	/// <summary>
	/// Returns true when a uniform roll in [0, 1] is at or below mChanceToExplode, so each call is
	/// an independent roll.
	/// </summary>
	public virtual bool ShouldExplode()
	{
		return UnityEngine.Random.Range(0f, 1f) <= mChanceToExplode;
	}
}
