using UnityEngine;

[System.Serializable]
public class BirthPosition : MonoBehaviour
{
    private Transform target;                 // The target that this object will face
    private float rotationSpeed;          // The speed it will rotate.
    private Vector3 position;                 // The position in units
    private Quaternion rotation;

    /// <summary>
    /// Default turn fraction per second used by RotateTowards.
    /// </summary>
    public BirthPosition(){
	    rotationSpeed = 5.0f;
    }

	 
	public virtual void Start () {
		// Record my initial position and rotation
		position = transform.position;
		rotation = transform.rotation;
		
		// If no target, try to find the player
		if( target == null && GameObject.FindWithTag("Player") ) {
			target = GameObject.FindWithTag("Player").transform;
			// Called only here, so the marker turns rotationSpeed * deltaTime of the way, about
			// 0.1 at 5 and 0.02 s. Slerp clamps that fraction at 1.
			RotateTowards( target.position );
		}
		// The marker is hidden in play.
		if (renderer) renderer.enabled = false;
	}
    public virtual void RotateTowards(Vector3 position)
    {
        Vector3 vectorToTarget = position - transform.position;
        // Height is dropped so only the yaw changes.
        vectorToTarget.y = 0;

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vectorToTarget), rotationSpeed * Time.deltaTime);
        // Pitch and roll are cleared and only the heading is kept.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

    }
 
}
