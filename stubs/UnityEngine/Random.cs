// Stand-in for UnityEngine.Random (Unity is not available here): seeded from the env var SNAIL_SEED when set (repeatable runs), else from the clock.
using System;
using System.Globalization;

namespace UnityEngine
{
	public sealed class Random
	{
		private static int currentSeed = InitialSeed();
		private static System.Random generator = new System.Random(currentSeed);

		private static int InitialSeed()
		{
			string text = Environment.GetEnvironmentVariable("SNAIL_SEED");
			int parsed;
			if (!string.IsNullOrEmpty(text) && int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out parsed))
			{
				return parsed;
			}
			return Environment.TickCount;
		}

		/// The seed the sequence started from; setting it restarts the sequence.
		public static int seed
		{
			get { return currentSeed; }
			set
			{
				currentSeed = value;
				generator = new System.Random(value);
			}
		}

		/// A float in [0, 1], both ends included.
		public static float value
		{
			get { return (float)(generator.Next(0, 16777217) / 16777216.0); }
		}

		/// A float in [min, max], both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		/// An int in [min, max): max is never returned (min when max <= min).
		public static int Range(int min, int max)
		{
			return max <= min ? min : generator.Next(min, max);
		}
	}
}
