/*
 * Tutorial button that uses its GameObject's name as buttonName when none is set, and raises
 * pressed, released and click events. Released fires on every mouse-up, even one without a
 * matching press. OnClick follows the same press-then-release and suppressClick rules as
 * buttonHandler.
 */
using UnityEngine;

public class buttonHandlerTutorial : MonoBehaviour
{
	public delegate void buttonEvent(buttonHandlerTutorial sender);

	public string buttonName;

	public event buttonEvent OnButtonPressed;
	public event buttonEvent OnButtonReleased;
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
		// Released is raised before the press check, so it also fires for a release whose press
		// began elsewhere.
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

	public void suppressClick()
	{
		isClickSuppressed = true;
	}
}
