using UnityEngine;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// STS <c>finishSignPrefabPosition</c>: sets <see cref="RaceInfo.FinishPrefabPosition"/> of the current race from three floats (x y z).
	/// </summary>
	public class RaceFinishSignPrefabPosition : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.RaceFinishSignPrefabPosition"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public RaceFinishSignPrefabPosition (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments: x y z.</param>
		public override void execute (string[] args)
		{
			base.WorkInfo.CurrentRaceInfo.FinishPrefabPosition = new Vector3 (float.Parse (args [0]), float.Parse (args [1]), float.Parse (args [2]));
		}
	}
}
