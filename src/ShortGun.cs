/*
 * A shotgun that fires ten pellets per shot, each a raycast at a random point within 5% of screen
 * width around the aim star. Each pellet deals 40% damage, and the cooldown is cut to 70% but
 * clamped at Constants.MIN_CD_TIME.
 */
using System;
using UnityEngine;

[Serializable]
public class ShortGun : Gun
{
	private static float SHOT_GUN_RADIUS = Screen.width * 0.1f;

	private int mAmount;

	public override void InitProperties()
	{
		base.InitProperties();
		mCoolDownTime *= 0.7f;
		if (mCoolDownTime < Constants.MIN_CD_TIME)
		{
			mCoolDownTime = Constants.MIN_CD_TIME;
		}
		mDamage *= 0.4f;
	}

	public override void CreateHits()
	{
		RaycastHit hit;
		Ray ray;
		// Each of the ten pellets that hits gets its own bullet, hit effect and sparks, so a
		// target hit by all ten takes 10 × 0.4 = 4 times the base damage.
		for (int i = 0; i < 10; i++)
		{
			// The distance is drawn uniformly (up to 64 px on a 1280 px screen), so pellets
			// cluster more densely near the centre.
			float length = UnityEngine.Random.Range(0f, 0.05f) * Screen.width;
			float angle = UnityEngine.Random.Range(0f, (float)Math.PI * 2f);
			float x = length * Mathf.Sin(angle);
			float y = length * Mathf.Cos(angle);
			Vector2 rangeAimStar = GameState.sAimStarPosition;
			rangeAimStar.x += x;
			rangeAimStar.y += y;
			ray = Camera.main.ScreenPointToRay(rangeAimStar);
			if (Physics.Raycast(ray, out hit, 10000f, mLayerMask))
			{
				CreateBullet(hit);
				ApplyOneHitEffect(hit);
				ShowHitSparks(hit);
			}
		}
	}

	public override void PlayFireSound()
	{
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mShortGun, 0.3f);
	}
}
