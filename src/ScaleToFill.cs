using UnityEngine;

/// <summary>
/// This script can scale the whole screen, make it independ from screen size
/// </summary>
[System.Serializable]
public class ScaleToFill : MonoBehaviour
{
	void Start ()
	{
		// Multiplies the existing scale by screen size over the 800x480 reference. For example, on
		// 1600x960 both axes double. Running it twice would compound.
		float scale = Screen.width * 1.0f / 800f;
		float scaleHeight = Screen.height * 1.0f / 480f;
		Vector3 localScale = transform.localScale;
		localScale.x *= scale;
		transform.localScale = localScale;
		localScale = transform.localScale;
		localScale.y *= scaleHeight;
		transform.localScale = localScale;
	}
	
	void Main() {}
	
} // ScaleToFill
