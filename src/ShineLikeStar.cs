/*
 * Blinks a UIWidget by switching its alpha between fully opaque and fully transparent. Each state
 * is held for mInterval seconds, and the blinking starts each time the component is enabled.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShineLikeStar : MonoBehaviour {
    private UIWidget mwidget;
    private Color mColor;
    public float mInterval;

    public ShineLikeStar(){
        mInterval = 0.15f;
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
            mColor.a = 1;
            mwidget.color = mColor;
            // With the default 0.15, one on-off cycle takes 0.3 seconds.
            yield return new WaitForSeconds(mInterval);
            mColor.a = 0;
            mwidget.color = mColor;
            yield return new WaitForSeconds(mInterval);
        }
    }
}
