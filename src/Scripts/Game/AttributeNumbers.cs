/*
 * Enum of three attributes, Strength, Dexterity and Speed, numbered 0 to 2.
 */
namespace AssemblyCSharp.Game
{
    public enum AttributeNumbers
    {
        Strength = 0,
        Dexterity = 1,
        Speed = 2
    }
}
