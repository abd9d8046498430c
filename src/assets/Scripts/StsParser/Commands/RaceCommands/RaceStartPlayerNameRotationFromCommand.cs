using UnityEngine;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// STS <c>StartPlayerNameRotationFrom</c>: sets <see cref="RaceInfo.StartPlayerNameRotationFrom"/> of the current race from three floats (x y z).
	/// </summary>
	public class RaceStartPlayerNameRotationFromCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.RaceStartPlayerNameRotationFromCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public RaceStartPlayerNameRotationFromCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments: x y z.</param>
		public override void execute (string[] args)
		{
			base.WorkInfo.CurrentRaceInfo.StartPlayerNameRotationFrom = new Vector3 (float.Parse (args [0]), float.Parse (args [1]), float.Parse (args [2]));
		}
	}
}
