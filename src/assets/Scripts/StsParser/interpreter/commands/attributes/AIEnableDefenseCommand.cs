using System;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// AI enable defense command.
	/// </summary>
	public class AIEnableDefenseCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AIEnableDefenseCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public AIEnableDefenseCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void execute (string[] args)
		{
			// Accepts only "0" or "1"; anything else throws, leaving EnableDefense as it was.
			if (args [0] == "0") {
				this.WorkInfo.CurrentAIInfo.EnableDefense = false;
				return;
			}
			if (args [0] == "1") {
				this.WorkInfo.CurrentAIInfo.EnableDefense = true;
				return;
			}
			throw new Exception ("Invalid argument: " + args [0]);
		}
	}
}
