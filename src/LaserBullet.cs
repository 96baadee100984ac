using System;
using UnityEngine;

[Serializable]
public class LaserBullet : MonoBehaviour
{
	public float mLifeTime = 0.6f;

	public float mTimer;

	public virtual void Start()
	{
		mTimer = 0f;
	}

	public virtual void Update()
	{
		mTimer += Time.deltaTime;
		// Texture scale shrinks from 1 to 0 over the lifetime; for example, it is 0.5 at 0.3
		// seconds.
		float dist = 1f - mTimer / mLifeTime;
		if (!(dist > 0f))
		{
			UnityEngine.Object.Destroy(transform.gameObject);
			return;
		}
		float distScale = dist;
		renderer.material.mainTextureScale = new Vector2(distScale, 1f);
	}
}
