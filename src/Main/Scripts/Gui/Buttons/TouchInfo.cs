using UnityEngine;
using AssemblyCSharp;

/// <summary>
/// One touch (or mouse) event as the TouchHandler hands it on: which finger, where on the screen, how many taps,
/// its phase and, for a release, whether it ended over the object that was pressed.
/// </summary>
public class TouchInfo
{
	/// <summary>
	/// The finger's id (0 for the mouse).
	/// </summary>
	public int fingerId { get; private set; }

	/// <summary>
	/// The screen position in pixels, from the bottom left.
	/// </summary>
	public Vector2 position { get; private set; }

	/// <summary>
	/// The number of taps the finger made at this place.
	/// </summary>
	public int tapCount { get; private set; }

	/// <summary>
	/// The phase of the touch (Began for a press, Ended for a release).
	/// </summary>
	public TouchPhase phase { get; private set; }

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
		this.fingerId = fingerId;
		this.position = new Vector2(mousePosition.x, mousePosition.y);
		this.tapCount = tapCount;
		this.phase = phase;
		this.touchUpRelativePosition = touchUpRelativePosition;
	}
}
