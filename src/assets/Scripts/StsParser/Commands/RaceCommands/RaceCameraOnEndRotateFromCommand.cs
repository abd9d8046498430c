/*
 * Stores a script command's first three arguments, each parsed as an invariant-culture float, as
 * the current race's CameraOnEndRotateFrom vector.
 */
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp.StsParser
{
    public class RaceCameraOnEndRotateFromCommand : CommandBase
    {
        public RaceCameraOnEndRotateFromCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            // The invariant culture reads "0.5" with a dot even where the locale uses a comma.
            base.WorkInfo.CurrentRaceInfo.CameraOnEndRotateFrom = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
        }
    }
}
