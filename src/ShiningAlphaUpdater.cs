/*
 * Runs the static alpha that Shining reads through an endless cycle: fade up, hold for three rest
 * periods, fade down, then hold for one rest period. Each fade moves in mInterval steps and snaps
 * to exact limits at its ends.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShiningAlphaUpdater : MonoBehaviour {
    [System.NonSerialized]
    public static float sAlpha;
    /// <summary>
    /// Fade length is split into mInterval steps: 0.5 / 0.1 gives 5 steps of 0.2 alpha each.
    /// </summary>
    public float SWITCH_TIME;
    public float REST_TIME;
    private float mInterval;

    public ShiningAlphaUpdater(){
        SWITCH_TIME = 0.5f;
        REST_TIME = 0.05f;
        mInterval = 0.1f;
    }

    public virtual void Awake(){
        StartCoroutine_Auto(myUpdate());
    }

    public virtual IEnumerator myUpdate(){
        while(true){
            yield return StartCoroutine_Auto(IncreaseAlpha());
            yield return StartCoroutine_Auto(RestLong());
            yield return StartCoroutine_Auto(DecreaseAlpha());
            yield return StartCoroutine_Auto(RestShort());
        }
    }

    public virtual IEnumerator IncreaseAlpha(){
        // If SWITCH_TIME is below mInterval, times is 0 and the fade is skipped.
        int times = Mathf.FloorToInt(SWITCH_TIME / mInterval);
        for (int i = 0; (i < times); i++){
            sAlpha += mInterval / SWITCH_TIME;
            // Any value above 0.95 snaps to 1, so a sum that drifts slightly after the last step
            // still ends at exactly full.
            if (!(sAlpha <= 0.95f))
                sAlpha = 1f;
            yield return new WaitForSeconds(mInterval);
        }
    }

    public virtual IEnumerator DecreaseAlpha(){
        int times = Mathf.FloorToInt(SWITCH_TIME / mInterval);
        for (int i = 0; (i < times); i++){
            sAlpha -= mInterval / SWITCH_TIME;
            // This is the same clamp as in the fade up, so anything below 0.05 becomes exactly 0.
            if (!(sAlpha >= 0.05f))
                sAlpha = 0;
            yield return new WaitForSeconds(mInterval);
        }
    }

    public virtual IEnumerator RestLong(){
        // With REST_TIME at 0.05, full alpha is held for 0.15 seconds.
        yield return new WaitForSeconds(REST_TIME * 3);
    }

    public virtual IEnumerator RestShort(){
        yield return new WaitForSeconds(REST_TIME);
    }
}
