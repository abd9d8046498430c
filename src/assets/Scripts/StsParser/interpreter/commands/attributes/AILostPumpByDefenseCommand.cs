namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// AI lost pump by defense command.
	/// </summary>
	public class AILostPumpByDefenseCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AILostPumpByDefenseCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public AILostPumpByDefenseCommand (TournamentWorkInfo info) : base (info)
		{

		}

		/// <summary>
		/// Execute the specified args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void execute (string[] args)
		{
			// Parsed with invariant culture, so "0.25" means a quarter whatever the device locale.
			this.WorkInfo.CurrentAIInfo.LostPumpByDefense = float.Parse (args [0], System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
