// Stand-in for the Flurry analytics service (the native Flurry SDK): events are recorded in memory and logged, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The Flurry analytics service: keeps every logged event, in order.</summary>
public static class FlurryAgent
{
	static readonly List<KeyValuePair<string, Dictionary<string, string>>> events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	/// <summary>The events logged so far: name and parameters (empty when none were given).</summary>
	public static IList<KeyValuePair<string, Dictionary<string, string>>> Events { get { return events; } }

	/// <summary>The API key of the running session (null before StartSession).</summary>
	public static string ApiKey { get; private set; }

	/// <summary>Starts the analytics session with the application's API key.</summary>
	public static void StartSession(string apiKey)
	{
		ApiKey = apiKey;
	}

	/// <summary>Records the event <paramref name="eventName"/> with its parameters.</summary>
	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		Dictionary<string, string> copy = parameters != null ? new Dictionary<string, string>(parameters) : new Dictionary<string, string>();
		events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, copy));
		Debug.Log("[Flurry] " + eventName);
	}

	/// <summary>Forgets the recorded events.</summary>
	public static void Clear()
	{
		events.Clear();
		ApiKey = null;
	}
}
