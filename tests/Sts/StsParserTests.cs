/*
 * Drives the STS parser through Parse from StsTest: each test writes a script as a resource,
 * parses it into a fresh StsInterpreter, and then inspects the resulting tournaments or the
 * captured log. Together the tests cover comment handling, recovery from lines that fail, IMPORT
 * sharing the caller's current tournament and race, and copies taken from the tournament 0 and
 * race 0 defaults.
 */
using System.Collections.Generic;
using AssemblyCSharp.StsParser;
using UnityEngine;
using Xunit;

namespace Tests.Sts
{
	public class StsParserTests : StsTest
	{
		[Fact]
		public void CommentsAreSkippedAndQuotedArgumentsKeepTheirSpaces()
		{
			// A '#' starts a comment even with no space before it, so "Images/open#cut here"
			// becomes "Images/open". Indentation is ignored. The quoted name comes back as one
			// argument with single spaces between its words.
			Dictionary<int, TournamentInfo> tournaments = Parse("comments",
				"# a whole line\n" +
				"   # indented\n" +
				"\n" +
				"TOURNAMENT 1    # the first\n" +
				"\tname \"Big    Forest Cup\"\n" +
				"\topenRacePicture Images/open#cut here\n" +
				"\tRACE 1\n" +
				"\t\tStartPlayerName \"Go\"\n" +
				"\t\tStartPlayerNamePosition 1.5 -2 3\n").Tournaments;

			Assert.Equal(new[] { 1 }, tournaments.Keys);
			Assert.Equal("Big Forest Cup", tournaments[1].Name);
			Assert.Equal("Images/open", tournaments[1].DefaultOpenRacePictureUrl);
			Assert.Equal("Go", tournaments[1].Races[1].StartPlayerName);
			Assert.Equal(new Vector3(1.5f, -2f, 3f), tournaments[1].Races[1].StartPlayerNamePosition);
		}

		[Fact]
		public void AFailingLineIsLoggedAndParsingGoesOn()
		{
			Dictionary<int, TournamentInfo> tournaments = Parse("errors",
				"TOURNAMENT 1\n" +
				"frobnicate 1\n" +
				"name After\n" +
				"RACE 1\n" +
				"mapId forest\n" +
				"IMPORT TestSts/none\n" +
				"fieldLength 10\n").Tournaments;

			string log = output.ToString();
			Assert.Contains("[Error] Parsing error in errors on line: 2", log);
			Assert.Contains("Invalid command: frobnicate", log);
			Assert.Contains("Parsing error in errors on line: 5", log);
			Assert.Contains("Parsing error in errors on line: 6", log);
			Assert.Equal("After", tournaments[1].Name);
			Assert.Equal(10, tournaments[1].Races[1].FieldLength);
		}

		[Fact]
		public void ImportRunsTheOtherScriptInTheSameContext()
		{
			// The imported mapId goes to race 1, which is current at the IMPORT. The imported RACE
			// 2 stays selected afterwards, so fieldLength 5 lands on race 2, and race 1 keeps its
			// default of 0.
			Script("imported", "mapId 3\nRACE 2\n");
			Dictionary<int, TournamentInfo> tournaments = Parse("importer",
				"TOURNAMENT 1\nRACE 1\nIMPORT TestSts/imported\nfieldLength 5\n").Tournaments;

			Assert.Equal(3, tournaments[1].Races[1].MapId);
			Assert.Equal(5, tournaments[1].Races[2].FieldLength);
			Assert.Equal(0, tournaments[1].Races[1].FieldLength);
		}

		[Fact]
		public void RacesAndTournamentsCopiedFromTheDefaultsAreTheirOwn()
		{
			// Tournament 2's race 1 comes from the defaults with pumpMin 1 and no skills, which
			// shows that the edits made in tournament 1 changed only its own copy. Race 2 still
			// gets the 10-coin reward from RACE 0.
			Dictionary<int, TournamentInfo> tournaments = Parse("copies",
				"RACE 0\nPLAYER 2\ncontrolled_by A\npumpMin 1\nreward_coins 10\n" +
				"TOURNAMENT 0\nRACE 1\n" +
				"TOURNAMENT 1\nRACE 1\nPLAYER 2\npumpMin 42\nadd_skill 11 2\n" +
				"TOURNAMENT 2\nRACE 2\nPLAYER 2\npumpMin 7\n").Tournaments;

			Assert.Equal(42, tournaments[1].Races[1].Players[2].PumpMin);
			Assert.Equal(1, tournaments[2].Races[1].Players[2].PumpMin);
			Assert.Equal(7, tournaments[2].Races[2].Players[2].PumpMin);
			Assert.Empty(tournaments[2].Races[1].Players[2].SkillsWithLevels);
			Assert.Equal(2, tournaments[1].Races[1].Players[2].SkillsWithLevels[11]);
			Assert.Equal(10, tournaments[2].Races[2].Rewards[0].Conv.Coins);
		}
	}
}
