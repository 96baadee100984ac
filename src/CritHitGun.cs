/*
 * A gun with doubled base damage whose normal hits sometimes become crits, at a chance that grows
 * with the default gun's damage grade.
 */
using System;
using UnityEngine;

[Serializable]
public class CritHitGun : Gun
{
	private float mCritHitChance;

	private readonly float mStep = 0.0214455128f;

	public override void InitProperties()
	{
		base.InitProperties();
		int damageGrade = GameState.sDefaultGunDamageGrade;
		// Grows 2.14% per grade above 1: grade 1 gives 0.1, and grade 11 gives 0.1 × 1.0214455^10
		// ≈ 0.124.
		mCritHitChance = 0.1f * Mathf.Pow(1 + mStep, damageGrade - 1);
		mDamage *= 2f;
	}

	public override void ApplyOneNormalHit(RaycastHit hit)
	{
		// A uniform roll in [0, 1] that is at or below the chance makes the hit a crit.
		if (UnityEngine.Random.Range(0f, 1f) <= mCritHitChance)
		{
			base.ApplyOneCritHit(hit);
		}
		else
		{
			base.ApplyOneNormalHit(hit);
		}
	}

	public override void PlayFireSound()
	{
		PlayGunFireSound(GameState.sSoundPlayer.mCritGunCrit1);
	}
}
