using System;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// AI enable skill use command.
	/// </summary>
	public class AIEnableSkillUseCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AIEnableSkillUseCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public AIEnableSkillUseCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void execute (string[] args)
		{
			// The boolean is written as "0" or "1" only; other text, such as "false", throws and
			// leaves EnableSkillUse unchanged.
			if (args [0] == "0") {
				this.WorkInfo.CurrentAIInfo.EnableSkillUse = false;
				return;
			}
			if (args [0] == "1") {
				this.WorkInfo.CurrentAIInfo.EnableSkillUse = true;
				return;
			}
			throw new Exception ("Invalid argument: " + args [0]);
		}
	}
}
