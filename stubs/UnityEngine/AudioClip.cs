// Stand-in for UnityEngine.AudioClip (Unity is not available here): a named clip with a length in seconds; no sound is loaded.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		/// A blank clip (missing art): length 0.
		internal AudioClip()
		{
			name = "";
		}

		public float length { get; internal set; }
	}
}
