/*
 * Draws a monster's 2D health bar with immediate-mode GUI, scaled to the screen width and shrunk
 * with distance from the player. ChangeBloodBar stores the fill fraction and marks the bar as
 * shown. DrawBloodBar reads that fraction and must run inside a GUI pass, since it uses GUI and
 * Event.current. Start must run first so the screen scale is set.
 */
using UnityEngine;

[System.Serializable]
public class BloodBar2D : MonoBehaviour
{
    public GUITexture MonsterBloodBarOutside;
    public GUITexture MonsterBloodBarInside;

    float MIN_SIZE = 0.5f;

    [System.NonSerialized]
    private static float SHOW_BLOOD_BAR_TIME = 2f;


    bool mIsShowing;

    float mHeightOffSet;
    float mLastChangeTime;
    float mScale;

    float mBloodPercent;

    public virtual void Start()
    {
        // The scale is relative to an 800-pixel-wide layout, so a 1600-pixel screen gives 2.
        mScale = Screen.width * 1.0f / 800;

        mHeightOffSet = transform.rigidbody.collider.bounds.extents.y * 2.8f;

        mIsShowing = false;
    }

    public virtual float CalcHeightOffset(float distanceToPlayer)
    {
        // The offset is linear in distance, then clamped to 2.3 to 2.8 times the collider's
        // half-height. For example, distance 13 gives 2.46, while distance 5 gives 1.66 and is
        // raised to 2.3.
        float offsetPercent = 0.1f * distanceToPlayer + 1.16f;
        if (offsetPercent > 2.8f) offsetPercent = 2.8f;
        if (offsetPercent < 2.3f) offsetPercent = 2.3f;

        return transform.rigidbody.collider.bounds.extents.y * offsetPercent;
    }

    public virtual void DrawBloodBar(Vector2 barCenterOnScreen,float distanceToPlayer)
    {
        // The bar stays full size up to 20 units away and shrinks by 0.025 per unit beyond that,
        // never going below MIN_SIZE. For example, distance 30 gives 0.75, and distance 40 or more
        // gives 0.5.
        float shrinkPercent = -0.025f * distanceToPlayer + 1.5f;
        if (shrinkPercent > 1) shrinkPercent = 1;
        if (shrinkPercent < MIN_SIZE) shrinkPercent = MIN_SIZE;

        // Centres the outer frame on the given screen point.
        Rect barRect = new Rect(barCenterOnScreen.x - MonsterBloodBarOutside.pixelInset.width * mScale *shrinkPercent * 0.5f,
                                     barCenterOnScreen.y -  MonsterBloodBarOutside.pixelInset.height * mScale *shrinkPercent * 0.5f,
                                      MonsterBloodBarOutside.pixelInset.width * mScale *shrinkPercent,
                                       MonsterBloodBarOutside.pixelInset.height * mScale*shrinkPercent);
        GUI.DrawTexture(barRect, MonsterBloodBarOutside.texture);

        // Graphics.DrawTexture is only meaningful during the repaint event, so the fill is skipped
        // on other GUI events in the same pass.
        if (Event.current.type.Equals(EventType.Repaint))
        {
            // The fill is right-aligned: its left edge moves right by the missing fraction, so at
            // 0.25 only the right quarter is drawn. The source rect takes the matching right part
            // of the texture, so the image is cropped rather than squashed.
            Rect dstRect = new Rect(barRect.x + MonsterBloodBarInside.pixelInset.width * mScale*shrinkPercent * (1 - mBloodPercent), barRect.y, MonsterBloodBarInside.pixelInset.width * mScale *shrinkPercent* mBloodPercent, MonsterBloodBarInside.pixelInset.height*mScale*shrinkPercent);
            Graphics.DrawTexture(dstRect, MonsterBloodBarInside.texture, new Rect(1-mBloodPercent, 0, mBloodPercent, 1), 0, 0, 0, 0);
        }
    }

    public virtual void ChangeBloodBar(float percent)
    {
        // A zero or negative percent hides the bar and clears the fill. Any positive value shows
        // the bar and records the change time.
        if (percent > 0)
        {
            mIsShowing = true;
            mLastChangeTime = Time.time;
            mBloodPercent = percent;
        }
        else
        {
            mIsShowing = false;
            mBloodPercent = 0;
        }
    }


    public virtual void HideBloodBar()
    {
        mIsShowing = false;
    }
}
