/*
 * Moves the bullet straight along its forward axis each frame. It is removed through
 * Spawner.Destroy once lifeTime passes, once dist is used up, or when it enters any trigger except
 * the player or another bullet.
 */
using UnityEngine;

[System.Serializable]
public class SimpleBullet : MonoBehaviour
{
	public float speed = 50.0f;
	public float lifeTime = 2.0f;
    public float dist = 10000.0f;
	
	protected	float spawnTime;
	// The range left in this flight; each enable starts it again at dist.
	protected float mDistLeft;
	protected Transform mTransform;

	public virtual void OnEnable()
	{
   	 	mTransform = transform;
		spawnTime = Time.time;
		mDistLeft = dist;
	}

    public virtual void Update()
	{
		// Each frame moves speed × deltaTime units; at 50 and 0.02 s that is 1 unit.
		mTransform.position += mTransform.forward * speed * Time.deltaTime;
        mDistLeft -= speed * Time.deltaTime;
		// With the defaults, the 2 s lifetime ends the flight at about 100 units, long before dist
		// runs out.
		if ((Time.time > (spawnTime + lifeTime))	||	(mDistLeft < 0))
		{
			Spawner.Destroy(gameObject);
		}
	}
	
	public virtual void OnTriggerEnter(Collider otherCollider)
	{
		if (otherCollider.name == "Player" || otherCollider.name.Contains("Bullet"))
		{
			return;
		}
		
		Spawner.Destroy(gameObject);
	}
}
