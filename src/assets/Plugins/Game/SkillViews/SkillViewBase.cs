using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Base of the per-skill views (the 27 *View classes): the MonoBehaviour that shows one SkillBase on its field or
	/// on its snail. The race model keeps it in SkillBase.View and asks of it only forceExpire (TurnBack, when a
	/// HolySacrifice ends it early); the members the views themselves call and override belong to the race on screen.
	/// </summary>
	public class SkillViewBase : MonoBehaviour
	{
		/// <summary>
		/// Ends what the view shows at once, its skill having been ended by another; the views override it.
		/// </summary>
		public virtual void forceExpire()
		{
		}
	}
}
