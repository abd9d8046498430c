// Stand-in for UnityEngine.AsyncOperation (Unity is not available here): done (progress 1) once the level load it stands for has run.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool m_done;

		public bool isDone { get { return m_done; } }
		public float progress { get { return m_done ? 1f : 0f; } }
	}
}
