/*
 * Stores a script command's first three arguments, each parsed as an invariant-culture float, as
 * the current race's StartPlayerNamePositionFrom vector.
 */
using System.Globalization;
using UnityEngine;

namespace AssemblyCSharp.StsParser
{
    public class RaceStartPlayerNamePositionFromCommand : CommandBase
    {
        public RaceStartPlayerNamePositionFromCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            // Fewer than three arguments throws on indexing; arguments past the third are ignored.
            base.WorkInfo.CurrentRaceInfo.StartPlayerNamePositionFrom = new Vector3(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture), float.Parse(args[2], CultureInfo.InvariantCulture));
        }
    }
}
