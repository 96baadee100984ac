using UnityEngine;
using Xunit;

public class SpawnerTests : GameRun
{
	[Fact]
	public void PooledCopiesAreNamedApartReusedAndOverflowIsDestroyed()
	{
		Engine.Start("LoadingScene");
		Wait(2);
		// A spawner of its own in the level scene, pooling two copies of the level's first monster
		// and one of the gun's bullet.
		GameObject prefab = GameState.sMonsterFactory.mFirstMonster;
		GameObject bulletPrefab = GameObject.FindWithTag("HandContainer").transform.FindChild("Hand/Gun_2_0").GetComponent<Gun>().mBulletPrefab;
		Spawner spawner = new GameObject("TestSpawner").AddComponent<Spawner>();
		spawner.mSceneCaches = new[] { new ObjectCache { prefab = prefab, cacheSize = 2 }, new ObjectCache { prefab = bulletPrefab, cacheSize = 1 } };
		spawner.mSharedCaches = new ObjectCache[0];
		spawner.Init();
		GameState.sMonsterInfoAL.Clear();

		Vector3 ahead = new Vector3(0, 0, 10);
		GameObject a = Spawner.Spawn(prefab, ahead, Quaternion.identity);
		GameObject b = Spawner.Spawn(prefab, ahead, Quaternion.identity);
		// Monsters are listed by name: each copy has its own.
		Assert.Equal(2, GameState.sMonsterInfoAL.Count);

		// The pool is used up: a new copy, which Destroy really destroys.
		GameObject extra = Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity);
		Assert.True(extra != a && extra != b);
		Spawner.Destroy(extra);
		Engine.Frame(kFrame);
		Assert.True(extra == null);

		// Reuse takes the copy handed out longest ago and restarts it: it turns to the player again.
		Assert.Same(a, Spawner.Spawn(prefab, ahead, Quaternion.identity, true));
		Assert.True(a.transform.forward.z < 0);
		// A destroyed copy goes back to the pool.
		Spawner.Destroy(b);
		Assert.False(b.active);
		Assert.Same(b, Spawner.Spawn(prefab, Vector3.zero, Quaternion.identity));
		Assert.True(b.active);
		Assert.Equal(2, GameState.sMonsterInfoAL.Count);

		// A reused bullet has its whole range again: 60 units, 50 of them flown before.
		Vector3 sky = new Vector3(0, 200, 0);
		SimpleBullet bullet = Spawner.Spawn(bulletPrefab, sky, Quaternion.identity).GetComponent<SimpleBullet>();
		bullet.dist = 60;
		Wait(1);
		Spawner.Destroy(bullet.gameObject);
		Assert.Same(bullet.gameObject, Spawner.Spawn(bulletPrefab, sky, Quaternion.identity));
		Wait(0.5f);
		Assert.True(bullet.gameObject.active);
	}
}
