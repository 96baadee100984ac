/*
 * Runs the base ranged attack as its own coroutine, then waits 1.5 seconds before this coroutine
 * ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Bee : DistanceAttackMonster 
{
	public	override		IEnumerator	Attack()
	{
		StartCoroutine(base.Attack());
		yield return new WaitForSeconds(1.5f);
	}
}
