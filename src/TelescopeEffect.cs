/*
 * Toggles the main camera's field of view when the telescope button is pressed, reading the mouse
 * in the Windows editor and the first touch on Android.
 */
using System;
using UnityEngine;

[Serializable]
public class TelescopeEffect : MonoBehaviour
{
	private bool hasClicked;
	public GUITexture telescopeButton;
	public virtual void Update()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor && Input.GetButtonDown("Fire1") && telescopeButton.HitTest(Input.mousePosition))
		{
			CreateMagnificationEffect();
		}
		if (Application.platform == RuntimePlatform.Android && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && telescopeButton.HitTest(Input.GetTouch(0).position))
		{
			CreateMagnificationEffect();
		}
	}

	public virtual void CreateMagnificationEffect()
	{
		// hasClicked holds the zoom state: the first press narrows the view to 20 degrees and the
		// next restores 40.
		if (!hasClicked)
		{
			Camera.main.fieldOfView = 20f;
			hasClicked = true;
		}
		else
		{
			Camera.main.fieldOfView = 40f;
			hasClicked = false;
		}
	}

	public virtual void Main()
	{
	}

	public TelescopeEffect()
	{
	}
}
