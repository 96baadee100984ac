/*
 * A fading laser streak: its texture's horizontal scale shrinks linearly from 1 to 0 over
 * mLifeTime, and the object is destroyed when the scale reaches 0.
 */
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
		// For example, at 0.3 s of a 0.6 s life the scale is 0.5.
		float textureScale = 1f - mTimer / mLifeTime;
		if (!(textureScale > 0f))
		{
			UnityEngine.Object.Destroy(transform.gameObject);
			return;
		}
		renderer.material.mainTextureScale = new Vector2(textureScale, 1f);
	}
}
