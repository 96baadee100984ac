/*
 * A projectile that, when its trigger touches a collider named "Player", starts the player's
 * Boss3SkillEffect coroutine and removes itself through Spawner.Destroy.
 */
using System;
using UnityEngine;

[Serializable]
public class Boss3Venom : MonsterSimpleBullet
{
	/// <summary>
	/// Empty: the venom needs nothing set up at Start.
	/// </summary>
	public virtual void Start()
	{
	}

	public override void OnTriggerEnter(Collider collider)
	{
		if (collider.transform.name == "Player")
		{
			GameState.sPlayerRotation.StartCoroutine(GameState.sPlayerRotation.Boss3SkillEffect());
			Spawner.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Runs the same check as OnTriggerEnter on each physics step while the venom overlaps the
	/// player, and then removes the venom.
	/// </summary>
	public virtual void OnTriggerStay(Collider collider)
	{
		if (collider.transform.name == "Player")
		{
			GameState.sPlayerRotation.StartCoroutine(GameState.sPlayerRotation.Boss3SkillEffect());
			Spawner.Destroy(gameObject);
		}
	}
}
