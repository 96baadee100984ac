/*
 * Removes its object through Spawner mLifeTime seconds after each enable, because OnEnable
 * restarts the timer.
 */
using UnityEngine;

[System.Serializable]
public class SelfDestroy : MonoBehaviour
{
    public float mLifeTime;

	private float mTimer;
	public virtual void OnEnable() {
        mTimer =0;
	}

	public virtual void Update () {
        mTimer += Time.deltaTime;
        if (mTimer >=mLifeTime)
        {
            Spawner.Destroy(this.gameObject);
        }
        
	}
}
