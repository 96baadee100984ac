using UnityEngine;
using System;

/// <summary>
/// Base of the full-screen dialogs drawn with OnGUI; each subclass overrides what it draws and
/// how it answers a touch.
/// </summary>
[Serializable]
public class OnGUIObject : MonoBehaviour
{
	public virtual void Init()
	{
	}

	public virtual void DrawText()
	{
	}

	public virtual void myOnGUI()
	{
	}

	/// <summary>
	/// Returns true when the touch was taken by this dialog.
	/// </summary>
	public virtual bool OnClick(Vector2 position, int touchPhase)
	{
		return false;
	}

	public virtual void TurnUrgentAirSupportToPlaying()
	{
	}

	public virtual void Main()
	{
	}
}
