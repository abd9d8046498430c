// Stand-in for UnityEngine.LineRenderer (Unity is not available here): holds the line's points.
using System.Collections.Generic;

namespace UnityEngine
{
	public class LineRenderer : Renderer
	{
		private readonly List<Vector3> positions = new List<Vector3>();

		/// Sets point index (the list grows to hold it).
		public void SetPosition(int index, Vector3 position)
		{
			while (positions.Count <= index)
			{
				positions.Add(Vector3.zero);
			}
			positions[index] = position;
		}
	}
}
