/*
 * A gun that fires one, two or a ring of raycasts around the aim star, depending on its multishot
 * grade. Its damage is scaled by the same grade, so each extra shot can carry less damage. Each
 * ray that hits something gets a bullet, a hit effect and sparks.
 */
using System;
using UnityEngine;

[Serializable]
public class DefaultGun : Gun
{
	private int mMultiShots;

	[NonSerialized]
	private static float RADIUS;

	private int mMultiShotAmount = 1;

	public override void InitProperties()
	{
		base.InitProperties();
		// A static offset in screen pixels shared by every DefaultGun instance, e.g. 1280 px wide
		// gives 19.2 px.
		RADIUS = Screen.width * 0.015f;
		// The shot count and its damage scale both come from the multishot grade, so the two stay
		// in step.
		mMultiShots = CommonFunctions.CalcMultiShots(GameState.sDefaultGunMultiShotGrade);
		float damageScale = CommonFunctions.CalcMultiShotDamage(GameState.sDefaultGunMultiShotGrade);
		mDamage *= damageScale;
	}

	public override void PlayFireSound()
	{
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mDefaultGun, 0.5f);
	}

	public virtual void ProcessAHit(RaycastHit hit)
	{
		CreateBullet(hit);
		ApplyOneHitEffect(hit);
		ShowHitSparks(hit);
	}

	public override void CreateHits()
	{
		RaycastHit hit;
		// One shot goes exactly through the aim star, and a miss (no transform) does nothing.
		if (mMultiShots == 1)
		{
			hit = GetGunHit(GameState.sAimStarPosition);
			if (hit.transform != null)
			{
				ProcessAHit(hit);
			}
		}
		else if (mMultiShots == 2)
		{
			// Two shots sit side by side, RADIUS to the left and right of the aim star.
			mMultiShotAmount = 2;
			hit = GetGunHit(new Vector2(GameState.sAimStarPosition.x - RADIUS, GameState.sAimStarPosition.y));
			if (hit.transform != null)
			{
				ProcessAHit(hit);
			}
			hit = GetGunHit(new Vector2(GameState.sAimStarPosition.x + RADIUS, GameState.sAimStarPosition.y));
			if (hit.transform != null)
			{
				ProcessAHit(hit);
			}
		}
		else
		{
			// Three or more shots are spread evenly on a circle of RADIUS, starting straight up at
			// 90°. For example, 3 shots give 90°, 210° and 330°.
			mMultiShotAmount = mMultiShots;
			float delta = 360f / mMultiShots;
			float start = 90f;
			for (int j = 0; j < mMultiShots; j++)
			{
				float angle = start + j * delta;
				float angleInRag = Mathf.Deg2Rad * angle;
				Vector2 aimStar = new Vector2(GameState.sAimStarPosition.x + RADIUS * Mathf.Cos(angleInRag), GameState.sAimStarPosition.y + RADIUS * Mathf.Sin(angleInRag));
				hit = GetGunHit(aimStar);
				if (hit.transform != null)
				{
					CreateBullet(hit);
					ApplyOneHitEffect(hit);
					ShowHitSparks(hit);
				}
			}
		}
	}
}
