// Stand-in for UnityEngine.AudioListener (Unity is not available here): the ears of the scene; nothing is heard.
namespace UnityEngine
{
	public sealed class AudioListener : Behaviour
	{
	}
}
