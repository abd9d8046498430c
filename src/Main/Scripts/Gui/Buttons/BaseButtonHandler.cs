using UnityEngine;

/// <summary>
/// Base of every control the TouchHandler drives (buttons, radio buttons, sliders, the race's skill buttons):
/// the TouchHandler finds it on the object under a finger and raises its mouseDown on the press and its mouseUp on
/// the release of that finger. A disabled handler gets no touches.
/// </summary>
public class BaseButtonHandler : MonoBehaviour
{
	/// <summary>
	/// Handles the press of a finger on this control.
	/// </summary>
	public delegate void mouseDownHandling(TouchInfo touch);

	/// <summary>
	/// Handles the release of the finger that pressed this control (inside it or outside).
	/// </summary>
	public delegate void mouseUpHandling(TouchInfo touch);

	/// <summary>
	/// Occurs when a finger presses this control.
	/// </summary>
	public event mouseDownHandling mouseDown;

	/// <summary>
	/// Occurs when the finger that pressed this control is lifted; touchUpRelativePosition tells where.
	/// </summary>
	public event mouseUpHandling mouseUp;

	/// <summary>
	/// Makes sure the scene has a TouchHandler that will feed this control.
	/// </summary>
	protected void Start()
	{
		TouchHandler.getInstance();
	}

	/// <summary>
	/// Raises mouseDown (called by the TouchHandler).
	/// </summary>
	internal void RaiseMouseDown(TouchInfo touch)
	{
		if (mouseDown != null)
		{
			mouseDown(touch);
		}
	}

	/// <summary>
	/// Raises mouseUp (called by the TouchHandler).
	/// </summary>
	internal void RaiseMouseUp(TouchInfo touch)
	{
		if (mouseUp != null)
		{
			mouseUp(touch);
		}
	}
}
