// Stand-in for UnityEngine.ParticleSystem (Unity is not available here): Play, Pause and Stop drive isPlaying; no particles exist.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
