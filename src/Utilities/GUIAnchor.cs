using UnityEngine;

/// <summary>
/// Also runs in the editor. There, Update only acts when updateRealTime is set.
/// </summary>
[ExecuteInEditMode]
public class GUIAnchor : MonoBehaviour
{
	#region Consts

	public const float DEFAULT_ORTHO_CAMERA_SIZE = 2.9f;

	#endregion

	#region Enums

	public enum Anchor
	{
		BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center
	}

	#endregion

	#region Members

	public Camera targetCamera;

	public Anchor anchor = Anchor.Center;

	public bool updateRealTime = false;

	public bool useManualOffsetting = true;

	public Vector2 automaticOffset;
	
	private Anchor previousAnchor;

	private Vector3 manualOffset;

	private Vector2 prevAutoOffset;

	[System.Serializable]
	public class ViewPortOffset
	{
		public float left;
		public float right;
		public float top;
		public float bottom;
	};
	
	/// <summary>
	/// This offset is static, so it is shared by every GUIAnchor.
	/// </summary>
	public static ViewPortOffset viewPortOffset = new ViewPortOffset();

	#endregion

	#region Properties

	private Rect ViewPort
	{
		get
		{
			if (targetCamera == null)
				return new Rect(0, 0, 0, 0);

			// Offsets are authored for an orthographic size of 2.9. At size 5.8 the scale is 2, so
			// an offset of 0.1 moves the edge by 0.2 world units.
			float viewPortScale = targetCamera.orthographicSize / DEFAULT_ORTHO_CAMERA_SIZE;

			// Get the bottom left world position of the viewport
			Vector3 viewPortMin = targetCamera.ViewportToWorldPoint(new Vector3(0, 0, transform.position.z));
			viewPortMin.x += viewPortOffset.left * viewPortScale;
			viewPortMin.y += viewPortOffset.bottom * viewPortScale;
			
			// Get the top right world position of the viewport
			Vector3 viewPortMax = targetCamera.ViewportToWorldPoint(new Vector3(1, 1, transform.position.z));
			viewPortMax.x += viewPortOffset.right * viewPortScale;
			viewPortMax.y += viewPortOffset.top * viewPortScale;

			// Get the top left world position of the viewport
			Vector3 topLeft = targetCamera.ViewportToWorldPoint(new Vector3(0, 1, transform.position.z));
			topLeft.x += viewPortOffset.left * viewPortScale;
			topLeft.y += viewPortOffset.top * viewPortScale;

			// Get the bottom right world position of the viewport
			Vector3 bottomRight = new Vector3(viewPortMax.x, viewPortMin.y, transform.position.z);
			bottomRight.x += viewPortOffset.right * viewPortScale;
			bottomRight.y += viewPortOffset.bottom * viewPortScale;

			// The Rect's x and y hold the top-left corner, and its height counts downward. That is
			// why yMin below is the top edge and yMax is the bottom edge.
			return new Rect(topLeft.x, topLeft.y, Mathf.Abs(topLeft.x - viewPortMax.x), Mathf.Abs(topLeft.y - viewPortMin.y));
		}
	}

	// Gets the left world position of the camera viewport
	private float xMin
	{
		get { return ViewPort.xMin; }
	}

	// Gets the right world position of the camera viewport
	private float xMax
	{
		get { return ViewPort.xMax; }
	}

	// Gets the middle of the viewport's x-coord
	private float xCenter
	{
		get { return ViewPort.center.x; }
	}

	// Gets the top world position of the camera viewport
	private float yMin
	{
		get { return ViewPort.y; } // top-left
	}

	// Gets the bottom world position of the camera viewport
	private float yMax
	{
		// Going down from the top-left y by the height gives the bottom edge.
		get { return ViewPort.y - ViewPort.height; }	// bottom-left
	}

	// Gets the middle of the viewport's y-coord
	private float yCenter
	{
		get { return ViewPort.y - ViewPort.height / 2; }
	}

	#endregion

	#region Methods

	// Use this for initialization
	void Start()
	{
		// Keeps the placement authored in the scene relative to the anchor point. Only x and y of
		// this offset are used later.
		manualOffset = transform.position - GetAnchorPosition();
		previousAnchor = anchor;
	}

	// Update is called once per frame
	void Update()
	{
		// Nothing happens without an enabled camera, and nothing happens in the editor unless
		// updateRealTime is set.
		if (targetCamera == null || !targetCamera.enabled || (!Application.isPlaying && !updateRealTime))
			return;

		if (Application.isPlaying)
		{
			// Did anchor change?
			if (anchor != previousAnchor)
			{
				// When the anchor changes, the object snaps exactly to the new anchor point with
				// no offset.
				Reposition(false);
			}
			else if (Application.isPlaying) // First time in the scene.
			{
				Reposition(true);
			}
			else if (!useManualOffsetting && prevAutoOffset != automaticOffset)
			{
				prevAutoOffset = automaticOffset;
				Reposition(true);
			}
		}
		else if (updateRealTime && (GetAnchorPosition() != transform.position))
		{
			Reposition(true);
		}

		previousAnchor = anchor;
	}

	// Change the position of this sprite based on the anchor position
	public void Reposition(bool doUseOffset)
	{
		Vector3 newPosition = GetAnchorPosition();

		if (doUseOffset)
		{
			if (useManualOffsetting)
			{
				// z always comes from the current transform, so anchoring never changes depth.
				newPosition = new Vector3(newPosition.x + manualOffset.x, newPosition.y + manualOffset.y, transform.position.z);
			}
			else
			{
				newPosition = new Vector3(newPosition.x + automaticOffset.x, newPosition.y + automaticOffset.y, transform.position.z);
			}
		}
		else
		{
			newPosition = new Vector3(newPosition.x, newPosition.y, transform.position.z);
		}

		// The position is only assigned when it actually differs.
		if (transform.position != newPosition)
			transform.position = newPosition;
	}

	private Vector3 GetAnchorPosition()
	{
		// z stays 0 here. Callers take z from the transform instead.
		Vector3 newPosition = new Vector3(0, 0, 0);

		// Calculate the new value for X
		switch (anchor)
		{
			case Anchor.BottomLeft:
			case Anchor.Left:
			case Anchor.TopLeft:
				newPosition.x = xMin;
				break;

			case Anchor.Top:
			case Anchor.Bottom:
			case Anchor.Center:
				newPosition.x = xCenter;
				break;

			case Anchor.TopRight:
			case Anchor.Right:
			case Anchor.BottomRight:
				newPosition.x = xMax;
				break;
		}

		// Calculate the new value for Y
		switch (anchor)
		{
			case Anchor.BottomLeft:
			case Anchor.BottomRight:
			case Anchor.Bottom:
				newPosition.y = yMax;
				break;

			case Anchor.Left:
			case Anchor.Right:
			case Anchor.Center:
				newPosition.y = yCenter;
				break;

			case Anchor.TopLeft:
			case Anchor.Top:
			case Anchor.TopRight:
				newPosition.y = yMin;
				break;
		}

		return newPosition;
	}

	#endregion
}
