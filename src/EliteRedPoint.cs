/*
 * Pulses the object by switching its scale between double and the original every 0.3 seconds, in
 * an endless loop started on each enable; Awake caches the original scale first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class EliteRedPoint : MonoBehaviour {
	private Transform mTransform;
	private Vector3 mOrigScale;
	private float mInterval;
	// Use this for initialization
	
	public EliteRedPoint(){
		mInterval = 0.3f;
	}
	public virtual void Awake () {
		mTransform = transform;
		mOrigScale = mTransform.localScale;
	}
	public virtual void OnEnable () {
		StartCoroutine_Auto(myUpdate());
	}
	public virtual IEnumerator myUpdate () {
		while(true){
			// Z becomes 1 rather than doubling.
			mTransform.localScale = new Vector3(mOrigScale.x * 2,mOrigScale.y * 2,1);
			yield return new WaitForSeconds(mInterval);
			mTransform.localScale = mOrigScale;
			yield return new WaitForSeconds(mInterval);
		}
	}
}
