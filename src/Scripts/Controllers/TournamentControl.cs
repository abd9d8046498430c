/*
 * Keeps one scene-wide tournament controller that reads the tournament definitions from a text
 * resource on its first Awake, then tracks which tournament and race the player is on.
 * loadTournamentSettings fills the tournament dictionary and sets the starting selection.
 * SetNextLevel and IsCurrentRaceLastInTournament then move that selection forward through the
 * static singleton reference. Completion and star totals come from RacesDB, which these queries
 * reload unless the menu player asks for the in-memory tournaments.
 */
using UnityEngine;
using Assets.Scripts.Skills;
using AssemblyCSharp.StsParser;
using AssemblyCSharp;
using Assets.Scripts.Utilness;
using System.Collections.Generic;
using Assets.Scripts.Debug;
using Assets.Scripts.ControlConfiguration;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Debug;
using Assets.Scripts.ConfigurableResources;

public class TournamentControl : MonoBehaviour {

	private const string TOURNAMENT_SETTINGS_PATH = "TournamentSettings/tournamentSettings";
    private const string TOURNAMENT_SETTINGS_PREMIUM_PATH = "TournamentSettings/tournamentSettings_premium";

    private static TournamentControl singletonReference = null;
	/// <summary>
	/// Filled by loadTournamentSettings and keyed by tournament number. SetNextLevel looks only for
	/// the current key plus one, so a gap in the keys ends the progression there.
	/// </summary>
	private Dictionary<int, TournamentInfo> tournaments = null;
	
	private int selectedTournament = 1;
	private int lastTournament = 1; // needed for title screen, to determine which tournament was finished
	/// <summary>
	/// Race numbers start at 1 within each tournament. Loading the settings overwrites both
	/// selections with the values from the main settings file.
	/// </summary>
	private int selectedRace = 1;

	public Dictionary<int, TournamentInfo> Tournaments {
		get {
			return tournaments;
		}
	}
	
	/// <summary>
	/// Reading this getter has a side effect. When the debug dump flag is set, each read writes
	/// every tournament to the debug log, and that includes the reads made inside
	/// IsCurrentRaceLastInTournament and SetNextLevel.
	/// </summary>
	public  int SelectedTournament { 
		get {
			if(_DEBUG.dumpTournamentInfosToFile) {
				foreach(TournamentInfo tournament in tournaments.Values) {
					LogInterface.Log.logToFile("dbg_tournament.log", tournament.ToString());
				}
			}
			return selectedTournament;
		}
		set {
			selectedTournament = value;
		}
	}

	public  int LastTournament {
		get {
			if(_DEBUG.dumpTournamentInfosToFile) {
				foreach(TournamentInfo tournament in tournaments.Values) {
					LogInterface.Log.logToFile("dbg_tournament.log", tournament.ToString());
				}
			}
			return lastTournament;
		}
		set {
			lastTournament = value;
		}
	}

	public int SelectedRace {
		get {
			return selectedRace;
		}
		set {
			selectedRace = value;
		}
	}

	/// <summary>
	/// Each read switches off RacesDB's container-clearing flag, reloads RacesDB, and reports
	/// whether race 1 of tournament 1 is completed. Any exception from that lookup, such as a
	/// missing key, gives false.
	/// </summary>
	public bool IsTutorialCompleted {
		get {
			RacesDB races = RacesDB.getInstance();
			races.DontClearTournamentsContainerOnLoad = false;
			races.load();

			try {
				return races.Tournaments[1].Races[1].IsCompleted;
			}
			catch {
				return false;
			}
		}
	}
	
	/// <summary>
	/// Awake this instance, initialization.
	/// </summary>
	private void Awake() {
		// Only the first instance registers and loads the settings. Any later instance destroys
		// just this component and leaves its GameObject, so getInstance keeps returning the first
		// instance.
		if (singletonReference == null) {
			singletonReference = this;
			loadTournamentSettings();
		} else {
			Destroy(this);
		}
	}
	
	public static TournamentControl getInstance() {
		return singletonReference;
	}
	
	private void loadTournamentSettings() {
	    // The premium business model reads its own settings asset, and every other model reads the
	    // standard one.
	    string pathToUse = GameConfiguration.Instance.businessModel == EBusinessModel.Premium ? TOURNAMENT_SETTINGS_PREMIUM_PATH : TOURNAMENT_SETTINGS_PATH;

		AssemblyCSharp.StsParser.StsParser tournamentParser = new AssemblyCSharp.StsParser.StsParser(new TextAssetStream(Resources.Load(pathToUse) as TextAsset));
		StsInterpreter tournamentInterpreter = new StsInterpreter();
		tournaments = tournamentInterpreter.Tournaments;
		tournamentParser.parse(tournamentInterpreter);
		// The selection comes only from the main settings. The optional test asset below is parsed
		// afterwards into the same interpreter and does not update these two fields.
		selectedRace = tournamentInterpreter.SelectedRace;
		selectedTournament = tournamentInterpreter.SelectedTournament;

		TextAsset testSettingsAsset = Resources.Load("TournamentSettings/test") as TextAsset;
		if (testSettingsAsset != null) {
			AssemblyCSharp.StsParser.StsParser tournamentParser1 = new AssemblyCSharp.StsParser.StsParser(new TextAssetStream(testSettingsAsset));
			tournamentParser1.parse(tournamentInterpreter);
		}
	}
	
	/// <summary>
	/// Races are numbered from 1, so with 5 races a SelectedRace of 5 or more counts as the last. A
	/// selected tournament that is missing from the dictionary throws KeyNotFoundException.
	/// </summary>
	public static bool IsCurrentRaceLastInTournament() {
		TournamentInfo tournamentInfo = singletonReference.Tournaments[singletonReference.SelectedTournament];
		return singletonReference.SelectedRace >= tournamentInfo.Races.Count;
	}
	
	// returns true if the current race was the last one in its tournament
	public static bool SetNextLevel() {
        bool result = false;
		TournamentControl reference = singletonReference;
		
		if(IsCurrentRaceLastInTournament()) {
			// last race in tournament, switch to the next tournament if it exists
            HandleTourEndAchievement();
			// This is stored before the selection moves on, so LastTournament still names the
			// tournament that just finished.
			reference.lastTournament = reference.selectedTournament;
			// Example: finishing race 5 of 5 in tournament 2 moves to tournament 3, race 1. With
			// no tournament 3, the selection stays on tournament 2, race 5.
			if(reference.Tournaments.ContainsKey(reference.SelectedTournament + 1)) {
				reference.SelectedTournament = reference.SelectedTournament + 1;
				reference.SelectedRace = 1;
                result = true;
			}
			else {
				// no more tournaments
                result = true;
			}			
		}
		else {
			reference.SelectedRace = reference.SelectedRace + 1;
		}
        return result;
	}

    private static void HandleTourEndAchievement()
    {
    }

	public int GetTotalStarsAcquired() {
        int totalStars = 0;
        Dictionary<int, TournamentInfo> tournaments;
        // When the menu player flag is set, the in-memory tournaments are summed. Otherwise the
        // stars are summed from the dictionary that a fresh RacesDB load returns.
        if (MenuPlayer.getMenuPlayerInstance().getPlayerScoreFromReference)
        {
            tournaments = this.tournaments;
        }
        else
        {
            tournaments = RacesDB.getInstance().load();
        }
        foreach (KeyValuePair<int, TournamentInfo> tournament in tournaments)
        {
            totalStars += tournament.Value.GetAcquiredTournamentStars();
        }
        return totalStars;
	}
}
