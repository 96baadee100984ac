/*
 * Plays the looping CameraShake clip as a coroutine, then stops animation.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShakeCamera : MonoBehaviour {

    // Use this for initialization
    public  virtual void Start() {
        if (animation["CameraShake"])
            animation["CameraShake"].wrapMode = WrapMode.Loop;
    }
    public  virtual IEnumerator  Shake() {
        animation.CrossFade("CameraShake");
        // Waiting five clip lengths lets the looped shake play five times.
        yield return new WaitForSeconds(animation["CameraShake"].length*5);
        animation.Stop();
    }

}
