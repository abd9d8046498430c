/*
 * Kinds of field pickups; RewardHandler counts every non-COIN as a star.
 */
namespace AssemblyCSharp
{
    public enum RewardsOnField
    {
        COIN = 0,
        STAR = 1
    }
}
