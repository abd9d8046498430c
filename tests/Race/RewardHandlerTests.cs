/*
 * Runs tournament races without the race screen: StartRace builds a two-snail CreateGame from a
 * race of the tournament data, and RaceToTheEnd alternates checkReward and StepTime until the
 * player finishes or 300 seconds of map time pass, then returns saveGame's parameters. The host
 * and the snail "Me" are created only on the first StartRace of a test, so several races in one
 * test share one snail and its saves. After NextRun the tests read coins, race progress, XP,
 * statistics, skills and skins back from fresh stores.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Race
{
	/// <summary>
	/// The coins and stars of a tournament race and what its end saves: the race of the host's tournament data,
	/// built by CreateGame and stepped as RaceController.Update steps it (RewardHandler.checkReward, then StepTime),
	/// saveGame once the player is over the line.
	/// </summary>
	public class RewardHandlerTests : Tests.Save.SaveTest
	{
		/// <summary>
		/// One thirtieth of a second per step.
		/// </summary>
		const float Dt = 1f / 30f;

		RewardHandler handler;
		CreateGame game;
		Player me;
		RaceInfo race;

		/// <summary>Race 1 of tournament 1 (12 coins in 3 groups, stars at 150, 350 and 550, 50 coins for a win), or another
		/// race of the data in the same program; the player's snail "Me" has the skill given (by default 11, Bomb) at level 1.</summary>
		void StartRace(float myHeadStart, int tournamentId = 1, int raceId = 1, int skill = 11)
		{
			// Only a test's first race starts the host and saves Me; later calls reuse them, so
			// the rewards of several races add up on one snail.
			if (game == null)
			{
				Host.Start();
				Snails mine = new Snails { Name = "Me", PartCodes = new[] { 1, 1, 1, 0, 0 } };
				mine.SnailSkills.Add(new Skills("Me", skill, 1, SkillCode.Decode(skill, 1).SkillCharge));
				mine.SaveMeFull();
				GameObject.Find("MenuPlayer").GetComponent<MenuPlayer>().CurrentSnail = mine;
				// One frame after the snail is handed over, before CreateGame reads it back
				// through getMenuPlayerInstance.
				StandIn.Frame();
			}
			TournamentControl control = TournamentControl.getInstance();
			control.SelectedTournament = tournamentId;
			control.SelectedRace = raceId;
			// The field length, skill distance, coin layout and star positions passed below all
			// come from this entry.
			race = control.Tournaments[tournamentId].Races[raceId];

			handler = new RewardHandler();
			new GameObject("RaceSettings").AddComponent<RaceSettings>();
			Snails rival = new Snails { Name = "Rival" };
			// A passive rival: with skill use, defence and arcade mode off it does nothing against
			// Me, so Me's result rests on the head start and the race itself.
			AIProperties passive = new AIProperties { skillUsePreference = new int[3], targetSelectPreference = new int[3], enableSkillUse = false, enableDefense = false, enableArcadeMode = false };
			game = new CreateGame(1, 1, new Statistics(), MenuPlayer.getMenuPlayerInstance().CurrentSnail, new List<Snails> { rival }, new List<SnailAI> { new AIBuilder(passive).buildAI() },
				35, 35, 1, 15, 0.1f, 1, 1, 1, 2, race.FieldLength, race.SkillDistance, 1, 0, true, new[] { 1f }, new[] { 1f }, 0,
				race.NumberOfCoins, race.NumberOfCoinGroups, race.DistanceBetweenCoins, race.PositionsOfStars);
			game.createGameSettings();
			// Me is on field 1 and the rival on field 2; the tests read the rival as field 2 and
			// player id 2.
			me = game.MyMap.GetField(1).MyPlayer;
			me.Position = myHeadStart;
		}

		Dictionary<string, string> RaceToTheEnd()
		{
			// The 300-second cap on map time ends the loop even if Me never crosses the line.
			while (!me.FinishedTheRace && game.MyMap.ElapsedTime < 300)
			{
				handler.checkReward();
				game.StepTime(Dt);
			}
			return handler.saveGame();
		}

		[Fact]
		public void AWinSavesTheCoinsAndStarsPickedUpTheRaceAndTheXP()
		{
			StartRace(10);
			bool shown = false;
			handler.showRewards += () => shown = true;

			Dictionary<string, string> result = RaceToTheEnd();

			List<Reward> mine = handler.playerRewardsByID(me.Id);
			// All 12 coins are picked up, and the three stars in track order.
			Assert.Equal(12, mine.Count(r => r.MyRevard == RewardsOnField.COIN));
			Assert.Equal(new[] { 150f, 350f, 550f }, mine.Where(r => r.MyRevard == RewardsOnField.STAR).Select(r => r.Position));
			// The rival picks up every reward as well: 12 coins plus 3 stars make 15.
			Assert.Equal(15, handler.playerRewardsByID(2).Count);
			Assert.Equal("1", result["position"]);
			Assert.True(shown);
			NextRun();
			// The 12 coins picked up plus the 50 for the win.
			Assert.Equal(12 + 50, CoinsDB.getInstance().CoinCount);
			RaceInfo saved = RacesDB.getInstance().load()[1].Races[1];
			Assert.True(saved.IsCompleted);
			Assert.True(saved.IsTutorialCompleted);
			Assert.Equal(3, saved.StarsAquired);
			Assert.Equal(result["raceTime"], saved.RaceTime.ToString());
			Snails snail = new Snails();
			snail.LoadMeFull("Me");
			Assert.Equal(result["xp"], snail.ExperiencePoints.ToString());
			Assert.True(snail.ExperiencePoints >= 1000);
			Statistics statistics = new Statistics();
			statistics.load();
			Assert.Equal(1, statistics.getItem("number_of_races_won"));
		}

		/// <summary>The races of the data with the other kinds of reward: 1-2 (shell 2, strength +1), 2-1 (skill 10 +2
		/// charges), 2-2 (adornment 3, skill 11 +1 level), 2-3 (skill 20 at level 1, speed 5).</summary>
		[Fact]
		public void AWinGrantsTheRacesRewardsToTheSnail()
		{
			// Four races in one test; each StartRace reuses "Me", so the snail collects every
			// race's reward, and each race must be won.
			foreach (int[] tournamentAndRace in new[] { new[] { 1, 2 }, new[] { 2, 1 }, new[] { 2, 2 }, new[] { 2, 3 } })
			{
				StartRace(10, tournamentAndRace[0], tournamentAndRace[1]);
				Assert.Equal("1", RaceToTheEnd()["position"]);
			}

			NextRun();
			Snails snail = new Snails();
			snail.LoadMeFull("Me");
			// Strength 1 comes from race 1-2 and speed 5 from race 2-3; dexterity is untouched.
			Assert.Equal(new[] { 1, 0, 5 }, new[] { snail.SnailAttributes.Strength, snail.SnailAttributes.Dexterity, snail.SnailAttributes.Speed });
			Dictionary<int, Skills> skills = snail.SnailSkills.ToDictionary(s => s.SkillCode);
			Assert.Equal(new[] { 10, 11, 20 }, skills.Keys.OrderBy(code => code));
			// Skill 11 goes from level 1 to 2 by race 2-2; skills 10 and 20 arrive at level 1.
			Assert.Equal(new[] { 1, 2, 1 }, new[] { skills[10].SkillLevel, skills[11].SkillLevel, skills[20].SkillLevel });
			Assert.Equal(SkillCode.Decode(10, 1).SkillCharge + 2, skills[10].SkillCharge);
			// Only skills the snail didn't own before, 10 and 20, are listed as new; 11 only
			// gained a level.
			Assert.Equal(new[] { 10, 20 }, NewSkillsDB.Load().Keys.OrderBy(code => code));
			SkinsDB skins = SkinsDB.getInstance();
			skins.load();
			Assert.True(skins.isPartUnlocked(SnailPartType.SHELL, 2, "Me"));
			Assert.True(skins.isPartUnlocked(SnailPartType.ADORNMENT, 3, "Me"));
		}

		[Fact]
		public void ALossSavesNoCoinsLeavesTheRaceOpenAndKeepsTheChargeSpent()
		{
			// No head start, and Me carries skill 13, Turn Back.
			StartRace(0, skill: 13);
			game.StepTime(Dt);
			// One step in, Me lays Turn Back for player 2, spending one charge.
			me.Fire(13, 2);
			game.MyMap.GetField(2).MyPlayer.Position = 100; // past the Turn Back laid before it
			bool shown = false;
			handler.showRewards += () => shown = true;

			Dictionary<string, string> result = RaceToTheEnd();

			// Me finishes second, so no rewards are shown.
			Assert.Equal("2", result["position"]);
			Assert.False(shown);
			NextRun();
			// A loss saves no coins, not even the ones picked up on the track.
			Assert.Equal(0, CoinsDB.getInstance().CoinCount);
			// The race is either absent from the store or still not completed.
			Assert.False(RacesDB.getInstance().load().ContainsKey(1) && RacesDB.getInstance().load()[1].Races[1].IsCompleted);
			Statistics statistics = new Statistics();
			statistics.load();
			Assert.Equal(1, statistics.getItem("number_of_races_finished"));
			Assert.Equal(0, statistics.getItem("number_of_races_won"));
			Snails snail = new Snails();
			snail.LoadMeFull("Me");
			// One below the base charge: the charge spent on the cast is saved despite the loss.
			Assert.Equal(SkillCode.Decode(13, 1).SkillCharge - 1, snail.SnailSkills.Single().SkillCharge);
		}
	}
}
