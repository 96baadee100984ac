/*
 * Draws an integer as a row of digit images cut from one texture strip that holds ten digits side
 * by side. The row is aligned left, right or centred inside a rectangle. Each digit takes an equal
 * slot: the rectangle width divided by the column count given at construction. DrawNumber can take
 * a new rectangle on each call, and it draws only during the Repaint event.
 */
using System;
using UnityEngine;

[Serializable]
public class PicNumShower
{
	[NonSerialized]
	public static int ALIGN_TYPE_LEFT;

	[NonSerialized]
	public static int ALIGN_TYPE_CENTER = 1;

	[NonSerialized]
	public static int ALIGN_TYPE_RIGHT = 2;

	private GUITexture mGUITexture;

	private float mDigitWidth;

	private float mTop;

	private float mLeft;

	private float mWidth;

	private float mHeight;

	private Rect mDefaultRect;

	private int mDefaultColumns;

	/// <summary>
	/// Extra gap between digits, as a fraction of one slot width. Only the centred layout uses it.
	/// </summary>
	private float mSpace;

	private int PIC_COLUMNS;

	private int mAlignType;

	/// <summary>
	/// Width of one digit slot, the rectangle width / mDefaultColumns; for example 120 / 4 = 30.
	/// </summary>
	protected float mADigitWidth;

	/// <summary>
	/// Minimum digit count for right alignment, padded with leading zeros. The shorter constructor
	/// sets -1, which means no padding.
	/// </summary>
	private int mMinDigits;

	private bool mIsPicColumnsSet;

	/// <summary>
	/// mIsPicColumnsSet is a per-instance field, so it is always false here and PIC_COLUMNS is always
	/// set to 10, matching a strip of ten digit images 0 to 9.
	/// </summary>
	public PicNumShower(Rect defaultRect, int defaultColumns, int alignType, GUITexture guiTexture)
	{
		if (!mIsPicColumnsSet)
		{
			PIC_COLUMNS = 10;
			mIsPicColumnsSet = true;
		}
		mDefaultRect = defaultRect;
		mDefaultColumns = defaultColumns;
		mGUITexture = guiTexture;
		mDigitWidth = mGUITexture.pixelInset.width / PIC_COLUMNS;
		mAlignType = alignType;
		mADigitWidth = mDefaultRect.width * 1f / mDefaultColumns;
		mSpace = 0f;
		mMinDigits = -1;
	}

	public PicNumShower(Rect defaultRect, int defaultColumns, int alignType, GUITexture guiTexture, int minDigits)
	{
		if (!mIsPicColumnsSet)
		{
			PIC_COLUMNS = 10;
			mIsPicColumnsSet = true;
		}
		mDefaultRect = defaultRect;
		mDefaultColumns = defaultColumns;
		mGUITexture = guiTexture;
		mDigitWidth = mGUITexture.pixelInset.width / PIC_COLUMNS;
		mAlignType = alignType;
		mADigitWidth = mDefaultRect.width * 1f / mDefaultColumns;
		mSpace = 0f;
		mMinDigits = minDigits;
	}

	public virtual void SetDigitsSpace(float space)
	{
		mSpace = space;
	}

	public virtual void DrawNumber(Rect newDefaultRect, int number)
	{
		mDefaultRect = newDefaultRect;
		mADigitWidth = mDefaultRect.width * 1f / mDefaultColumns;
		DrawNumber(number);
	}

	public virtual void DrawNumber(int number)
	{
		if (Event.current.type != EventType.Repaint)
		{
			return;
		}
		// Counts decimal digits, with 0 counting as one. For 305: rest goes to 30 and then 3
		// before reaching 0, giving 3.
		int rest = number;
		int digitCount = 1;
		while (rest != 0)
		{
			rest /= 10;
			if (rest != 0)
			{
				digitCount++;
			}
		}
		int digitIdx = 0;
		int digit = 0;
		Rect position;
		Rect texCoords;
		rest = number;
		if (ALIGN_TYPE_RIGHT == mAlignType)
		{
			// Digits come out lowest first and are placed right to left from the rectangle's right
			// edge. The loop continues past the number's last digit until mMinDigits slots are
			// filled, so 7 with a minimum of three draws 007.
			for (digitIdx = 0; rest != 0 || (digitIdx == 0 || digitIdx < mMinDigits); digitIdx++)
			{
				digit = rest % 10;
				rest /= 10;
				position = new Rect(mDefaultRect.xMin + mDefaultRect.width - mADigitWidth * (digitIdx + 1), mDefaultRect.yMin, mADigitWidth, mDefaultRect.height);
				// Each digit is a tenth of the texture width, so digit 3 samples u from 0.3 to
				// 0.4.
				texCoords = new Rect(digit / 10f, 0f, 0.1f, 1f);
				Graphics.DrawTexture(position, mGUITexture.texture, texCoords, 0, 0, 0, 0);
			}
		}
		else if (ALIGN_TYPE_LEFT == mAlignType)
		{
			for (digitIdx = 0; rest != 0 || digitIdx == 0; digitIdx++)
			{
				digit = rest % 10;
				rest /= 10;
				// Digit digitIdx lands in slot digitCount - 1 - digitIdx from xMin. For 305, the 5
				// goes in slot 2, the 0 in slot 1 and the 3 in slot 0.
				position = new Rect(mDefaultRect.xMin + mADigitWidth * digitCount - mADigitWidth * (digitIdx + 1), mDefaultRect.yMin, mADigitWidth, mDefaultRect.height);
				texCoords = new Rect(digit / 10f, 0f, 0.1f, 1f);
				Graphics.DrawTexture(position, mGUITexture.texture, texCoords, 0, 0, 0, 0);
			}
		}
		else if (ALIGN_TYPE_CENTER == mAlignType)
		{
			float centerX = mDefaultRect.xMin + mDefaultRect.width * 0.5f;
			float totalWidth = digitCount * mADigitWidth;
			float startX = centerX + totalWidth * 0.5f;
			for (digitIdx = 0; rest != 0 || digitIdx == 0; digitIdx++)
			{
				digit = rest % 10;
				rest /= 10;
				// Digits step leftward from the row's right end, startX, by (1 + mSpace) slots.
				// With 30-wide slots and mSpace 0.2, each digit sits 36 pixels left of the one
				// after it.
				position = new Rect(startX - (mADigitWidth + mADigitWidth * mSpace) * (digitIdx + 1), mDefaultRect.yMin, mADigitWidth, mDefaultRect.height);
				texCoords = new Rect(digit / 10f, 0f, 0.1f, 1f);
				Graphics.DrawTexture(position, mGUITexture.texture, texCoords, 0, 0, 0, 0);
			}
		}
	}
}
