// The namespace SkillBase.cs imports (using AssemblyCSharp.View.Skills); the skill views stand in AssemblyCSharp, so it holds none.
namespace AssemblyCSharp.View.Skills
{
}
