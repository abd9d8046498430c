// Stand-in for UnityEngine.Physics (Unity is not available here): no geometry; a ray hits the object the host points at (StandIn.Pointed).
namespace UnityEngine
{
	/// The one rule: every ray hits StandIn.Pointed, whatever its direction and length, when that object is alive, active in the
	/// hierarchy, on a layer in the mask, and has at least one enabled Collider (as Unity's ray). Nothing else is ever hit.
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
			return (object)EnabledCollider(go) != null;
		}

		private static Collider EnabledCollider(GameObject go)
		{
			foreach (Component c in go.m_components)
				if (c is Collider && ((Collider)c).enabled)
					return (Collider)c;
			return null;
		}

		private static RaycastHit MakeHit(GameObject go, Ray ray)
		{
			Collider col = EnabledCollider(go);
			Vector3 point = go.m_transform.position;
			// The hit point is the object's position, not where the ray meets its collider as in
			// Unity, and the distance is measured to it.
			return new RaycastHit { m_Collider = col, m_Point = point, m_Distance = (point - ray.origin).magnitude };
		}
	}
}
