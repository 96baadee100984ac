/*
 * Scales the width once at start by screen width over 800; a 1600-pixel screen doubles it.
 */
using UnityEngine;

[System.Serializable]
public class FitWidth : MonoBehaviour {
	
	public FitWidth(){
	}
	public virtual void Start () {
		float tRatio = Screen.width / 800f;
		float tScaleX = transform.localScale.x * tRatio;
		Vector3 tVec3 = transform.localScale;
		tVec3.x = tScaleX;
		transform.localScale = tVec3;
	}
}
