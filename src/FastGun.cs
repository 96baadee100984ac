/*
 * A gun that fires faster, with cooldown cut to 40% but clamped at Constants.MIN_CD_TIME, and
 * damage doubled.
 */
using System;
using UnityEngine;

[Serializable]
public class FastGun : Gun
{
	public override void InitProperties()
	{
		base.InitProperties();
		float tempCDTime = mCoolDownTime;
		mCoolDownTime *= 0.4f;
		if (mCoolDownTime < Constants.MIN_CD_TIME)
		{
			mCoolDownTime = Constants.MIN_CD_TIME;
		}
		// Damage is scaled back up if the clamp slowed the gun: a 0.5 s cooldown clamped to 0.3
		// gives scale 0.6, and damage × 2 × 1.5 = ×3.
		float scale = mCoolDownTime / tempCDTime;
		mDamage = 2f * mDamage * (scale / 0.4f);
	}

	public override void PlayFireSound()
	{
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mFastGun, 0.3f);
	}
}
