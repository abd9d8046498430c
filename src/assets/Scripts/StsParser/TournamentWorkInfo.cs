using System.Collections.Generic;

namespace AssemblyCSharp.StsParser
{
	/// <summary>
	/// Tournament work info.
	/// </summary>
	public class TournamentWorkInfo
	{
		// Current info
		private TournamentInfo currentTournamentInfo;
		private RaceInfo currentRaceInfo;
		private PlayerInfo currentPlayerInfo;
		private AIInfo currentAIInfo;

		// Current context (selection)
		private int selectedTournament;
		/// <summary>
		/// Both selections start at 0; the global_set_tournament and global_set_race commands
		/// overwrite them.
		/// </summary>
		private int selectedRace;

		// AI prototypes
		private Dictionary<string, AIInfo> aiPrototypes = new Dictionary<string, AIInfo> ();

		// Final result
		private Dictionary<int, TournamentInfo> finalInfo = new Dictionary<int, TournamentInfo> ();

		// Default infos
		private TournamentInfo defaultTournamentInfo = new TournamentInfo ();
		private RaceInfo defaultRaceInfo = new RaceInfo ();
		private PlayerInfo defaultPlayerInfo = new PlayerInfo ();
		private AIInfo defaultAiInfo = new AIInfo ();

		/// <summary>
		/// Initializes a new instance of the <see cref="StsParser.TournamentWorkInfo"/> class.
		/// </summary>
		public TournamentWorkInfo()
		{
			// The current infos start as the default instances themselves. AIInfo is a reference
			// type, so AI attributes set before another AI info is assigned change defaultAiInfo
			// directly.
			currentAIInfo = defaultAiInfo;
			currentPlayerInfo = defaultPlayerInfo;
			currentRaceInfo = defaultRaceInfo;
			currentTournamentInfo = defaultTournamentInfo;
		}

		/// <summary>
		/// Gets the default tournament info.
		/// </summary>
		/// <value>The default tournament info.</value>
		public TournamentInfo DefaultTournamentInfo {
			get {
				return defaultTournamentInfo;
			}
		}

		/// <summary>
		/// Gets the default race info.
		/// </summary>
		/// <value>The default race info.</value>
		public RaceInfo DefaultRaceInfo {
			get {
				return defaultRaceInfo;
			}
		}

		/// <summary>
		/// Gets the default player info.
		/// </summary>
		/// <value>The default player info.</value>
		public PlayerInfo DefaultPlayerInfo {
			get {
				return defaultPlayerInfo;
			}
		}

		/// <summary>
		/// Gets the default ai info.
		/// </summary>
		/// <value>The default ai info.</value>
		public AIInfo DefaultAiInfo {
			get {
				return defaultAiInfo;
			}
		}

		/// <summary>
		/// Gets the final tournament info.
		/// </summary>
		/// <value>The final tournament info.</value>
		public Dictionary<int, TournamentInfo> FinalTournamentInfo {
			get {
				// Live dictionary, not a copy; callers that add to it change the parse result.
				return finalInfo;
			}
		}

		/// <summary>
		/// Gets the ai prototypes.
		/// </summary>
		/// <value>The ai prototypes.</value>
		public Dictionary<string, AIInfo> AiPrototypes {
			get {
				return aiPrototypes;
			}
		}

		/// <summary>
		/// Gets or sets the current tournament info.
		/// </summary>
		/// <value>The current tournament info.</value>
		public TournamentInfo CurrentTournamentInfo {
			get {
				return currentTournamentInfo;
			}
			set {
				currentTournamentInfo = value;
			}
		}

		/// <summary>
		/// Gets or sets the current race info.
		/// </summary>
		/// <value>The current race info.</value>
		public RaceInfo CurrentRaceInfo {
			get {
				return currentRaceInfo;
			}
			set {
				currentRaceInfo = value;
			}
		}

		/// <summary>
		/// Gets or sets the current player info.
		/// </summary>
		/// <value>The current player info.</value>
		public PlayerInfo CurrentPlayerInfo {
			get {
				return currentPlayerInfo;
			}
			set {
				currentPlayerInfo = value;
			}
		}


		/// <summary>
		/// Gets or sets the current ai info.
		/// </summary>
		/// <value>The current ai info.</value>
		public AIInfo CurrentAIInfo {
			get {
				return currentAIInfo;
			}
			set {
				currentAIInfo = value;
			}
		}

		/// <summary>
		/// Gets or sets the selected tournament.
		/// </summary>
		/// <value>The selected tournament.</value>
		public int SelectedTournament {
			get {
				return selectedTournament;
			}
			set {
				selectedTournament = value;
			}
		}

		/// <summary>
		/// Gets or sets the selected race.
		/// </summary>
		/// <value>The selected race.</value>
		public int SelectedRace {
			get {
				return selectedRace;
			}
			set {
				selectedRace = value;
			}
		}

		/// <summary>
		/// Resets the tournament to default.
		/// </summary>
		public void resetTournamentToDefault()
		{
			// Resetting the tournament also resets race and player, in that chain. No reset
			// touches the AI info.
			currentTournamentInfo = defaultTournamentInfo;
			resetRaceToDefault ();
		}

		/// <summary>
		/// Resets the race to default.
		/// </summary>
		public void resetRaceToDefault()
		{
			// Resetting the race also resets the player, but not the tournament.
			currentRaceInfo = defaultRaceInfo;
			resetPlayerToDefault ();
		}

		/// <summary>
		/// Resets the player to default.
		/// </summary>
		public void resetPlayerToDefault()
		{
			currentPlayerInfo = defaultPlayerInfo;
		}
	}
}
