using System.Collections.Generic;
using System.Reflection;
using AssemblyCSharp.Game;
using Example;
using UnityEngine;
using Xunit;
using static Tests.Menus.MenuFlow;

namespace Tests.Race
{
	/// <summary>
	/// The in-race tutorial of tournament 1's first races (TutorailHandler): from the race's load it pauses the race on
	/// the bomb's pulsing button, then the sprint's, and goes on to its end on the expected presses; the second race
	/// stops for the defence button when an opponent's ooze lands on the player's snail.
	/// </summary>
	public class InRaceTutorialTests : GameTest
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so this runs before every test: the pools'
		/// dictionary is replaced and the singleton dropped.
		/// </summary>
		public InRaceTutorialTests()
		{
			// the skill prefab pools are static; a test's game starts with none, as a program's does
			typeof(GameObjectRepository).GetField("repository", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Dictionary<string, GameObjectCache>());
			typeof(GameObjectRepository).GetField("singleton_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		static bool Pulzing(string button)
		{
			return GameObject.Find(button).GetComponent<SkillButtonPulze>().IsPulzing;
		}

		static void FramesUntilPulzing(string button)
		{
			// At most 100 steps of ten frames, so a tutorial that never pauses fails at the
			// assert.
			for (int i = 0; i < 100 && !Pulzing(button); i++)
				Host.Run("frames 10");
			Assert.True(Pulzing(button));
		}

		/// <summary>
		/// Loads the race straight from the tournament and race numbers, bypassing the menus'
		/// cards.
		/// </summary>
		static void StartRace(int race)
		{
			Host.Start();
			Host.Run("frames 60");
			TournamentControl.getInstance().SelectedTournament = 1;
			TournamentControl.getInstance().SelectedRace = race;
			MenuHandler.GetInstance().LoadRace();
			Host.Run("frames 60");
			Host.Run("click ContinueButton");
		}

		[Fact]
		public void TheFirstRaceTeachesTheBombAndTheSprintOnTheirButtons()
		{
			StartRace(1);
			Player me = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			GameObject turtle = GameObject.Find("TutorialTurtle");

			FramesUntilPulzing("SkillButton1");
			// While the tutorial holds the race, the turtle is on layer 8. It goes back to 0 once
			// the race runs.
			Assert.Equal(8, turtle.layer);
			float pausedAt = me.Position;
			Host.Run("click SkillButton1");
			Host.Run("frames 90");
			Assert.False(Pulzing("SkillButton1"));
			// Skill 11 is the bomb on SkillButton1. Skill 24 below is the sprint on SkillButton2.
			Assert.True(me.SkillStates.IsSkillOnCoolDown(11));
			// The press alone does not free the race: the player stays put until TutorialNext.
			Assert.Equal(pausedAt, me.Position);
			Assert.NotNull(GameObject.Find("TutorialCircle"));

			Host.Run("click TutorialNext");
			Host.Run("frames 10");
			Assert.Equal(0, turtle.layer);
			Assert.Null(GameObject.Find("TutorialCircle"));
			Assert.True(me.Position > pausedAt);

			FramesUntilPulzing("SkillButton2");
			Assert.Equal(8, turtle.layer);
			Host.Run("click SkillButton2");
			Host.Run("frames 10");
			Assert.False(Pulzing("SkillButton2"));
			Assert.True(me.SkillStates.IsSkillOnCoolDown(24));
			Assert.Equal(0, turtle.layer);
			Host.Run("frames 200");
			TutorailHandler handler = (TutorailHandler)Object.FindObjectOfType(typeof(TutorailHandler));
			// The handler's private step is -1 once the tutorial is over.
			Assert.Equal(-1, typeof(TutorailHandler).GetField("currentTutorailID", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(handler));
		}

		[Fact]
		public void TheSecondRaceStopsForTheDefenceButtonWhenTheOozeLandsOnThePlayer()
		{
			StartRace(2);
			Player me = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			GameObject turtle = GameObject.Find("TutorialTurtle");
			// At most 3000 single frames for the ooze to land and the race to stop.
			for (int i = 0; i < 3000 && turtle.layer != 8; i++)
				Host.Run("frames 1");
			Assert.Equal(8, turtle.layer);
			// Skill 10, still active on the player, is the ooze that stopped the race.
			Assert.Contains(me.SkillList, s => s.SkillCode == 10 && !s.IsExpired());
			float pausedAt = me.Position;
			Host.Run("frames 30");
			Assert.Equal(pausedAt, me.Position);

			Host.Run("click DefenseButton");
			Host.Run("frames 30");
			// The defence press logs tutorial_3 and lets the race go on.
			Assert.True(Logged("tutorial_3"));
			Assert.Equal(0, turtle.layer);
			Assert.True(me.Position > pausedAt);
		}
	}
}
