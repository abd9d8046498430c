// Stand-in for UnityEngine.RaycastHit (Unity is not available here): what Physics.Raycast hit (see Physics for the rule).
namespace UnityEngine
{
	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;

		public Collider collider { get { return m_Collider; } }
		public Transform transform { get { return (object)m_Collider == null ? null : m_Collider.m_gameObject.m_transform; } }
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
	}
}
