namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// AI boss ID command.
	/// </summary>
	public class AIBossIDCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AIBossIDCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public AIBossIDCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void execute (string[] args)
		{
			// Integer id; a missing argument throws IndexOutOfRangeException, which the parser
			// logs.
			this.WorkInfo.CurrentAIInfo.BossID = int.Parse (args [0]);
		}
	}
}
