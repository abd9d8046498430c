// Stand-in for UnityEngine.WaitForSeconds (Unity is not available here): a coroutine yielding it resumes once Time.time has moved on that far.
namespace UnityEngine
{
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}
}
