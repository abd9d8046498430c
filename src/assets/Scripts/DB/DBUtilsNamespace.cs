// the namespace Snails and SkinsDB import; DbUtils itself stays in the global namespace
namespace AssemblyCSharp.DBUtils
{
}
