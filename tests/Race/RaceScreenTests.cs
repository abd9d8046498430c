/*
 * Drives whole tournament races through the host's typed commands ("frames N", "click Name",
 * "shake") and checks what the screen and the stores show at each stage. Every test first calls
 * LoadRace, which starts the host, fixes the random seed and loads the selected race. The
 * constructor empties the static skill prefab pools beforehand, so skill views a test sees were
 * spawned in that test. Me reads the local player through RaceSettings on each use, and
 * RunToFinish steps single frames until that player is over the line.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using Example;
using UnityEngine;
using Xunit;

namespace Tests.Race
{
	/// <summary>
	/// The tournament race on screen, from the race's load (what a race card click does: the selected race of the
	/// tournament data, then MenuHandler.LoadRace) through the loading screen's continue button, the skill buttons and
	/// the shake, to the end screen and back to the menus, with the host's scenes and prefabs and its typed commands.
	/// </summary>
	public class RaceScreenTests : GameTest
	{
		/// <summary>
		/// Set just before the race loads, so each test's race plays out the same way on every run.
		/// </summary>
		const int Seed = 3;

		public RaceScreenTests()
		{
			// the skill prefab pools are static; a test's game starts with none, as a program's does
			typeof(GameObjectRepository).GetField("repository", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new Dictionary<string, GameObjectCache>());
			// The singleton is nulled as well, so no repository instance from an earlier test
			// survives into this one.
			typeof(GameObjectRepository).GetField("singleton_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}

		static Player Me
		{
			// Read afresh on every use: after Replay a new player sits in RaceSettings, which is
			// what ReplayStartsTheSameRaceAgain compares with NotSame.
			get { return RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer; }
		}

		/// <summary>Starts the game, then loads that race of the tournament data as a race card click does.</summary>
		static void LoadRace(int tournament, int race)
		{
			Host.Start();
			// Lets the start-up scenes settle before the tournament selection is set; the 60
			// frames after LoadRace give the race scene time to come up.
			Host.Run("frames 60");
			// Seeded after start-up and before the load, so the seed governs the race's random
			// draws and not the menus'.
			UnityEngine.Random.seed = Seed;
			TournamentControl.getInstance().SelectedTournament = tournament;
			TournamentControl.getInstance().SelectedRace = race;
			MenuHandler.GetInstance().LoadRace();
			Host.Run("frames 60");
		}

		static void RunToFinish()
		{
			// Capped at 3000 frames, so a player who never finishes fails the assert below instead
			// of hanging the test.
			for (int i = 0; i < 3000 && !Me.FinishedTheRace; i++)
				StandIn.Frame();
			Assert.True(Me.FinishedTheRace);
		}

		[Fact]
		public void RaceFromItsLoadToTheEndScreenSavesTheResult()
		{
			LoadRace(2, 1);
			// Before any click the loading screen's button is already enabled: the race is loaded
			// and waits for continue.
			Assert.True(GameObject.Find("ContinueButton").GetComponent<RaceSkillButton>().isEnabled);
			int coinsBefore = CoinsDB.getInstance().CoinCount;

			Host.Run("click ContinueButton");
			Host.Run("frames 200");
			Assert.True(Me.Position > 0);
			// Waits up to 600 frames until neither skill 11 nor 24 is on cooldown, so that both
			// clicks below really cast.
			for (int i = 0; i < 600 && (Me.SkillStates.IsSkillOnCoolDown(11) || Me.SkillStates.IsSkillOnCoolDown(24)); i++)
				StandIn.Frame();
			Host.Run("click SkillButton1");
			Host.Run("click SkillButton2");
			// Both skills going on cooldown right after the clicks shows each click cast its
			// skill.
			Assert.True(Me.SkillStates.IsSkillOnCoolDown(11) && Me.SkillStates.IsSkillOnCoolDown(24));
			// At least one skill view was spawned, out of the pools emptied in the constructor.
			Assert.NotEmpty(Object.FindObjectsOfType(typeof(SkillViewBase)));
			Host.Run("shake");
			RunToFinish();
			// The extra 600 frames after the finish let the end screen come up before its dialog
			// and the saved race are read.
			Host.Run("frames 600");

			Dictionary<string, string> result = RaceController.getGlobalReference().FlurryParameters;
			Assert.Equal("1", result["position"]);
			// Tournament 2, race 1 in the races store: the same pair passed to LoadRace.
			RaceInfo saved = RacesDB.getInstance().load()[2].Races[1];
			Assert.True(saved.IsCompleted);
			Assert.Equal(int.Parse(result["raceTime"]), saved.RaceTime);
			// A lower bound only, so coins picked up on the track may add to the count without
			// failing the check.
			Assert.True(CoinsDB.getInstance().CoinCount >= coinsBefore + 100);
			Assert.True(GameObject.Find("EndDialog").renderer.enabled);

			Host.Run("click EndDialogLeft");
			Host.Run("click Menu");
			Host.Run("frames 60");
			// Compared with == rather than Assert.Null, so Unity's overloaded equality also counts
			// a destroyed RaceSettings as null.
			Assert.True(RaceSettings.getRaceSettingsInstance() == null);
			Assert.Null(GameObject.Find("ViewPlayer1"));
		}

		[Fact]
		public void PauseStopsTheRaceAndContinueGoesOn()
		{
			LoadRace(2, 1);
			Host.Run("click ContinueButton");
			Host.Run("frames 200");
			Host.Run("click pauseButton");
			// Taken after the pause click: 60 paused frames must leave it unchanged.
			float pausedAt = Me.Position;
			Host.Run("frames 60");
			Assert.Equal(pausedAt, Me.Position);

			// The lowercase continueButton, a different name from the loading screen's
			// ContinueButton.
			Host.Run("click continueButton");
			Host.Run("frames 60");
			Assert.True(Me.Position > pausedAt);
		}

		[Fact]
		public void NextDoesNothingMidRace()
		{
			LoadRace(2, 1);
			Host.Run("click ContinueButton");
			Host.Run("frames 200");
			Player racing = Me;
			// Clearing the recorded events first means an lvlend_next event afterwards could only
			// come from this click.
			FlurryAgent.Clear();
			Host.Run("click Next");
			Host.Run("frames 60");
			// The same player instance shows that no new race was loaded.
			Assert.Same(racing, Me);
			Assert.DoesNotContain(FlurryAgent.Events, e => e.Key == "lvlend_next");
			Assert.False(GameObject.Find("Next").renderer.enabled);
		}

		[Fact]
		public void ATurnBackReachedInTheStepItLandsTurnsTheSnailOnce()
		{
			LoadRace(2, 1);
			Host.Run("click ContinueButton");
			Host.Run("frames 200");
			Map map = Map.getGlobalReference();
			// A level-1 Turn Back copy cast by player 2 with player 2's attributes, laid at Me's
			// own position so that it is reached in the step it lands.
			SkillBase turnBack = AssemblyCSharp.Reference.SkillCode.Decode(13, 1).createCopy();
			turnBack.setParameters(map.GetField(2).MyPlayer.CurrentAttributes);
			turnBack.CastingPlayerId = 2;
			map.PublishTrap(turnBack, 2, Me.Id, Me.Position);
			Host.Run("frames 1");
			Assert.False(Me.FaceForward);
			// The trap went off at once: Me faces backwards and nothing is left on its field.
			Assert.Empty(map.GetField(Me.Id).Skills);

			// Up to 900 frames for the effect to expire; after that the snail faces forward again
			// and moves on.
			for (int i = 0; i < 900 && !turnBack.IsExpired(); i++)
				StandIn.Frame();
			Assert.True(turnBack.IsExpired());
			Assert.True(Me.FaceForward);
			float turnedAt = Me.Position;
			Host.Run("frames 60");
			Assert.True(Me.Position > turnedAt);
		}

		[Fact]
		public void BossRacePlaysItsCutSceneBeforeTheRace()
		{
			LoadRace(1, 3);
			Assert.True(RaceController.getGlobalReference().IsBoss);

			Host.Run("click ContinueButton");
			BossCutScene cutScene = (BossCutScene)Object.FindObjectOfType(typeof(BossCutScene));
			Assert.NotNull(cutScene);
			// While the cut scene runs, touch input goes through the cut scene's own camera.
			Assert.Same(cutScene.myCamera, TouchHandler.CurrentCamera);
			Host.Run("frames 60");
			// The race hasn't started during the cut scene, so Me is still at 0.
			Assert.Equal(0f, Me.Position);

			// CutSceneSeconds at 30 frames a second; for example 4 seconds gives "frames 120".
			Host.Run("frames " + (int)(Host.CutSceneSeconds * 30));
			Assert.Null(Object.FindObjectOfType(typeof(BossCutScene)));
			Host.Run("frames 300");
			Assert.True(Me.Position > 0);
		}

		[Fact]
		public void ReplayStartsTheSameRaceAgain()
		{
			LoadRace(2, 2);
			Host.Run("click ContinueButton");
			RunToFinish();
			Host.Run("frames 600");
			Host.Run("click EndDialogLeft");
			Player before = Me;

			Host.Run("click Replay");
			Host.Run("frames 60");
			// Replay builds a new player at 0 on the same selected race, with its 800-long field,
			// and the loading screen waits for continue again.
			Assert.NotSame(before, Me);
			Assert.Equal(0f, Me.Position);
			Assert.Equal(2, TournamentControl.getInstance().SelectedRace);
			Assert.Equal(800f, Map.getGlobalReference().GetField(Me.Id).Length);
			Assert.True(GameObject.Find("ContinueButton").GetComponent<RaceSkillButton>().isEnabled);
			Host.Run("click ContinueButton");
			Host.Run("frames 300");
			Assert.True(Me.Position > 0);
		}
	}
}
