using System;

namespace Example
{
	/// <summary>
	/// Starts the game as Unity would: loads scene 0, then runs frames and reads one typed command a line from
	/// standard input (frames N, click NAME, drag NAME DX DY, key KEYCODE, shake, quit).
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Host.Start();
			string line;
			while ((line = Console.In.ReadLine()) != null)
			{
				if (!Host.Run(line))
					break;
			}
			Host.Quit();
			return 0;
		}
	}
}
