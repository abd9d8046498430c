// Stand-in for UnityEngine.LayerMask (Unity is not available here): a layer bit mask; the project's layer names have fixed numbers here.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		/// Unity's built-in layers, then the project's own (its layer table is not in the sources; these numbers are this stand-in's choice).
		private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 },
			{ "Menu", 8 }, { "RaceButtons", 9 }, { "Sides", 10 },
		};

		private int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask)
		{
			return mask.m_Mask;
		}

		public static implicit operator LayerMask(int intVal)
		{
			LayerMask mask;
			mask.m_Mask = intVal;
			return mask;
		}

		/// The layer number of that name, -1 if there is none (as Unity).
		public static int NameToLayer(string layerName)
		{
			int layer;
			return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
		}
	}
}
