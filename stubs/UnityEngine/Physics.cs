// Stand-in for UnityEngine.Physics (Unity is not available here): no geometry; a ray hits the object the host points at (StandIn.Pointed).
namespace UnityEngine
{
	/// The one rule: every ray hits StandIn.Pointed, whatever its direction and length, when that object is alive, active in the
	/// hierarchy, on a layer in the mask, and has no Collider or at least one enabled Collider. Nothing else is ever hit.
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			GameObject target = Input.m_pointed;
			if (!Hits(target, layerMask))
			{
				hitInfo = new RaycastHit();
				return false;
			}
			hitInfo = MakeHit(target, ray);
			return true;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			GameObject target = Input.m_pointed;
			return Hits(target, layerMask) ? new RaycastHit[] { MakeHit(target, ray) } : new RaycastHit[0];
		}

		internal static bool Hits(GameObject go, int layerMask)
		{
			if (!go || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
				return false;
			bool hasCollider = false;
			foreach (Component c in go.m_components)
			{
				Collider col = c as Collider;
				if ((object)col == null)
					continue;
				if (col.enabled)
					return true;
				hasCollider = true;
			}
			return !hasCollider;
		}

		private static RaycastHit MakeHit(GameObject go, Ray ray)
		{
			Collider col = null;
			foreach (Component c in go.m_components)
				if (c is Collider && ((Collider)c).enabled)
				{
					col = (Collider)c;
					break;
				}
			if ((object)col == null)
			{
				// No collider on it: a detached one that only names the object (not among its components).
				if ((object)go.m_rayCollider == null)
					go.m_rayCollider = new Collider { m_gameObject = go };
				col = go.m_rayCollider;
			}
			Vector3 point = go.m_transform.position;
			return new RaycastHit { m_Collider = col, m_Point = point, m_Distance = (point - ray.origin).magnitude };
		}
	}
}
