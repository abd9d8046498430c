// the namespace SkillBase imports (the skill views stand in AssemblyCSharp)
namespace AssemblyCSharp.View.Skills
{
}
