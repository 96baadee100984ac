/*
 * Every 0.1 seconds, copies the static alpha ShiningAlphaUpdater.sAlpha onto a white UIWidget. As
 * a result, every Shining widget fades in step with that one shared value rather than keeping its
 * own timing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Shining : MonoBehaviour {
    private UIWidget mwidget;
    private Color mColor;
    private float mInterval;

    public Shining(){
        mInterval = 0.1f;
    }

    public virtual void Awake(){
        mwidget = gameObject.GetComponent<UIWidget>();
        mColor = new Color(1f, 1f, 1f, 1f);
    }

    public virtual void OnEnable(){
        StartCoroutine_Auto(myUpdate());
    }

    public virtual IEnumerator myUpdate(){
        while(true){
            mColor.a = ShiningAlphaUpdater.sAlpha;
            mwidget.color = mColor;
            yield return new WaitForSeconds(mInterval);
        }
    }
}
