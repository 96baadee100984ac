/*
 * Shows a monster's health as a world-space bar under its parent object. The bar's x scale holds
 * the fill, the bar turns toward the main camera and follows the parent at a fixed height.
 * ChangeBloodBar activates the bar and restarts its timer, and Update deactivates it two seconds
 * after the last change.
 */
using UnityEngine;

[System.Serializable]
public class BloodBar3D : MonoBehaviour {

    private Transform mFacingTarget;                 // The target that this 3D Gui object will face
    public float mMaxBarSize;
    float mLastChangeTime;

    public float mBarPositionY;

    public BloodBar3D(){
	    mMaxBarSize = 0.2f;
    }

	public virtual void Start () {
		// If no target, try to find a camera
		if( mFacingTarget == null && GameObject.FindWithTag("MainCamera") ) mFacingTarget = GameObject.FindWithTag("MainCamera").transform;	
		
		// Start sets the bar to full width and inactive. transform.parent must have a rigidbody
		// with a collider.
		float barScale = mMaxBarSize;
		transform.localScale = new Vector3(barScale, transform.localScale.y, transform.localScale.z);
        gameObject.active = false;

        // The bar sits 2.3 times the parent collider's half-height above the parent's origin.
        mBarPositionY = transform.parent.rigidbody.collider.bounds.extents.y * 2.3f;
	}
	
	// Update is called once per frame
	public virtual void Update () {
        if (gameObject.active == true)
        {
            transform.LookAt(mFacingTarget);
            transform.Rotate(90, 0, 0);

            Vector3 position = transform.parent.position;

            Vector3 newPosition = transform.position;

            // Copies the parent's world x and z and sets y at the stored height, so the bar tracks
            // the monster in world space.
            newPosition.x = position.x;
            transform.position = newPosition;

            newPosition = transform.position;
            newPosition.z = position.z;
            transform.position = newPosition;

            newPosition = transform.position;
            newPosition.y = position.y + mBarPositionY;
            transform.position = newPosition;

        }

        if ((Time.time - mLastChangeTime) > 2.0f)
        {
            gameObject.active = false;
        }

	}

        public virtual void ChangeBloodBar(float percent)
    {
        gameObject.active = true;
        mLastChangeTime = Time.time;
        // Width is linear in the fraction, so 0.5 with the default maximum of 0.2 gives an x scale
        // of 0.1. There is no clamping, so values above 1 widen the bar past full.
        float x = mMaxBarSize * percent;
        transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
    }
}
