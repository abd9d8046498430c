namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// AI arcade distance command.
	/// </summary>
	public class AIArcadeDistanceCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AssemblyCSharp.StsParser.AIArcadeDistanceCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public AIArcadeDistanceCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void execute (string[] args)
		{
			// Parsed as an integer, so "12.5" throws a FormatException and the current value stays
			// unchanged.
			this.WorkInfo.CurrentAIInfo.ArcadeDistance = int.Parse (args [0]);
		}
	}
}
