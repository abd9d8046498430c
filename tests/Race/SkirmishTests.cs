using System.Reflection;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using Example;
using UnityEngine;
using Xunit;
using static Tests.Race.RaceStart;

namespace Tests.Race
{
	/// <summary>
	/// The skirmish race (proto level, scene 18) as the skirmish setup starts it, and the test-bench race.
	/// </summary>
	public class SkirmishTests : GameTest
	{
		/// <summary>
		/// The game up to its menus, then the skirmish setup's start (SkirmishSetupMenu.startButtonClicked after its
		/// skill check): the selected skills and difficulty into MenuSkirmishRaceSetup, the proto level and result
		/// screen preloaded, MenuHandler.startGame once loaded.
		/// </summary>
		MenuHandler StartSkirmish(int first = 11, int second = 10, int third = 24)
		{
			RaceStart.Host();
			Random.seed = 4;	// a repeatable race (one where an AI's trap flew: GeneralTrapView looked for the lanes in the tournament's RaceController)
			Frames(60);
			MenuHandler menuHandler = MenuHandler.GetInstance();
			menuHandler.PreloadScenes(new[] { menuHandler.skirmishSetupSceneId }, 0, false);
			Frames(2);
			StandIn.Click(GameObject.Find("DifficultyHard"));
			Frames(2);
			MenuSkirmishRaceSetup setup = MenuSkirmishRaceSetup.getMenuSkirmishRaceSetupInstance();
			string name = MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name;
			setup.SelectedSkills = new[] { new Skills(name, first, 1, 0), new Skills(name, second, 1, 0), new Skills(name, third, 1, 0) };
			typeof(MenuSkirmishRaceSetup).GetMethod("Refresh", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(setup, null);
			InitGame2.raceStartMode = RaceStartMode.FROM_MENU;
			menuHandler.UnloadScenes(menuHandler.menuScenes);
			LoadScreenBehaviour loader = menuHandler.PreloadScenes(new[] { menuHandler.protoLevelSceneId, menuHandler.resultScreenSceneId }, 0, true);
			loader.GetProgressFunction = menuHandler.GetProgress;
			loader.LoadSuccessFunction = menuHandler.startGame;
			Frames(10);
			return menuHandler;
		}

		[Fact]
		public void ASkirmishRaceFromTheSetupEndsInTheResultsWithTheXpSaved()
		{
			MenuHandler menuHandler = StartSkirmish();
			Assert.Equal(menuHandler.protoLevelSceneId, menuHandler.LoadedScene);
			RaceSettings race = RaceSettings.getRaceSettingsInstance();
			Assert.Equal(4, race.getPlayers().Count);
			Assert.All(race.getSnailObjects(), snail => Assert.Equal(5, snail.PartCodes.Length));
			Player me = race.Owner.IngamePlayer;
			int xpBefore = MenuPlayer.getMenuPlayerInstance().CurrentSnail.ExperiencePoints;

			// the race's keys (Player1's Player_Attr): Q the bomb, then 2 its target (the second other snail), W the sprint, Tab and a shake the defence
			Frames(300);
			int defences = 0;
			me.OnDefense += p => defences++;
			int target = me.Id <= 2 ? 3 : 2;
			StandIn.Key(KeyCode.Q);
			Frames(1);
			Assert.False(me.SkillStates.IsSkillOnCoolDown(11));
			StandIn.Key(KeyCode.Alpha2);
			Frames(1);
			Assert.True(me.SkillStates.IsSkillOnCoolDown(11));
			Assert.Contains(Map.getGlobalReference().GetField(target).Skills, s => s.skill.CastingPlayerId == me.Id);
			StandIn.Key(KeyCode.W);
			Frames(1);
			Assert.True(me.SkillStates.IsSkillOnCoolDown(24));
			StandIn.Key(KeyCode.Tab);
			Frames(1);
			StandIn.Shake();
			Frames(1);
			Assert.Equal(2, defences);

			for (int i = 0; i < 3000 && !me.FinishedTheRace; i++)
			{
				StandIn.Key(KeyCode.Space);
				Frames(2);
			}
			Assert.True(me.FinishedTheRace);
			Frames(5);
			Assert.True(EndRaceScript.myXP > 0);

			StandIn.Click(GameObject.Find("ResultsNowButton"));
			Frames(10);
			Assert.True(Map.getGlobalReference().CheckEndCondition() || Map.getGlobalReference().ElapsedTime > 600f);
			Assert.Equal(menuHandler.resultScreenSceneId, menuHandler.LoadedScene);
			string name = MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name;
			Snails saved = Snails.loadAllSnails().Find(s => s.Name == name);
			Assert.Equal(xpBefore + EndRaceScript.myXP, saved.ExperiencePoints);
			Assert.Empty(StandIn.Exceptions);
		}

		/// <summary>
		/// A skill bought in the skill screen and chosen in the setup whose view turned to the tournament's race camera:
		/// the spell reflect (third skill, W) shows on the snail, faces the skirmish's camera and ends without throwing.
		/// </summary>
		[Fact]
		public void TheSpellReflectRunsInASkirmish()
		{
			StartSkirmish(40, 27, 36);
			Player me = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			Frames(300);
			StandIn.Key(KeyCode.W);
			Frames(30);
			Assert.True(me.SkillStates.IsSkillOnCoolDown(36));
			Assert.NotNull(GameObject.Find("SpellReflectObject"));
			Frames(600);
			Assert.Empty(StandIn.Exceptions);
		}

		/// <summary>
		/// A flashbang trap (40) laid on the player's lane the way a sprung GeneralTrap lays it (Player.FireTrap): the
		/// player's snail runs into it and its view dims the skirmish's game camera (its FlashbangAnimation child).
		/// </summary>
		[Fact]
		public void AFlashbangTrapDimsTheSkirmishCamera()
		{
			MenuHandler menuHandler = StartSkirmish();
			Player me = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			Player other = Map.getGlobalReference().GetField(me.Id == 1 ? 2 : 1).MyPlayer;
			Frames(200);
			me.FireTrap(40, other, me.Position + 5f, me.Id);
			Frames(30);
			Assert.Empty(StandIn.Exceptions);
			Assert.True(menuHandler.protoLevelGameCamera.transform.FindChild("FlashbangAnimation").renderer.enabled);
			Frames(300);
			Assert.Empty(StandIn.Exceptions);
		}

		/// <summary>
		/// A poison (27) and a blizzard (29) laid on the player's lane: their views, written for the tournament's screen
		/// (RaceController's GUI, absent in a skirmish), run in the skirmish and expire without throwing.
		/// </summary>
		[Fact]
		public void PoisonAndBlizzardRunInASkirmish()
		{
			StartSkirmish();
			Player me = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			Player other = Map.getGlobalReference().GetField(me.Id == 1 ? 2 : 1).MyPlayer;
			Frames(200);
			other.FireTrap(27, other, me.Position + 3f, me.Id);
			other.FireTrap(29, other, me.Position + 6f, me.Id);
			Frames(30);
			Assert.DoesNotContain(Map.getGlobalReference().GetField(me.Id).Skills, s => s.skill.SkillCode == 27 || s.skill.SkillCode == 29);	// both taken by the snail
			Assert.NotNull(Object.FindObjectOfType(typeof(AssemblyCSharp.BlizzardView)));
			Frames(600);
			Assert.Empty(StandIn.Exceptions);
		}
	}
}
