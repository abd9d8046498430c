/*
 * Camera-based positioning helpers that use TouchHandler's current camera when it is set and
 * Camera.main otherwise. They find the world point at the screen centre or under a screen
 * position, both at the near clip plane, and can move a transform onto the centre along one axis.
 */
using UnityEngine;

public static class TransformUtils
{
	public enum Alignment
	{
		CenterHorizontal,
		CenterVertical
	}

	public static Vector3 GetScreenWorldMiddle(this Camera camera)
	{
		// Viewport coordinates 0.5, 0.5 are the middle of the screen.
		return camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, camera.nearClipPlane));
	}

	public static Vector3 GetWorldPosition(Vector2 screenPosition)
	{
		Camera camera = ScreenCamera();
		return camera.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, camera.nearClipPlane));
	}

	public static void AlignTransform(Transform transform, Alignment alignment)
	{
		Camera camera = ScreenCamera();
		if (camera == null)
		{
			// When no camera is found, the transform is left where it is.
			return;
		}
		Vector3 middle = camera.GetScreenWorldMiddle();
		Vector3 position = transform.position;
		// Only the chosen axis is replaced; the other two coordinates keep their values.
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

	private static Camera ScreenCamera()
	{
		return TouchHandler.CurrentCamera != null ? TouchHandler.CurrentCamera : Camera.main;
	}
}
