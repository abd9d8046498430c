using System;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// AI is boss command.
	/// </summary>
	public class AIIsBossCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AIIsBossCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public AIIsBossCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void execute (string[] args)
		{
			// Only "0" or "1" are valid; any other value throws before IsBoss is touched.
			if (args [0] == "0") {
				this.WorkInfo.CurrentAIInfo.IsBoss = false;
				return;
			}
			if (args [0] == "1") {
				this.WorkInfo.CurrentAIInfo.IsBoss = true;
				return;
			}
			throw new Exception ("Invalid argument: " + args [0]);
		}
	}
}
