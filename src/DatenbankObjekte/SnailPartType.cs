/*
 * Snail part categories; grantReward casts a reward's PartType number to this.
 */
namespace AssemblyCSharp.DBObj
{
    public enum SnailPartType
    {
        BODY = 0,
        SHELL = 1,
        ADORNMENT = 2,
        EXTENSION = 3
    }
}
