/*
 * Stores a script command's first three arguments, each parsed as an invariant-culture float, as
 * the current race's CameraOnEndMoveTo vector.
 */
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp.StsParser
{
    public class RaceCameraOnEndMoveToCommand : CommandBase
    {
        public RaceCameraOnEndMoveToCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            // With fewer than three arguments the indexing throws, and a non-number makes
            // float.Parse throw.
            base.WorkInfo.CurrentRaceInfo.CameraOnEndMoveTo = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
        }
    }
}
