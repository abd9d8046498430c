/*
 * Pairs an in-game player with a skill code and a flag saying whether the skill needs a target.
 */
namespace AssemblyCSharp
{
	public class PlayerSkillCodePair
	{
		private AssemblyCSharp.Game.Player player;
		private int sCode;
		private bool needTarget;

		public AssemblyCSharp.Game.Player PlayerRef
		{
			get { return player; }
			set { player = value; }
		}
		public int SkillCode
		{
			get { return sCode; }
			set { sCode = value; }
		}
		public bool NeedTarget
		{
			get { return needTarget; }
			set { needTarget = value; }
		}

	}
}
