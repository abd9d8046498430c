using UnityEngine;

/// <summary>
/// The older one-shot button (the confirm window's ok/cancel, legacy screens): pressed and released with the mouse
/// (Unity's OnMouseDown/OnMouseUp, so it works while the TouchHandler is switched off) or by the "mousedown" and
/// "mouseup" messages a slider passes through; a release after a press raises OnClick.
/// </summary>
public class buttonHandler : MonoBehaviour, GeneralInputInterface
{
	/// <summary>
	/// Handles a click on the button.
	/// </summary>
	public delegate void buttonEvent(buttonHandler sender);

	/// <summary>
	/// Occurs when the button is released after a press. A handler may call suppressClick to keep the click from
	/// the handlers after it.
	/// </summary>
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

	/// <summary>
	/// A press on the button.
	/// </summary>
	public void mousedown()
	{
		isPressed = true;
	}

	/// <summary>
	/// The release: a click if the button was pressed.
	/// </summary>
	public void mouseup()
	{
		if (!isPressed)
		{
			return;
		}
		isPressed = false;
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
	/// The finger left the button (a slider moved it away): the press is forgotten.
	/// </summary>
	public void mouseexit()
	{
		isPressed = false;
	}

	/// <summary>
	/// Called from an OnClick handler: the handlers after it do not get this click.
	/// </summary>
	public void suppressClick()
	{
		isClickSuppressed = true;
	}
}
