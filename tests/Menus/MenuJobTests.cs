/*
 * Checks the main-menu jobs end to end, from the splash to the main menu and on to the tuning,
 * tournaments, skills, store, options, more games and quit. Each test starts the program through
 * StartToMainMenu and then drives it only by named clicks and frame runs. It judges the outcome by
 * which screen camera shows, what PlayerPrefs hold and which analytics events were logged. Each
 * test repeats its own walk from the main menu.
 */
using UnityEngine;
using Example;
using Xunit;
using static Tests.Menus.MenuFlow;

namespace Tests.Menus
{
	/// <summary>The menu jobs, each from scene 0 through the host's frames and clicks.</summary>
	public class MenuJobTests : GameTest
	{
		[Fact]
		public void TheSplashAndTheLoadScreenLeadToTheMainMenuWithTheDefaultSnail()
		{
			StartToMainMenu();
			Assert.True(Logged("app_launch"));
			// The default snail is named currentSnail, and the saved snail list must begin with it
			// once the main menu shows.
			Assert.Equal("currentSnail", PlayerPrefs.GetString("currentSnail"));
			Assert.StartsWith("currentSnail", PlayerPrefs.GetString("snails"));
		}

		[Fact]
		public void TheFirstStartGoesThroughTheUpgradePitToTheTournaments()
		{
			StartToMainMenu();
			// On a first start the start button opens the Upgrade Pit, not the tournaments.
			// Finishing it with DONE sets PlayerProgress to 1, and the second start later in this
			// test then goes straight to the tournaments.
			Click("StartGameButton");
			Assert.True(Showing("TuningCamera"));
			Assert.True(Logged("start_game"));
			Click("TuningDialogLeft");
			Click("DONE");
			Assert.True(Showing("TournamentCamera"));
			Assert.Equal(1, PlayerPrefs.GetInt("PlayerProgress"));

			// Back retraces the way: the Upgrade Pit, then the main menu; a second start goes straight to the tournaments.
			Click("TournamentsBackButton");
			Assert.True(Showing("TuningCamera"));
			Click("TuningBackButton");
			Assert.True(Showing("MainMenuCamera"));
			Click("StartGameButton");
			Assert.True(Showing("TournamentCamera"));
		}

		[Fact]
		public void ALockedTournamentShowsThePopupAnOpenOneTheRaces()
		{
			StartToMainMenu();
			Click("StartGameButton");
			Click("TuningDialogLeft");
			Click("DONE");
			// Gives the tournament screen 60 more frames after DONE's own 30 before any card is
			// clicked.
			Host.Run("frames 60");
			// At this progress the Ice Cup card only turns the popup's renderer on and the
			// tournament camera stays. The open Forest Cup card leads to the races screen and logs
			// its tournament event.
			Click("Card_Ice Cup");
			Assert.True(GameObject.Find("LockedPopup").GetComponent<MeshRenderer>().enabled);
			Assert.True(Showing("TournamentCamera"));
			Click("LockedPopupOK");
			Click("Card_Forest Cup");
			Assert.True(Showing("RaceMenuCamera"));
			Assert.True(Logged("tour_fairy_forest"));
		}

		[Fact]
		public void TheSkillScreenShowsTheSnailsSkillsAndConfirmSavesThemAndGoesBack()
		{
			StartToMainMenu();
			Click("StartGameButton");
			Click("TuningDialogLeft");
			Click("DONE");
			Host.Run("frames 60");
			Click("FooterSkillButton");
			Assert.True(Showing("SkillSelectionCamera"));
			Assert.True(Logged("skills_screen"));
			// The same 90-frame wait that ToSkills uses after opening the skill screen.
			Host.Run("frames 90");
			Click("SkillsConfirmButton");
			// The saved selection is the snail's name and its skill codes separated by commas,
			// closed by a semicolon; here it is the default snail's two skills, 11 and 24.
			Assert.Equal("currentSnail,11,24;", PlayerPrefs.GetString("currentSkills"));
			Assert.True(Showing("TournamentCamera"));
		}

		[Fact]
		public void BuyingCoinsIsUnpaidUnlessTheStorePays()
		{
			StartToMainMenu();
			Click("StoreButton");
			Assert.True(Showing("CoinStoreCamera"));
			string buy = "CoinStoreMenu/ProductBars/ProductBar_0/BuyButton";
			// The first click is left unpaid: the binding records the product id, the coins stay
			// 0, and only the click event is logged.
			Click(buy);
			Assert.Equal(new[] { "com.snail.coins.small" }, StoreKitBinding.Purchases);
			Assert.Equal(0, PlayerPrefs.GetInt("coins"));
			Assert.True(Logged("com.snail.coins.small_click"));
			Assert.False(Logged("com.snail.coins.small_purchase"));

			// PayNextPurchase lets the binding complete the next purchase, so the same click now
			// credits 1000 coins and logs the purchase event.
			StoreKitBinding.PayNextPurchase();
			Click(buy);
			Assert.Equal(1000, PlayerPrefs.GetInt("coins"));
			Assert.True(Logged("com.snail.coins.small_purchase"));
		}

		[Fact]
		public void OptionsCreditsAndBackRetraceTheScreens()
		{
			StartToMainMenu();
			Click("OptionsButton");
			Assert.True(Showing("OptionsCamera"));
			Click("CreditsButton");
			Assert.True(Showing("CreditsMenuCamera"));
			Click("CreditsBackButton");
			Assert.True(Showing("OptionsCamera"));
			Click("OptionsBackButton");
			Assert.True(Showing("MainMenuCamera"));
		}

		[Fact]
		public void MoreGamesOpensTheStorePageAndQuitEndsTheProgram()
		{
			StartToMainMenu();
			Click("MoreGamesButton");
			// The store link is checked through the line that OpenURL writes to the captured test
			// output.
			Assert.Contains("[OpenURL] http://play.google.com/store/apps/developer", output.ToString());
			// QuitRequested is still false after More Games, so the later true comes from the quit
			// button alone.
			Assert.False(UnityEngine.StandIn.QuitRequested);
			Click("QuitButton");
			Assert.True(UnityEngine.StandIn.QuitRequested);
		}
	}
}
