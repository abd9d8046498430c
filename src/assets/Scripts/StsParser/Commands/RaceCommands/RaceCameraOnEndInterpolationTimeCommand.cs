/*
 * Stores the first argument, parsed as an invariant-culture float, as the current race's camera
 * interpolation time at the race end.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceCameraOnEndInterpolationTimeCommand : CommandBase
    {
        public RaceCameraOnEndInterpolationTimeCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.CameraOnEndInterpolationTime = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
