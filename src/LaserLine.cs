using UnityEngine;

/// <summary>
/// The laser beam of LaserGun, on LaserGun.mLaserLine. While its object is active the beam runs
/// from this transform to the last point given to SetTargetPosition: the transform's forward is
/// turned toward the point and its local z scale stretched to the distance.
/// </summary>
[System.Serializable]
public class LaserLine : MonoBehaviour
{
	private Vector3 mTargetPosition;

	public virtual void SetTargetPosition(Vector3 worldPoint)
	{
		mTargetPosition = worldPoint;
		PointAtTarget();
	}

	/// <summary>
	/// The hand moves with the player's turning, so the beam is aimed again each frame.
	/// </summary>
	public virtual void LateUpdate()
	{
		PointAtTarget();
	}

	private void PointAtTarget()
	{
		Vector3 direction = mTargetPosition - transform.position;
		transform.rotation = Quaternion.LookRotation(direction);
		Vector3 scale = transform.localScale;
		scale.z = direction.magnitude;
		transform.localScale = scale;
	}
}
