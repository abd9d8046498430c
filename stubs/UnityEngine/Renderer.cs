// Stand-in for UnityEngine.Renderer (Unity is not available here): holds its material and switches; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material m_SharedMaterial;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;

		/// The material as assigned (shared with every renderer that uses it).
		public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; } }

		/// This renderer's own material: the first get copies the shared one (named "... (Instance)") and uses the copy from then on,
		/// as Unity does; a renderer with none gets a blank white one.
		public Material material
		{
			get
			{
				if (m_SharedMaterial == null || !ReferenceEquals(m_SharedMaterial.instanceOwner, this))
				{
					Material copy = m_SharedMaterial != null ? new Material(m_SharedMaterial) : new Material();
					copy.name = (m_SharedMaterial != null ? m_SharedMaterial.name : "Default") + " (Instance)";
					copy.instanceOwner = this;
					m_SharedMaterial = copy;
				}
				return m_SharedMaterial;
			}
			set
			{
				m_SharedMaterial = value;
			}
		}
	}
}
