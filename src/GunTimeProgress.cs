/*
 * Drains a UISlider from nearly full toward empty over the current gun's lifetime, checking every
 * 0.12 seconds while a current gun script exists. When the value reaches zero or below, it hides
 * its own object and has the player weapons switch to the default gun.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GunTimeProgress : MonoBehaviour {
    private UISlider mUISlider;
    private GameObject mGameObject;
    private float mUsedTime;
    private float mInterval;

    public GunTimeProgress(){
        mInterval = 0.12f;
    }

    public virtual void Awake(){
        mGameObject = gameObject;
        mUISlider = mGameObject.GetComponent<UISlider>();
    }

    public virtual void OnEnable(){
        // Resetting here makes each activation restart the drain from full.
        mUsedTime = 0;
        StartCoroutine_Auto(myUpdate());
    }

    public virtual IEnumerator myUpdate(){
        while(GameState.sCurrentGunScript != null){
            // Example: with a lifetime of 6 and 3 seconds used, percent is 0.999 - 0.5 = 0.499.
            float percent = 0.999f - mUsedTime / GameState.sCurrentGunScript.GetLifeTime();
            if (percent > 0){
                mUISlider.sliderValue = percent;
            }else{
                mGameObject.SetActiveRecursively(false);
                GameState.sPlayerWeapons.StartCoroutine_Auto(
                    GameState.sPlayerWeapons.SelectWeapon(GameState.sDefaultGunName));
            }
            yield return new WaitForSeconds(mInterval);
            mUsedTime += mInterval;
        }
        yield break;
    }
}
