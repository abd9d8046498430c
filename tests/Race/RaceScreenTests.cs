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
			TournamentControl.getInstance().SelectedTournament = 1;
			TournamentControl.getInstance().SelectedRace = 1;
			MenuHandler.GetInstance().LoadRace();
			Host.Run("frames 90");
			log.WriteLine("continue enabled: " + GameObject.Find("ContinueButton").GetComponent<RaceSkillButton>().isEnabled);
			Host.Run("click ContinueButton");
			Host.Run("click SkillButton1"); Host.Run("click SkillButton2"); Host.Run("frames 30"); Host.Run("shake"); Host.Run("frames 1500");
			Player me = RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer;
			log.WriteLine("pos " + me.Position + " finished " + me.FinishedTheRace + " views " + UnityEngine.Object.FindObjectsOfType(typeof(SkillViewBase)).Length);
			log.WriteLine(string.Join("\n", StandIn.Exceptions.Select(e => e.ToString()).Take(3)));
			log.WriteLine(output.ToString().Split('\n').Where(l => !l.Contains("kill") && !l.Contains("PPrefs") && !l.Contains("matching")).Reverse().Take(40).Reverse().Aggregate("", (a, b) => a + b + "\n"));
		}
	}
}
