using System;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// AI enable arcade mode command.
	/// </summary>
	public class AIEnableArcadeModeCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AIEnableArcadeModeCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public AIEnableArcadeModeCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void execute (string[] args)
		{
			// Only the exact strings "0" and "1" are accepted; "true" or "yes" reach the throw
			// below and the flag keeps its value.
			if (args [0] == "0") {
				this.WorkInfo.CurrentAIInfo.EnableArcadeMode = false;
				return;
			}
			if (args [0] == "1") {
				this.WorkInfo.CurrentAIInfo.EnableArcadeMode = true;
				return;
			}
			throw new Exception ("Invalid argument: " + args [0]);
		}
	}
}
