using UnityEngine;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// STS <c>camera_onStart_moveTo</c>: sets <see cref="RaceInfo.CameraOnStartMoveTo"/> of the current race from three floats (x y z).
	/// </summary>
	public class RaceCameraOnStartMoveToCommand : CommandBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.RaceCameraOnStartMoveToCommand"/> class.
		/// </summary>
		/// <param name="info">Info.</param>
		public RaceCameraOnStartMoveToCommand (TournamentWorkInfo info) : base (info)
		{
		}

		/// <summary>
		/// Execute the specified command with arguments.
		/// </summary>
		/// <param name="args">Arguments: x y z.</param>
		public override void execute (string[] args)
		{
			base.WorkInfo.CurrentRaceInfo.CameraOnStartMoveTo = new Vector3 (float.Parse (args [0]), float.Parse (args [1]), float.Parse (args [2]));
		}
	}
}
