/*
 * Three race difficulty levels, EASY, MEDIUM and HARD, numbered 0 to 2.
 */
namespace AssemblyCSharp
{
    public enum RaceDifficulty
    {
        EASY = 0,
        MEDIUM = 1,
        HARD = 2
    }
}
