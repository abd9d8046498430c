using UnityEngine;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// STS <c>StartEnemyNameRotationFrom</c>: sets <see cref="RaceInfo.StartEnemyNameRotationFrom"/> of the current race from three floats (x y z).
	/// </summary>
	public class RaceStartEnemyNameRotationFromCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.RaceStartEnemyNameRotationFromCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public RaceStartEnemyNameRotationFromCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments: x y z.</param>
		public override void execute (string[] args)
		{
			base.WorkInfo.CurrentRaceInfo.StartEnemyNameRotationFrom = new Vector3 (float.Parse (args [0]), float.Parse (args [1]), float.Parse (args [2]));
		}
	}
}
