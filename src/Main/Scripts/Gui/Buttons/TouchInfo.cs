using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// One touch (or mouse) event as the TouchHandler hands it on: where on the screen it is and, for a release, whether
/// it ended over the object that was pressed. (It is made from the finger's id, tap count and phase as Unity's Touch
/// gives them; the controls read only the position and the release's place.)
/// </summary>
public class TouchInfo
{
	/// <summary>
	/// The screen position in pixels, from the bottom left.
	/// </summary>
	public Vector2 position { get; private set; }

	/// <summary>
	/// For a release: INSIDE when it ended over the object that was pressed, else OUTSIDE.
	/// </summary>
	public MouseUpPosition touchUpRelativePosition { get; private set; }

	/// <summary>
	/// A touch that is over its object (a press).
	/// </summary>
	public TouchInfo(int fingerId, Vector3 mousePosition, int tapCount, TouchPhase phase)
		: this(fingerId, mousePosition, tapCount, phase, MouseUpPosition.INSIDE)
	{
	}

	/// <summary>
	/// A touch whose release lies INSIDE or OUTSIDE the object that was pressed.
	/// </summary>
	public TouchInfo(int fingerId, Vector3 mousePosition, int tapCount, TouchPhase phase, MouseUpPosition touchUpRelativePosition)
	{
		this.position = new Vector2(mousePosition.x, mousePosition.y);
		this.touchUpRelativePosition = touchUpRelativePosition;
	}
}
