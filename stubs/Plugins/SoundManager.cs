// Stand-in for the third-party "Sound Manager Pro" add-on: music per connection (scene name) played through one looping AudioSource (no clips: the connection's name is kept).
using UnityEngine;

/// <summary>
/// Plays the music of a connection (a named playlist) through the AudioSource on its own GameObject "SoundManager",
/// created on first use and kept across scenes. No sound is heard; the source holds the clip, volume and playing state.
/// </summary>
public class SoundManager : MonoBehaviour
{
	static SoundManager instance;
	AudioSource source;

	/// <summary>The running sound manager (created on first use).</summary>
	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				GameObject go = new GameObject("SoundManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<SoundManager>();
				instance.source = go.AddComponent<AudioSource>();
				instance.source.playOnAwake = false;
				instance.source.loop = true;
			}
			return instance;
		}
	}

	/// <summary>The source the music plays through.</summary>
	public AudioSource Source { get { return source; } }

	/// <summary>The connection playing now (null before the first).</summary>
	public string CurrentConnection { get; private set; }

	/// <summary>Starts the music of the connection <paramref name="connectionName"/> at track <paramref name="trackNumber"/>.</summary>
	public static void PlayConnection(string connectionName, bool syncPlaybackTime, int trackNumber)
	{
		SoundManager manager = Instance;
		if (manager.CurrentConnection == connectionName && manager.source.isPlaying)
			return;
		manager.CurrentConnection = connectionName;
		// trackNumber and syncPlaybackTime are ignored and no clip is set; Sound Manager Pro plays
		// the connection's tracks.
		manager.source.Play();
	}

	/// <summary>Sets the music volume (0..1).</summary>
	public static void SetVolumeMusic(float volume)
	{
		Instance.source.volume = Mathf.Clamp01(volume);
	}
}
