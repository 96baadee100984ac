/*
 * Drives one enemy's life cycle. On each enable it targets the Player-tagged object, scales
 * health, speed, reward and attack pause by GameState.sCurrentLevel, registers itself in
 * GameState.sMonsterInfoAL and starts the MakeDecision coroutine. That loop picks one action per
 * pass: follow a waypoint route, back off, attack, or walk toward the target, and it moves the
 * body only by physics forces through PushTheMonster. Damage arrives through ApplyDamage, CritHit,
 * FeiDanExplode or a neighbour's LighteningExplode. At zero health Die pays the reward and plays
 * the death animation, and DieBottomHalf drops the assistance item and hands the object to
 * Spawner.Destroy. Animation calls go to a MonsterAnimationScript child when one exists, otherwise
 * to legacy Animation clips by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]

public class Monster : MonoBehaviour {

	public float mMovingSpeed;
	public float mAttackRange;
	public float mAttackDamage;
	public float mMaxBlood;

	/// <summary>
	/// Level-scaled copies of mMaxBlood and mMovingSpeed are set in OnEnable; mCurrentBlood counts
	/// down from mRealMaxBlood and may go below zero on an overkill.
	/// </summary>
	protected float mRealMaxBlood;
	protected float mCurrentBlood;
	protected float mAnimationPlaySpeed;
	protected float mHitAnimationSpeed;
	protected float mRotationSpeed;

	protected GameObject mTarget;
	protected bool mIsDead;
	protected bool mHasBeenHitted;
	protected bool mHasRotatedForSearch;

	protected ArrayList mWaypointAL;
	protected bool mIsFollowingWayPoint;

	private string mAssistance;
	private Transform mEyes;

	public bool mIsInFreezeEffect;

	/// <summary>
	/// Distance in world units below which MakeDecision backs the monster away instead of attacking
	/// or closing in.
	/// </summary>
	private static float MIN_DISTANCE_TO_PLAYER = 7f;
	
	/// <summary>
	/// True only between the start of the attack animation and the end of its damage window inside
	/// Attack. It is separate from mIsAttack, which SetIsAttack holds for five seconds.
	/// </summary>
	private bool mIsAttacking;

	protected float mLevelBloodCoef;

	private bool mIsAttack;

	/// <summary>
	/// Set by OnCollisionStay and cleared by the next PushTheMonster call, which then skips its
	/// push.
	/// </summary>
	private bool mIsBlockedByOtherMonster;

	public GameObject[] mChangeColorParts;
	private ChangeColorScript[] mChangeColorScripts;

	public GameObject mFlyRack;

	protected Transform mTransform;
	public Collider mMonsterHeadCollider;

	private GameObject mPenXue1;
	private GameObject mPenXue2;
	public GameObject mLighteningExplodeEffect;

	private Transform mHead;

	protected int mMoney;

	protected float mRealMovingSpeed;

	protected bool mIsCritHitted;

	protected bool mIsElite;

	protected bool mIsBoss;

	protected GameObject mBloodBarPositionGO;

	protected float mAttackWaitTime = 1;
	/// <summary>
	/// mAttackWaitTime scaled by the level coefficient; this is the standby pause after each
	/// attack.
	/// </summary>
	protected float mRealAttackWaitTime;

	private MonsterAnimationScript mMonsterAnimationScript;

	private bool mIsAdjusting;

	/// <summary>
	/// The last blood spray spawned, kept so ShowPenXue shows at most one active spray at a time.
	/// </summary>
	private GameObject mPenXue;

	public virtual void Awake()
	{
		mTransform = transform;

		// The head collider is optional, and later code checks it before enabling or disabling it.
		if(mTransform.FindChild("MonsterHead"))
			mMonsterHeadCollider = mTransform.FindChild("MonsterHead").collider;

		// The array is filled in the same order as mChangeColorParts, and ChangeColorInit,
		// ResetColor and ChangeColor all loop over it.
		mChangeColorScripts = new ChangeColorScript[mChangeColorParts.Length];
		for(int i=0; i<mChangeColorParts.Length; i++)
		{
			GameObject go = mChangeColorParts[i];
			mChangeColorScripts[i] = (ChangeColorScript)go.GetComponent(typeof(ChangeColorScript));
		}
		ChangeColorInit();

		// The blood-spray prefabs and the lightning explosion effect come from the GameState on
		// the GameController object; without that object they stay unset.
		if(GameObject.FindGameObjectWithTag("GameController"))
		{
			mPenXue1 = ((GameState)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameState))).mPenXue1;
			mPenXue2 = ((GameState)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameState))).mPenXue2;  
			mLighteningExplodeEffect = ((GameState)GameObject.FindGameObjectWithTag("GameController").GetComponent(typeof(GameState))).mLighteningGunExplode;  
		}
		mHead = mTransform.FindChild("MonsterHead");

		// A child named BloodBarPosition must exist, because .gameObject is read straight from the
		// lookup result.
		mBloodBarPositionGO = mTransform.FindChild("BloodBarPosition").gameObject;

		if(mTransform.FindChild("MonsterAnimation"))
			mMonsterAnimationScript = (MonsterAnimationScript)mTransform.FindChild("MonsterAnimation").GetComponent(typeof(MonsterAnimationScript));
	}

	/// <summary>
	/// Runs on every enable, so every per-life value is reset here rather than in Awake. With no
	/// Player-tagged object it returns before any reset and never starts the decision loop.
	/// </summary>
	public virtual void OnEnable()
	{ 
		SetTarget();
		if(mTarget == null) return;

		// Only the waypoint list decides route following. A null or empty list makes
		// WhetherStillFollowWP false, and the monster goes straight for the target.
		mIsFollowingWayPoint = ShouldFollowWayPoint();
		if(mIsFollowingWayPoint)
			mWaypointAL = BuildRoad();
		else
			mWaypointAL = null;

		RotateTowardsTarget();
		mAnimationPlaySpeed = 1.0f;
		mHitAnimationSpeed = 0.2f;
		mRotationSpeed = 5.0f;
		mHasRotatedForSearch = false;
		
		mIsDead = false;
		mHasBeenHitted = false;
		mIsInFreezeEffect = false;
		mIsCritHitted = false;

		// blood amount will be changed based on current level
		mLevelBloodCoef = Constants.MONSTER_BLOOD_INCREASE_COEF * GameState.sCurrentLevel + 1;
		// mLevelBloodCoef is a linear factor. For example, a coefficient of 0.1 at level 5 gives
		// 1.5, so an mMaxBlood of 100 starts at 150.
		mRealMaxBlood = mLevelBloodCoef * mMaxBlood;
		mCurrentBlood = mRealMaxBlood;

		// The reward is computed from the unscaled mMaxBlood together with the level, not from
		// mRealMaxBlood.
		mMoney = Mathf.RoundToInt(CommonFunctions.CalcMonsterMoney(mMaxBlood, GameState.sCurrentLevel));
		mRealMovingSpeed = mMovingSpeed * CommonFunctions.CalcMonsterSpeedCoef(GameState.sCurrentLevel);
		mRealAttackWaitTime = mAttackWaitTime * CommonFunctions.CalcMonsterAttackWaitCoef(GameState.sCurrentLevel);
		mEyes = mTransform.FindChild("Eyes");

		ResetColor();

		mTransform.collider.enabled = true;
		if(mMonsterHeadCollider)
			mMonsterHeadCollider.enabled = true;
		if(mFlyRack != null)
			mFlyRack.active = true;

		AddMonsterInfo();

		// Clears any position freeze left over from an attack or a death before the monster is
		// reused.
		UnFreezePosition();

		StartCoroutine(MakeDecision()); 
	}

	public virtual void AddMonsterInfo(){
		// Entries are matched by GameObject name, so a second monster with the same name adds no
		// entry of its own.
		int index = GetIndex(mTransform.name);
		if(index < 0){
			MonsterInfo info = new MonsterInfo();
			info.mName = mTransform.name;
			info.mMonsterScript = (Monster)GetComponent(typeof(Monster));

			GameState.sMonsterInfoAL.Add(info);
		}
	}

	public virtual void RemoveMonsterInfo(){
		int index = GetIndex(mTransform.name);
		if(index >= 0)
			GameState.sMonsterInfoAL.RemoveAt(index);
	}

	/// <summary>
	/// Linear search returning the first entry with a matching name, or -1 when none matches.
	/// </summary>
	public virtual int GetIndex(string monsterName){
		int index = -1;
		for(int i=0; i<GameState.sMonsterInfoAL.Count; i++){
			MonsterInfo info = (MonsterInfo)GameState.sMonsterInfoAL[i];
			if(info.mName == monsterName){
				index = i;
				break;
			}
		}
		return index;
	}

	public virtual void SetIsElite(bool isElite){
		mIsElite = isElite;
	}

	public virtual void SetAssistance(string assistance) {
		mAssistance = assistance;
	}

	public virtual string GetAssistance() {
		return mAssistance;
	}

	public virtual void FreezePosition(){
		// Only the position bits are added with OR, so any rotation constraints already set stay
		// in place.
		rigidbody.constraints = rigidbody.constraints | RigidbodyConstraints.FreezePositionX
		| RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;
	}

	public virtual void UnFreezePosition(){
		// Clears only the three position bits and leaves rotation constraints unchanged.
		rigidbody.constraints = rigidbody.constraints & ~(RigidbodyConstraints.FreezePositionX
		| RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ);
	}
	

	public virtual IEnumerator MakeDecision()
	{
		// Each pass runs one action coroutine to completion before deciding again. The loop ends
		// only when the target is gone, the monster dies or the game is over.
		while (true) {
			if(mTarget == null)
				yield break;
			
			if(mIsDead || GameState.sGameIsOver) yield break;
			
			// While paused, the loop polls every 0.1 s instead of acting.
			if(GameState.sIsPaused || Time.timeScale == 0)
			{
				yield return new WaitForSeconds(0.1f);
				continue;
			}
			
			if(WhetherStillFollowWP(mWaypointAL) && mIsFollowingWayPoint){
				yield return StartCoroutine(MoveAlongWP());
			} else {
				RotateTowardsTarget();
				
				// The too-close check comes before the range check, so a target nearer than 7
				// units makes the monster back away rather than attack.
				if(IsTooCloseToPlayer()){
					yield return StartCoroutine(MoveBackwardWithoutAnim(mTarget.transform.position));
				}
				else if(IsWithInAttackRange())
				{
					yield return StartCoroutine(Attack());
				}
				else
				{
					yield return StartCoroutine(MoveTowards(mTarget.transform.position));
				}
			}
			
			// The elite icon is shown again after every pass until the first hit.
			if(mIsElite && !mHasBeenHitted)
				GameState.sEliteIconContainer.ShowForMonster(this, mTransform.name);
		}
	}

	public virtual bool GetHasBeenHitted(){
		return mHasBeenHitted;
	}

	/// <summary>
	/// Takes no argument and always sets the flag to false.
	/// </summary>
	public virtual void SetHasBeenHitted(){
		mHasBeenHitted = false;
	}

	public virtual IEnumerator MoveAlongWP()
	{
		GameObject closestWaypoint = FindClosestGameObjectIn2D(mTransform.position, mWaypointAL);
		
		// All three distances ignore height and are measured in the XZ plane.
		float distanceIn2D = Vector2.Distance( new Vector2( mTransform.position.x, mTransform.position.z ), new Vector2( closestWaypoint.transform.position.x, closestWaypoint.transform.position.z )); 
		float distanceMonsterToPlayer = Vector2.Distance( new Vector2( mTransform.position.x, mTransform.position.z ), new Vector2( mTarget.transform.position.x, mTarget.transform.position.z )); 
		float distanceWPToPlayer = Vector2.Distance( new Vector2( closestWaypoint.transform.position.x, closestWaypoint.transform.position.z ), new Vector2( mTarget.transform.position.x, mTarget.transform.position.z )); 
		
		
		// A waypoint is kept only while it is farther than half the collider's height. A non-boss
		// also keeps it only if the waypoint is nearer the player than the monster is: a monster
		// 20 units from the player skips a waypoint 25 units from the player.
		if(distanceIn2D > collider.bounds.extents.y && (mTransform.name.Contains("Boss") || distanceWPToPlayer < distanceMonsterToPlayer) ){
			yield return StartCoroutine(MoveTowards(closestWaypoint.transform.position));
		} else {
			// Removing the reached waypoint shrinks the list, and an empty list ends route
			// following in MakeDecision.
			mWaypointAL.Remove(closestWaypoint);
			if(mWaypointAL.Count != 0) {
				GameObject nextWaypoint = FindClosestGameObjectIn2D(mTransform.position, mWaypointAL);
				yield return StartCoroutine(RotateTowards(nextWaypoint.transform.position));
			}
		}
	}
	
	public virtual bool IsWithInAttackRange()
	{
		return (Vector3.Distance(mTarget.transform.position, mTransform.position) <= mAttackRange);
	}

	public virtual bool IsTooCloseToPlayer()
	{
		return (Vector3.Distance(mTarget.transform.position, mTransform.position) < MIN_DISTANCE_TO_PLAYER);
	}

	public virtual void PlayAnimation(){}
	
	public virtual Transform SetTarget()
	{
		mTarget = GameObject.FindWithTag("Player");
		return null;
	}

	public virtual bool CanSeeTarget()
	{
		Vector3 position = mTransform.position;

		if(mEyes)
			position = mEyes.transform.position;
		else
			position.y += collider.bounds.extents.y * 0.2f;

		RaycastHit hit;
		return (Physics.Linecast(position, mTarget.transform.position, out hit) && hit.transform == mTarget.transform);
	}

	/// <summary>
	/// The target's y is replaced by the monster's own, so the push is horizontal. Only one push is
	/// applied, then the coroutine waits one frame and MakeDecision decides again.
	/// </summary>
	public virtual IEnumerator MoveTowards(Vector3 position) {
		if(mIsDead) yield break;
		
		UnFreezePosition();
		CrossFadeAnimation(MonsterAnimationScript.ANIMATION_MOVE);

		position.y = mTransform.position.y;
		Vector3 direction = position - mTransform.position;
		PushTheMonster(direction);
		
		yield return null;
	}

	public virtual IEnumerator MoveForward(){
		if(mIsDead) yield break;
		
		UnFreezePosition();
		CrossFadeAnimation(MonsterAnimationScript.ANIMATION_MOVE);
		Vector3 direction = mTransform.TransformDirection(Vector3.forward);
		
		PushTheMonster(direction);

		yield return new WaitForSeconds(GetAnimationLength(MonsterAnimationScript.ANIMATION_MOVE));
	}

	public virtual IEnumerator MoveBackward(){
		if(mIsDead) yield break;
		
		UnFreezePosition();
		CrossFadeAnimation(MonsterAnimationScript.ANIMATION_MOVE);
		Vector3 direction = mTransform.TransformDirection(Vector3.forward * -1);
		
		PushTheMonster(direction);
		
		yield return new WaitForSeconds(GetAnimationLength(MonsterAnimationScript.ANIMATION_MOVE));
	}

	/// <summary>
	/// Pushes directly away from the given position without changing the animation.
	/// </summary>
	public virtual IEnumerator MoveBackwardWithoutAnim(Vector3 position) {
		if(mIsDead) yield break;
		
		UnFreezePosition();
		
		position.y = mTransform.position.y;
		Vector3 direction = position - mTransform.position;
		PushTheMonster(-1 * direction);
		
		yield return null;	
	}
	
	public virtual void SetAnimationSpeed(float speed){
		mAnimationPlaySpeed = speed;
	}

	public virtual bool ShouldFollowWayPoint(){
		return true;
	}

	public virtual ArrayList BuildRoad()
	{
		// Finds the single closest waypoint among all six tags, then returns every waypoint
		// sharing that one's tag, so the monster takes the whole route nearest to where it
		// spawned. It returns null when no waypoint exists.
		ArrayList tempWPList = BuildWaypointList();
		GameObject wp = FindClosestGameObjectIn2D(mTransform.position, tempWPList);
		if(wp != null){
			string wpTag = wp.tag;
			GameObject[] allWaypoints = GameObject.FindGameObjectsWithTag(wpTag);
			return new ArrayList(allWaypoints);
		} else{
			return null;
		}
	}

	public virtual void AddWayPoints(ArrayList waypoints, string waypointName){
		GameObject[] allWaypoints = GameObject.FindGameObjectsWithTag(waypointName);

		for (var i = 0; i < allWaypoints.Length; i++)
		{
			waypoints.Add(allWaypoints[i]);
		}
	}

	public virtual ArrayList BuildWaypointList()
	{	
		ArrayList waypoints = new ArrayList(); 

		AddWayPoints(waypoints, "Waypoint1");
		AddWayPoints(waypoints, "Waypoint2");
		AddWayPoints(waypoints, "Waypoint3");
		AddWayPoints(waypoints, "Waypoint4");
		AddWayPoints(waypoints, "Waypoint5");
		AddWayPoints(waypoints, "Waypoint6");

		return waypoints;
	}

	/// <summary>
	/// Height is ignored. With an empty list it returns null, and on a tie the earlier object wins
	/// because the comparison is strict.
	/// </summary>
	public virtual GameObject FindClosestGameObjectIn2D(Vector3 pos, ArrayList gameObjects)
	{
		float distance = Mathf.Infinity;
		GameObject closest = null;

		foreach (GameObject go in gameObjects)
		{
			float curDistance = Vector2.Distance( new Vector2( go.transform.position.x, go.transform.position.z ), new Vector2( pos.x, pos.z ));

			if (curDistance < distance) 
			{
				distance = curDistance;
				closest = go;
			}
		}

		return closest;
	}

	public virtual GameObject FindClosestWPStartPosition(Vector3 pos)
	{
		// Returns the WayPointStartPosition-tagged object nearest the monster in the XZ plane, or
		// null if there is none.
		GameObject[] allGO = GameObject.FindGameObjectsWithTag("WayPointStartPosition");
		ArrayList wpSP = new ArrayList(allGO);
		return FindClosestGameObjectIn2D(mTransform.position, wpSP);
	}
	
	public virtual IEnumerator Attack(){
		if(mIsDead) yield break;
		// Position is frozen so the monster stands still for the whole attack.
		FreezePosition();
		yield return StartCoroutine(RotateTowards(mTarget.transform.position));

		// Death may happen while the monster turns, so it is checked again before the animation
		// starts.
		if(mIsDead) yield break;
		
		float animLength = GetAnimationLength(MonsterAnimationScript.ANIMATION_ATTACK);

		CrossFadeAnimation(MonsterAnimationScript.ANIMATION_ATTACK);
		
		mIsAttacking = true;
		// Damage lands at 45% of the attack clip, and the attack flag clears 40% later. For a 2 s
		// clip that is 0.9 s and 1.7 s, followed by the standby pause.
		yield return new WaitForSeconds(animLength * 0.45f);
		
		if(!mIsDead)
			yield return StartCoroutine(DoDamage());
		
		yield return new WaitForSeconds(animLength * 0.4f);
		
		mIsAttacking = false;
		
		if(!mIsDead){
			CrossFadeAnimation(MonsterAnimationScript.ANIMATION_STANDBY);
			yield return new WaitForSeconds(mRealAttackWaitTime);
		}
	}
	
	public virtual bool IsAttacking(){
		return mIsDead ? false : mIsAttacking;
	}
	
	public virtual IEnumerator StandBy()
	{
		FreezePosition();
		CrossFadeAnimation(MonsterAnimationScript.ANIMATION_STANDBY);
		yield return new WaitForSeconds(GetAnimationLength(MonsterAnimationScript.ANIMATION_STANDBY) * 0.8f);
	}
	
	public virtual IEnumerator DoDamage()	{
		GameState.sPlayerDamage.ApplyDamage(mAttackDamage, this, mTransform.name, mTransform.position);
		yield return null;
	}
	
	public virtual IEnumerator SetIsAttack(){
		// Calls made while the flag is already set return at once, so the five-second window is
		// never extended.
		if(mIsAttack) yield break;
		mIsAttack = true;

		yield return new WaitForSeconds(5.0f);
		mIsAttack = false;
	} 
	
	public virtual bool IsAttack(){
		return mIsAttack;
	}

	public virtual void PushTheMonster(Vector3 direction)
	{
		// A blocked monster skips exactly one push, which lets monsters pressed together separate.
		if(mIsBlockedByOtherMonster){
			mIsBlockedByOtherMonster = false;
		} else {
			// This is a squared distance, so the 1500 threshold below is about 38.7 units.
			float distanceFromPlayer = (mTarget.transform.position - mTransform.position).sqrMagnitude;

			// The force is scaled by mass, so every monster gets the same acceleration. The push
			// is weaker the closer the current speed is to mRealMovingSpeed: at 5 speed and
			// velocity 2, the 0.5 tier applies and gives 20 × mass.
			if(rigidbody.velocity.magnitude < mRealMovingSpeed * 0.1f)
				rigidbody.AddForce(direction.normalized * rigidbody.mass * 40);
			else if(rigidbody.velocity.magnitude < mRealMovingSpeed * 0.3f)
				rigidbody.AddForce(direction.normalized * rigidbody.mass * 30);
			else if(rigidbody.velocity.magnitude < mRealMovingSpeed * 0.5f)
				rigidbody.AddForce(direction.normalized * rigidbody.mass * 20);
			else if(rigidbody.velocity.magnitude < mRealMovingSpeed * 0.8f)
				rigidbody.AddForce(direction.normalized * rigidbody.mass * 10);
			else if(distanceFromPlayer > 1500){
				// Above 80% speed, a push is given only when the target is far away and the level
				// is 20 or less, and it stops at 140% of mRealMovingSpeed.
				if(rigidbody.velocity.magnitude < mRealMovingSpeed * 1.4f && GameState.sCurrentLevel <= 20)
					rigidbody.AddForce(direction.normalized * rigidbody.mass * 10);
			}
		}
	}

	public virtual IEnumerator RotateTowards(Vector3 position) {
		Vector3 direction = position - mTransform.position;
		// Slerp clamps t to 1, so this turns fully toward the direction at once. The next line
		// then removes pitch and roll.
		mTransform.rotation = Quaternion.Slerp(mTransform.rotation,
		                                       Quaternion.LookRotation( direction), 2);
		mTransform.eulerAngles = new Vector3(0, mTransform.eulerAngles.y, 0);

		yield return null;
	}

	public virtual void RotateTowardsTarget()
	{
		if(mTarget == null) return;
		// Rotation is unfrozen just long enough to set the facing, then frozen again so collisions
		// cannot spin the body.
		rigidbody.freezeRotation = false;

		Vector3 targetPos = mTarget.transform.position;
		targetPos.y = mTransform.position.y;
		Vector3 direction = targetPos - mTransform.position;
		mTransform.rotation = Quaternion.LookRotation(direction);

		rigidbody.freezeRotation = true;
	}

	public virtual void RotateAlmostTowardsTarget()
	{	
		Vector3 direction = mTarget.transform.position - mTransform.position;
		Vector2 forward2D = new Vector2(mTransform.forward.x, mTransform.forward.z);
		Vector2 direction2D = new Vector2(direction.x, direction.z);
		
		float angle = CommonFunctions.GetAngle2D(forward2D, direction2D);

		int sign = -1;
		// The angle is read as 0 to 360. Within 5 degrees of straight ahead the side is chosen at
		// random; otherwise the side is chosen by which half the angle falls in.
		if(angle <= 5 || 360 - angle <= 5)
		{
			if(Random.Range(0,2) == 0)
				sign = 1;
			else
				sign = -1;
		}
		else{
			if(angle <= 180)	
				sign = 1;
			else
				sign = -1;
		}
		
		// The integer Random.Range excludes its maximum, so the turn is 60 to 89 degrees.
		int turnAngle = Random.Range(60, 90);
		mTransform.Rotate(new Vector3(0, sign * turnAngle, 0));
	}
	
	public virtual void RotateRectAngle()
	{
		int random = Random.Range(0, 2);
		int sign = 0;
		if(random == 0)
			sign = -1;
		else
			sign = 1;
		
		// Turns 130 degrees to a random side, since Random.Range(0, 2) returns 0 or 1.
		mTransform.Rotate(new Vector3(0, sign * 130, 0));
	}

	public virtual IEnumerator FreezeEffect(){
		// The flag stops effects from stacking. Speed is cut to 20% and later multiplied by 5,
		// which restores the value it had before.
		if(!mIsInFreezeEffect){
			mIsInFreezeEffect = true;
			// BroadcastMessage also reaches this component's own ChangeColor, which tints every
			// registered part.
			BroadcastMessage("ChangeColor", Color.blue);
			mRealMovingSpeed *= 0.2f;
			yield return new WaitForSeconds(Constants.FREEZE_EFFECT_LENGTH);
			BroadcastMessage("ChangeColor", Color.clear);
			mRealMovingSpeed *= 5f;
			mIsInFreezeEffect = false;
		}
	}

	public virtual void OnCollisionStay(Collision collision){
		// Only contact with objects whose name contains Monster counts, and only while more than
		// four units outside attack range, so monsters already in reach are never held back.
		if(collision.transform.name.Contains("Monster") && (Vector3.Distance(mTarget.transform.position, mTransform.position) > mAttackRange + 4))
			mIsBlockedByOtherMonster = true;
	}

	public virtual void OnCollisionEnter(Collision collision){
		// A flying monster that died in the air finishes dying when it lands.
		if(mFlyRack != null && mIsDead)
			DieBottomHalf();
	}

	public virtual void ChangeColorInit(){
		for(int i=0; i<mChangeColorScripts.Length; i++){
			ChangeColorScript ccs = mChangeColorScripts[i];
			ccs.Init();
		}
	}

	public virtual void ResetColor(){
		for(int i=0; i<mChangeColorScripts.Length; i++){
			ChangeColorScript ccs = mChangeColorScripts[i];
			ccs.ResetColor();	
		}		
	}

	public virtual void ChangeColor(Color color){
		for(int i=0; i<mChangeColorScripts.Length; i++){
			ChangeColorScript ccs = mChangeColorScripts[i];
			ccs.StartCoroutine(ccs.ChangeColor(color));	
		}
	}

	public virtual IEnumerator ApplyDamage(float damage) {
		// Returns before anything else once health is at or below zero, so repeated hits on a
		// dying monster have no effect.
		if(mCurrentBlood <= 0) yield break;
		if(mIsDead) yield break;
		
		// The crit flag set by CritHit is used for exactly one hit and then cleared.
		if(mIsCritHitted){
			GameState.sSoundPlayer.PlayShortSound(GameState.sSoundPlayer.mCritGunCrit1, 0.5f);
			mIsCritHitted = false;
		} else if(GameState.sCurrentGunName.Contains("Default")){
			GameState.sSoundPlayer.PlaySound(GameState.sSoundPlayer.mPlayerAttacked2, Gun.GUN_FIRE_VOLUMN + 0.2f);
		}
		
		GameState.sCurrentGunScript.ShowRedAimStar();
		mCurrentBlood -= damage;
		StartCoroutine(HittedEffect());
		ChangeColor(Color.red);
		
		mHasBeenHitted = true;

		GameState.sBloodBars.ShowForMonster(this, mTransform.name);
		
		// The kill is counted once, because the guards at the top reject further hits after this
		// point.
		if(mCurrentBlood <= 0){
			mIsDead = true;
			GameState.sTotalKilledMonsters++;
			yield return StartCoroutine(Die());
		}
		yield break;
	}

	/// <summary>
	/// Can fall below zero after an overkill. With 150 max and 30 left it returns 0.2.
	/// </summary>
	public virtual float GetBloodPercent(){
		return mCurrentBlood/mRealMaxBlood;
	}

	public virtual void ShowPenXue(Vector3 position){
		// A new spray is skipped while the previous one is still active.
		if(mPenXue != null && mPenXue.active)
			return;

		int random = Random.Range(0,2);
		GameObject penXuePrefab = null;
		if(random == 0)
			penXuePrefab = mPenXue1;
		else
			penXuePrefab = mPenXue2;
		
		// One random size between 0.6 and 0.9 is used on all three axes, so the spray scales
		// evenly.
		float size = Random.Range(0.6f,0.9f);
		mPenXue = Spawner.Spawn(penXuePrefab.gameObject, 
		                        position, 
		                        Quaternion.Euler(0, 0, 0),
		                        true);
		mPenXue.transform.localScale = new Vector3(size, size, size);
	}

	public virtual void CritHit(float damage, Vector3 position){

		if(mCurrentBlood <= 0) return;
		if(mIsDead) return;
		
		GameState.sCurrentGunScript.ShowRedAimStar();
		ChangeColor(Color.red);

		// Bosses take the normal damage with no fatal marker or crit sound. Other monsters take
		// double, so a 50 damage hit becomes 100.
		if(mTransform.name.Contains("Boss")){
			mIsCritHitted = false;
			StartCoroutine(ApplyDamage(damage));
		}
		else{
			GameState.sFatalContainer.ShowForMonster(this, mTransform.name);
			mIsCritHitted = true;
			StartCoroutine(ApplyDamage(damage * 2));
		}
	}

	public virtual bool IsDead(){
		return mIsDead;
	}

	public virtual bool IsBoss(){
		return mIsBoss;
	}

	public virtual IEnumerator HittedEffect(){
		yield return StartCoroutine(OtherHittedEffect());
	}

	public virtual IEnumerator OtherHittedEffect(){
		yield return null;
	}

	public virtual void FeiDanExplode(){
		// Health starts at mRealMaxBlood and only goes down, so this damage kills any living
		// monster.
		StartCoroutine(ApplyDamage(mRealMaxBlood + 10));
	}

	/// <summary>
	/// Removes the registry entry also when the object is disabled without dying.
	/// </summary>
	public virtual void OnDisable(){
		RemoveMonsterInfo();
	}

	public virtual IEnumerator Die(){
		mIsDead = true;
		// The monster leaves the registry before LighteningExplode runs, so its own explosion
		// never damages it.
		RemoveMonsterInfo();
		float randomCoefReward = Random.Range(0.8f, 1.2f);
		GameState.UpdatePlayerMoney(mMoney);
		
		CrossFadeAnimation(MonsterAnimationScript.ANIMATION_DEAD);
		if(GameState.sCurrentGunName == "Gun_9" && ((LighteningGun)GameState.sCurrentGunObj.GetComponent(typeof(LighteningGun))).ShouldExplode())
			LighteningExplode();
		
		// A flying monster drops its rack and is thrown down at 10 units per second. DieBottomHalf
		// then waits for OnCollisionEnter on landing.
		if(mFlyRack != null){
			mFlyRack.active = false;
			UnFreezePosition();
			int vel = -10;
			Vector3 velocity = mTransform.rigidbody.velocity;
			velocity.y = vel;
			mTransform.rigidbody.velocity = velocity;
		} else {
			FreezePosition();

			// Colliders are turned off for the rest of the death animation so shots pass through
			// the corpse.
			mTransform.collider.enabled = false;

			if(mMonsterHeadCollider)
				mMonsterHeadCollider.enabled = false;

			yield return new WaitForSeconds(GetAnimationLength(MonsterAnimationScript.ANIMATION_DEAD));

			DieBottomHalf();
		}
	}

	public virtual void DieBottomHalf(){
		string assistance = GetAssistance();
		Vector3 position = mTransform.position;
		
		GameState.sAssistanceFactory.CreateAssistance(assistance, position);
		
		// Colliders and the fly rack are restored before the object goes back to Spawner, matching
		// the state OnEnable sets.
		mTransform.collider.enabled = true;

		if(mMonsterHeadCollider)
			mMonsterHeadCollider.enabled = true;
		
		if(mFlyRack != null)
			mFlyRack.active = true;
		
		Spawner.Destroy(mTransform.gameObject);
	}

	public virtual void LighteningExplode()
	{
		// Walk a copy. A hit that kills runs ApplyDamage and Die synchronously up to their first
		// yield, and Die removes that monster from sMonsterInfoAL, and its own explosion more,
		// during this loop.
		object[] monsters = GameState.sMonsterInfoAL.ToArray();
		// Walks the copy from the end to the start.
		for(int i = monsters.Length - 1; i>=0; i--)
		{
			MonsterInfo info = (MonsterInfo)monsters[i];
			Vector3 target = info.mMonsterScript.GetPosition3D();
			
			float sqrDistance = (mTransform.position - target).sqrMagnitude;
			// Reaches monsters within 3 units, since the squared distance is compared with 9.
			if(sqrDistance <= 9)
			{
				// Damage falls off linearly from 1 at the centre to 0 at 3 units. With a max of
				// 200, a random factor of 0.5 and a distance of 1.5, the hit is 200 × 0.5 × 0.5 =
				// 50.
				float disCoef = 1 - (1/3f) * Mathf.Sqrt(sqrDistance);
				float damageToMonster = mRealMaxBlood * Random.Range(0.4f, 0.8f) * disCoef;
				
				info.mMonsterScript.StartCoroutine(info.mMonsterScript.ApplyDamage(damageToMonster));
			}
		}
	}

	public virtual bool WhetherStillFollowWP(ArrayList waypoints)
	{
		return (waypoints != null && waypoints.Count != 0);
	}

	public virtual Vector3 GetPosition3D(){
		return mTransform.position;
	}

	public virtual Vector3 GetBloodBarPosition3D()
	{
		return mBloodBarPositionGO.transform.position;
	}

	public virtual bool IsElite(){
		return mIsElite;
	}

	private void CrossFadeAnimation(int animType){
		
		// A MonsterAnimationScript child takes precedence; otherwise clips are played by name on
		// the legacy Animation component.
		if(mMonsterAnimationScript){
			mMonsterAnimationScript.ChangeAnimation(animType);
		}
		else{
			if(animType == MonsterAnimationScript.ANIMATION_ATTACK){
				// closeAttack is preferred over attack. If neither clip exists, nothing plays.
				if(animation["closeAttack"])
					animation.CrossFade("closeAttack", 0.01f, PlayMode.StopSameLayer);
				else if(animation["attack"])
					animation.CrossFade("attack", 0.01f, PlayMode.StopSameLayer);		
			}
			else if(animType == MonsterAnimationScript.ANIMATION_DEAD){
				// ClampForever holds the last frame of the death pose until the object is removed.
				animation["dead"].wrapMode = WrapMode.ClampForever;
				animation.CrossFade("dead");
			}
			else if(animType == MonsterAnimationScript.ANIMATION_MOVE){
				animation.CrossFade("move", 0.01f, PlayMode.StopSameLayer);
			}
			else if(animType == MonsterAnimationScript.ANIMATION_STANDBY){
				animation.CrossFade("standby", 0.01f, PlayMode.StopSameLayer);
			}
		}
	}

	/// <summary>
	/// Uses the same lookup as CrossFadeAnimation. It returns 0 when no clip matches, which makes
	/// the waits that use it end at once.
	/// </summary>
	private float GetAnimationLength(int animType){
		float time = 0;
		if(mMonsterAnimationScript){
			time = mMonsterAnimationScript.GetAnimationLength(animType);
		}else{
			if(animType == MonsterAnimationScript.ANIMATION_ATTACK){
				if(animation["closeAttack"])
					time = animation["closeAttack"].length;
				else if(animation["attack"])
					time = animation["attack"].length;		
			}
			else if(animType == MonsterAnimationScript.ANIMATION_DEAD){
				time = animation["dead"].length;
			}
			else if(animType == MonsterAnimationScript.ANIMATION_MOVE){
				time = animation["move"].length;
			}
			else if(animType == MonsterAnimationScript.ANIMATION_STANDBY){
				time = animation["standby"].length;
			}
		}
		return time;
	}


	public virtual void Main()
	{}
}
