using UnityEngine;
using System.Collections;

/// <summary>
/// On each of a monster's mChangeColorParts: tints the part's material. Red is a hit and flashes
/// for HIT_FLASH_TIME; Color.clear gives the part its own colour back; any other colour (blue while
/// frozen) stays until Color.clear, and a hit flash returns to it.
/// </summary>
[System.Serializable]
public class ChangeColorScript : MonoBehaviour
{
	private static float HIT_FLASH_TIME = 0.1f;

	private Material mMaterial;

	// The part's own colour, remembered by Init.
	private Color mOrigColor;

	// The colour the part shows when no hit is flashing: its own colour or a lasting tint.
	private Color mBaseColor;

	// Hit flashes still running; the last one to end brings mBaseColor back.
	private int mFlashCount;

	public virtual void Init()
	{
		mMaterial = renderer.material;
		mOrigColor = mMaterial.color;
		mBaseColor = mOrigColor;
		mFlashCount = 0;
	}

	/// <summary>
	/// Runs on every spawn; a flash cut short when the monster was put away is forgotten.
	/// </summary>
	public virtual void ResetColor()
	{
		mBaseColor = mOrigColor;
		mFlashCount = 0;
		mMaterial.color = mOrigColor;
	}

	public virtual IEnumerator ChangeColor(Color color)
	{
		if (color.Equals(Color.clear))
		{
			mBaseColor = mOrigColor;
			if (mFlashCount == 0)
				mMaterial.color = mBaseColor;
		}
		else if (color.Equals(Color.red))
		{
			mFlashCount++;
			mMaterial.color = color;
			yield return new WaitForSeconds(HIT_FLASH_TIME);
			mFlashCount--;
			if (mFlashCount == 0)
				mMaterial.color = mBaseColor;
		}
		else
		{
			mBaseColor = color;
			if (mFlashCount == 0)
				mMaterial.color = mBaseColor;
		}
	}
}
