// The namespace that Snails and SkinsDB import for their PlayerPrefs access. DbUtils itself stays in the global
// namespace, where every other DB class reaches it; nothing else is declared here.
namespace AssemblyCSharp.DBUtils
{
}
