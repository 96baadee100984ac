/*
 * Implements a gun that deals damage every frame while firing instead of once per shot.
 * StartFiring begins a burst, and Update then fires one shot each frame. The burst ends once 0.2
 * seconds pass without another StartFiring call, so input must keep calling StartFiring while it
 * is held. Damage per frame is scaled by frame time so the total rate equals mDamage per cool-down
 * period.
 */
using UnityEngine;

[System.Serializable]
public class ContinuousAttackGun : Gun
{

    protected bool mIsShooting;

    protected float mDeltaTime;
    protected float mTimeSinceLastTouch;

    public override void Init()
    {
        base.Init();
        mIsShooting = false;
        mTimeSinceLastTouch = 0;
    }


    public virtual void Update()
    {

        // Switching guns ends any burst in progress.
        if (GameState.sIsSwitchingGun && mIsShooting) EndFiring();

        if (mIsShooting)
        {

            // Stored so ApplyOneNormalHit can scale damage by this frame's length.
            mDeltaTime = Time.deltaTime;

            DoFireOneShot();

            mTimeSinceLastTouch += Time.deltaTime;
            if (mTimeSinceLastTouch > 0.2f) EndFiring();

        }

    }

    public override void ApplyOneNormalHit(RaycastHit hit)
    {
        // With mDamage 10, a 0.5 s cool-down and a 0.02 s frame, a hit deals 0.4 damage this
        // frame, which is 20 per second.
        float realDamage = mDamage * mDeltaTime / mCoolDownTime;
        if (CommonFunctions.IsMonster(hit.collider.name))
        {
            ((Monster)(hit.transform.GetComponent(typeof(Monster)))).StartCoroutine( ((Monster)(hit.transform.GetComponent(typeof(Monster)))).ApplyDamage(realDamage));
        }
    }

    /// <summary>
    /// Does nothing, because this gun fires from Update.
    /// </summary>
    public override void Fire(Vector2 position) { }


    public override void StartFiring()
    {
        // The timer is reset before the guard, so repeated calls during a burst keep it alive.
        mTimeSinceLastTouch =0;

        if (GameState.sIsSwitchingGun || mIsShooting) return;
        mIsShooting = true;
        PlayContinuousSound();

        RaycastHit hit = GetGunHit(GameState.sAimStarPosition);

        ShowBullet(hit);

        PlayFireHandAnimation();

    }

    public override void EndFiring()
    {
        if (!mIsShooting) return;
        mIsShooting = false;
        StopContinuousSound();

        HideBullet();

        StopFireHandAnimation();
    }

    public override void CreateBullet(RaycastHit hitInput) { }

    public override void ShowBullet(RaycastHit hit) { }
    public virtual void HideBullet() { }


    public override void PlayFireHandAnimation()
    {
        (transform.parent).animation.Play("JiGuangQiangHandShake");
    }


    public override void PlayFireCameraAnimation() { }

    public override void StopFireHandAnimation()
    {
        (transform.parent).animation.Stop();
    }

    public virtual void PlayContinuousSound()
    {
    }

    public virtual void StopContinuousSound()
    {
    }

}
