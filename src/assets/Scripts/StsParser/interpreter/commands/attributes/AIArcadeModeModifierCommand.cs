namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// AI arcade mode modifier command.
	/// </summary>
	public class AIArcadeModeModifierCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AIArcadeModeModifierCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public AIArcadeModeModifierCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified args.
		/// </summary>
		/// <param name="args">Arguments.</param>
		public override void execute (string[] args)
		{
			// Invariant culture keeps '.' as the decimal point on every device. "1,5" is read as
			// 15, because ',' counts as a thousands separator.
			this.WorkInfo.CurrentAIInfo.ArcadeModeSpeedModifier = float.Parse (args [0], System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
