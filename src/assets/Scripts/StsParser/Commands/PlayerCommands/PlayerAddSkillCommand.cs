namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// STS <c>add_skill code level</c>: gives the current player one skill, keyed by skill code with its level as the
	/// value in <see cref="PlayerInfo.SkillsWithLevels"/> (RaceController builds the snail's skills from them).
	/// </summary>
	public class PlayerAddSkillCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.PlayerAddSkillCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public PlayerAddSkillCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments: skill code, skill level.</param>
		public override void execute (string[] args)
		{
			base.WorkInfo.CurrentPlayerInfo.SkillsWithLevels [int.Parse (args [0])] = int.Parse (args [1]);
		}
	}
}
