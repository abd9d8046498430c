/*
 * Keeps per-tournament race progress in memory and persists it as one delimited string under the
 * "races" key through DbUtils. A single lazily created instance owns the tournaments container.
 * load parses the stored string into that container only while isTournamentsOutdated is set. save
 * rebuilds the string from the container and sets that flag again, so the next load re-reads
 * storage. SyncTournaments loads, adds default entries for any reference tournament not yet
 * stored, then saves. The dontClearTournamentsContainerOnLoad flag decides whether load merges
 * stored values into existing entries or rebuilds the container from storage alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp.Debug;
using UnityEngine;

namespace AssemblyCSharp.DBObj
{
    public class RacesDB
    {
        private const string RACES_PREF_KEY = "races";

        /// <summary>
        /// Off by default. When it is on together with dontClearTournamentsContainerOnLoad, parsing
        /// logs a warning for each tournament or race that had no entry before the load.
        /// </summary>
        private bool WARN_ON_MISSING_ITEMS_DURING_LOAD = false;
        private static RacesDB singletonInstance;

        private bool isLoaded = false;
        /// <summary>
        /// True by default, so load merges stored values into entries already in the container, for
        /// example ones set through Tournaments, instead of clearing it first.
        /// </summary>
        private bool dontClearTournamentsContainerOnLoad = true;

        private ObservableDictionary<int, TournamentInfo> tournaments =
                new ObservableDictionary<int, TournamentInfo>();

        // flag to determine whether we should update our in-memory tournaments
        // data from playerprefs
        private bool isTournamentsOutdated = true;


        private RacesDB()
        {
        }

        /// <summary>
        /// The getter hands out the live container, not a copy, and calls collectionChanged on it
        /// at every read; the setter replaces its contents through setTournaments.
        /// </summary>
        public IDictionary<int, TournamentInfo> Tournaments
        {
            get
            {
                tournaments.collectionChanged();
                return tournaments;
            }
            set { setTournaments(value); }
        }

        public bool DontClearTournamentsContainerOnLoad
        {
            get { return dontClearTournamentsContainerOnLoad; }
            set { dontClearTournamentsContainerOnLoad = value; }
        }


        public void save()
        {
            if (_DEBUG.logPlayerPrefSaves)
            {
                LogInterface.Console.writeToConsole("Saving races initiated.", Severity.NONE);
                LogInterface.Console.writeToConsole("  Race data changed. Assembling PPstring...", Severity.NONE);
            }

            // Each race becomes one record "tournament_race,completed,time,stars,tutorial;". For
            // example, tournament 2, race 3, completed with time 45, 2 stars and tutorial not
            // completed gives "2_3,True,45,2,False;". Booleans print as True/False, which
            // Boolean.Parse reads back in parsePlayerPrefsString.
            var newPPrefString = string.Empty;
            foreach (var tournament in tournaments)
            {
                foreach (var race in tournament.Value.Races)
                {
                    newPPrefString += string.Format("{0}_{1},{2},{3},{4},{5};",
                                                    tournament.Key,
                                                    race.Key,
                                                    race.Value.IsCompleted,
                                                    race.Value.RaceTime,
                                                    race.Value.StarsAquired, race.Value.IsTutorialCompleted);
                }
            }

            DbUtils.SetDbString(RACES_PREF_KEY, newPPrefString);
            // Marks memory as stale so the next load re-reads the string just written instead of
            // returning the cached container.
            isTournamentsOutdated = true;
            tournaments.setUnchanged();

            if (_DEBUG.logPlayerPrefSaves)
                LogInterface.Console.writeToConsole("  Final PPstring: "
                                                    + newPPrefString, Severity.NONE);
        }

        public Dictionary<int, TournamentInfo> load()
        {
            // Returns the cached container without touching storage until save or setTournaments
            // has marked it outdated; the initial true value makes the first call parse.
            if (!isTournamentsOutdated)
                return tournaments;

            if (!dontClearTournamentsContainerOnLoad)
                tournaments.Clear();

            // An absent key reads as an empty string, which parses to no records and leaves the
            // container as it is.
            parsePlayerPrefsString(DbUtils.GetDbString(RACES_PREF_KEY, string.Empty));
            isLoaded = true;
            tournaments.setUnchanged();
            isTournamentsOutdated = false;

            return tournaments;
        }


        /// <summary>
        /// Creates the single instance on the first call; the private constructor leaves this as
        /// the only way to obtain one.
        /// </summary>
        public static RacesDB getInstance()
        {
            if (singletonInstance == null)
                singletonInstance = new RacesDB();

            return singletonInstance;
        }

        /// <summary>
        /// Splits on ';' and skips empty segments, such as the one after the trailing separator.
        /// Each record needs at least five comma fields and a '_' in the first field. Otherwise
        /// int.Parse, Boolean.Parse or the array index throws, and the rest of the string is not
        /// read.
        /// </summary>
        private void parsePlayerPrefsString(string ppString)
        {
            var races = ppString.Split(';');

            foreach (var race in races)
            {
                if (race == string.Empty)
                    continue;

                var raceEntry = race.Split(',');
                var raceKeys = raceEntry[0].Split('_');
                var tournamentKey = int.Parse(raceKeys[0]);
                var raceKey = int.Parse(raceKeys[1]);
                bool isRaceCompleted = Boolean.Parse(raceEntry[1]);
                int raceTime = int.Parse(raceEntry[2]);
                int starsAquired = int.Parse(raceEntry[3]);
                bool isTutorialCompleted = Boolean.Parse(raceEntry[4]);

                // PlayerPrefs have not tournament entry yet
                // populate from reference data
                if (!tournaments.ContainsKey(tournamentKey))
                {
                    tournaments[tournamentKey] = new TournamentInfo();

                    // print warning message only if the flag to not clear database is enabled
                    if (dontClearTournamentsContainerOnLoad && WARN_ON_MISSING_ITEMS_DURING_LOAD)
                        UnityEngine.Debug.LogWarning("Loading tournament " + tournamentKey + " without reference data!");
                }

                bool isNewRace = true;
                // In merge mode an existing RaceInfo is updated in place, so references other code
                // holds to it see the loaded values. When merging is off or the race is absent, a
                // new RaceInfo takes the slot.
                if (dontClearTournamentsContainerOnLoad && tournaments[tournamentKey].Races.ContainsKey(raceKey))
                {
                    tournaments[tournamentKey].Races[raceKey].IsCompleted = isRaceCompleted;
                    tournaments[tournamentKey].Races[raceKey].RaceTime = raceTime;
                    tournaments[tournamentKey].Races[raceKey].StarsAquired = starsAquired;
                    tournaments[tournamentKey].Races[raceKey].IsTutorialCompleted = isTutorialCompleted;
                    isNewRace = false;
                }

                if (isNewRace)
                {
                    tournaments[tournamentKey].Races[raceKey] = new RaceInfo
                    {
                        IsCompleted = isRaceCompleted,
                        RaceTime = raceTime,
                        StarsAquired = starsAquired,
                        IsTutorialCompleted = isTutorialCompleted
                    };

                    // print warning message only if the flag to not clear database is enabled
                    if (dontClearTournamentsContainerOnLoad && WARN_ON_MISSING_ITEMS_DURING_LOAD)
                        UnityEngine.Debug.LogWarning("Loading race " + raceKey
                                         + " in tournament " + tournamentKey + " without reference data!");
                }
            }
        }

        /// <summary>
        /// Takes over the caller's TournamentInfo objects by reference. isTournamentsOutdated is
        /// set only inside the loop, so passing an empty dictionary empties the container but
        /// leaves the flag as it was.
        /// </summary>
        private void setTournaments(IDictionary<int, TournamentInfo> dict)
        {
            tournaments.Clear();
            foreach (var tournament in dict)
            {
                tournaments.Add(tournament.Key, tournament.Value);
                tournaments.collectionChanged();
                isTournamentsOutdated = true;
            }
        }

        /// <summary>
        /// Empties both the stored races string, through resetSkills, and the in-memory container.
        /// </summary>
        public void Reset()
        {
            resetSkills();
            tournaments.Clear();
        }

        public static void resetSkills()
        {
            DbUtils.SetDbString(RACES_PREF_KEY, string.Empty);
        }

        /// <summary>
        /// Reference tournaments are matched by position: list index i-1 gets tournament id i, and
        /// its races get ids 1 to its race count. With three reference tournaments and stored ids 1
        /// and 2, only id 3 is added, filled with zeroed races, and then everything is saved.
        /// Tournaments that already exist are not extended with new races.
        /// </summary>
        public void SyncTournaments()
        {
            var tournament_refs = TournamentControl.getInstance().Tournaments.Values.ToList();
            load(); //load race data
            for (int i = 1; i <= tournament_refs.Count; i++)
            {
                if (!tournaments.Keys.Contains(i))
                {
                    var new_tournament = new TournamentInfo();
                    for (int j = 1; j <= tournament_refs[i - 1].Races.Count(); j++)
                    {
                        new_tournament.Races.Add(j,
                                                 new RaceInfo
                                                 {
                                                     RaceTime = 0,
                                                     IsTutorialCompleted = false,
                                                     IsCompleted = false,
                                                     StarsAquired = 0
                                                 });
                    }
                    tournaments.Add(i, new_tournament);
                }
            }
            save();
        }
    }
}
