/*
 * Checks the game's two logs: a console line carrying two severity tags, and a file log that
 * appends time-stamped lines under logs/. Console output is read from the StringWriter that
 * GameTest puts in place of standard output.
 */
using System.IO;
using AssemblyCSharp.Debug;
using Xunit;

namespace Tests.Debug
{
	public class LoggingTests : GameTest
	{
		[Fact]
		public void ConsoleWritesATaggedLine()
		{
			LogInterface.Console.writeToConsole("snail ready", Severity.WARNING);
			Assert.Contains("[Warning] [WARNING] snail ready", output.ToString());
		}

		[Fact]
		public void FileLogAppendsUnderLogs()
		{
			// File logs are switched on and the old file is deleted first, so the file holds only
			// this test's two lines, in call order.
			_DEBUG.ENABLE_FILE_LOGS = true;
			Directory.CreateDirectory("logs");
			string file = "logs/tests.log";
			File.Delete(file);
			LogInterface.Log.logToFile("tests.log", "first", Severity.ERROR);
			LogInterface.Log.logToFile("tests.log", "second");
			string text = File.ReadAllText(file);
			Assert.Matches(@"\[\d\d:\d\d:\d\d - ERROR\] first", text);
			Assert.True(text.IndexOf("first") < text.IndexOf("second"));
		}
	}
}
