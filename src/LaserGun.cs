/*
 * A continuous-attack gun with four times the base damage. Its visual is a line and a ball that
 * are switched on together, with the line aimed at each hit point. Its sound loops from
 * PlayContinuousSound until StopContinuousSound removes the sound object playing the same clip.
 */
using System;
using UnityEngine;

[Serializable]
public class LaserGun : ContinuousAttackGun
{
	public Transform mLaserLine;

	public Transform mLaserBall;

	public override void InitProperties()
	{
		base.InitProperties();
		mDamage *= 4f;
	}

	public override void Update()
	{
		base.Update();
	}

	public override void ShowBullet(RaycastHit hit)
	{
		// Both objects must be assigned, because they are not checked for null.
		mLaserLine.gameObject.SetActiveRecursively(true);
		mLaserBall.gameObject.SetActiveRecursively(true);
		((LaserLine)mLaserLine.GetComponent(typeof(LaserLine))).SetTargetPosition(hit.point);
	}

	public override void HideBullet()
	{
		mLaserLine.gameObject.SetActiveRecursively(false);
		mLaserBall.gameObject.SetActiveRecursively(false);
	}

	public override void PlayContinuousSound()
	{
		// The clip loops at 0.5 volume, so it must be stopped by StopContinuousSound.
		GameState.sSoundPlayer.StartCoroutine(GameState.sSoundPlayer.PlaySound(GameState.sSoundPlayer.mLaserGun, GameState.sPlayerPosition, 0.5f, true));
	}

	public override void StopContinuousSound()
	{
		SoundPlayer.StopSound(GameState.sSoundPlayer.mLaserGun);
	}
}
