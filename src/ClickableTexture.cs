/*
 * Wraps one immediate-mode GUI button. The face texture is drawn in mRect, an optional background
 * and mask are drawn in mBGMaskRect, and an outline is drawn in mOutLineRect while the button is
 * selected. The owner calls OnDraw during GUI repaint and HitTest for each touch. HitTest updates
 * mIsPressed and mIsSelected, runs the click action on a hit, and OnDraw later reads those flags
 * to choose what to draw. OnDraw(Rect) and UpdateYOffset move the three rects together so they
 * stay aligned.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ClickableTexture
{
	/// <summary>
	/// Face and hit area; the background and outline rects are derived from it and shifted along
	/// with it.
	/// </summary>
	Rect mRect;
	Texture mTexture;
	Texture mClickedTexture;
	Texture mNormalBg;
	Texture mMask;
	GUITexture mOutLine;
	Rect mBGMaskRect;
	Rect mOutLineRect;
	public bool mIsEnabled;
	private bool mIsSelected;
	private bool mIsPressed;
	bool mIsMasked;
	bool mTouchPhaseIsBegin;
	bool mHaveBg;
	float mScale;
	float mXClickAreaScale;
	float mYClickAreaScale;
	float mBGMaskScale;
	/// <summary>
	/// Y of the rect given at construction; UpdateYOffset places the button relative to this value,
	/// not to its current y.
	/// </summary>
	float mOrigY;

	Action mOnClickFunc;



	public ClickableTexture(Rect rect, Texture texture, Texture clickedTexture, Texture normalBg, Texture mask, GUITexture outLine, float scale, Action onClickFunc)
	{
		mRect = rect;
		mOrigY = rect.y;
		mTexture = texture;
		mClickedTexture = clickedTexture;
		mNormalBg = normalBg;
		mMask = mask;
		mOutLine = outLine;
		mOnClickFunc = onClickFunc;
		mIsEnabled = true;
		mHaveBg = true;

		mIsSelected = false;
		mIsPressed = false;
		mIsMasked = false;
		mTouchPhaseIsBegin = false;

		mScale = scale;
		mXClickAreaScale = 1.0f;
		mYClickAreaScale = 1.0f;

		mBGMaskScale = 1.0f;
		// With mBGMaskScale at 1 every offset term is zero, so the background and mask rect equals
		// mRect.
		mBGMaskRect = new Rect(mRect.x - (mBGMaskScale - 1) * 0.5f * mRect.width,
							mRect.y - (mBGMaskScale - 1) * mRect.height,
							mRect.width * mBGMaskScale,
							mRect.height * mBGMaskScale);
		// Centers the scaled outline on the button. For example, an inset 100 wide at scale 1.5 is
		// 150 wide, and on a 120-wide button x moves left by 15; y is centred the same way by the
		// heights. If outLine is null or scale is 0, mOutLineRect stays an empty rect.
		if (outLine != null && scale != 0)
			mOutLineRect = new Rect(mRect.x - (outLine.pixelInset.width * mScale - mRect.width) / 2,
									mRect.y - (outLine.pixelInset.height * mScale - mRect.height) / 2,
									outLine.pixelInset.width * mScale,
									outLine.pixelInset.height * mScale);

	}

	/// <summary>
	/// Same as the first constructor, except that the hit area is grown or shrunk by the two
	/// click-area scales, which CalcHitTestRect applies.
	/// </summary>
	public ClickableTexture(Rect rect, Texture texture, Texture clickedTexture, Texture normalBg, Texture mask,
			GUITexture outLine, float scale, Action onClickFunc, float xClickAreaScale, float yClickAreaScale)
	{
		mRect = rect;
		mOrigY = rect.y;
		mTexture = texture;
		mClickedTexture = clickedTexture;
		mNormalBg = normalBg;
		mMask = mask;
		mOutLine = outLine;
		mOnClickFunc = onClickFunc;
		mIsEnabled = true;
		mHaveBg = true;

		mIsSelected = false;
		mIsPressed = false;
		mIsMasked = false;
		mTouchPhaseIsBegin = false;

		mScale = scale;
		mXClickAreaScale = xClickAreaScale;
		mYClickAreaScale = yClickAreaScale;

		mBGMaskScale = 1.0f;
		mBGMaskRect = new Rect(mRect.x - (mBGMaskScale - 1) * 0.5f * mRect.width,
							mRect.y - (mBGMaskScale - 1) * 0.5f * mRect.height,
							mRect.width * mBGMaskScale,
							mRect.height * mBGMaskScale);
		if (outLine != null && scale != 0)
			mOutLineRect = new Rect(mRect.x - (outLine.pixelInset.width * mScale - mRect.width) / 2,
									mRect.y - (outLine.pixelInset.height * mScale - mRect.height) / 2,
									outLine.pixelInset.width * mScale,
									outLine.pixelInset.height * mScale);
	}

	public virtual void SetHaveBg(bool haveBg)
	{
		mHaveBg = haveBg;
	}

	public virtual void SetMasked(bool masked)
	{
		mIsMasked = masked;
	}

	public virtual void SetIsSelected(bool selected)
	{
		mIsSelected = selected;
	}

	public virtual void SetMaskGUITexture(Texture newMask)
	{
		mMask = newMask;
	}

	public virtual void OnDraw(Rect newRect)
	{
		// The background, mask and outline move with the face.
		mBGMaskRect.x += newRect.x - mRect.x;
		mBGMaskRect.y += newRect.y - mRect.y;
		mOutLineRect.x += newRect.x - mRect.x;
		mOutLineRect.y += newRect.y - mRect.y;
		// mRect is replaced only after the deltas are taken, because they are measured from the
		// old position.
		mRect = newRect;
		OnDraw();
	}

	public virtual void OnDraw()
	{
		if (! mIsEnabled) return;
		if (mHaveBg && mNormalBg != null)
			GUI.DrawTexture(mBGMaskRect, mNormalBg);

		// The pressed face shows only while a touch is held inside the hit area, as set by the
		// phase-aware HitTest; with no pressed texture the normal face is kept.
		if (mIsPressed && mClickedTexture != null)
			GUI.DrawTexture(mRect, mClickedTexture);
		else
			GUI.DrawTexture(mRect, mTexture);

		// Mask and outline are drawn after the face so they appear on top of it.
		if (mIsMasked && mMask != null)
			GUI.DrawTexture(mBGMaskRect, mMask);
		if (mIsSelected && mOutLine != null)
			GUI.DrawTexture(mOutLineRect, mOutLine.texture);
	}

	public virtual void UpdateYOffset(float y)
	{
		// The outline is shifted by the change in y, while the background rect is recomputed from
		// the new y; e.g. mOrigY 100 and y 20 give mRect.y 120, and if mRect.y was 110 the outline
		// moves down by 10.
		mOutLineRect.y += mOrigY + y - mRect.y;
		mRect.y = mOrigY + y;
		mBGMaskRect.y = mRect.y - (mBGMaskScale - 1) * 0.5f * mRect.height;
	}

	public virtual Rect GetRect()
	{
		return mRect;
	}

	public virtual bool GetIsMasked()
	{
		return mIsMasked;
	}

	public virtual Rect CalcHitTestRect(Rect rect, float xClickAreaScale, float yClickAreaScale)
	{
		Rect testRect;
		// Scales around the centre: a rect at x 100, 50 wide, with xClickAreaScale 2 becomes x 75,
		// 100 wide; a scale below 1 shrinks it instead.
		if (xClickAreaScale == 1.0f && yClickAreaScale == 1.0f)
			testRect = rect;
		else
		{
			testRect = new Rect(
			rect.xMin - rect.width * (xClickAreaScale - 1.0f) * 0.5f,
			rect.yMin - rect.height * (yClickAreaScale - 1.0f) * 0.5f,

			rect.width * xClickAreaScale,
			rect.height * yClickAreaScale);
		}

		return testRect;
	}

	/// <summary>
	/// Treats a single position as a completed click: on a hit it runs the action and selects the
	/// button, and on a miss it clears the selection.
	/// </summary>
	public virtual bool HitTest(Vector2 touchPosition)
	{
		if (! mIsEnabled)
			return false;

		Rect testRect = CalcHitTestRect(mRect, mXClickAreaScale, mYClickAreaScale);

		if (testRect.Contains(touchPosition))
		{
			if (mOnClickFunc != null)
				mOnClickFunc();

			mIsSelected = true;
			return true;
		}
		else
		{
			mIsSelected = false;
			return false;
		}
	}

	/// <summary>
	/// touchPhase is the integer value of a TouchPhase. While the touch is down this only tracks
	/// mIsPressed, and the click action fires only when the touch ends inside the hit area.
	/// Canceled or any other value returns false and leaves the state unchanged.
	/// </summary>
	public virtual bool HitTest(Vector2 touchPosition, int touchPhase)
	{
		if (! mIsEnabled)
			return false;

		Rect testRect = CalcHitTestRect(mRect, mXClickAreaScale, mYClickAreaScale);

		switch (touchPhase)
		{
		case (int)TouchPhase.Began:
		case (int)TouchPhase.Moved:
		case (int)TouchPhase.Stationary:
			if (testRect.Contains(touchPosition))
			{
				mIsPressed = true;
				return true;
			}
			else
			{
				mIsPressed = false;
				return false;
			}

		// A touch that ends outside clears both pressed and selected, so dragging off the button
		// cancels its click.
		case (int)TouchPhase.Ended:
			if (testRect.Contains(touchPosition))
			{
				if (mOnClickFunc != null)
					mOnClickFunc();

				mIsSelected = true;
				mIsPressed = false;
				mTouchPhaseIsBegin = false;
				return true;
			}
			else
			{
				mIsSelected = false;
				mIsPressed = false;
				mTouchPhaseIsBegin = false;
				return false;
			}

		}

		return false;
	}

	public virtual void SetEnabled(bool enabled)
	{
		mIsEnabled = enabled;
	}

	public virtual bool IsPressed()
	{
		return mIsPressed;
	}
}
