using UnityEngine;

/// <summary>
/// A button of the tutorial scene (the skill, target, defence, next and skip buttons): pressed and released with the
/// mouse (Unity's OnMouseDown/OnMouseUp), it raises OnButtonPressed at the press, OnButtonReleased at the release and
/// then, when that release ends a press of this button, OnClick.
/// </summary>
public class buttonHandlerTutorial : MonoBehaviour
{
	/// <summary>
	/// Handles a press, release or click of the button.
	/// </summary>
	public delegate void buttonEvent(buttonHandlerTutorial sender);

	/// <summary>
	/// The name the tutorial scripts know the button by ("aim3", a skill slot...); the GameObject's name when not set.
	/// </summary>
	public string buttonName;

	/// <summary>
	/// Occurs when the button is pressed.
	/// </summary>
	public event buttonEvent OnButtonPressed;

	/// <summary>
	/// Occurs when the press is released.
	/// </summary>
	public event buttonEvent OnButtonReleased;

	/// <summary>
	/// Occurs after OnButtonReleased when the release ends a press of this button. A handler may call suppressClick to
	/// keep the click from the handlers after it.
	/// </summary>
	public event buttonEvent OnClick;

	private bool isPressed;
	private bool isClickSuppressed;

	void Awake()
	{
		if (string.IsNullOrEmpty(buttonName))
		{
			buttonName = gameObject.name;
		}
	}

	void OnMouseDown()
	{
		isPressed = true;
		if (OnButtonPressed != null)
		{
			OnButtonPressed(this);
		}
	}

	void OnMouseUp()
	{
		if (OnButtonReleased != null)
		{
			OnButtonReleased(this);
		}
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
	/// Called from an OnClick handler: the handlers after it do not get this click.
	/// </summary>
	public void suppressClick()
	{
		isClickSuppressed = true;
	}
}
