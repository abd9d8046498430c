namespace AssemblyCSharp
{
	namespace Reference {
		public static class Skill {
			public enum SKILL_IDS {
				DEFAULT = 90
			}
		}
	}
}

// the namespace CreateGameGUI imports
namespace AssemblyCSharp.Game.Skill
{
}
