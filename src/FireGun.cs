/*
 * A continuous-attack gun that sprays 10 random raycasts around the aim star each time hits are
 * created. Each ray reaches at most 30 units, and every ray that hits applies the 1.5×-boosted
 * damage effect. Its visual is a single flame effect that is switched on and off, and its sound is
 * a looping clip.
 */
using System;
using UnityEngine;

[Serializable]
public class FireGun : ContinuousAttackGun
{
	public Transform mFireEffect;

	private float mDistanceRange = 30f;

	public override void InitProperties()
	{
		base.InitProperties();
		mDamage *= 1.5f;
	}

	public override void CreateHits()
	{
		RaycastHit hit;
		Ray ray;
		// There are ten rays per call, so one target in the cone can take several hits at once.
		for (int i = 0; i < 10; i++)
		{
			// The offset reaches up to 13% of screen width, e.g. 166 px on a 1280 px screen.
			float length = UnityEngine.Random.Range(0f, 0.13f) * Screen.width;
			float angle = UnityEngine.Random.Range(0, 360);
			float x = length * Mathf.Sin(angle);
			float y = length * Mathf.Cos(angle);
			Vector2 rangeAimStar = GameState.sAimStarPosition;
			rangeAimStar.x += x;
			rangeAimStar.y += y;
			ray = Camera.main.ScreenPointToRay(rangeAimStar);
			// Only the hit effect is applied here, with no bullet object or sparks, because the
			// flame visual stands in for them.
			if (Physics.Raycast(ray, out hit, mDistanceRange, mLayerMask))
			{
				ApplyOneHitEffect(hit);
			}
		}
	}

	public override void ShowBullet(RaycastHit hit)
	{
		// The effect is only turned on and is not aimed at the hit point.
		mFireEffect.gameObject.SetActiveRecursively(true);
	}

	public override void HideBullet()
	{
		mFireEffect.gameObject.SetActiveRecursively(false);
	}

	public override void PlayContinuousSound()
	{
		// The clip loops, so it plays until StopContinuousSound finds it by clip.
		GameState.sSoundPlayer.StartCoroutine(GameState.sSoundPlayer.PlaySound(GameState.sSoundPlayer.mFireGun, GameState.sPlayerPosition, 1.3f, true));
	}

	public override void StopContinuousSound()
	{
		SoundPlayer.StopSound(GameState.sSoundPlayer.mFireGun);
	}
}
