using AssemblyCSharp.Game;
using UnityEngine;
using Xunit;

namespace Tests.Race
{
	/// <summary>
	/// The test-bench race: the proto level loaded in RaceStartMode.NEW, its players from the Player1-4 prefabs, the
	/// human (Player1) on the keyboard.
	/// </summary>
	public class TestBenchTests : GameTest
	{
		static Map StartTestBench()
		{
			RaceStart.Host();
			Random.seed = 2;
			RaceStart.Frames(30);
			InitGame2.raceStartMode = RaceStartMode.NEW;
			Application.LoadLevelAdditive(MenuHandler.GetInstance().protoLevelSceneId);
			RaceStart.Frames(3);
			return Map.getGlobalReference();
		}

		[Fact]
		public void TheTestBenchRaceRegistersItsHumanAsOwnerAndSimulateRaceFinishesIt()
		{
			Map map = StartTestBench();
			RaceSettings race = RaceSettings.getRaceSettingsInstance();
			Assert.Equal(4, map.GetFieldList().Count);
			Assert.Equal(1, race.Owner.IngamePlayer.Id);
			RaceStart.Frames(200);	// steps past the countdown: the race position needs the owner (B1)
			Assert.True(map.ElapsedTime > 0f);
			Assert.Empty(StandIn.Exceptions.FindAll(e => e.StackTrace.Contains("GetPlayerRacePosition")));

			GameObject.Find("World").GetComponent<InitGame2>().SimulateRace();
			Assert.True(map.CheckEndCondition());
			foreach (Field field in map.GetFieldList())
				Assert.True(field.MyPlayer.FinishedTheRace);
		}

		[Fact]
		public void TheKeysPumpCastOnATargetAndCatchABanana()
		{
			Map map = StartTestBench();
			Player me = map.GetField(1).MyPlayer;
			RaceStart.Frames(200);
			float pumped = me.PumpedValue;
			StandIn.Key(KeyCode.Space);
			RaceStart.Frames(2);
			Assert.True(me.PumpedValue > pumped);

			StandIn.Key(KeyCode.Q);	// the bomb (11) needs a target: the first target key aims at player 2
			RaceStart.Frames(2);
			StandIn.Key(KeyCode.Alpha1);
			RaceStart.Frames(2);
			Assert.True(me.SkillStates.IsSkillOnCoolDown(11));

			Banana banana = new Banana { Position = new Vector2(0f, 100f), TimeToDie = 100f, EasterEgg = new Hulk() };
			map.SetBanana(banana);
			StandIn.Key(KeyCode.Backslash);
			RaceStart.Frames(2);
			Assert.True(banana.IsExpired());
			Assert.Contains(banana.EasterEgg, me.SkillList);
		}
	}
}
