/*
 * Drives a spawned weapon pickup. It grows from zero to its prefab scale, then spins in place. If
 * it is not collected within ten seconds of counted time, it shrinks and its parent object is
 * removed through Spawner. GoToPlayer releases the rigidbody so FixedUpdate steers the pickup
 * toward the object tagged Hand. When it then touches a collider named Player, Process reads the
 * gun name from the parent's name, starts weapon selection on GameState.sPlayerWeapons and removes
 * the parent.
 */
using System;
using UnityEngine;

[Serializable]
public class AssistanceDamageReceiver : MonoBehaviour
{
    private bool mIsFlyingToPlayer = false;
    private float mTargetScale;
    private bool mIsReady = false;
    private float mDestroyDelay;
    private bool mIsDisappearing = false;
    private Vector3 mPosition;
    private Quaternion mRotation;

    private static readonly Vector3 FLYING_GUN_ROTATION = new Vector3(54.51498F, 6.819206F, 3.734482F);

    public virtual void Start()
    {
        mIsFlyingToPlayer = false;
        mIsDisappearing = false;
        // The prefab's x scale becomes the size to grow to. All three axes then start from zero.
        mTargetScale = transform.localScale.x;
        transform.localScale = new Vector3(0, 0, 0);
    }

    public virtual void Awake()
    {
        // The local pose is recorded once, so OnEnable can restore it each time the object is
        // enabled.
        mPosition = transform.localPosition;
        mRotation = transform.localRotation;
    }

    public virtual void OnEnable()
    {
        mIsReady = false;
        mIsFlyingToPlayer = false;
		mIsDisappearing = false;
		mDestroyDelay = 0;
        transform.localPosition = mPosition;
        transform.localRotation = mRotation;
        rigidbody.constraints = RigidbodyConstraints.FreezePosition;
    }

    public virtual void Update()
    {
        if (!mIsReady)
        {
            if (transform.localScale.x < mTargetScale)
            {
                Vector3 scale = transform.localScale;
                // Each axis grows by twice the target per second, so it reaches full size in about
                // half a second. With a target of 1 and a 0.02 s frame, it gains 0.04 per frame.
                scale.x = scale.x + (mTargetScale * Time.deltaTime) * 2F;
                scale.y = scale.y + (mTargetScale * Time.deltaTime) * 2F;
                scale.z = scale.z + (mTargetScale * Time.deltaTime) * 2F;
                transform.localScale = scale;
            }
            else
            {
                mIsReady = true;
            }
        }

        // The ten-second lifetime only counts while the pickup is not flying and no help screen is
        // shown.
        if (!mIsFlyingToPlayer && !GameState.sIsShowHelp)
        {
            mDestroyDelay += Time.deltaTime;
            if (mDestroyDelay >= 10F)
            {
                mIsDisappearing = true;
            }
        }

        if (mIsDisappearing)
        {
            // The pickup shrinks at the growth rate until its x scale drops to 0.1, then the whole
            // parent object is removed.
            if (transform.localScale.x > 0.1F)
            {
                Vector3 scale = transform.localScale;
                scale.x = scale.x - (mTargetScale * Time.deltaTime) * 2F;
                scale.y = scale.y - (mTargetScale * Time.deltaTime) * 2F;
                scale.z = scale.z - (mTargetScale * Time.deltaTime) * 2F;
                transform.localScale = scale;
            }
            else
            {
                mIsDisappearing = false;
                //这里用Destroy有问题。
                Spawner.Destroy((transform.parent).gameObject);
            }
        }
    }

    public virtual void FixedUpdate()
    {
        if (mIsFlyingToPlayer)
        {
            Vector3 direction = GameObject.FindWithTag("Hand").transform.position-transform.position;
            // The direction to the hand is recomputed every physics step, and speed is held at 30
            // units per second.
            rigidbody.velocity = 30F * direction.normalized;
        }
        else
        {

            // When not flying, the pickup only spins about the y axis, because the constraint set
            // in OnEnable keeps its position frozen.
            rigidbody.angularVelocity = new Vector3(0, -4, 0);
        }
    }

    //玩家点击显示的武器则自动飞行到玩家身边。
    public virtual void GoToPlayer()
    {
        // Clicks are ignored until the pickup is fully grown and while it is shrinking.
        if (!mIsReady)
            return;
        if (mIsDisappearing)
            return;
        if (!mIsFlyingToPlayer)
        {
            rigidbody.angularVelocity = new Vector3(0,0,0);
            transform.rotation = GameState.sCurrentGunObj.transform.rotation;
            transform.parent.FindChild("GUN_diao").gameObject.SetActiveRecursively(false);
            rigidbody.constraints = RigidbodyConstraints.None;
            mIsFlyingToPlayer = true;
        }
    }
    
    //消息，当武器碰到玩家。
    public virtual void OnTriggerEnter(Collider otherCollider)
    {
        if (mIsFlyingToPlayer && otherCollider.transform.name == "Player")
            Process();
    }

    public virtual void OnTriggerStay(Collider otherCollider)
    {
        // This is also checked on stay, so a pickup that already overlaps the player when flight
        // starts is still collected.
        if (mIsFlyingToPlayer && otherCollider.transform.name == "Player")
            Process();
    }

    public virtual void Process()
    {
        string assistanceName = transform.parent.name;
        if (assistanceName.Contains("Gun"))
        {
            // The 11-character prefix is stripped. A parent named Assistance_Gun_3(Clone) becomes
            // Gun_3(Clone), and the lines below cut that to Gun_3.
            string gunName = assistanceName.Substring("Assistance_".Length, assistanceName.Length - "Assistance_".Length);
            int index = gunName.IndexOf("(Clone)");
            if (index > 0)
            {
                gunName = gunName.Substring(0, index);
            }
            GameState.sPlayerWeapons.StartCoroutine_Auto(GameState.sPlayerWeapons.SelectWeapon(gunName));
        }
        //这里用Destroy有问题。
        Spawner.Destroy((transform.parent).gameObject);
    }
}
