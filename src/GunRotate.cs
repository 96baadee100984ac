/*
 * Spins its object around the world Z axis, 50 degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class GunRotate:MonoBehaviour
{
	void Update ()
	{
		transform.Rotate(Vector3.forward * Time.deltaTime * 50, Space.World);
	}
	
	public void Main()
	{
		return;	
	}
}
