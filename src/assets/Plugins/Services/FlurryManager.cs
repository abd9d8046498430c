using System.Collections.Generic;

/// <summary>The game's wrapper over the Flurry analytics plugin: logs an event, with or without parameters.</summary>
public static class FlurryManager
{
	/// <summary>Logs the event <paramref name="eventName"/>.</summary>
	public static void LogEvent(string eventName)
	{
		FlurryAgent.LogEvent(eventName, null);
	}

	/// <summary>Logs the event <paramref name="eventName"/> with its parameters.</summary>
	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		FlurryAgent.LogEvent(eventName, parameters);
	}
}
