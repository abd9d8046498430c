/*
 * Each frame Update feeds touches, or mouse button 0 as finger 0, into HandleTouch, which tracks
 * one PressedTouch per finger from press to release. A press picks its target through ObjectUnder
 * and records the target's enabled handlers. Movement marks the touch as dragged, and the release
 * goes to those same handlers with INSIDE or OUTSIDE. After a drag, the release also sends OnDrop
 * to other touchable hits and OnDragEnded to the target. A non-empty whiteList limits which
 * objects count as touchable.
 */
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

//Casts each finger (the mouse where there are none) from CurrentCamera and hands a TouchInfo to the enabled
//BaseButtonHandlers of the pressed object; it sends the object OnTouchDown, OnTouchUp, OnDragging, OnDrop and OnDragEnded too.
public class TouchHandler : MonoBehaviour
{
	/// <summary>
	/// Press state for one finger. The handlers are kept from the press, so the release reaches
	/// them even if the pointer has moved elsewhere.
	/// </summary>
	private class PressedTouch
	{
		public GameObject target;
		public List<BaseButtonHandler> handlers = new List<BaseButtonHandler>();
		public Vector2 lastPosition;
		public bool dragged;
	}

	private static TouchHandler instance;

	/// <summary>
	/// When this is null, Camera.main is used instead.
	/// </summary>
	public static Camera CurrentCamera { get; set; }

	public bool enableMultiTouch = false;
	public bool enableTouchHandling = true;
	//In a race the ray goes through the scenery to the first button behind it; in the menus the nearest hit takes the touch.
	public bool race_mode = false;

	/// <summary>
	/// Objects whose own hierarchies are touchable; an empty list lets everything be touched.
	/// </summary>
	private readonly List<GameObject> whiteList = new List<GameObject>();
	/// <summary>
	/// Keyed by fingerId; the mouse always uses finger 0.
	/// </summary>
	private readonly Dictionary<int, PressedTouch> pressedTouches = new Dictionary<int, PressedTouch>();

	/// <summary>
	/// Returns the first TouchHandler found in the scene, or creates a new GameObject holding one.
	/// </summary>
	public static TouchHandler getInstance()
	{
		if (instance == null)
		{
			instance = FindObjectOfType(typeof(TouchHandler)) as TouchHandler;
			if (instance == null)
			{
				instance = new GameObject("TouchHandler").AddComponent<TouchHandler>();
			}
		}
		return instance;
	}

	public void AddToWhiteList(GameObject obj)
	{
		if (!whiteList.Contains(obj))
		{
			whiteList.Add(obj);
		}
	}

	public void AddToWhiteList(List<GameObject> objects)
	{
		foreach (GameObject obj in objects)
		{
			AddToWhiteList(obj);
		}
	}

	public void ClearWhiteList()
	{
		whiteList.Clear();
	}

	void Awake()
	{
		// The first instance is kept, so a later TouchHandler does not replace it.
		if (instance == null)
		{
			instance = this;
		}
	}

	void Update()
	{
		if (!enableTouchHandling)
		{
			// Switching handling off drops every press without sending any release.
			pressedTouches.Clear();
			return;
		}

		if (Input.touchCount > 0)
		{
			// With multi-touch off, only the touch at index 0 is handled.
			int count = enableMultiTouch ? Input.touchCount : 1;
			for (int i = 0; i < count; i++)
			{
				Touch touch = Input.GetTouch(i);
				HandleTouch(touch.fingerId, touch.position, touch.tapCount, touch.phase);
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			HandleTouch(0, Input.mousePosition, 1, TouchPhase.Began);
		}
		else if (Input.GetMouseButton(0))
		{
			HandleTouch(0, Input.mousePosition, 1, TouchPhase.Moved);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			HandleTouch(0, Input.mousePosition, 1, TouchPhase.Ended);
		}
	}

	private void HandleTouch(int fingerId, Vector2 position, int tapCount, TouchPhase phase)
	{
		Vector3 screenPosition = new Vector3(position.x, position.y, 0f);
		PressedTouch pressed;
		pressedTouches.TryGetValue(fingerId, out pressed);

		switch (phase)
		{
		case TouchPhase.Began:
			GameObject target = ObjectUnder(screenPosition);
			// A press on nothing, or on an untouchable object, forgets this finger, so its later
			// moves and release are ignored.
			if (target == null)
			{
				pressedTouches.Remove(fingerId);
				return;
			}
			pressed = new PressedTouch { target = target, lastPosition = position };
			pressedTouches[fingerId] = pressed;
			TouchInfo down = new TouchInfo(fingerId, screenPosition, tapCount, phase);
			// Only handlers that are enabled at press time are recorded and called.
			foreach (BaseButtonHandler handler in target.GetComponents<BaseButtonHandler>())
			{
				if (handler.enabled)
				{
					pressed.handlers.Add(handler);
					handler.RaiseMouseDown(down);
				}
			}
			target.SendMessage("OnTouchDown", down, SendMessageOptions.DontRequireReceiver);
			break;

		case TouchPhase.Moved:
		case TouchPhase.Stationary:
			// Any change in position, even a single pixel, marks the touch as dragged; an
			// unchanged position sends nothing.
			if (pressed == null || pressed.target == null || position == pressed.lastPosition)
			{
				return;
			}
			pressed.lastPosition = position;
			pressed.dragged = true;
			pressed.target.SendMessage("OnDragging", new TouchInfo(fingerId, screenPosition, tapCount, phase), SendMessageOptions.DontRequireReceiver);
			break;

		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			if (pressed == null)
			{
				return;
			}
			// The entry is removed before any callback runs.
			pressedTouches.Remove(fingerId);
			GameObject under = ObjectUnder(screenPosition);
			// The release counts as INSIDE only when it happens over the same object that was
			// pressed.
			MouseUpPosition relative = (under != null && under == pressed.target) ? MouseUpPosition.INSIDE : MouseUpPosition.OUTSIDE;
			TouchInfo up = new TouchInfo(fingerId, screenPosition, tapCount, phase, relative);
			foreach (BaseButtonHandler handler in pressed.handlers)
			{
				// A handler destroyed since the press compares equal to null and is skipped.
				if (handler != null)
				{
					handler.RaiseMouseUp(up);
				}
			}
			if (pressed.target != null)
			{
				pressed.target.SendMessage("OnTouchUp", up, SendMessageOptions.DontRequireReceiver);
			}
			if (pressed.dragged)
			{
				// Every touchable object along the ray, except the dragged target, receives
				// OnDrop.
				foreach (RaycastHit hit in Physics.RaycastAll(TouchCamera().ScreenPointToRay(screenPosition)))
				{
					if (hit.collider.gameObject != pressed.target && IsTouchable(hit.collider.gameObject))
					{
						hit.collider.gameObject.SendMessage("OnDrop", up, SendMessageOptions.DontRequireReceiver);
					}
				}
				if (pressed.target != null)
				{
					pressed.target.SendMessage("OnDragEnded", up, SendMessageOptions.DontRequireReceiver);
				}
			}
			break;
		}
	}

	private static Camera TouchCamera()
	{
		return CurrentCamera != null ? CurrentCamera : Camera.main;
	}

	private GameObject ObjectUnder(Vector3 screenPosition)
	{
		Camera cam = TouchCamera();
		// Without any camera, nothing can be touched.
		if (cam == null)
		{
			return null;
		}
		Ray ray = cam.ScreenPointToRay(screenPosition);
		GameObject found = null;
		// Objects carrying a BaseButtonHandler win over plain colliders, and among objects of the
		// same kind the nearest wins. For example, a wall at 2 and a button at 10 select the
		// button.
		if (race_mode)
		{
			float nearest = float.MaxValue;
			foreach (RaycastHit hit in Physics.RaycastAll(ray))
			{
				bool isButton = hit.collider.GetComponent<BaseButtonHandler>() != null;
				bool foundButton = found != null && found.GetComponent<BaseButtonHandler>() != null;
				if (found == null || (isButton && !foundButton) || (isButton == foundButton && hit.distance < nearest))
				{
					found = hit.collider.gameObject;
					nearest = hit.distance;
				}
			}
		}
		else
		{
			RaycastHit hit;
			// Only the nearest hit is considered, so an untouchable object in front blocks
			// anything behind it.
			if (Physics.Raycast(ray, out hit))
			{
				found = hit.collider.gameObject;
			}
		}
		return (found != null && IsTouchable(found)) ? found : null;
	}

	private bool IsTouchable(GameObject obj)
	{
		// An empty whitelist allows every object; otherwise the object or one of its ancestors
		// must be listed.
		if (whiteList.Count == 0)
		{
			return true;
		}
		for (Transform t = obj.transform; t != null; t = t.parent)
		{
			if (whiteList.Contains(t.gameObject))
			{
				return true;
			}
		}
		return false;
	}
}
