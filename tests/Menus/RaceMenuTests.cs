/*
 * Tests the Forest Cup's races screen and what follows a race card: loading the race, ignoring a
 * locked card, and the results screen after the tournament's last race. ToForestCupRaces walks
 * from the start through the first tuning to the tournaments. It marks the given races completed
 * in RacesDB and saves before the card is clicked, so the races screen opens with that progress.
 * The last-race test then drives the race itself with shakes until the player's snail finishes.
 */
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;
using Example;
using UnityEngine;
using Xunit;
using static Tests.Menus.MenuFlow;

namespace Tests.Menus
{
	/// <summary>The races screen handing on to the race, and the results screen after a tournament's last race.</summary>
	public class RaceMenuTests : GameTest
	{
		/// <summary>The start, the first tuning, then the Forest Cup's races with these of its races already won.</summary>
		static void ToForestCupRaces(params int[] won)
		{
			StartToMainMenu();
			Click("StartGameButton");
			Click("TuningDialogLeft");
			Click("DONE");
			Host.Run("frames 60");
			foreach (int race in won)
				RacesDB.getInstance().Tournaments[1].Races[race].IsCompleted = true;
			RacesDB.getInstance().save();
			Click("Card_Forest Cup");
			Assert.True(Showing("RaceMenuCamera"));
		}

		[Fact]
		public void ARaceCardLoadsItsRaceAndALockedOneDoesNot()
		{
			ToForestCupRaces();
			// With no race won, RaceCard_2 changes nothing. RaceCard_1 selects race 1, turns the
			// load camera on and creates the race settings.
			Click("RaceCard_2");
			Assert.True(Showing("RaceMenuCamera"));
			Click("RaceCard_1");
			Assert.Equal(1, TournamentControl.getInstance().SelectedRace);
			Assert.True(GameObject.Find("LoadGameCamera").GetComponent<Camera>().enabled);
			Assert.NotNull(RaceSettings.getRaceSettingsInstance());
			Host.Run("frames 60");
			Assert.True(GameObject.Find("ContinueButton").GetComponent<RaceSkillButton>().isEnabled);
		}

		[Fact]
		public void ALockedRaceCardLeavesTheScreenUnfaded()
		{
			ToForestCupRaces();
			Click("RaceCard_2");
			Host.Run("frames 90");
			Assert.True(Showing("RaceMenuCamera"));
			Assert.Equal(0f, iTween.CameraFadeAlpha);
		}

		[Fact]
		public void TheTournamentsLastRaceWonShowsTheResultsThenTheSkills()
		{
			ToForestCupRaces(1, 2);
			// A fixed seed makes the race's random draws repeat, so the first place asserted below
			// comes out the same each run.
			UnityEngine.Random.seed = 3;
			Click("RaceCard_3");
			Host.Run("frames 60");
			Click("ContinueButton");
			Player me = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			// Each round shakes once and then runs 5 frames. The cap of 1000 rounds ends the loop
			// if the race never finishes, and the assertion after it then fails.
			for (int i = 0; i < 1000 && !me.FinishedTheRace; i++)
			{
				Host.Run("shake");
				Host.Run("frames 5");
			}
			Assert.True(me.FinishedTheRace);
			Host.Run("frames 600");
			Assert.Equal("1", RaceController.getGlobalReference().FlurryParameters["position"]);
			// Winning the tournament's last race offers skill 13 at level 1, and the dialog text
			// must equal that skill's description.
			Assert.Equal(SkillCode.GetSkillParams(13, 1).Description, GameObject.Find("NewSkillDialogText").GetComponent<TLabel>().Text);
			Click("NewSkillDialogLeft");
			Click("Next");
			Assert.True(Showing("ResultsCamera"));
			// Finishing the tournament raises PlayerProgress from the 1 set by the first tuning to
			// 2.
			Assert.Equal(2, PlayerPrefs.GetInt("PlayerProgress"));
			Click("ResultsContinueButton");
			Assert.True(Showing("SkillSelectionCamera"));
		}
	}
}
