/*
 * Fires a monster projectile at the player's position as it was when the bullet was enabled, and
 * damages the player on contact. After spawning, SetDamage must be called to supply the damage and
 * the attacking monster, which are passed to the player's damage handler. The bullet removes
 * itself through Spawner on a hit, on timeout, or when its distance budget runs out.
 */
using UnityEngine;

[System.Serializable]
public class MonsterSimpleBullet : SimpleBullet
{
    public float angularSpeed = -2000;


    protected float mDamage;
    Monster mMonsterScript;
    string mMonsterName;

    public override void OnEnable()
    {
        // The target is captured once on enable, so the bullet does not home in on the player.
        mTargetPosition = GameState.sPlayerPosition;
        base.OnEnable();
    }

    public virtual void SetDamage(float damage,Monster monsterScript,object monsterName)
    {
        mDamage = damage;
        mMonsterScript = monsterScript;
        // A monsterName that is not a string becomes null.
        mMonsterName = monsterName as string;
    }

    Vector3 mTargetPosition;

    public override void Update()
    {
        // Each step is proportional to the remaining gap, so the bullet slows near its target. At
        // speed 5 and a 0.02 s frame it covers 10% of the gap, while mDistLeft still drops by the
        // full speed.
        Vector3 targetDir = mTargetPosition - mTransform.position;
        mTransform.position += targetDir * speed * Time.deltaTime;


        mDistLeft -= speed * Time.deltaTime;

        if (Time.time > spawnTime + lifeTime || mDistLeft < 0)
        {
            Spawner.Destroy(this.gameObject);
            return;
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.name.Contains("Player"))
        {
            GameState.sPlayerDamage.ApplyDamage(mDamage,mMonsterScript,mMonsterName,mTransform.position);
            Spawner.Destroy(this.gameObject);
            return;
        }
    }
}
