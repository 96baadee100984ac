/*
 * Removes its GameObject 0.8 seconds after Start, so the explosion cleans itself up.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GrenadeExplosion : MonoBehaviour
{
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.8f);
		UnityEngine.Object.Destroy(transform.gameObject);
	}
}
