// Stand-in for UnityEngine.YieldInstruction (Unity is not available here): the base of what a coroutine may yield.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}
