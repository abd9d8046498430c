// Stand-in for UnityEngine.TextAsset (Unity is not available here): a file under Resources/ read by Resources.Load.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		private byte[] m_bytes = new byte[0];

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_bytes = bytes;
		}

		public TextAsset()
		{
		}

		/// The bytes as UTF-8 text (a byte order mark is skipped).
		public string text { get { return new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return m_bytes; } }

		public override string ToString()
		{
			return text;
		}
	}
}
