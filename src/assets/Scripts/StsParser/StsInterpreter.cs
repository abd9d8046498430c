/*
 * Maps each STS command word to a command object and runs the one named by each parsed line, with
 * nearly all of them editing one shared TournamentWorkInfo. The parameterless constructor creates
 * a fresh work info. The other constructor adopts an existing one, which is how ImportCommand
 * makes an imported file's commands edit the same state as the importing file. initCommands has to
 * run after workInfo is assigned, because each command captures that reference when it is built.
 * Results are read back through Tournaments, SelectedTournament and SelectedRace, which all
 * forward to the shared work info.
 */
using System;
using System.Collections.Generic;

namespace AssemblyCSharp.StsParser
{
	public class StsInterpreter
	{
		#region Commands Definition
		/// <summary>
		/// Shared state that every work-info command mutates. The read-only properties below return
		/// its values directly, so they reflect every command executed so far, including those from
		/// imported files.
		/// </summary>
		TournamentWorkInfo workInfo;

		/// <summary>
		/// Keys use the default string comparer, which is ordinal and case-sensitive. Script words
		/// must therefore match a key here exactly; for example "PLAYER" and "player" are two
		/// separate entries.
		/// </summary>
		Dictionary<string, IStsCommand> commands = new Dictionary<string, IStsCommand> ();

		#endregion
		/// <summary>
		/// Initializes a new instance of <see cref="StsInterpreter.StsInterpreter"/> class.
		/// </summary>
		public StsInterpreter ()
		{
			// A new TournamentWorkInfo starts with its current tournament, race, player and AI
			// infos pointing at its default objects, so attribute commands have a target before
			// any switch command runs.
			workInfo = new TournamentWorkInfo ();
			// Must follow the assignment above; otherwise every command would capture a null work
			// info.
			initCommands ();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="StsInterpreter.StsInterpreter"/> class.
		/// </summary>
		/// <param name="workInfo">Work info.</param>
		public StsInterpreter (TournamentWorkInfo workInfo)
		{
			// Stores the caller's reference rather than a copy, so edits made through this
			// interpreter are visible to the caller's interpreter too.
			this.workInfo = workInfo;
			// Builds a new set of command objects bound to the adopted work info; command objects
			// are not shared between interpreters.
			this.initCommands ();
		}

		/// <summary>
		/// Gets the tournaments.
		/// </summary>
		/// <value>The tournaments.</value>
		public Dictionary<int,TournamentInfo> Tournaments {
			get {
				// Returns the live dictionary, so callers see later changes and any change they
				// make affects the work info.
				return workInfo.FinalTournamentInfo;
			}
		}

		/// <summary>
		/// Gets the selected tournament.
		/// </summary>
		/// <value>The selected tournament.</value>
		public int SelectedTournament {
			get {
				// Holds whatever the last global_set_tournament line parsed, or 0 if no such line
				// has run yet.
				return workInfo.SelectedTournament;
			}
		}

		/// <summary>
		/// Gets the selected race.
		/// </summary>
		/// <value>The selected race.</value>
		public int SelectedRace {
			get {
				// Holds whatever the last global_set_race line parsed, or 0 if no such line has
				// run yet.
				return workInfo.SelectedRace;
			}
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="command">Command.</param>
		/// <param name="args">Arguments.</param>
		public void executeCommand (string command, string[] args)
		{
			IStsCommand commandToExecute = null;
			// An unknown word (including a word whose case differs from the registered key) falls
			// through to the throw below.
			if (this.commands.TryGetValue (command, out commandToExecute)) {
				// Arguments are passed on without any count check, so each command handles its
				// own. GlobalSetRaceCommand, for instance, reads args[0] directly, and an empty
				// array makes it throw.
				commandToExecute.execute (args);
			} else {
				// StsParser.parse catches this and logs it with the file name and line, then
				// continues with the next line.
				throw new InvalidStsCommandException ("Invalid command: " + command);
			}
		}

		/// <summary>
		/// Initializes the commands.
		/// </summary>
		private void initCommands ()
		{

			// IMPORT command
			commands ["IMPORT"] = new ImportCommand (workInfo);

			// AI switch command
			commands ["AI"] = new AISwitchCommand (workInfo);

			// AI attribute commands
			commands ["mentality"] = new AIMentalityCommand (workInfo);
			// The AI attribute commands shown write into WorkInfo.CurrentAIInfo. The 0/1 flags
			// accept only the exact strings "0" and "1" and throw on anything else; "true", for
			// example, is rejected.
			commands ["enableSkillUse"] = new AIEnableSkillUseCommand (workInfo);
			commands ["enableDefense"] = new AIEnableDefenseCommand (workInfo);
			commands ["enableArcadeMode"] = new AIEnableArcadeModeCommand (workInfo);
			commands ["skillUsePreference"] = new AISkillUsePreferenceCommand (workInfo);
			commands ["targetSelectPreference"] = new AITargetSelectPreferenceCommand (workInfo);
			// Parsed with the invariant culture, so "0.5" reads as one half whatever the device
			// locale is.
			commands ["lostPumpByDefense"] = new AILostPumpByDefenseCommand (workInfo);
			commands ["reactionTimeMin"] = new AIReactionTimeMinCommand (workInfo);
			commands ["reactionTimeMax"] = new AIReactionTimeMaxCommand (workInfo);
			commands ["reactionTimeMeanwhieDefense"] = new AIReactionTimeMeanwhileDefense (workInfo);
			// Parsed with int.Parse, so a value such as "2.5" throws instead of being rounded.
			commands ["arcadeDistance"] = new AIArcadeDistanceCommand (workInfo);
			commands ["arcadeModeSpeedModfier"] = new AIArcadeModeModifierCommand (workInfo);
			commands ["isBoss"] = new AIIsBossCommand (workInfo);
			commands ["bossID"] = new AIBossIDCommand (workInfo);
			commands ["timeToWait"] = new AITimeToWait (workInfo);
			commands ["arcadeMinimumSpeedForce"] = new AIarcadeMinimumSpeedForceCommand (workInfo);

			// Player switch command
			commands ["PLAYER"] = new PlayerSwitchCommand (workInfo);
			// Every player attribute command receives the same work info, so each acts on whatever
			// current state the preceding switch commands left.
			commands ["player_skin"] = new PlayerSkinCommand (workInfo);
			commands ["controlled_by"] = new PlayerControlledByCommand (workInfo);
			commands ["attributes"] = new PlayerAttributesCommand (workInfo);
			commands ["add_skill"] = new PlayerAddSkillCommand (workInfo);
			commands ["pumpMin"] = new PlayerPumpMinCommand (workInfo);
			commands ["pumpMax"] = new PlayerPumpMaxCommand (workInfo);
			commands ["pumpIncrementValue"] = new PlayerPumpIncrementCommand (workInfo);
			commands ["pumpMaximumValue"] = new PlayerPumpMaximumValueCommand (workInfo);
			commands ["maxSpeed"] = new PlayerMaxSpeedCommand (workInfo);
			commands ["delayBetweenPushes"] = new PlayerDelayBetweenPushes (workInfo);
			commands ["speedMitigationModifier"] = new PlayerSpeedMitigationModifierCommand (workInfo);
			commands ["pumpMitigationModifier"] = new PlayerPumpMitigationModifierCommand (workInfo);
			commands ["shakesToTriggerDefense"] = new PlayerShakesToTriggerDefeneseCommand (workInfo);
			commands ["ai_blueprint"] = new PlayerAIBlueprintCommand (workInfo);
			commands ["size_scale"] = new PlayerSizeScaleCommand (workInfo);
			commands ["default_push_force"] = new PlayerDefaultForceCommand (workInfo);
			commands ["player_name"] = new PlayerNameCommand (workInfo);

			// Race Attributes
			commands ["RACE"] = new RaceSwitchCommand (workInfo);
			// Race attribute commands share the same work info and therefore act on the race state
			// set up by earlier lines of the script.
			commands ["mapId"] = new RaceMapIdCommand (workInfo);
			commands ["fieldLength"] = new RaceFieldLengthCommand (workInfo);
			commands ["fieldLengthInWorldCoordinates"] = new RaceFieldLengthInWorldCoordinatesCommand (workInfo);
			commands ["skillDistance"] = new RaceSkillDistanceCommand (workInfo);
			commands ["timeToRace"] = new RaceTimeToRaceCommand (workInfo);
			// A second, separate PlayerSwitchCommand instance under the lowercase key, bound to
			// the same work info as the "PLAYER" entry.
			commands ["player"] = new PlayerSwitchCommand (workInfo);
			commands ["guiId"] = new RaceGuiIdCommand (workInfo);
			commands ["firstPlayerPosition"] = new RaceFirstPlayerPositionCommand (workInfo);
			commands ["distanceBetweenFields"] = new RaceDistanceBetweenFieldsCommand (workInfo);
			commands ["cameraFollowSpeed"] = new RaceCameraFollowSpeedCommand (workInfo);
			commands ["cameraFollowDistance"] = new RaceCameraFollowDistanceCommand (workInfo);
			commands ["camera_onStart_moveFrom"] = new RaceCameraOnStartMoveFromCommand (workInfo);
			commands ["camera_onStart_moveTo"] = new RaceCameraOnStartMoveToCommand (workInfo);
			commands ["camera_onStart_rotateFrom"] = new RaceCameraOnStartRotateFromCommand (workInfo);
			commands ["camera_onStart_rotateTo"] = new RaceCameraOnStartRotateToCommand (workInfo);
			commands ["camera_onStart_interpolationTime"] = new RaceCameraOnStartInterpolationTimeCommand (workInfo);
			commands ["camera_onEnd_moveFrom"] = new RaceCameraOnEndMoveFromCommand (workInfo);
			commands ["camera_onEnd_moveTo"] = new RaceCameraOnEndMoveToCommand (workInfo);
			commands ["camera_onEnd_rotateFrom"] = new RaceCameraOnEndRotateFromCommand (workInfo);
			commands ["camera_onEnd_rotateTo"] = new RaceCameraOnEndRotateToCommand (workInfo);
			commands ["camera_onEnd_interpolationTime"] = new RaceCameraOnEndInterpolationTimeCommand (workInfo);
			commands ["cooldownOnRaceStart"] = new RaceCooldownOnRaceStartCommand (workInfo);
			commands ["startSignPrefabPosition"] = new RaceStartSignPrefabPositionCommand(workInfo);
			commands ["finishSignPrefabPosition"] = new RaceFinishSignPrefabPosition (workInfo);
			commands ["fieldPrefabPosition"] = new RaceFieldPrefabPositionCommand(workInfo);
			// The reward_* keys each map to their own command class, and all of them are built
			// over the shared work info.
			commands ["reward_set_attr"] = new RaceRewardSetAttrCommand (workInfo);
			commands ["reward_add_attr"] = new RaceRewardAddAttrCommand (workInfo);
			commands ["reward_coins"] = new RaceRewardCoinsCommand (workInfo);
			commands ["reward_set_skill"] = new RaceRewardSetSkillCommand (workInfo);
			commands ["reward_add_skill"] = new RaceRewardAddSkillCommand (workInfo);
			commands ["reward_add_charge"] = new RaceRewardAddSkillChargeCommand (workInfo);
			commands ["reward_skin"] = new RaceRewardSkinCommand (workInfo);
			commands ["setCompleted"] = new RaceSetCompletedCommand (workInfo);
			commands ["setRaceTime"] = new RaceSetRaceTimeCommand (workInfo);
			commands ["setStarsAquired"] = new RaceSetStarsAquiredCommand (workInfo);
			commands ["numberOfCoins"] = new RaceNumberOfCoinsCommand (workInfo);
			commands ["numberOfCoinGroups"] = new RaceNumberOfCoinGroupsCommand (workInfo);
			commands ["positionsOfStars"] = new RacePositionsOfStarsCommand (workInfo);
			commands ["distanceBetweenCoins"] = new RacedistanceBetweenCoinsCommand (workInfo);
			commands ["fadingTime"] = new RaceFadingTimeCommand (workInfo);
			commands ["coinTime"] = new RaceCoinTimeCommand (workInfo);
			commands ["coinShellCommingOutTime"] = new RaceCoinShellCommingOutTimeCommand (workInfo);
			commands ["timeToBlanketRise"] = new RaceTimeToBlanketRiseCommand (workInfo);
			commands ["StartPlayerName"] = new RaceStartPlayerNameCommand (workInfo);
			commands ["StartPlayerNameType"] = new RaceStartPlayerNameTypeCommand (workInfo);
			commands ["StartPlayerNamePosition"] = new RaceStartPlayerNamePositionCommand (workInfo);
			commands ["StartPlayerNameRotation"] = new RaceStartPlayerNameRotationCommand (workInfo);
			commands ["StartPlayerNameMoveTime"] = new RaceStartPlayerNameMoveTimeCommand (workInfo);
			commands ["StartPlayerNamePositionFrom"] = new RaceStartPlayerNamePositionFromCommand(workInfo);
			commands ["StartPlayerNameRotationFrom"] = new RaceStartPlayerNameRotationFromCommand(workInfo);
			commands ["StartEnemyName"] = new RaceStartEnemyNameCommand (workInfo);
			commands ["StartEnemyNameType"] = new RaceStartEnemyNameTypeCommand (workInfo);
			commands ["StartEnemyNamePosition"] = new RaceStartEnemyNamePositionCommand (workInfo);
			commands ["StartEnemyNameRotation"] = new RaceStartEnemyNameRotationCommand (workInfo);
			commands ["StartEnemyNameMoveTime"] = new RaceStartEnemyNameMoveTimeCommand (workInfo);
			commands ["StartEnemyNamePositionFrom"] = new RaceStartEnemyNamePositionFromCommand(workInfo);
			commands ["StartEnemyNameRotationFrom"] = new RaceStartEnemyNameRotationFromCommand(workInfo);
			commands ["StartNameFadeTime"] = new RaceStartNameFadeTimeCommand(workInfo);

			// Tournament attributes
			commands ["TOURNAMENT"] = new TournamentSwitchCommand (workInfo);
			// Tournament attribute commands, bound to the same shared work info as the race and
			// player commands.
			commands ["required_stars"] = new TournamentRequiredStarsCommand (workInfo);
			commands ["required_boost"] = new TournamentRequiredBoostCommand (workInfo);
			commands ["name"] = new TournamentNameCommand (workInfo);
			commands ["openRacePicture"] = new TournamentRacePictureCommand (workInfo);
			commands ["lockedRacePicture"] = new TournamentLockedRacePictureUrlCommand (workInfo);
			commands ["bossRacePicture"] = new TournamentBossRacePictureUrlCommand (workInfo);
			commands ["bossLockedRacePicture"] = new TournamentLockedBossRacePictureUrlCommand (workInfo);
			commands ["tournamentPicture"] = new TournamentPictureUrlCommand (workInfo);
			commands ["tournamentLockedPicture"] = new TournamentLockedPictureUrlCommand (workInfo);
			commands ["setOpen"] = new TournamentSetOpenCommand (workInfo);

			// Global commands
			commands ["global_set_tournament"] = new GlobalSetTournamentCommand (workInfo);
			// Parses args[0] with int.Parse into WorkInfo.SelectedRace; global_set_tournament does
			// the same for SelectedTournament.
			commands ["global_set_race"] = new GlobalSetRaceCommand (workInfo);
			// Arguments are a part selector followed by skin ids. For example, "unlockSkin S 3 7"
			// unlocks shell skins 3 and 7. All ids are parsed before any unlock happens, so one
			// non-numeric id unlocks nothing. The selector is checked only inside the per-id loop.
			commands ["unlockSkin"] = new GlobalUnlockSkinCommand(); // Does not use WorkInfo
			// This and the following commands act on database singletons, not on workInfo, so
			// their effects never appear in the Tournaments property.
			commands ["saveSkins"] = new GlobalSaveSkinsCommand(); // Does not use WorkInfo
			commands ["loadSkins"] = new GlobalLoadSkinsCommand(); // Does not use WorkInfo
			commands ["saveTournaments"] = new GlobalSaveTournamentsCommand(); // Does not use WorkInfo
			// Loads the tournament database with no arguments.
			commands ["loadTournaments"] = new GlobalLoadTournamentsCommand(); // Does not use WorkInfo
			commands ["saveRaces"] = new GlobalSaveRacesCommand(); // Does not use WorkInfo
			// Copies TournamentControl's tournaments into RacesDB before calling load.
			commands ["loadRaces"] = new GlobalLoadRacesCommand(); // Does not use WorkInfo
		}

		/// <summary>
		/// Invalid STS command exception.
		/// </summary>
		public class InvalidStsCommandException : Exception
		{
			/// <summary>
			/// Initializes a new instance of <see cref="StsInterpreter.InvalidStsCommandException"/> class.
			/// </summary>
			public InvalidStsCommandException ()
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="StsInterpreter.InvalidStsCommandException"/> class.
			/// </summary>
			/// <param name="msg">Message.</param>
			public InvalidStsCommandException (string msg) : base (msg)
			{
			}
		}
	}
}
