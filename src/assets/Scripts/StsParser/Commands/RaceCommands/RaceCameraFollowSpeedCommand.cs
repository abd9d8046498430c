/*
 * Parses the first argument as an invariant-culture float and stores it as the current race's
 * camera follow speed.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RaceCameraFollowSpeedCommand : CommandBase
    {
        public RaceCameraFollowSpeedCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.CameraFollowSpeed = float.Parse(args[0], CultureInfo.InvariantCulture);
        }
    }
}
