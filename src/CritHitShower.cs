/*
 * Shows one fading image for two seconds during play, either at a fixed screen position or rising
 * from the projected position of a world-space transform. The caller invokes Draw on each GUI
 * pass. Draw advances the timer and draws only on repaint while playing, and returns false once
 * the time is up.
 */
using System;
using UnityEngine;


[System.Serializable]
public class CritHitShower
{
	float mShowingTime;
	float mToShowTime;
	float mPicScale;
	bool mPositionFixed;
	Transform mTransform;
	float mXPosition;
	float mYPosition;
	GUITexture mUsedTexture;
	
	/// <summary>
	/// For a transform, the image is centred on its projected point by subtracting half the scaled
	/// size, and y is converted to GUI space as Screen.height minus pos.y.
	/// </summary>
	public CritHitShower(GUITexture texture, Vector2 position, bool positionFixed, Transform transform)
	{
		mPicScale = Screen.width * 1.0f / 800;
		mUsedTexture = texture;
		mToShowTime = 2.0f;
		mShowingTime = 0;
		mPositionFixed = positionFixed;
		mTransform = transform;
		if (mPositionFixed && position != null)
		{
			mXPosition = position.x;
			mYPosition = position.y;
		}
		else 
			if (transform != null)
			{
				Vector2 pos = CommonFunctions.WorldToScreenPosition(transform.position);
				mXPosition = pos.x - mUsedTexture.pixelInset.width * mPicScale / 2;
				mYPosition = Screen.height 
					- pos.y
					- mUsedTexture.pixelInset.height * mPicScale / 2;
			}
	}
	
	/// <summary>
	/// Fades in over the first quarter, holds, then fades out over the last quarter. With 2 s,
	/// alpha is 0.5 at 0.25 s, 1 from 0.5 s to 1.5 s, and 0.5 again at 1.75 s.
	/// </summary>
	public virtual float UpdateTransparency()
	{
		float transparency = 0;
		if (mShowingTime < mToShowTime * 0.25f)
			transparency = (mShowingTime) / (mToShowTime * 0.25f);
		else 
			if (mShowingTime < mToShowTime * 0.75f)
				transparency = 1;
			else 
				transparency = 1 - (mShowingTime - mToShowTime * 0.75f) / (mToShowTime * 0.25f);
		return transparency;
	}
	
	public virtual bool Draw()
	{
		// Non-repaint events and other UI states return true without advancing the timer, so the
		// effect pauses rather than ends.
		if (Event.current.type != EventType.Repaint)
			return true;
		
		if (GameState.sCurrentUI != Constants.CURRENT_UI_PLAYING)
			return true;
		
		if (mShowingTime < mToShowTime)
		{
			float transparency = UpdateTransparency();
			mShowingTime += Time.deltaTime;

			if (! mPositionFixed)
			{

				if (mTransform != null)
				{
					Vector2 pos = CommonFunctions.WorldToScreenPosition(mTransform.position);
					mXPosition = pos.x - mUsedTexture.pixelInset.width * mPicScale / 2;
				}
				// GUI y grows downward, so the image rises by 15% of the screen height per second
				// while x follows the transform.
				mYPosition -= 0.15f * Time.deltaTime  * Screen.height;
			}

			DrawPics(transparency);
			return true;
		}
		else
			return false;
	}

	public virtual void DrawPics(float transparency)
	{
		GUI.color = new Color(1, 1, 1, transparency);
		float width = mUsedTexture.pixelInset.width*mPicScale;
		float height = mUsedTexture.pixelInset.height*mPicScale;
		Rect rect = new Rect(mXPosition, mYPosition, width, height);
		GUI.DrawTexture(rect, mUsedTexture.texture);
		GUI.color = new Color(1, 1, 1, 1);
	}
}
