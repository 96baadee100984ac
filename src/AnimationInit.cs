/*
 * Sets up this object's legacy Animation at start: every clip loops by default, then each named
 * clip that exists gets its own wrap mode and layer, and child objects are told to stop emitting.
 */
using UnityEngine;

[System.Serializable]
public class AnimationInit : MonoBehaviour 
{
	// Use this for initialization
	public virtual void Start () {
		// This default covers every clip that none of the blocks below overrides.
		animation.wrapMode=WrapMode.Loop;

		// The indexer returns null for a clip the component lacks, so each guard skips clips this
		// model doesn't have.
		if (animation["attack"])
			animation["attack"].wrapMode=WrapMode.Once;

		if (animation["move"])
			animation["move"].wrapMode=WrapMode.Loop;

		if (animation["standby"])
			animation["standby"].wrapMode=WrapMode.Loop;

		if (animation["hit"])
			animation["hit"].wrapMode=WrapMode.Once;

		if (animation["stun"])
			animation["stun"].wrapMode=WrapMode.Once;
		
		// ClampForever holds the last frame, so the body stays down until another clip plays.
		if (animation["fallDown"])
			animation["fallDown"].wrapMode=WrapMode.ClampForever;
		
		if (animation["standUp"])
			animation["standUp"].wrapMode=WrapMode.Once;
		
		// Layer 2 clips take weight over the base layer 0 when they play together.
		if (animation["hit"])
			animation["hit"].layer=2;
		
		if (animation["far hit"])
			animation["far hit"].layer=2;
		
		if (animation["nearly hit"])
			animation["nearly hit"].layer=2;
		
		if (animation["interrupt"])
			animation["interrupt"].layer=2;	
		
		if (animation["fallDown"])
			animation["fallDown"].layer=2;
		
		if (animation["standUp"])
			animation["standUp"].layer=2;		
		
		if (animation["standby"])
			animation["standby"].layer=2;
		
		if (animation["move"])
			animation["move"].layer=2;
		
		if (animation["force"])
			animation["force"].layer=2;
		
		if (animation["beforeAttack"])
			animation["beforeAttack"].layer=2;
		
		if (animation["afterAttack"])
			animation["afterAttack"].layer=2;
		
		if (animation["closeAttack"])
			animation["closeAttack"].layer=2;			
			
		if (animation["attack"])
			animation["attack"].layer=2;			

		// Layer 3 ranks above every layer 2 action, so the death clip overrides them.
		if (animation["dead"])
			animation["dead"].layer=3;			

		// DontRequireReceiver lets this succeed when no child has a setEmit method.
		BroadcastMessage("setEmit",false,SendMessageOptions.DontRequireReceiver);

	}
}
