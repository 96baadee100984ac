/*
 * Handles firing for one player gun. Init must run first: it finds the muzzle point, builds the
 * ray layer mask, centres the shared aim point, computes damage and cooldown, and selects this
 * gun's aim-star objects by its transform name. Fire shoots only when the cooldown, scaled by the
 * player speed factor, has passed. DoFireOneShot then plays hand and camera shakes and the sound,
 * resolves the hit through GetGunHit, and flashes the muzzle. CreateHits spawns the bullet and
 * applies damage according to the collider name. A polling coroutine started on enable turns the
 * red hit aim star back to the normal one after a short time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[RequireComponent(typeof (GameObject))]
public class Gun : MonoBehaviour 
{
	/// <summary>
	/// Seconds between shots before the player speed factor is applied.
	/// </summary>
	protected		float				 mCoolDownTime;
	protected		float				 mDamage;
	public			GameObject			 mBulletPrefab;
	
	protected		Renderer		     mMuzzleFlashRender				= null;
	protected		bool				 mIsCritHitEnabled				= false;
	protected		ParticleEmitter		 hitParticles;
	protected		float				 mLastFireTime;
	protected		int					 mLastShotFrame					= -1;
	protected		Transform 			 mShootPoint;
	protected		int					 mLayerMask;
	protected		int					 mLevel;
	protected		ArrayList			 mConfigStringAL;
	private			GameObject			 mPlayer						= null;
	public			static	float		 GUN_FIRE_VOLUMN				= 0.4f;
	private			float				 mSwitchOnTime;			// 武器激活时间
	private			float				 mLifeTime;				// 武器激活后的存活时间
	
	private			GameObject			 mNormalAimStar;
	private			GameObject			 mRedAimStar;
	
	/// <summary>
	/// Guns whose cooldown is at or below this count as rapid-fire. That choice affects the hand
	/// animation, the camera shake and the Start/EndFiring handling.
	/// </summary>
	private			float				 SWITCH_ANIM_CD_TIME						= 0.15f;
	private			float				 mRedAimStarTimer;
	/// <summary>
	/// At 0.05 added per poll, the red aim star stays up for two polls before it reverts.
	/// </summary>
	private			float				 SHOW_RED_AIM_STAR_TIME						= 0.1f;
	private			float				 myUpdateInterval							= 0.05f;
	private			bool				 mIsShowingRedAimStar;

	public virtual	float				GetLifeTime()
	{
		return mLifeTime;
	}
	
	public virtual	void				PlayGunFireSound(AudioClip audioClip)
	{
		GameState.sSoundPlayer.PlaySound(audioClip,GUN_FIRE_VOLUMN);
	}

	public virtual	void				Init()
	{
		hitParticles = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (hitParticles)
		{
			hitParticles.emit = false;				
		}
		
		mShootPoint								= transform.FindChild("MuzzleFlashContainer");
		
		// Only the Default and Terrain layers are hit by the first ray; the retry ray from the
		// muzzle uses no mask.
		mLayerMask 								= (1 << LayerMask.NameToLayer("Default")) | (1 << LayerMask.NameToLayer("Terrain"));
		
		// The flash renderer starts hidden; ShowMuzzleFlash turns it on briefly for each shot.
		if (transform.FindChild("MuzzleFlashContainer").FindChild("MuzzleFlash"))
		{
			mMuzzleFlashRender					= transform.FindChild("MuzzleFlashContainer").FindChild("MuzzleFlash").renderer;
			if (mMuzzleFlashRender)
			{
				mMuzzleFlashRender.enabled		= false;
			}
		}
		
		// The aim point is pinned to the screen centre, and CreateHits aims at this shared value.
		GameState.sAimStarPosition	= new Vector2(Screen.width * 0.5f	,	Screen.height * 0.5f);
		
		GameState.sAimStarContainer.position = GameState.sUICamera.ScreenToWorldPoint(new Vector3(GameState.sAimStarPosition.x, GameState.sAimStarPosition.y, 0));
		
		// This runs before any shot because Fire and the animations read mDamage and
		// mCoolDownTime.
		InitProperties();
		
		mPlayer								= GameObject.FindGameObjectWithTag("Player");

		mLifeTime							= CommonFunctions.CalcAdvGunTime(GameState.sGaojiGunTimeGrade);		
		
		// Hides every aim star, then turns on only the normal star matching this gun's name.
		GameState.sAimStarContainerScript.HideAll();
		mNormalAimStar						= GameState.sAimStarContainerScript.GetNormalAimStar(transform.name);
		mNormalAimStar.active				= true;
		
		mRedAimStar							= GameState.sAimStarContainerScript.GetRedAimStar(transform.name);
	}
	
	public virtual	void				OnEnable()
	{
		StartCoroutine(myUpdate());
	}
	
	public virtual	void				OnDisable()
	{
		
	}
		
	public virtual	void				InitProperties()
	{
		int	currentEffect				= CommonFunctions.CalcCurrentDefaultGunEffect();
		
		mDamage								= CommonFunctions.CalGunDamage(GameState.sDefaultGunDamageGrade);
		
		// The firing rate is in shots per minute, so a rate of 600 gives 0.1 s. The result is
		// raised to MIN_CD_TIME if it falls below it.
		mCoolDownTime						= 60f/CommonFunctions.CalcGunFiringRate(GameState.sDefaultGunFiringRateGrade);
		if (mCoolDownTime < Constants.MIN_CD_TIME)
		{
			mCoolDownTime					= Constants.MIN_CD_TIME;
		}
	}
	
	public virtual void					SetLevel(int level)
	{
		mLevel = level;	
	}

	public virtual	void				StartFiring()				// 开火开始
	{
		// For rapid-fire guns the hand animation runs across the whole burst, and EndFiring stops
		// it.
		if (mCoolDownTime <= SWITCH_ANIM_CD_TIME)
		{
			// 冲锋枪的射击动画很特殊使用特殊动画
			PlayFireHandAnimation();
		}	
	}
	
	public virtual	void				EndFiring()					// 开火结束
	{
		if (mCoolDownTime <= SWITCH_ANIM_CD_TIME)
		{
			// 冲锋枪的射击动画很特殊使用特殊动画
			StopFireHandAnimation();
		}		
	}
	
	public virtual	bool				IsCDTimeFinished()
	{
		// Dividing by the speed factor shortens the wait; a factor of 2 on a 0.2 s cooldown gives
		// 0.1 s. The comparison is strict.
		return (Time.time - mLastFireTime > mCoolDownTime*(1f/GameState.sPlayerRotation.GetSpeedFactor()));
	}

	public virtual 	void				Fire(Vector2 position)		// 判断是否冷却结束 如果结束 就开始执行一次射击
	{
		// While the boss skill effect is active, the shot is ignored and the fire time is left
		// unchanged.
		if (GameState.sPlayerRotation.IsInBoss1SkillEffect())
		{
			return;
		}
		
		if (IsCDTimeFinished())
		{
			DoFireOneShot();
			// This time is recorded even when DoFireOneShot returns early during a gun switch, so
			// a blocked shot still restarts the cooldown.
			mLastFireTime = Time.time;
		}
	}
	
	public virtual	void				PlayFireSound()
	{
	}
	
	public virtual	void				PlayFireHandAnimation()
	{
		if (mCoolDownTime > SWITCH_ANIM_CD_TIME)
		{
			transform.parent.animation.Play("PuTongQiangHandShake");			
		}
		else
		{
			transform.parent.animation.Play("JiGuangQiangHandShake");				
		}
	}
	
	public virtual	void				PlayFireCameraAnimation()
	{
		if (mCoolDownTime > SWITCH_ANIM_CD_TIME)
		{
			// Only slower guns shake the camera.
			GameState.sMainCamera.transform.animation.Play("PuTongQiangCameraShake");
		}
	}
	
	public virtual	void				StopFireHandAnimation()
	{
		transform.parent.animation.Stop();
	}
	
	public virtual	void				DoFireOneShot()				// 执行一次射击
	{	
		// No effects or hits happen while a gun switch is in progress.
		if (GameState.sIsSwitchingGun)
		{
			return;
		}
				
		PlayFireHandAnimation();
			
		PlayFireCameraAnimation();
		
		PlayFireSound();
		
		CreateHits();
			
		StartCoroutine(ShowMuzzleFlash());
	}
	
	public virtual	void				CreateHits()					// 计算射线 生成射线轨迹效果
	{		
		RaycastHit hit = GetGunHit(GameState.sAimStarPosition);
	    
	  	// A miss comes back as a default RaycastHit whose transform is null, and that skips every
	  	// effect.
	  	if (!System.Object.ReferenceEquals(hit, null) && hit.transform != null)
	    {
			CreateBullet(hit);
			ShowBullet(hit);
	   	  	ApplyOneHitEffect(hit);
	   	  	ShowHitSparks(hit);
		}
	}
	
	public virtual	void				ShowBullet(RaycastHit hit)	// 显示子弹轨迹
	{
		
	}
	
	public virtual	void				ShowPenXue(RaycastHit hit)	// 显示喷血效果
	{
		if (CommonFunctions.IsMonster(hit.collider.name))
		{		
			(hit.transform.GetComponent(typeof(Monster)) as Monster)	.ShowPenXue(hit.point);
		}
	}
	
	public virtual	void				ApplyOneHitEffect(RaycastHit hit)	// 施加一次伤害效果
	{
		if (hit.collider.name == null)
		{
			return;
		}
		
		// Head colliders take critical damage, except on Gun_4 and Gun_5, which deal normal damage
		// there.
		if (hit.collider.name.Contains("MonsterHead"))
		{
			ShowPenXue(hit);
			
			// 对符文枪和火箭筒不施加暴击
			if (transform.name == "Gun_4" || transform.name == "Gun_5")
			{
				ApplyOneNormalHit(hit);
			}
			else
			{
				ApplyOneCritHit(hit);
			}
		}
		else if (CommonFunctions.IsMonster(hit.collider.name))
		{
			ShowPenXue(hit);
					
	   	  	ApplyOneNormalHit(hit);
		}
		else if (hit.collider.name.Contains("Assistance"))
		{
			// 恢复物品
			hit.collider.SendMessageUpwards("GoToPlayer",SendMessageOptions.DontRequireReceiver);
		}
	}
		
	public virtual	void				ApplyOneCritHit(RaycastHit hit)	// 施加一次暴击伤害效果
	{	
 		// RaycastHit.transform is the transform of the hit rigidbody or collider, so Monster must
 		// be on that object.
 		if (hit.transform.GetComponent(typeof(Monster)) as Monster)
   	  	{ 		
    		(hit.transform.GetComponent(typeof(Monster)) as Monster).CritHit(mDamage,hit.point);
   	  	}
	}
	
	public virtual	void				ApplyOneNormalHit(RaycastHit hit)	// 施加一次普通伤害效果
	{
		if (CommonFunctions.IsMonster(hit.collider.name))
		{
			(hit.transform.GetComponent(typeof(Monster)) as Monster).StartCoroutine((hit.transform.GetComponent(typeof(Monster)) as Monster).ApplyDamage(mDamage));
		}
	}
	
	public virtual	IEnumerator			ShowMuzzleFlash()
	{		
		// The flash stays visible for two rendered frames.
		if (mMuzzleFlashRender)
		{
			mMuzzleFlashRender.enabled						= true;	
			yield return null;
			yield return null;
			mMuzzleFlashRender.enabled						= false;
		}
	}
			
	public virtual	RaycastHit			GetGunHit(Vector2 aimPosition)	// 计算射击目标
	{
		RaycastHit blankHit = new RaycastHit();
		
		if (System.Object.ReferenceEquals(aimPosition, null))
		{
			return blankHit;
		}
				
      	RaycastHit hit = new RaycastHit();
		Ray	ray = Camera.main.ScreenPointToRay(aimPosition);
		
				
		// The first ray goes from the camera through the aim point, up to 2000 units. A monster
		// hit is returned directly. Any other point is re-aimed from the muzzle with a 200-unit
		// ray on all layers, so an object between the gun and that point is hit instead. If that
		// second ray misses, the result is blank.
		if	(Physics.Raycast(ray, out hit, 2000, mLayerMask))
   	   	{
			if (CommonFunctions.IsMonster(hit.collider.name))
			{
				return hit;
			}
			else
			{
				Vector3 shootDirection = hit.point - mShootPoint.position;
				if (Physics.Raycast(mShootPoint.position, shootDirection.normalized, out hit, 200))
	  	   	   	{
	  	   	   	 	return hit;
				}
			}			
	    }
		
		return blankHit;
	}

	
	public virtual	void				ShowHitSparks(RaycastHit hit)			// 射击特效，如爆炸等
	{
		
	}
	
	public virtual	void				CreateBullet(RaycastHit hitInput)
	{
		Quaternion hitRotation = new Quaternion();
		
		// The direction is taken from the gun's own position, while the bullet spawns at the
		// muzzle point.
		Vector3 hitDirection = hitInput.point - transform.position;
		hitRotation = Quaternion.LookRotation(hitDirection);
		Spawner.Spawn(mBulletPrefab,mShootPoint.position, hitRotation, true);

	}

	public virtual	void				ShakeGun()			// 播放抖动动画
	{
		animation.CrossFade("GunShake");
	}
	public virtual	void				StopShakeGun()		// 停止抖动动画
	{
		animation.Stop("GunShake");
	}
	
	public virtual		float			GetCDTime()
	{
		// This is the same effective cooldown that IsCDTimeFinished compares against.
		return mCoolDownTime*(1f/GameState.sPlayerRotation.GetSpeedFactor());
	}
	
	private IEnumerator myUpdate()
	{
		while (true)
		{
			if (mIsShowingRedAimStar)
			{
				mRedAimStarTimer								= mRedAimStarTimer + myUpdateInterval;
					
				if (mRedAimStarTimer >= SHOW_RED_AIM_STAR_TIME)
				{
					ShowNormalAimStar();
				}
			}
				
			yield return new WaitForSeconds(myUpdateInterval);
		}
	}
	
	public virtual	void				ShowRedAimStar()
	{
		// If the red star is already showing, a new hit only resets its timer, which extends the
		// display.
		if (mRedAimStar.active == true)
		{
			mRedAimStarTimer			= 0;
			return;
		}

		mIsShowingRedAimStar			= true;
		mRedAimStarTimer				= 0;
		
		mNormalAimStar.active			= false;
		mRedAimStar.active				= true;
	}
	
	public virtual	void				ShowNormalAimStar()
	{
		mIsShowingRedAimStar			= false;
		mNormalAimStar.active			= true;
		mRedAimStar.active				= false;
	}
}
