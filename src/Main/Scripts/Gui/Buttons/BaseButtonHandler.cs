/*
 * Gives a GameObject mouseDown and mouseUp events, which TouchHandler raises with a TouchInfo when
 * the object is pressed or released. Start makes sure a TouchHandler exists in the scene.
 */
using UnityEngine;

public class BaseButtonHandler : MonoBehaviour
{
	public delegate void mouseDownHandling(TouchInfo touch);
	public delegate void mouseUpHandling(TouchInfo touch);

	public event mouseDownHandling mouseDown;
	public event mouseUpHandling mouseUp;

	protected void Start()
	{
		TouchHandler.getInstance();
	}

	internal void RaiseMouseDown(TouchInfo touch)
	{
		if (mouseDown != null)
		{
			mouseDown(touch);
		}
	}

	internal void RaiseMouseUp(TouchInfo touch)
	{
		if (mouseUp != null)
		{
			mouseUp(touch);
		}
	}
}
