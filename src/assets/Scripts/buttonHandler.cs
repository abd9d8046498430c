/*
 * Clickable component that raises OnClick when a press that began on it is released. It calls the
 * click handlers one at a time, so any handler can stop the rest through suppressClick. Unity's
 * mouse callbacks feed the public mousedown and mouseup methods, which other input code can also
 * call.
 */
using UnityEngine;

public class buttonHandler : MonoBehaviour, GeneralInputInterface
{
	public delegate void buttonEvent(buttonHandler sender);

	public event buttonEvent OnClick;

	private bool isPressed;
	private bool isClickSuppressed;

	void OnMouseDown()
	{
		mousedown();
	}

	void OnMouseUp()
	{
		mouseup();
	}

	public void mousedown()
	{
		isPressed = true;
	}

	public void mouseup()
	{
		if (!isPressed)
		{
			return;
		}
		isPressed = false;
		// The flag is reset at each release, so suppression lasts for one click only.
		isClickSuppressed = false;
		if (OnClick == null)
		{
			return;
		}
		foreach (buttonEvent handler in OnClick.GetInvocationList())
		{
			handler(this);
			if (isClickSuppressed)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Leaving cancels the press, so a later release raises no click.
	/// </summary>
	public void mouseexit()
	{
		isPressed = false;
	}

	public void suppressClick()
	{
		isClickSuppressed = true;
	}
}
