/*
 * Static pass-through to FlurryAgent.LogEvent; the one-argument form sends null parameters.
 */
using System.Collections.Generic;

public static class FlurryManager
{
	public static void LogEvent(string eventName)
	{
		FlurryAgent.LogEvent(eventName, null);
	}

	public static void LogEvent(string eventName, Dictionary<string, string> parameters)
	{
		FlurryAgent.LogEvent(eventName, parameters);
	}
}
