// Stand-in for UnityEngine.Shader (Unity is not available here): a named shader; nothing is compiled or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		private Shader(string shaderName)
		{
			name = shaderName;
		}

		/// The shader of that name (the same one for the same name).
		public static Shader Find(string name)
		{
			Shader shader;
			if (!found.TryGetValue(name ?? "", out shader))
			{
				shader = new Shader(name ?? "");
				found[name ?? ""] = shader;
			}
			return shader;
		}

		/// The queue a material of this shader draws in when none is set: 3000 (Transparent) for transparent and particle shaders, else 2000 (Geometry).
		internal int defaultRenderQueue
		{
			get
			{
				string n = name ?? "";
				return n.Contains("Transparent") || n.Contains("Particles") ? 3000 : 2000;
			}
		}
	}
}
