/*
 * Parses the first argument as an invariant-culture float and stores it as the current race's
 * camera follow distance.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceCameraFollowDistanceCommand : CommandBase
    {
        public RaceCameraFollowDistanceCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.CameraFollowDistance = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
