/*
 * Holds one eagerly created, process-wide configuration object whose public businessModel field
 * starts as Freemium. The nested class re-exposes both enum values as constants reachable through
 * this type.
 */
namespace AssemblyCSharp
{
	public class GameConfiguration
	{
		private static readonly GameConfiguration instance = new GameConfiguration();

		public EBusinessModel businessModel = EBusinessModel.Freemium;

		public static GameConfiguration Instance {
			get {
				return instance;
			}
		}

		// the names SkillCode reads the business model by
		public static class BusinessModel
		{
			public const EBusinessModel Freemium = EBusinessModel.Freemium;
			public const EBusinessModel Premium = EBusinessModel.Premium;
		}
	}
}
