using System;
using System.Linq;
using AssemblyCSharp;
using AssemblyCSharp.Game;
using Example;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Tests.Race
{
	public class RaceScreenTests : GameTest
	{
		readonly ITestOutputHelper log;

		public RaceScreenTests(ITestOutputHelper log)
		{
			this.log = log;
		}

		[Fact]
		public void Probe()
		{
			Host.Start();
			Host.Run("frames 60");
			log.WriteLine("LoadGameScreen: " + (GameObject.Find("LoadGameScreen") != null));
			log.WriteLine("MenuHandler.loadGame: " + (MenuHandler.GetInstance().loadGame != null));
			TournamentControl.getInstance().SelectedTournament = 2;
			TournamentControl.getInstance().SelectedRace = 1;
			MenuHandler.GetInstance().LoadRace();
			Host.Run("frames 90");
			log.WriteLine("continue enabled: " + GameObject.Find("ContinueButton").GetComponent<RaceSkillButton>().isEnabled);
			Host.Run("click ContinueButton");
			Host.Run("click SkillButton1"); Host.Run("click SkillButton2"); Host.Run("frames 30"); Host.Run("shake"); for (int i = 0; i < 6000 && !RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.FinishedTheRace; i++) { StandIn.Frame(); if (i % 300 == 0) { Player p0 = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer; log.WriteLine(i + ": pos " + p0.Position + " speed " + p0.CurrentSpeed + " skills " + string.Join(",", p0.SkillList.Select(k => k.SkillCode)) + " exc " + StandIn.Exceptions.Count + " others " + string.Join(",", AssemblyCSharp.Game.Map.getGlobalReference().GetFieldList().Select(f => f.MyPlayer.Position + "/" + f.Length))); } } log.WriteLine("frames " + Time.frameCount); Host.Run("frames 600"); log.WriteLine("end screen shown; menu button state " + GameObject.Find("Menu").GetComponent<BaseThreeStateButton>().ButtonState + " dialog " + GameObject.Find("EndDialog").renderer.enabled);
			Player me = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			log.WriteLine("pos " + me.Position + " finished " + me.FinishedTheRace + " views " + UnityEngine.Object.FindObjectsOfType(typeof(SkillViewBase)).Length);
			log.WriteLine("place " + me.GetRacePosition() + " prefs: " + string.Join(",", new[]{"coins"}));
			Host.Run("click EndDialogLeft"); Host.Run("frames 60"); Host.Run("click Menu");
			Host.Run("frames 120");
			log.WriteLine("after menu: loaded " + Application.loadedLevel + " raceSettings " + (RaceSettings.getRaceSettingsInstance() != null));
			log.WriteLine(string.Join("\n", StandIn.Exceptions.Select(e => e.ToString()).Take(6)));
			log.WriteLine(output.ToString().Split('\n').Where(l => !l.Contains("kill") && !l.Contains("PPrefs") && !l.Contains("matching")).Reverse().Take(40).Reverse().Aggregate("", (a, b) => a + b + "\n"));
		}
	}
}
