using AssemblyCSharp.Game;
using Example;
using UnityEngine;
using Xunit;
using static Tests.Race.RaceStart;

namespace Tests.Race
{
	/// <summary>
	/// The tutorial race (scene 19) as the skirmish setup's tutorial map starts it: its phases on the expected presses,
	/// its end in the character sheet.
	/// </summary>
	public class TutorialTests : GameTest
	{
		static void Click(string name)
		{
			StandIn.Click(GameObject.Find(name));
			Frames(2);
		}

		/// <summary>The game up to its menus, then SkirmishSetupMenu.startButtonClicked's tutorial branch.</summary>
		static MenuHandler StartTutorial()
		{
			RaceStart.Host();
			Frames(60);
			MenuHandler menuHandler = MenuHandler.GetInstance();
			InitGameTutorial.raceStartMode = RaceStartMode.FROM_MENU;
			LoadScreenBehaviour loader = menuHandler.PreloadScenes(new[] { menuHandler.tutorialSceneId, menuHandler.characterSheetSceneId }, 0, true);
			loader.GetProgressFunction = menuHandler.GetProgress;
			loader.LoadSuccessFunction = menuHandler.startTutorial;
			Frames(10);
			return menuHandler;
		}

		[Fact]
		public void TheTutorialAdvancesOnItsPressesAndEndsInTheCharacterSheet()
		{
			MenuHandler menuHandler = StartTutorial();
			Assert.Equal(menuHandler.tutorialSceneId, menuHandler.LoadedScene);
			TutorialControl control = GameObject.Find("World").GetComponent<TutorialControl>();
			InitGameTutorial initGame = GameObject.Find("World").GetComponent<InitGameTutorial>();
			Player me = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			Assert.Equal(3, me.Id);
			Assert.Equal(0, control.Phases);
			Assert.False(initGame.goTime);

			for (int i = 0; i < 5; i++)
				Click("NextButton");
			Assert.Equal(5, control.Phases);
			Click("PumpButton");
			Assert.Equal(6, control.Phases);
			for (int i = 0; i < 40 && control.Phases == 6; i++)
				Click("PumpButton");
			Assert.Equal(7, control.Phases);
			Click("NextButton");
			Assert.Equal(8, control.Phases);
			Assert.True(initGame.goTime);
			Frames(200);
			Assert.Equal(9, control.Phases);
			Assert.False(initGame.goTime);

			// attack lesson: press the bomb, let go over the green target (player 4)
			StandIn.Click(GameObject.Find("skill1"));
			Frames(1);
			StandIn.Click(GameObject.Find("aim3"));
			Frames(1);
			
			Assert.Equal(10, control.Phases);
			Frames(4);
			Click("NextButton");
			Assert.Equal(11, control.Phases);
			Click("DefenseButton");
			Assert.Equal(12, control.Phases);
			for (int i = 0; i < 4; i++)
				Click("NextButton");
			Assert.Equal(16, control.Phases);
			for (int i = 0; i < 100 && control.Phases == 16; i++)
				Click("skill3");	// the sprint, once the bomb's global cooldown is over
			Assert.Equal(17, control.Phases);
			Assert.True(initGame.goTime);

			for (int i = 0; i < 20000 && !me.FinishedTheRace; i++)
				Frames(1);
			Frames(2);
			Assert.Equal(19, control.Phases);
			Click("TutorialResultsButton");
			Frames(5);
			Assert.Equal(menuHandler.characterSheetSceneId, menuHandler.LoadedScene);
		}

		[Fact]
		public void SkipEndsTheTutorialInTheCharacterSheet()
		{
			MenuHandler menuHandler = StartTutorial();
			Click("SkipButton");
			Frames(5);
			Assert.Equal(menuHandler.characterSheetSceneId, menuHandler.LoadedScene);
			Assert.Null(GameObject.Find("World"));
		}
	}
}
