// Stand-in for the four NGUI classes the game uses: widgets keep their values (nothing is drawn),
// and UICamera handles the current touch for the widgets its camera sees.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISlider : MonoBehaviour
{
	public float sliderValue = 1;
}

public class UICamera : MonoBehaviour
{
	GameObject mPressed;

	/// <summary>
	/// The game's own addition to NGUI: handles the current touch for the widgets, sends "OnClick"
	/// to a widget pressed and released on it, and returns true while the touch is on a widget.
	/// Widgets are the colliders in the camera's culling mask; nothing is seen while the camera is off.
	/// </summary>
	public bool myUpdate()
	{
		Camera cam = camera;
		if (!gameObject.active || cam == null || !cam.enabled || Input.touchCount == 0)
		{
			mPressed = null;
			return false;
		}
		Touch touch = Input.GetTouch(0);
		RaycastHit hit;
		GameObject over = Physics.Raycast(cam.ScreenPointToRay(touch.position), out hit, cam.farClipPlane, cam.cullingMask) ? hit.collider.gameObject : null;
		if (touch.phase == TouchPhase.Began)
			mPressed = over;
		bool onWidget = over != null || mPressed != null;
		if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			GameObject pressed = mPressed;
			mPressed = null;
			if (pressed != null && pressed == over && touch.phase == TouchPhase.Ended)
				pressed.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		}
		return onWidget;
	}
}
