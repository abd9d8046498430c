/*
 * Checks the shipped tournament scripts that Host.Start loads into TournamentControl. The tests
 * cover their structure, decimal reading that does not depend on the device culture, the premium
 * build, and race, skin and tournament state that STS commands save and that is read back after
 * NextRun.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Sts
{
	public class TournamentSettingsTests : StsTest
	{
		[Fact]
		public void StartLoadsTheShippedTournaments()
		{
			Host.Start();
			TournamentControl control = TournamentControl.getInstance();
			Dictionary<int, TournamentInfo> tournaments = control.Tournaments;

			Assert.DoesNotContain("Parsing error", output.ToString());
			Assert.Equal(new[] { 1, 2 }, tournaments.Keys.OrderBy(k => k));
			Assert.Equal(1, control.SelectedTournament);
			Assert.Equal(1, control.SelectedRace);
			Assert.Equal("Forest Cup", tournaments[1].Name);
			Assert.True(tournaments[1].OriginalIsOpen);
			Assert.False(tournaments[2].OriginalIsOpen);
			Assert.Equal(1, tournaments[2].RequiredBoost);
			// Each race must have exactly one human player, AI players whose skill count matches
			// their SkillUsePreference length, three star positions, and at least one reward.
			foreach (TournamentInfo tournament in tournaments.Values)
			{
				Assert.True(tournament.Races.Count >= 2);
				foreach (RaceInfo race in tournament.Races.Values)
				{
					Assert.Single(race.Players.Values, p => p.ControlledBy == ControlSource.HUMAN);
					Assert.All(race.Players.Values.Where(p => p.ControlledBy == ControlSource.AI), p => Assert.NotEmpty(p.SkillsWithLevels));
					Assert.All(race.Players.Values.Where(p => p.ControlledBy == ControlSource.AI), p => Assert.Equal(p.SkillsWithLevels.Count, p.AiInfo.SkillUsePreference.Length));
					Assert.Equal(3, race.PositionsOfStars.Count);
					Assert.NotEmpty(race.Rewards);
				}
			}
			RaceInfo tutorial = tournaments[1].Races[1];
			Assert.Equal(50, tutorial.Rewards[0].Conv.Coins);
			Assert.False(tutorial.Players[2].AiInfo.IsBoss);
			Assert.Equal(new Vector3(0, 0, 100), tutorial.FinishPrefabPosition);
			PlayerInfo boss = tournaments[1].Races[3].Players[2];
			Assert.Equal(2, tournaments[1].Races[3].Players.Count);
			Assert.True(boss.AiInfo.IsBoss);
			Assert.Equal(1, boss.AiInfo.BossID);
			Assert.Equal(new Dictionary<int, int> { { 11, 1 }, { 10, 1 }, { 13, 1 } }, boss.SkillsWithLevels);
			IEnumerable<RewardType> kinds = tournaments.Values.SelectMany(t => t.Races.Values).SelectMany(r => r.Rewards).Select(r => r.RewardType);
			// Every RewardType value has to appear in at least one race's rewards.
			Assert.Equal(Enum.GetValues(typeof(RewardType)).Cast<RewardType>().OrderBy(k => k), kinds.Distinct().OrderBy(k => k));
		}

		[Fact]
		public void DecimalsReadTheSameOnACommaDecimalDevice()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			// de-DE uses a comma as its decimal separator. The culture is restored in finally so
			// that later tests are not affected even if Start throws.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Host.Start();
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
			RaceInfo race = TournamentControl.getInstance().Tournaments[1].Races[1];

			Assert.Equal(0.5f, race.FadingTime);
			Assert.Equal(0.1f, race.Players[1].PumpIncrementValue);
			Assert.Equal(0.8f, race.Players[2].AiInfo.ArcadeModeSpeedModifier);
		}

		[Fact]
		public void ThePremiumBuildImportsTheSameTournaments()
		{
			// Freemium is restored in finally even if Start fails.
			GameConfiguration.Instance.businessModel = EBusinessModel.Premium;
			try
			{
				Host.Start();
			}
			finally
			{
				GameConfiguration.Instance.businessModel = EBusinessModel.Freemium;
			}
			Dictionary<int, TournamentInfo> tournaments = TournamentControl.getInstance().Tournaments;

			Assert.DoesNotContain("Parsing error", output.ToString());
			Assert.Equal(new[] { "Forest Cup", "Ice Cup" }, tournaments.Values.Select(t => t.Name).OrderBy(n => n));
			Assert.True(tournaments[2].Races[3].Players[2].AiInfo.IsBoss);
		}

		[Fact]
		public void RaceProgressSavedByScriptIsMergedAtTheNextStart()
		{
			Host.Start();
			RaceInfo won = TournamentControl.getInstance().Tournaments[1].Races[1];
			won.IsCompleted = true;
			won.StarsAquired = 2;
			won.RaceTime = 40;
			Parse("saveRaces", "saveRaces\n");
			// Each entry is keyed "tournament_race" and holds the completed flag, the race time
			// and the stars. A race that has not been played shows a time of -1 and 0 stars.
			Assert.StartsWith("1_1,True,40,2,False;1_2,False,-1,0,False;", PlayerPrefs.GetString("races"));

			// After the restart, Start reloads the scripts and merges the saved progress into the
			// races.
			NextRun();
			Host.Start();
			Dictionary<int, TournamentInfo> tournaments = TournamentControl.getInstance().Tournaments;

			Assert.True(tournaments[1].Races[1].IsCompleted);
			Assert.Equal(2, tournaments[1].Races[1].StarsAquired);
			Assert.Equal(40, tournaments[1].Races[1].RaceTime);
			Assert.False(tournaments[1].Races[2].IsCompleted);
		}

		[Fact]
		public void SkinsAndTournamentFlagsSavedByScriptLoadAgain()
		{
			Host.Start();
			// After this, shell 5 should read as unlocked and shell 6 as locked. The tournament
			// flags are saved as Start left them, with 1 open and 2 closed.
			Parse("save", "unlockSkin S 4 5\nsaveSkins\nsaveTournaments\n");

			NextRun();
			Parse("load", "loadSkins\nloadTournaments\n");

			Assert.True(SkinsDB.getInstance().isPartUnlocked(SnailPartType.SHELL, 5));
			Assert.False(SkinsDB.getInstance().isPartUnlocked(SnailPartType.SHELL, 6));
			Assert.True(TournamentsDB.getInstance().isTournamentOpen(1));
			Assert.False(TournamentsDB.getInstance().isTournamentOpen(2));
		}
	}
}
