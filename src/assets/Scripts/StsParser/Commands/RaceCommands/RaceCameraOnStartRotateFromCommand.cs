using UnityEngine;

namespace AssemblyCSharp.StsParser
{
    public class RaceCameraOnStartRotateFromCommand : CommandBase
    {
        public RaceCameraOnStartRotateFromCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.CameraOnStartRotateFrom = new Vector3(float.Parse(args[0]), float.Parse(args[1]), float.Parse(args[2]));
        }
    }
}
