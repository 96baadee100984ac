/*
 * A bomb that flies along its negative forward axis at 20 units per second. It explodes on hitting
 * anything whose name lacks "FeiDan", or 2 seconds after being enabled. The explosion spawns an
 * effect, shakes the camera, calls FeiDanExplode on every monster in GameState.sMonsterInfoAL,
 * plays a sound, removes the bomb and raises the drop-bomb flags.
 */
using System;
using UnityEngine;

[Serializable]
public class FeiDan : MonoBehaviour
{
	public GameObject feidanExplosion;

	private float lifeTime = 2f;

	private float spawnTime;

	public virtual void OnEnable()
	{
		// Set on every enable, so a pooled bomb gets a fresh lifetime each time Spawner
		// reactivates it.
		spawnTime = Time.time;
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (!collision.transform.name.Contains("FeiDan"))
		{
			Explode();
		}
	}

	public virtual void Explode()
	{
		Spawner.Spawn(feidanExplosion, base.transform.position, feidanExplosion.transform.rotation);
		GameState.sMainCamera.animation.Play("FeiDanCameraShake");
		// The list is walked backwards, so if a call removes its own entry the indices still to
		// visit stay valid.
		for (int i = GameState.sMonsterInfoAL.Count - 1; i >= 0; i--)
		{
			MonsterInfo monsterInfo = (MonsterInfo)GameState.sMonsterInfoAL[i];
			monsterInfo.mMonsterScript.FeiDanExplode();
		}
		GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mFeiDanExplode, 1f);
		Spawner.Destroy(base.transform.gameObject);
		GameState.sIsDroppingBomb = true;
		GameState.sDropBombTimer = 0;
	}

	public virtual void Update()
	{
		base.transform.position += base.transform.forward * -1f * 20f * UnityEngine.Time.deltaTime;
		// Once the 2 second lifetime has passed, the bomb explodes even if it hit nothing.
		if (!(Time.time <= spawnTime + lifeTime))
		{
			Explode();
		}
	}
}
