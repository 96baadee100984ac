using UnityEngine;
using System.Collections;

/// <summary>
/// A monster that attacks from a distance: where a close monster's blow lands, this one fires a
/// bullet (mBulletPrefab, a MonsterSimpleBullet) at the player, and the bullet carries the damage.
/// </summary>
[System.Serializable]
public class DistanceAttackMonster : Monster
{
	public GameObject mBulletPrefab;

	public override IEnumerator DoDamage()
	{
		// Fired from half the collider's height above the monster's position, toward the player.
		Vector3 position = mTransform.position;
		position.y += collider.bounds.extents.y;
		
		GameObject bullet = Spawner.Spawn(mBulletPrefab, position, Quaternion.LookRotation(GameState.sPlayerPosition - position));
		((MonsterSimpleBullet)bullet.GetComponent(typeof(MonsterSimpleBullet))).SetDamage(mAttackDamage, this, mTransform.name);
		
		yield return null;
	}
}
