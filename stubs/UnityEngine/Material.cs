// Stand-in for UnityEngine.Material (Unity is not available here): holds the shader, colours, textures, floats and queue that the code sets; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private Shader m_Shader;
		private int m_RenderQueue = -1;
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		private readonly Dictionary<string, Matrix4x4> matrices = new Dictionary<string, Matrix4x4>();

		/// The renderer whose own copy this is (see Renderer.material).
		internal Renderer instanceOwner;

		/// A blank material (missing art), white.
		internal Material() : this(Shader.Find("Diffuse"))
		{
		}

		public Material(Shader shader)
		{
			m_Shader = shader;
			name = "";
			// Every shader starts with only "_Color" white here, whereas Unity fills a new
			// material with all of its shader's property defaults.
			colors["_Color"] = Color.white;
		}

		/// A copy of source: its shader and every value set on it.
		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			name = source.name;
			m_RenderQueue = source.m_RenderQueue;
			colors = new Dictionary<string, Color>(source.colors);
			floats = new Dictionary<string, float>(source.floats);
			textures = new Dictionary<string, Texture>(source.textures);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
			matrices = new Dictionary<string, Matrix4x4>(source.matrices);
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		/// The queue set, else the shader's (2000, or 3000 for a transparent shader).
		public int renderQueue
		{
			get { return m_RenderQueue >= 0 ? m_RenderQueue : (m_Shader != null ? m_Shader.defaultRenderQueue : 2000); }
			set { m_RenderQueue = value; }
		}

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

		/// The colour set under that name, else (0, 0, 0, 0); "_Color" starts white.
		public Color GetColor(string propertyName)
		{
			Color value;
			return colors.TryGetValue(propertyName, out value) ? value : new Color(0f, 0f, 0f, 0f);
		}

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float value;
			return floats.TryGetValue(propertyName, out value) ? value : 0f;
		}

		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture value;
			return textures.TryGetValue(propertyName, out value) ? value : null;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 value;
			return offsets.TryGetValue(propertyName, out value) ? value : Vector2.zero;
		}

		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 value;
			return scales.TryGetValue(propertyName, out value) ? value : new Vector2(1f, 1f);
		}

		public void SetMatrix(string propertyName, Matrix4x4 matrix) { matrices[propertyName] = matrix; }
	}
}
