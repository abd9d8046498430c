// Stand-in for UnityEngine.AudioSource (Unity is not available here): nothing is heard; Play/Stop drive isPlaying, and a played clip
// stops by itself once Time.time has passed its length (a blank clip at once, the frame after), unless looping.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		private bool playing;
		private float startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get
			{
				if (playing && !loop && Time.time > startTime + (clip != null ? clip.length : 0f))
				{
					playing = false;
				}
				return playing;
			}
		}

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
