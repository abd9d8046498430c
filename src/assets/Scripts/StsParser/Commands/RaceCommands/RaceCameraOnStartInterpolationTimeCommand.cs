/*
 * Stores the first argument, parsed as an invariant-culture float, as the current race's camera
 * interpolation time at the race start, overwriting earlier values.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceCameraOnStartInterpolationTimeCommand : CommandBase
    {
        public RaceCameraOnStartInterpolationTimeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.CameraOnStartIntarpolationTime = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
