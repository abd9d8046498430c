/*
 * Tests save-backed player data across simulated program runs: each test writes state, calls
 * NextRun to start a fresh run, then reloads and checks what persisted. StartMenu repeats the main
 * menu's startup, so the tests that use it depend on Initialize for the current snail, the
 * database-version reset, statistics, achievements and options. The other tests drive the skin,
 * race, skill-tree and option stores directly through their own save and load calls.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;
using UnityEngine;
using Xunit;

namespace Tests.Save
{
	/// <summary>
	/// MenuPlayer's DB part, from the host's scene 0: the main menu hands over its snail and MenuHandler.LoadMainMenu
	/// calls Initialize, which creates or loads the current snail, runs the DB-version reset and loads the statistics
	/// and achievements. Also the stores that build only with MenuPlayer: skins, races and options.
	/// </summary>
	public class MenuPlayerTests : SaveTest
	{
		/// <summary>Starts the program and brings up the main menu's player data, as LoadMainMenu does.</summary>
		static MenuPlayer StartMenu()
		{
			Example.Host.Start();
			for (int i = 0; i < 3; i++)
				StandIn.Frame();
			MenuPlayer menuPlayer = MenuPlayer.getMenuPlayerInstance();
			// The menu snail must be assigned before Initialize, since the first test reads the
			// loaded shell code back from it.
			menuPlayer.snailOnMainMenu = ((GameObject)Object.Instantiate(Resources.Load("Prefabs/MenuSnail"))).GetComponent<SetSnailPartsScript>();
			menuPlayer.Initialize();
			return menuPlayer;
		}

		[Fact]
		public void TheFirstStartMakesTheDefaultSnailAndTheNextRunLoadsIt()
		{
			MenuPlayer first = StartMenu();
			Assert.Equal("currentSnail", first.CurrentSnail.Name);
			Assert.Equal(1, DBVersion.Load());
			NextRun();

			MenuPlayer second = StartMenu();
			Assert.Equal("currentSnail", second.CurrentSnail.Name);
			// The default snail has parts 1,1,1,0,0 and skills 11 and 24, stored on the snail and
			// under "currentSnail" in CurrentSkills.
			Assert.Equal(new[] { 1, 1, 1, 0, 0 }, second.CurrentSnail.PartCodes);
			Assert.Equal(new[] { 11, 24 }, second.CurrentSnail.SnailSkills.Select(s => s.SkillCode));
			Assert.Equal(new[] { 11, 24 }, CurrentSkills.load("currentSnail").Select(s => s.SkillCode));
			Assert.True(SkinsDB.getInstance().isPartUnlocked(SnailPartType.SHELL, 1, "currentSnail"));
			Assert.Equal(1, second.snailOnMainMenu.shell);
		}

		[Fact]
		public void AnOldDatabaseIsResetOnceAndKeepsItsSnails()
		{
			// No database version is written here, so the next StartMenu treats this data as old.
			// Bob's experience survives, but coins, new skills and player progress come back as 0
			// or empty.
			Snails bob = new Snails { Name = "Bob", ExperiencePoints = 3000, PartCodes = new[] { 2, 2, 3, 4, 1 } };
			bob.SnailSkills.Add(new Skills("Bob", 12, 3, 2));
			bob.SaveMeFull();
			Snails.saveCurrentSnail("Bob");
			CoinsDB.getInstance().CoinCount = 50;
			NewSkillsDB.Add(12, 3);
			NewSkillsDB.Save();
			PlayerProgressDB.Save(2);
			NextRun();

			MenuPlayer menuPlayer = StartMenu();
			Assert.Equal(3000, menuPlayer.CurrentSnail.ExperiencePoints);
			Assert.Equal(1, DBVersion.Load());
			Assert.Equal(0, CoinsDB.getInstance().load());
			Assert.Empty(NewSkillsDB.Load());
			Assert.Equal(0, PlayerProgressDB.Load());
			// Coins set after the reset survive a further run, so the reset runs only once once
			// version 1 is stored.
			CoinsDB.getInstance().CoinCount = 70;
			NextRun();

			StartMenu();
			Assert.Equal(70, CoinsDB.getInstance().load());
		}

		[Fact]
		public void ALevelUpGivesPointsThatANewRunKeeps()
		{
			MenuPlayer menuPlayer = StartMenu();
			// 1000 experience does not level up but a further 80 does, reaching level 2 with 1080
			// in total.
			Assert.False(menuPlayer.isLevelUp(1000));
			Assert.True(menuPlayer.isLevelUp(80));
			Assert.Equal(2, PlayerLevel.ConvertToLevel(menuPlayer.CurrentSnail.ExperiencePoints));
			NextRun();

			Snails snail = StartMenu().CurrentSnail;
			Assert.Equal(1080, snail.ExperiencePoints);
			// The reloaded snail has 6 unused attribute points and 8 unused skill points.
			Assert.Equal(6, snail.UnUsedAttributePoints);
			Assert.Equal(8, snail.UnUsedSkillPoints);
		}

		[Fact]
		public void SkillPointsSpentInTheSkillTreeAreSavedAndTheChargesStay()
		{
			Snails bob = new Snails { Name = "Bob", PartCodes = new[] { 1, 1, 1, 0, 0 }, UnUsedSkillPoints = 2 };
			bob.SnailSkills.Add(new Skills("Bob", 24, 1, -1));
			bob.SnailSkills.Add(new Skills("Bob", 36, 1, 2));
			bob.SaveMeFull();
			// Bob has exactly 2 skill points: skill 24 goes from level 1 to 2 and skill 25 is
			// added at level 1, leaving 0.
			TemporarySkillTree tree = TemporarySkillTree.createNewInstance(bob);
			tree.LevelUpSkill(24);
			tree.LevelUpSkill(25);

			tree.saveChanges();

			NextRun();
			Snails loaded = new Snails();
			loaded.LoadMeFull("Bob");
			Assert.Equal(0, loaded.UnUsedSkillPoints);
			// Charges stay: 24 keeps -1, the new 25 gets -1 and the untouched 36 keeps 2. Sorting
			// ignores the order skills are loaded in.
			Assert.Equal(new[] { "24:2:-1", "25:1:-1", "36:1:2" },
				loaded.SnailSkills.Select(s => s.SkillCode + ":" + s.SkillLevel + ":" + s.SkillCharge).OrderBy(s => s));
		}

		[Fact]
		public void TheRaceAchievementCompletesFromTheMenuStatisticsAndStaysCompleted()
		{
			MenuPlayer menuPlayer = StartMenu();
			Statistics statistics = menuPlayer.Achievements.Statistics;
			statistics.RaceStart();
			// Three uses of skill 11, cast by the statistics' own in-game player, complete the
			// achievement named "test".
			for (int i = 0; i < 3; i++)
			{
				SkillBase bomb = SkillCode.Decode(11, 1);
				bomb.CastingPlayerId = statistics.InGamePlayerId;
				statistics.SkillUsed(bomb);
			}
			Assert.Equal("test", Assert.Single(menuPlayer.Achievements.RecentlyCompletedAchievements).Name);
			NextRun();

			MenuPlayer next = StartMenu();
			Assert.Equal(3, next.Achievements.Statistics.getItem("number_of_skills_used"));
			// Evaluating again after reload finds no new completions, so the completed state was
			// saved.
			next.Achievements.evaluate();
			Assert.Empty(next.Achievements.RecentlyCompletedAchievements);
			Assert.DoesNotContain(long.MaxValue.ToString(), PlayerPrefs.GetString("achievements"));
		}

		[Fact]
		public void UnlockedSkinsPersistPerSnailAndFreePartsUnlockThemselves()
		{
			SkinsDB skins = SkinsDB.getInstance();
			skins.unlockSkin(SnailPartType.SHELL, 5, "Bob");
			// Shell 5 is unlocked for Bob only; extension 2 is unlocked without a snail name.
			skins.unlockSkin(SnailPartType.EXTENSION, 2);
			skins.save();
			NextRun();

			skins = SkinsDB.getInstance();
			skins.load();
			Assert.Equal(new[] { 5 }, skins.getUnlockedShellList("Bob"));
			Assert.Equal(new[] { 2 }, skins.getUnlockedExtensionList());
			// Without a snail name, Bob's shell 5 does not count as unlocked.
			Assert.False(skins.isPartUnlocked(SnailPartType.SHELL, 5));
			// Body 1 passes the check and is then unlocked for Bob, while body 2 does not.
			Assert.True(skins.CheckHandlePartUnlocked(SnailPartType.BODY, SelectedPartMode.BODY, 1, "Bob"));
			Assert.False(skins.CheckHandlePartUnlocked(SnailPartType.BODY, SelectedPartMode.BODY, 2, "Bob"));
			Assert.True(skins.isPartUnlocked(SnailPartType.BODY, 1, "Bob"));

			// After reset and save, only the adornment unlocked after the reset remains.
			skins.reset();
			skins.unlockSkin(SnailPartType.ADORNMENT, 3, "Bob");
			skins.save();
			NextRun();
			SkinsDB.getInstance().load();
			Assert.Empty(SkinsDB.getInstance().getUnlockedShellList("Bob"));
			Assert.Equal(new[] { 3 }, SkinsDB.getInstance().getUnlockedAdornmentsList("Bob"));
		}

		[Fact]
		public void RaceProgressIsMergedIntoTheTournamentsGivenAfterALoad()
		{
			RacesDB races = RacesDB.getInstance();
			TournamentInfo saved = new TournamentInfo();
			saved.Races[1] = new RaceInfo { IsCompleted = true, RaceTime = 1234, StarsAquired = 2 };
			saved.Races[2] = new RaceInfo { RaceTime = -1 };
			races.Tournaments = new Dictionary<int, TournamentInfo> { { 1, saved } };
			races.save();
			NextRun();

			races = RacesDB.getInstance();
			// The first load runs before any tournaments are set. The second load, after the
			// reference tournaments are set, copies the saved race results into them.
			races.load();
			TournamentInfo reference = new TournamentInfo();
			reference.Races[1] = new RaceInfo();
			reference.Races[2] = new RaceInfo();
			races.Tournaments = new Dictionary<int, TournamentInfo> { { 1, reference } };
			races.load();
			Assert.True(reference.Races[1].IsCompleted);
			Assert.Equal(1234, reference.Races[1].RaceTime);
			Assert.Equal(2, reference.Races[1].StarsAquired);
			// Race 2 was saved with RaceTime -1 and not completed, and it loads as not completed.
			Assert.False(reference.Races[2].IsCompleted);
		}

		[Fact]
		public void VolumesPersist()
		{
			StartMenu();
			OtherOptions options = OtherOptions.getInstance();
			options.MusicVolume = 0.25f;
			// An effects volume of 2 comes back as 1, while 0.25 for music is kept.
			options.EffectsVolume = 2f;
			options.save();
			NextRun();

			StartMenu();
			Assert.Equal(0.25f, OtherOptions.getInstance().MusicVolume);
			Assert.Equal(1f, OtherOptions.getInstance().EffectsVolume);
		}
	}
}
