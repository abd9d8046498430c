// Stand-in for UnityEngine.Mesh (Unity is not available here): holds the arrays the code sets; bounds follow the vertices.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Bounds m_Bounds;

		/// The filter whose own copy this is (see MeshFilter.mesh).
		internal MeshFilter instanceOwner;

		public Mesh()
		{
			name = "";
		}

		/// A copy of source (MeshFilter.mesh's own copy).
		internal Mesh(Mesh source)
		{
			name = source.name;
			m_Vertices = (Vector3[])source.m_Vertices.Clone();
			m_Bounds = source.m_Bounds;
			uv = Copy(source.uv);
			triangles = Copy(source.triangles);
			colors = Copy(source.colors);
			normals = Copy(source.normals);
		}

		private static T[] Copy<T>(T[] array)
		{
			return array != null ? (T[])array.Clone() : null;
		}

		/// Setting the vertices recalculates the bounds, as Unity does.
		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set
			{
				m_Vertices = value != null ? (Vector3[])value.Clone() : new Vector3[0];
				RecalculateBounds();
			}
		}

		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
			colors = new Color[0];
			normals = new Vector3[0];
			m_Bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices)
			{
				b.Encapsulate(v);
			}
			m_Bounds = b;
		}
	}
}
