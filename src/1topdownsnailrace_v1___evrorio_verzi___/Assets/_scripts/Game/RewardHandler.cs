using System;
using System.Collections.Generic;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Reference;
using UnityEngine;

namespace AssemblyCSharp.Game
{
	/// <summary>
	/// What a tournament race hands out. While the race runs (checkReward, every frame) each snail picks up the coins
	/// and stars of Map.Rewards it passes; when the player finishes (saveGame) it saves what the race earned, which
	/// nothing else records: a win completes the race in RacesDB with its best time and most stars, adds the coins
	/// picked up and the race's coin reward to CoinsDB, grants the race's other rewards to the player's snail
	/// (grantReward) and has the end screen show the race's reward (showRewards);
	/// every finish gives the player's snail its XP and closes the race in the player's statistics.
	/// RaceController makes one for each race; the end screen reaches it through getGlobalReference.
	/// </summary>
	public class RewardHandler
	{
		/// <summary>
		/// Tells the end screen that the player won a race that has a reward to show.
		/// </summary>
		public delegate void AbleToReward();

		/// <summary>
		/// XP for the places 1 to 3, as the skirmish race counts them (EndRaceScript).
		/// </summary>
		private static readonly int[] XP_BY_PLACE = { 1000, 500, 250 };

		private static RewardHandler globalReference;

		private Map map;
		private Dictionary<int, List<Reward>> rewardsByPlayer = new Dictionary<int, List<Reward>>();

		/// <summary>
		/// Raised by saveGame when the player won a race that has a reward.
		/// </summary>
		public event AbleToReward showRewards;

		/// <summary>
		/// The handler of the race being set up; it becomes the global reference.
		/// </summary>
		public RewardHandler()
		{
			globalReference = this;
		}

		/// <summary>
		/// The handler of the current race.
		/// </summary>
		public static RewardHandler getGlobalReference()
		{
			return globalReference;
		}

		/// <summary>
		/// The coins and stars that the player of that id has picked up so far, in the order it passed them.
		/// </summary>
		public List<Reward> playerRewardsByID(int playerId)
		{
			List<Reward> rewards;
			if (!rewardsByPlayer.TryGetValue(playerId, out rewards))
			{
				rewards = new List<Reward>();
				rewardsByPlayer[playerId] = rewards;
			}
			return rewards;
		}

		/// <summary>
		/// Gives every snail the rewards it has passed since the last call (Reward.check, then Reward.expire).
		/// </summary>
		public void checkReward()
		{
			if (map != Map.getGlobalReference())
				takeRewardsOf(Map.getGlobalReference());
			if (map == null)
				return;

			foreach (Field field in map.GetFieldList())
			{
				Player player = field.MyPlayer;
				List<Reward> taken = playerRewardsByID(player.Id);
				foreach (Reward reward in map.Rewards)
				{
					if (!taken.Contains(reward) && reward.check(player.Position))
						reward.expire(player);
				}
			}
		}

		/// <summary>
		/// Saves what the race earned the player (see the class) and returns the race's result for the analytics
		/// events of the end screen.
		/// </summary>
		public Dictionary<string, string> saveGame()
		{
			checkReward();
			Player owner = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			int place = owner.Statistics.getItem("race_position");
			int raceTime = owner.Statistics.getItem("race_time");
			int coins = 0;
			int stars = 0;
			foreach (Reward reward in playerRewardsByID(owner.Id))
			{
				if (reward.MyRevard == RewardsOnField.COIN)
					coins++;
				else
					stars++;
			}

			TournamentControl control = TournamentControl.getInstance();
			RaceInfo race = control.Tournaments[control.SelectedTournament].Races[control.SelectedRace];
			Snails snail = MenuPlayer.getMenuPlayerInstance().CurrentSnail;
			snail.LoadMeFull(snail.Name); // the skills bought in the menus and the charges spent in the race since it was loaded
			if (place == 1)
			{
				saveRace(control.SelectedTournament, control.SelectedRace, raceTime, stars);
				foreach (RewardInfo reward in race.Rewards)
				{
					coins += reward.Conv.Coins;
					grantReward(reward, snail);
				}
				CoinsDB.getInstance().CoinCount += coins;
				if (race.Rewards.Count > 0 && showRewards != null)
					showRewards();
			}

			int xp = raceXP(owner.Statistics, place);
			MenuPlayer.getMenuPlayerInstance().isLevelUp(xp);
			owner.Statistics.RaceFinished(owner, map);
			owner.Statistics.save();

			Dictionary<string, string> result = new Dictionary<string, string>();
			result["tournament"] = control.SelectedTournament.ToString();
			result["race"] = control.SelectedRace.ToString();
			result["position"] = place.ToString();
			result["raceTime"] = raceTime.ToString();
			result["coins"] = coins.ToString();
			result["stars"] = stars.ToString();
			result["xp"] = xp.ToString();
			return result;
		}

		private void takeRewardsOf(Map newMap)
		{
			map = newMap;
			rewardsByPlayer.Clear();
			if (map == null)
				return;

			foreach (Reward reward in map.Rewards)
			{
				Reward passed = reward;
				passed.IAmExecuted += player => playerRewardsByID(player.Id).Add(passed);
			}
		}

		/// <summary>
		/// Marks the race completed in the saved races, keeping its best time and its most stars; its in-race tutorial
		/// (TutorailHandler) is then done too, as TournamentControl.IsTutorialCompleted counts it.
		/// </summary>
		private static void saveRace(int tournamentId, int raceId, int raceTime, int stars)
		{
			RacesDB races = RacesDB.getInstance();
			Dictionary<int, TournamentInfo> saved = races.load();
			TournamentInfo tournament;
			if (!saved.TryGetValue(tournamentId, out tournament))
			{
				tournament = new TournamentInfo();
				saved[tournamentId] = tournament;
			}
			RaceInfo race;
			if (!tournament.Races.TryGetValue(raceId, out race))
			{
				race = new RaceInfo();
				tournament.Races[raceId] = race;
			}

			race.IsCompleted = true;
			race.IsTutorialCompleted = true;
			if (race.RaceTime <= 0 || raceTime < race.RaceTime) // -1 (or 0) when the race has no time yet
				race.RaceTime = raceTime;
			race.StarsAquired = Math.Max(race.StarsAquired, stars);
			races.save();
		}

		/// <summary>
		/// Grants a reward of a won race but its coins (saveGame adds those) to the player's snail, as the game's
		/// stores keep each kind: a body part unlocked for the snail in SkinsDB; an attribute set or raised in the
		/// snail's Attributes; a skill level set or raised, or charges added, in the snail's Skills, where a skill the
		/// snail did not have starts at level 1 with its level 1 charges and is listed in NewSkillsDB (the new skills
		/// the end screen and the skill menu show). MenuPlayer.isLevelUp then saves the snail with its attributes and skills.
		/// </summary>
		private static void grantReward(RewardInfo reward, Snails snail)
		{
			RewardInfo.Converter conv = reward.Conv;
			if (reward.RewardType == RewardType.SKIN)
			{
				SkinsDB.getInstance().unlockSkin((SnailPartType)conv.PartType, conv.PartId, snail.Name); // BODY, SHELL, ADORNMENT alike in both
				SkinsDB.getInstance().save();
			}
			else if (conv.AttributeType == "strength")
				snail.SnailAttributes.Strength = setOrAdd(conv, snail.SnailAttributes.Strength);
			else if (conv.AttributeType == "dexterity")
				snail.SnailAttributes.Dexterity = setOrAdd(conv, snail.SnailAttributes.Dexterity);
			else if (conv.AttributeType == "speed")
				snail.SnailAttributes.Speed = setOrAdd(conv, snail.SnailAttributes.Speed);
			else if (conv.SkillCode >= 0)
			{
				Skills skill = snail.SnailSkills.Find(s => s.SkillCode == conv.SkillCode);
				bool isNew = skill == null;
				if (isNew)
				{
					skill = new Skills(snail.Name, conv.SkillCode, 0, SkillCode.Decode(conv.SkillCode, 1).SkillCharge);
					snail.SnailSkills.Add(skill);
				}
				skill.SkillLevel = Math.Max(1, setOrAdd(conv, skill.SkillLevel));
				skill.SkillCharge += conv.ChargesToAdd;
				if (isNew && !NewSkillsDB.Load().ContainsKey(skill.SkillCode))
				{
					NewSkillsDB.Add(skill.SkillCode, skill.SkillLevel);
					NewSkillsDB.Save();
				}
			}
		}

		/// <summary>
		/// The value a SET_ reward sets, else the value raised by what an ADD_ reward adds.
		/// </summary>
		private static int setOrAdd(RewardInfo.Converter conv, int value)
		{
			return conv.ValueToSet >= 0 ? conv.ValueToSet : value + conv.PointsToAdd;
		}

		/// <summary>
		/// The XP of the race as the skirmish race counts it (EndRaceScript.calculateXP, which also weighs its
		/// difficulty): points for places 1 to 3, up to 125 for the skills used (8 or more) and up to 125 for little
		/// time under debuffs (12 s or less); no more than the snail still needs for level 30.
		/// </summary>
		private static int raceXP(Statistics statistics, int place)
		{
			float xp = place >= 1 && place <= XP_BY_PLACE.Length ? XP_BY_PLACE[place - 1] : 0;

			float skillsUsed = statistics.getItem("race_number_of_skills_used");
			xp += skillsUsed >= 8 ? 125 : (1 - Mathf.Abs(skillsUsed - 8) / 8) * 125;

			float secondsInDebuff = statistics.getItem("race_time_in_debuff") / 1000f;
			xp += secondsInDebuff <= 12 ? 125 : Math.Max(0f, 1 - (secondsInDebuff - 12) / 13) * 125;

			int room = PlayerLevel.GetXPByLevel(30) - MenuPlayer.getMenuPlayerInstance().CurrentSnail.ExperiencePoints;
			return Math.Min((int)xp, room);
		}
	}
}
