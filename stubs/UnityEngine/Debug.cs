// Stand-in for UnityEngine.Debug (Unity is not available here): writes "[Log] ", "[Warning] ", "[Error] " lines to standard output.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			System.Console.WriteLine("[Log] " + Text(message));
		}

		public static void LogWarning(object message)
		{
			System.Console.WriteLine("[Warning] " + Text(message));
		}

		public static void LogError(object message)
		{
			System.Console.WriteLine("[Error] " + Text(message));
		}

		public static void LogException(Exception exception)
		{
			System.Console.WriteLine("[Exception] " + exception);
		}

		private static string Text(object message)
		{
			return message == null ? "Null" : message.ToString();
		}
	}
}
