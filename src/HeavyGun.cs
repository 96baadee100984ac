/*
 * A gun with cooldown cut to 70% and damage tripled, where every normal hit is applied as a crit.
 */
using System;
using UnityEngine;

[Serializable]
public class HeavyGun : Gun
{
	public override void InitProperties()
	{
		base.InitProperties();
		mCoolDownTime *= 0.7f;
		mDamage = 3f * mDamage;
	}

	public override void PlayFireSound()
	{
		PlayGunFireSound(GameState.sSoundPlayer.mHeavyGun);
	}

	public override void ApplyOneNormalHit(RaycastHit hit)
	{
		base.ApplyOneCritHit(hit);
	}
}
