// The namespace Map.cs imports (using AssemblyCSharp.Game.Race); the race's classes stand in AssemblyCSharp.Game, so it holds none.
namespace AssemblyCSharp.Game.Race
{
}
