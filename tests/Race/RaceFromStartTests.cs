using System.Collections;
using System.Reflection;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using Example;
using UnityEngine;
using Xunit;
using static Tests.Menus.MenuFlow;

namespace Tests.Race
{
	/// <summary>
	/// The tournament race from the program's start, through the host's frames, clicks and shakes only: main menu,
	/// start game, a tournament card, a race card, continue, the skills and the defence, the end screen and on.
	/// </summary>
	public class RaceFromStartTests : GameTest
	{
		static Player Me
		{
			get { return RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer; }
		}

		/// <summary>From scene 0 to the first race card of the Forest Cup (a first start goes through the Upgrade Pit).</summary>
		static void StartToFirstRaceCard()
		{
			((IDictionary)typeof(GameObjectRepository).GetField("repository", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
			StartToMainMenu();
			Click("StartGameButton");
			Click("TuningDialogLeft");
			Click("DONE");
			Host.Run("frames 60");
			Click("Card_Forest Cup");
			// Seeded right before the race card, so the race's random draws are the same in every
			// run.
			UnityEngine.Random.seed = 1;
			Click("RaceCard_1");
			Host.Run("frames 90");
		}

		/// <summary>The first race is the skill tutorial: it stops the race for a tap on the Bomb, then on the Sprint.</summary>
		static void RunTheTutorialRaceToTheEndScreen()
		{
			Click("ContinueButton");
			// 400 frames to reach the bomb's stop. The tutorial_1 event waits for the press.
			Host.Run("frames 400");
			Assert.False(Logged("tutorial_1"));
			float stoppedAt = Me.Position;
			Host.Run("frames 30");
			// The race is held: thirty more frames leave the player where it stopped.
			Assert.Equal(stoppedAt, Me.Position);
			Click("SkillButton1");
			Assert.True(Logged("tutorial_1"));
			Host.Run("frames 60");
			Click("TutorialNext");
			Host.Run("frames 200");
			Click("SkillButton2");
			Assert.True(Logged("tutorial_2"));
			Host.Run("shake");
			// After one shake, at most 3000 frames for the player to finish.
			for (int i = 0; i < 3000 && !Me.FinishedTheRace; i++)
				StandIn.Frame();
			Assert.True(Me.FinishedTheRace);
			Host.Run("frames 600");
			Assert.True(GameObject.Find("EndDialog").renderer.enabled);
			// The win is saved, so a fresh load of the races shows race 1 completed.
			Assert.True(RacesDB.getInstance().load()[1].Races[1].IsCompleted);
			Click("EndDialogLeft");
		}

		[Fact]
		public void TheFirstRaceFromTheMainMenuRunsToTheEndScreenAndMenuGoesBack()
		{
			StartToFirstRaceCard();
			RunTheTutorialRaceToTheEndScreen();
			Click("Menu");
			Host.Run("frames 60");
			Assert.True(Showing("MainMenuCamera"));
			// Leaving for the menu drops the race settings.
			Assert.True(RaceSettings.getRaceSettingsInstance() == null);
		}

		[Fact]
		public void NextGoesThroughTheSkillScreenToTheNextRace()
		{
			StartToFirstRaceCard();
			RunTheTutorialRaceToTheEndScreen();
			Click("Next");
			Host.Run("frames 90");
			Assert.True(Showing("SkillSelectionCamera"));
			// Next has moved the selection on to race 2.
			Assert.Equal(2, TournamentControl.getInstance().SelectedRace);
			Click("SkillsConfirmButton");
			Host.Run("frames 60");
			Assert.True(Showing("RaceMenuCamera"));

			Click("RaceCard_2");
			Host.Run("frames 90");
			Click("ContinueButton");
			Host.Run("frames 300");
			Assert.True(Me.Position > 0);
		}
		[Fact]
		public void AfterALostRaceSkillsGoesOnAndLeadsToTheSkillScreen()
		{
			StartToFirstRaceCard();
			RunTheTutorialRaceToTheEndScreen();
			Assert.Null(GameObject.Find("Skills"));	// a won race: the end screen hides it
			Click("Next");
			Host.Run("frames 90");
			Click("SkillsConfirmButton");
			Host.Run("frames 60");
			// Race 2's AI players get a speed of 100, so the player finishes third.
			foreach (PlayerInfo player in TournamentControl.getInstance().Tournaments[1].Races[2].Players.Values)
			{
				if (player.ControlledBy == ControlSource.AI)
					player.Speed = 100;	// the race's data: enemies the player can't beat
			}
			Click("RaceCard_2");
			Host.Run("frames 90");
			Click("ContinueButton");
			// No shakes here, and up to 6000 frames for the race to end.
			for (int i = 0; i < 6000 && !Me.FinishedTheRace; i++)
				StandIn.Frame();
			Host.Run("frames 600");
			Assert.Equal(3, Me.Statistics.getItem("race_position"));
			Click("EndDialogLeft");
			// After a loss, the end screen offers Skills.
			Click("Skills");
			Host.Run("frames 90");
			Assert.True(Showing("SkillSelectionCamera"));
		}
	}
}
