/*
 * Comparison operators for achievement checks, SMALLER, EQUALS and GREATER, numbered 0 to 2.
 */
namespace AssemblyCSharp.Game
{
    public enum AchievementOperator
    {
        SMALLER = 0,
        EQUALS = 1,
        GREATER = 2
    }
}
