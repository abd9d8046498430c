// Stand-in for UnityEngine.Animation (Unity is not available here): nothing moves; a played animation stays playing until Stop
// (there are no clip lengths). Playing a name plays that animation and stops the others; foreach gives an AnimationState for
// each animation played so far (the art's clips are not known).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		// Plain lists, so that Instantiate gives the copy its own.
		private List<string> names = new List<string>();
		private List<bool> playing = new List<bool>();
		private bool defaultPlaying;

		public AnimationState this[string name]
		{
			get { return names.Contains(name) ? new AnimationState(this, name) : null; }
		}

		public bool isPlaying
		{
			get { return defaultPlaying || playing.Contains(true); }
		}

		public bool IsPlaying(string name)
		{
			int i = names.IndexOf(name);
			return i >= 0 && playing[i];
		}

		/// Plays the default animation, stopping the others.
		public bool Play()
		{
			Stop();
			defaultPlaying = true;
			return true;
		}

		/// Plays the animation of that name, stopping the others.
		public bool Play(string animation)
		{
			Stop();
			SetPlaying(animation, true);
			return true;
		}

		/// Fades to that animation: here it plays at once, as Play(animation).
		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void Stop()
		{
			defaultPlaying = false;
			for (int i = 0; i < playing.Count; i++)
			{
				playing[i] = false;
			}
		}

		public void Stop(string name)
		{
			int i = names.IndexOf(name);
			if (i >= 0)
			{
				playing[i] = false;
			}
		}

		internal void SetPlaying(string name, bool value)
		{
			int i = names.IndexOf(name);
			if (i < 0)
			{
				names.Add(name);
				playing.Add(value);
			}
			else
			{
				playing[i] = value;
			}
		}

		public IEnumerator GetEnumerator()
		{
			List<AnimationState> states = new List<AnimationState>();
			foreach (string name in names)
			{
				states.Add(new AnimationState(this, name));
			}
			return states.GetEnumerator();
		}
	}
}
