// Stand-in for UnityEngine.Camera (Unity is not available here): nothing is drawn, but screen/viewport/world conversions are real,
// from the camera's transform (position and rotation; it looks along its +Z), its projection and its rect on the Screen.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		/// Vertical field of view in degrees (perspective).
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public TransparencySortMode transparencySortMode { get; set; }

		/// Where on the screen the camera draws, in viewport units (0..1).
		public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

		/// The first enabled camera on an active GameObject in the scene tagged "MainCamera", else null.
		public static Camera main
		{
			get
			{
				foreach (Object found in FindObjectsOfType(typeof(Camera)))
				{
					Camera camera = found as Camera;
					if ((object)camera != null && camera.enabled && camera.gameObject.activeInHierarchy && camera.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		/// rect in pixels (clipped to the screen).
		private Rect PixelRect()
		{
			float x0 = Mathf.Clamp01(m_Rect.xMin), y0 = Mathf.Clamp01(m_Rect.yMin);
			float x1 = Mathf.Clamp01(m_Rect.xMax), y1 = Mathf.Clamp01(m_Rect.yMax);
			return new Rect(x0 * Screen.width, y0 * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height);
		}

		/// <summary>
		/// Always derived from the pixel rect; Unity's Camera also lets aspect be set.
		/// </summary>
		private float Aspect(Rect pixels)
		{
			return pixels.height > 0f ? pixels.width / pixels.height : 1f;
		}

		/// Half the view's height and width at distance depth in front of the camera.
		private void HalfExtents(float depth, float aspect, out float halfWidth, out float halfHeight)
		{
			halfHeight = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
			halfWidth = halfHeight * aspect;
		}

		/// ndc in -1..1 across the camera's rect, depth in world units in front of the camera.
		private Vector3 NdcToWorld(float ndcX, float ndcY, float depth, float aspect)
		{
			float halfWidth, halfHeight;
			HalfExtents(depth, aspect, out halfWidth, out halfHeight);
			return transform.position + transform.rotation * new Vector3(ndcX * halfWidth, ndcY * halfHeight, depth);
		}

		private Vector3 WorldToNdc(Vector3 position, float aspect)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float halfWidth, halfHeight;
			HalfExtents(local.z, aspect, out halfWidth, out halfHeight);
			if (halfWidth == 0f || halfHeight == 0f)
			{
				return new Vector3(0f, 0f, local.z);
			}
			return new Vector3(local.x / halfWidth, local.y / halfHeight, local.z);
		}

		/// Screen point (pixels from the bottom left, z = distance in front of the camera) to world.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect pixels = PixelRect();
			float nx = pixels.width > 0f ? (position.x - pixels.x) / pixels.width * 2f - 1f : 0f;
			float ny = pixels.height > 0f ? (position.y - pixels.y) / pixels.height * 2f - 1f : 0f;
			return NdcToWorld(nx, ny, position.z, Aspect(pixels));
		}

		/// World to screen point (pixels from the bottom left, z = distance in front of the camera).
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect pixels = PixelRect();
			Vector3 ndc = WorldToNdc(position, Aspect(pixels));
			return new Vector3(pixels.x + (ndc.x + 1f) / 2f * pixels.width, pixels.y + (ndc.y + 1f) / 2f * pixels.height, ndc.z);
		}

		/// Viewport point ((0,0) bottom left, (1,1) top right of the camera's rect, z = distance in front of the camera) to world.
		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return NdcToWorld(position.x * 2f - 1f, position.y * 2f - 1f, position.z, Aspect(PixelRect()));
		}

		/// The ray from the near plane through the screen point: along the camera's forward when orthographic, away from the camera when perspective.
		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.rotation * Vector3.forward : (origin - transform.position).normalized;
			return new Ray(origin, direction);
		}
	}
}
