/*
 * Checks that Statistics counters and the Achievements evaluated on them survive a save and a
 * NextRun, and how achievement strings are parsed. Counters raised through SnailCreated or
 * SkillUsed complete a matching achievement at once and put it in RecentlyCompletedAchievements,
 * without an evaluate call.
 */
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Debug;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;
using UnityEngine;
using Xunit;

namespace Tests.Save
{
	/// <summary>Statistics and the achievements evaluated on them, saved and read back by a new run.</summary>
	public class AchievementTests : SaveTest
	{
		/// <summary>
		/// Comma-separated fields: a name, a number, the description and a condition of statistic,
		/// value and operator joined by '&amp;'; here number_of_snails_owned EQUALS 2.
		/// </summary>
		const string TwoSnails = "owner,-1,Own two snails,number_of_snails_owned&2&EQUALS+";
		const string Veteran = "veteran,3,Finish a race,number_of_races_finished&1&EQUALS+";

		static Achievements Load(Statistics statistics)
		{
			Achievements achievements = new Achievements(statistics);
			achievements.addAchievementString(TwoSnails);
			achievements.addAchievementString(Veteran);
			achievements.load();
			return achievements;
		}

		[Fact]
		public void StatisticsComeBackWithTheirSkillCounters()
		{
			Statistics statistics = new Statistics();
			statistics.SnailCreated(new Snails());
			statistics.RaceStart();
			SkillBase bomb = SkillCode.Decode(11, 1);
			bomb.CastingPlayerId = statistics.InGamePlayerId;
			// One bomb cast by the race's player raises the total, per-skill and race per-skill
			// counters, each read back below.
			statistics.SkillUsed(bomb);
			statistics.save();
			NextRun();

			Statistics loaded = new Statistics();
			loaded.load();
			Assert.Equal(1, loaded.getItem("number_of_snails_owned"));
			Assert.Equal(1, loaded.getItem("number_of_skills_used"));
			Assert.Equal(1, loaded.getItem("number_of_skill_11_used"));
			Assert.Equal(1, loaded.getItem("race_number_of_skill_11_used"));
			Assert.Equal(0, loaded.getItem("number_of_races_won"));
		}

		[Fact]
		public void AnAchievementCompletedByStatisticsStaysCompletedAfterAReload()
		{
			Statistics statistics = new Statistics();
			Achievements achievements = Load(statistics);
			statistics.SnailCreated(new Snails());
			// One snail doesn't meet the EQUALS 2 condition; the second one does.
			Assert.Empty(achievements.RecentlyCompletedAchievements);
			statistics.SnailCreated(new Snails());
			LegacyAchievement owner = Assert.Single(achievements.RecentlyCompletedAchievements);
			Assert.Equal("Own two snails", owner.Description);
			Assert.True(owner.Completed);
			achievements.evaluate();
			// Evaluating again doesn't add the achievement a second time.
			Assert.Single(achievements.RecentlyCompletedAchievements);
			statistics.save();
			achievements.save();
			string saved = PlayerPrefs.GetString("achievements");
			NextRun();

			Statistics loadedStatistics = new Statistics();
			loadedStatistics.load();
			Achievements loaded = Load(loadedStatistics);
			loaded.evaluate();
			// Already completed before the reload, so evaluating on the loaded statistics reports
			// nothing recent, and saving writes back the identical string.
			Assert.Empty(loaded.RecentlyCompletedAchievements);
			loaded.save();
			Assert.Equal(saved, PlayerPrefs.GetString("achievements"));
			// The saved text starts with the name, the completion date as DateTime.ToBinary, then
			// ';'.
			Assert.StartsWith("owner," + owner.CompletionDate.Value.ToBinary() + ";", saved);
		}

		[Fact]
		public void AnAchievementStringWithAnUnknownOperatorIsRejected()
		{
			Achievements achievements = new Achievements(new Statistics());
			// With DONT_SUPPRESS_EXCEPTIONS on, an unknown operator throws; with it off, the
			// failure is logged and false returned. The finally turns it back on for the tests
			// that follow.
			Assert.Throws<System.ArgumentException>(() => achievements.addAchievementString("odd,1,Odd,number_of_races_won&1&ABOUT+"));
			_DEBUG.DONT_SUPPRESS_EXCEPTIONS = false;
			try
			{
				Assert.False(achievements.addAchievementString("odd,1,Odd,number_of_races_won&1&ABOUT+"));
				Assert.Contains("Failed to parse achievement!", output.ToString());
			}
			finally
			{
				_DEBUG.DONT_SUPPRESS_EXCEPTIONS = true;
			}
			// An empty string is refused, while a well-formed one is still accepted.
			Assert.False(achievements.addAchievementString(""));
			Assert.True(achievements.addAchievementString(Veteran));
		}
	}
}
