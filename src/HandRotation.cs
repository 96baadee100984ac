using UnityEngine;

/// <summary>
/// On the HandContainer (Player/Camera1/HandContainer). PlayerRotation yaws the body only while
/// the hand is back at its original angle. Once the body is at its yaw limit, PlayerRotation hands
/// the drag to Rotate, and the hand turns on past the limit, up to MAX_ANGLE degrees either way.
/// Dragging back turns the hand back, and it stops at its original angle, so the next drag turns
/// the body again.
/// </summary>
[System.Serializable]
public class HandRotation : MonoBehaviour
{
	private static float MAX_ANGLE = 15f;

	private Transform mTransform;

	// The hand's local angles when the scene starts; the hand yaws about these.
	private Vector3 mOrigAngles;

	// Degrees of yaw away from the original angle: positive to the right, negative to the left.
	private float mAngle;

	public virtual void InitForScene()
	{
		mTransform = transform;
		mOrigAngles = mTransform.localEulerAngles;
		mAngle = 0;
	}

	public virtual bool IsBackToOrigAngle()
	{
		return mAngle == 0;
	}

	/// <summary>
	/// Turns the hand by degrees (positive to the right). A turn back that would carry the hand
	/// past its original angle stops there.
	/// </summary>
	public virtual void Rotate(float degrees)
	{
		float angle = mAngle + degrees;
		if ((mAngle > 0 && angle < 0) || (mAngle < 0 && angle > 0))
		{
			angle = 0;
		}
		mAngle = Mathf.Clamp(angle, -MAX_ANGLE, MAX_ANGLE);
		mTransform.localEulerAngles = new Vector3(mOrigAngles.x, mOrigAngles.y + mAngle, mOrigAngles.z);
	}
}
