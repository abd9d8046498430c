// the namespace Map imports (the race's classes stand in AssemblyCSharp.Game)
namespace AssemblyCSharp.Game.Race
{
}
