namespace AssemblyCSharp
{
	/// <summary>
	/// Build-wide settings of the game: which business model the build runs under.
	/// </summary>
	public class GameConfiguration
	{
		private static readonly GameConfiguration instance = new GameConfiguration();

		/// <summary>
		/// The business model of this build; chooses the tournament settings (TournamentControl) and the skill tables (SkillCode).
		/// Freemium: the game sells coins, skins and skills (CoinStoreMenu, SkinsDB prices) and loads the unsuffixed tables.
		/// </summary>
		public EBusinessModel businessModel = EBusinessModel.Freemium;

		/// <summary>
		/// The one configuration of the running game.
		/// </summary>
		public static GameConfiguration Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// The EBusinessModel values under the name SkillCode uses (GameConfiguration.BusinessModel.Freemium / .Premium).
		/// </summary>
		public static class BusinessModel
		{
			/// <summary>See <see cref="EBusinessModel.Freemium"/>.</summary>
			public const EBusinessModel Freemium = EBusinessModel.Freemium;
			/// <summary>See <see cref="EBusinessModel.Premium"/>.</summary>
			public const EBusinessModel Premium = EBusinessModel.Premium;
		}
	}
}
