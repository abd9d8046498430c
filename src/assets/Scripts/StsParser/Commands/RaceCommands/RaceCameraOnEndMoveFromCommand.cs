/*
 * Stores a script command's first three arguments, each parsed as an invariant-culture float, as
 * the current race's CameraOnEndMoveFrom vector.
 */
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp.StsParser
{
    public class RaceCameraOnEndMoveFromCommand : CommandBase
    {
        public RaceCameraOnEndMoveFromCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            // Args "1.5", "0", "-2" give (1.5, 0, -2) on any locale; extra arguments are ignored.
            base.WorkInfo.CurrentRaceInfo.CameraOnEndMoveFrom = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
        }
    }
}
