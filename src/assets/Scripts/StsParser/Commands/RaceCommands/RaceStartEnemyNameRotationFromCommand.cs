/*
 * Stores a script command's first three arguments, each parsed as an invariant-culture float, as
 * the current race's StartEnemyNameRotationFrom vector.
 */
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp.StsParser
{
    public class RaceStartEnemyNameRotationFromCommand : CommandBase
    {
        public RaceStartEnemyNameRotationFromCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            // A missing or non-numeric argument throws before anything is stored.
            base.WorkInfo.CurrentRaceInfo.StartEnemyNameRotationFrom = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
        }
    }
}
