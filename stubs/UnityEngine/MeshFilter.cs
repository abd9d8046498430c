// Stand-in for UnityEngine.MeshFilter (Unity is not available here): holds the mesh.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		private Mesh m_SharedMesh;

		public Mesh sharedMesh { get { return m_SharedMesh; } set { m_SharedMesh = value; } }

		/// This filter's own mesh: the first get copies the shared one (or makes an empty one) and uses the copy from then on, as Unity does.
		public Mesh mesh
		{
			get
			{
				if (m_SharedMesh == null || !ReferenceEquals(m_SharedMesh.instanceOwner, this))
				{
					Mesh copy = m_SharedMesh != null ? new Mesh(m_SharedMesh) : new Mesh();
					copy.instanceOwner = this;
					m_SharedMesh = copy;
				}
				return m_SharedMesh;
			}
			set
			{
				m_SharedMesh = value;
			}
		}
	}
}
