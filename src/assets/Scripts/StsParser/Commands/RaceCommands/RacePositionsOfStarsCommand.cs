/*
 * Replaces the current race's star positions with exactly three floats from the first three
 * arguments, parsed with the invariant culture. The list is cleared first, so a missing or bad
 * later argument leaves it holding only the positions parsed before the failure.
 */
using System.Globalization;

namespace AssemblyCSharp.StsParser
{
    public class RacePositionsOfStarsCommand : CommandBase
    {
        public RacePositionsOfStarsCommand(TournamentWorkInfo info)
            : base(info)
        {
        }

        public override void execute(string[] args)
        {
            base.WorkInfo.CurrentRaceInfo.PositionsOfStars.Clear();
            base.WorkInfo.CurrentRaceInfo.PositionsOfStars.Add(float.Parse(args[0], CultureInfo.InvariantCulture));
            base.WorkInfo.CurrentRaceInfo.PositionsOfStars.Add(float.Parse(args[1], CultureInfo.InvariantCulture));
            base.WorkInfo.CurrentRaceInfo.PositionsOfStars.Add(float.Parse(args[2], CultureInfo.InvariantCulture));
        }
    }
}
