/*
 * Scales the height once at start by screen height over 800; a 400-pixel screen halves it.
 */
using UnityEngine;

[System.Serializable]
public class FitHeight : MonoBehaviour {

	public FitHeight(){
	}
	public virtual void Start () {
		float tRatio = Screen.height / 800f;
		float tScaleY = transform.localScale.y * tRatio;
		Vector3 tVec3 = transform.localScale;
		tVec3.y = tScaleY;
		transform.localScale = tVec3;
	}
}
