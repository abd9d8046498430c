/*
 * Pairs a Snails record with the in-game Player that uses it.
 */
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;

public class SnailPlayerModel
{
    public Snails SnailObject { get; set; }
    public Player IngamePlayer { get; set; }

    public SnailPlayerModel()
    { }
}
