using UnityEngine;

/// <summary>
/// Screen and world helpers for the GUI: the world point in the middle of a camera's screen, the world point under
/// a screen position, and centring a transform on the screen.
/// </summary>
public static class TransformUtils
{
	/// <summary>
	/// The axis a transform is centred along.
	/// </summary>
	public enum Alignment
	{
		CenterHorizontal,
		CenterVertical
	}

	/// <summary>
	/// The world point at the middle of the camera's view.
	/// </summary>
	public static Vector3 GetScreenWorldMiddle(this Camera camera)
	{
		return camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, camera.nearClipPlane));
	}

	/// <summary>
	/// The world point under a screen position, seen through the touch camera.
	/// </summary>
	public static Vector3 GetWorldPosition(Vector2 screenPosition)
	{
		Camera camera = ScreenCamera();
		return camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, camera.nearClipPlane));
	}

	/// <summary>
	/// Moves the transform to the middle of the touch camera's screen along the given axis (the other axes stay).
	/// </summary>
	public static void AlignTransform(Transform transform, Alignment alignment)
	{
		Camera camera = ScreenCamera();
		if (camera == null)
		{
			return;
		}
		Vector3 middle = camera.GetScreenWorldMiddle();
		Vector3 position = transform.position;
		switch (alignment)
		{
		case Alignment.CenterHorizontal:
			position.x = middle.x;
			break;
		case Alignment.CenterVertical:
			position.y = middle.y;
			break;
		}
		transform.position = position;
	}

	/// <summary>
	/// The camera touches are cast from (the screen now shown), else the main camera.
	/// </summary>
	private static Camera ScreenCamera()
	{
		return TouchHandler.CurrentCamera != null ? TouchHandler.CurrentCamera : Camera.main;
	}
}
