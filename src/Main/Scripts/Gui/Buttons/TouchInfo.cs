using UnityEngine;
using AssemblyCSharp;

public class TouchInfo
{
	public Vector2 position { get; private set; }

	public MouseUpPosition touchUpRelativePosition { get; private set; }

	public TouchInfo(int fingerId, Vector3 mousePosition, int tapCount, TouchPhase phase)
		: this(fingerId, mousePosition, tapCount, phase, MouseUpPosition.INSIDE)
	{
	}

	//fingerId, tapCount and phase as Unity's Touch has them; the controls read only the position
	public TouchInfo(int fingerId, Vector3 mousePosition, int tapCount, TouchPhase phase, MouseUpPosition touchUpRelativePosition)
	{
		this.position = new Vector2(mousePosition.x, mousePosition.y);
		this.touchUpRelativePosition = touchUpRelativePosition;
	}
}
