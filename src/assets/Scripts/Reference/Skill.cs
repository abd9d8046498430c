namespace AssemblyCSharp
{
	namespace Reference
	{
		/// <summary>Skill ids that the views name.</summary>
		public static class Skill
		{
			/// <summary>Ids of the skills whose prefabs every race preloads.</summary>
			public enum SKILL_IDS
			{
				/// <summary>The default skill prefab: the general trap that every thrown trap flies as.</summary>
				DEFAULT = 90
			}
		}
	}
}

// CreateGameGUI imports this namespace; nothing of it is used beyond the import, so it is declared empty.
namespace AssemblyCSharp.Game.Skill
{
}
