/*
 * Checks that each DB store writes its data to the PlayerPrefs file and reads the same values back
 * after a restart. Every test saves through the store's own methods, calls NextRun to clear the
 * static state the DB classes hold in memory, and then loads again. NextRun has to come between
 * saving and loading; otherwise an assertion could pass on values still held in memory instead of
 * values read back from the file.
 */
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp.DBObj;
using UnityEngine;
using Xunit;

namespace Tests.Save
{
	/// <summary>Each store saved, the program started anew, and loaded back from the PlayerPrefs file.</summary>
	public class StoreTests : SaveTest
	{
		/// <summary>
		/// Builds Bob with fixed part codes, attributes 3/2/1 and two skills given as code, level
		/// and charge, then saves him. Only the experience differs between calls, so saving twice
		/// shows whether the later row replaced the earlier one.
		/// </summary>
		static Snails SaveBob(int xp)
		{
			Snails bob = new Snails { Name = "Bob", ExperiencePoints = xp, PartCodes = new[] { 2, 2, 3, 4, 1 }, UnUsedAttributePoints = 0, UnUsedSkillPoints = 1 };
			bob.SnailAttributes.Strength = 3;
			bob.SnailAttributes.Dexterity = 2;
			bob.SnailAttributes.Speed = 1;
			bob.SnailSkills.Add(new Skills("Bob", 11, 2, 5));
			bob.SnailSkills.Add(new Skills("Bob", 24, 1, 3));
			bob.SaveMeFull();
			return bob;
		}

		[Fact]
		public void CurrentSnailComesBackWithAttributesSkillsAndUnusedPoints()
		{
			SaveBob(5000);
			// Marks Bob as the snail that loadCurrentSnail returns after the restart.
			Snails.saveCurrentSnail("Bob");
			NextRun();

			Snails bob = Snails.loadCurrentSnail();
			Assert.Equal("Bob", bob.Name);
			Assert.Equal(5000, bob.ExperiencePoints);
			Assert.Equal(new[] { 2, 2, 3, 4, 1 }, bob.PartCodes);
			Assert.Equal(0, bob.UnUsedAttributePoints);
			Assert.Equal(1, bob.UnUsedSkillPoints);
			Assert.Equal(new[] { 3, 2, 1 }, new[] { bob.SnailAttributes.Strength, bob.SnailAttributes.Dexterity, bob.SnailAttributes.Speed });
			// Each skill's code, level and charge come back exactly as they were passed to the
			// Skills constructor in SaveBob.
			Assert.Equal(new[] { "11:2:5", "24:1:3" }, bob.SnailSkills.Select(s => s.SkillCode + ":" + s.SkillLevel + ":" + s.SkillCharge));
		}

		[Fact]
		public void SavingASnailAgainRewritesItsRowsAndANewSnailIsAppended()
		{
			SaveBob(100);
			new Snails { Name = "Ann", PartCodes = new[] { 1, 1, 1, 0, 0 } }.SaveMeFull();
			// Saving Bob a second time, after Ann exists, should overwrite his row rather than add
			// a third row.
			SaveBob(900);
			NextRun();

			// The expected order, Bob first at 900 and then Ann, shows that Bob's row was
			// rewritten in place and that Ann was appended after it.
			Assert.Equal(new[] { "Bob:900", "Ann:0" }, Snails.loadAllSnails().Select(s => s.Name + ":" + s.ExperiencePoints));
			Assert.Equal(new[] { "Bob", "Ann" }, Attributes.loadAttributesForAllSnails().Select(a => a.Name));
			// Saving Bob again must not duplicate his skill rows, so he still has 2.
			Assert.Equal(2, Skills.loadAllSnailSkills("Bob").Count);
			Assert.True(Snails.isSnailExists("Ann"));
			Assert.False(Snails.isSnailExists("Carl"));
		}

		[Fact]
		public void ASavedSnailWithoutAnAttributesRowGetsOne()
		{
			new Snails { Name = "Ann", PartCodes = new[] { 1, 1, 1, 0, 0 } }.SaveMeFull();
			Snails bob = SaveBob(100);
			// Removes only Bob's attributes row. The next SaveMeFull has to add a new row holding
			// Strength 7, and Ann's row has to survive.
			Attributes.deleteAttributes("Bob");
			bob.SnailAttributes.Strength = 7;
			bob.SaveMeFull();
			NextRun();

			Assert.Equal(7, Attributes.loadAttributes("Bob").Strength);
			Assert.NotNull(Attributes.loadAttributes("Ann"));
		}

		[Fact]
		public void ASnailWhoseAttributesWereResetStillLoads()
		{
			SaveBob(100);
			Snails.saveCurrentSnail("Bob");
			// Clears every attributes row. Bob's snail row must still load, and his attributes
			// then come back null.
			Attributes.resetAttributes();
			NextRun();

			Assert.Equal(100, Snails.loadCurrentSnail().ExperiencePoints);
			Assert.Null(Attributes.loadAttributes("Bob"));
		}

		[Fact]
		public void TournamentFlagsPersistAndAnUnchangedSetIsNotRewritten()
		{
			TournamentsDB tournaments = TournamentsDB.getInstance();
			tournaments.setTournamentData(new Dictionary<int, TournamentInfo> { { 1, new TournamentInfo { IsOpen = true } }, { 2, new TournamentInfo() } });
			tournaments.save();
			NextRun();

			tournaments = TournamentsDB.getInstance();
			Assert.Equal(new[] { 1, 2 }, tournaments.load().Keys);
			Assert.True(tournaments.isTournamentOpen(1));
			Assert.False(tournaments.isTournamentOpen(2));
			// The stored string no longer matches the set in memory. Because that set has not
			// changed, save is expected to leave the string as it is.
			PlayerPrefs.SetString("tournaments", "1,False;");
			tournaments.save();
			Assert.Equal("1,False;", PlayerPrefs.GetString("tournaments"));
			// Unlocking marks the set as changed, so this save writes it, and tournament 2 reads
			// as open after the restart.
			tournaments.unlockTournament(2);
			tournaments.save();
			NextRun();
			Assert.True(TournamentsDB.getInstance().load()[2]);
		}

		[Fact]
		public void CurrentSkillsKeepOnlyOwnedSkillsAndOneRowPerSnail()
		{
			SaveBob(0);
			CurrentSkills other = new CurrentSkills("Ann", new List<int> { 10 });
			new Skills("Ann", 10, 1, 1).save(false);
			other.save();
			// Skill 30 is not one of Bob's saved skills, so it is expected to be dropped. Saving
			// three times still leaves one row for Bob.
			CurrentSkills current = new CurrentSkills("Bob", new List<int> { 11, 24, 30 });
			current.save();
			current.save();
			current.save();
			NextRun();

			// Ann keeps skill 10 because she owns it as of the previous line. Each snail is stored
			// as its name followed by its skill codes.
			Assert.Equal("Ann,10;Bob,11,24;", PlayerPrefs.GetString("currentSkills"));
			Assert.Equal(new[] { 11, 24 }, CurrentSkills.load("Bob").Select(s => s.SkillCode));
			// A loaded current skill takes its level from the owned Skills row, which gives 2 for
			// skill 11.
			Assert.Equal(2, CurrentSkills.load("Bob")[0].SkillLevel);
		}

		[Fact]
		public void CoinsAndPurchaseFlagPersist()
		{
			// The value starts at -1 so that any call to the handler is visible. The handler is
			// expected to report 120.
			int announced = -1;
			CoinsDB.getInstance().OnCoinChanged += n => announced = n;
			Assert.Equal(0, CoinsDB.getInstance().CoinCount);
			CoinsDB.getInstance().CoinCount = 120;
			PurchasedCoins.Save(true);
			NextRun();

			Assert.Equal(120, announced);
			Assert.Equal(120, CoinsDB.getInstance().CoinCount);
			Assert.True(PurchasedCoins.Load());
			// Reset clears the purchase flag in the saved file and not only in memory, because
			// Load still returns false after the restart.
			PurchasedCoins.Reset();
			NextRun();
			Assert.False(PurchasedCoins.Load());
		}

		[Fact]
		public void PlayerProgressAndDBVersionPersistAndProgressResetsToZero()
		{
			// With nothing saved yet, the version reads as 0.
			Assert.Equal(0, DBVersion.Load());
			DBVersion.Save(1);
			PlayerProgressDB.Save(3);
			NextRun();

			Assert.Equal(1, DBVersion.Load());
			Assert.Equal(3, PlayerProgressDB.Load());
			PlayerProgressDB.Reset();
			NextRun();
			Assert.Equal(0, PlayerProgressDB.Load());
		}
	}
}
