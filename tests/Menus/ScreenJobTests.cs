/*
 * Tests the screens reached from the main menu and the tournaments: buying and refusing parts in
 * the Upgrade Pit, buying skill charges and choosing skills, the volume slider, and the save
 * reset. ToTuning and ToSkills each start the program, set the coin balance in PlayerPrefs and
 * walk to their screen. DialogText reads a named dialog's label, so a refusal is checked by its
 * message. Each result is read from PlayerPrefs keys, the analytics log and the camera that shows.
 */
using System.Linq;
using AssemblyCSharp.DBObj;
using Example;
using UnityEngine;
using Xunit;
using static Tests.Menus.MenuFlow;

namespace Tests.Menus
{
	/// <summary>The Upgrade Pit, the skill screen, the options, the races and the results, from scene 0 through the host's clicks.</summary>
	public class ScreenJobTests : GameTest
	{
		static string DialogText(string dialog)
		{
			return GameObject.Find(dialog).GetComponent<DialogWindow>().textLabel.Text;
		}

		/// <summary>The start, then the Upgrade Pit from the main menu's tuning button with this many coins, past its first-visit note.</summary>
		static void ToTuning(int coins)
		{
			StartToMainMenu();
			// The coins are set after the menu opens but before the pit, so the pit works with
			// this balance.
			PlayerPrefs.SetInt("coins", coins);
			Click("TuningButton");
			Assert.True(Showing("TuningCamera"));
			// The left button dismisses the first-visit note so that the category tabs and part
			// buttons can be clicked.
			Click("TuningDialogLeft");
		}

		[Fact]
		public void TheUpgradePitChangesAPartAndSellsASpeedPackage()
		{
			ToTuning(1500);
			Click("ADORNMENT");
			// Parts are clicked by the object names of their buttons under each tab. Buying takes
			// 1000 of the 1500 coins, leaving 500, and adds part 1 to the unlocked list.
			Click("301");
			Click("EXTENSION");
			Click("401");
			Click("BuyNowButton");
			Assert.Equal(500, PlayerPrefs.GetInt("coins"));
			Assert.Contains("E{0,1,}", PlayerPrefs.GetString("unlocked_skins"));
			Click("DONE");
			Assert.True(Showing("MainMenuCamera"));
			// After DONE, all five part slots of the current snail hold code 1.
			Assert.Equal(new[] { 1, 1, 1, 1, 1 }, Snails.loadCurrentSnail().PartCodes);
			Assert.True(Logged("tuning_done"));
		}

		[Fact]
		public void ASpeedPackageBeyondTheCoinsIsRefusedAndTheCoinsStay()
		{
			ToTuning(1500);
			Click("EXTENSION");
			// Part 402 costs more than 1500, so buying shows the shortage message. Nothing is
			// spent or unlocked: slot 4 stays 0 and the list keeps only E{0,}.
			Click("402");
			Click("BuyNowButton");
			Host.Run("frames 30");
			Assert.Equal("You don't have enough Eye Candies!", DialogText("TuningDialog"));
			Assert.Equal(1500, PlayerPrefs.GetInt("coins"));
			Assert.Equal(0, MenuPlayer.getMenuPlayerInstance().CurrentSnail.PartCodes[4]);
			Assert.Contains("E{0,}", PlayerPrefs.GetString("unlocked_skins"));
		}

		[Fact]
		public void LeavingATooDearSpeedPackageLeavesNoCoinStoreOnTheNextPurchase()
		{
			// The first visit is left with the dearer 403 chosen and answered with the right-hand
			// button. The second visit buys 401 alone, so 4000 − 1000 leaves 3000, and tuning_done
			// is logged for both visits.
			ToTuning(4000);
			Click("EXTENSION");
			Click("403");
			Click("DONE");
			Click("TuningDialogRight");
			Click("TuningButton");
			Click("EXTENSION");
			Click("401");
			Click("DONE");
			Click("TuningDialogLeft");
			Assert.True(Showing("MainMenuCamera"));
			Assert.Equal(3000, PlayerPrefs.GetInt("coins"));
			Assert.Equal(2, FlurryAgent.Events.Count(e => e.Key == "tuning_done"));
		}

		/// <summary>The start, the first tuning, then the skill screen from the tournaments' footer.</summary>
		static void ToSkills(int coins)
		{
			StartToMainMenu();
			PlayerPrefs.SetInt("coins", coins);
			Click("StartGameButton");
			Click("TuningDialogLeft");
			Click("DONE");
			Host.Run("frames 60");
			Click("FooterSkillButton");
			Host.Run("frames 90");
			Assert.True(Showing("SkillSelectionCamera"));
		}

		static void DoubleClick(string name)
		{
			// The first click runs no frames and the second is followed by Click's 30 frames, so
			// both land on the same object as a double click.
			Host.Run("click " + name);
			Click(name);
		}

		[Fact]
		public void TheSkillScreenSellsChargesAndTheChosenSkillIsSavedOnceTheFirstRaceIsWon()
		{
			ToSkills(1000);
			// Before the first race is won, a double click on a slot brings up the locked-setup
			// message instead of choosing the skill.
			DoubleClick("Slot1");
			Assert.Equal("You need to complete the first race before modifying your skill setup.", DialogText("SkillsDialog"));
			Click("SkillsDialogLeft");
			Click("Slot1");
			// A single click selects the slot, and the upgrade costs 250 of the 1000 coins. The
			// saved skills list then ends with a new entry for the default snail and skill 13.
			Click("UpgradeSkillButton");
			Assert.Equal(750, PlayerPrefs.GetInt("coins"));
			Assert.EndsWith(";currentSnail, 13, 1, 3", PlayerPrefs.GetString("skills"));
			Assert.True(Logged("skill_purchased"));

			// the first race won, as the race's end saves it
			RacesDB.getInstance().Tournaments[1].Races[1].IsCompleted = true;
			RacesDB.getInstance().save();
			Click("SkillsBackButton");
			Click("FooterSkillButton");
			Host.Run("frames 90");
			// With the first race now won, the double click adds skill 13 to the setup, so
			// confirming saves three codes: 11, 24 and 13.
			DoubleClick("Slot1");
			Click("SkillsConfirmButton");
			Assert.Equal("currentSnail,11,24,13;", PlayerPrefs.GetString("currentSkills"));
			Assert.True(Showing("TournamentCamera"));
		}

		[Fact]
		public void TheVolumeSliderSavesTheMusicVolume()
		{
			StartToMainMenu();
			Click("OptionsButton");
			// The knob is pressed where it stands and dragged 100 to the left. The resulting
			// percent must lie strictly between 0 and 100, and the music volume is that percent as
			// a fraction, e.g. 40 gives 0.4.
			Host.Run("drag VolumeKnob -100 0");
			int percent = GameObject.Find("VolumeKnob").GetComponent<VolumeControl>().percent;
			Assert.InRange(percent, 1, 99);
			Assert.Equal(percent / 100f, OtherOptions.getInstance().MusicVolume);
			// The saved MusicVolume is comma-separated, and its second part is the same fraction
			// written with three decimals in the invariant culture, e.g. 0.400.
			Assert.Equal((percent / 100f).ToString("0.000", System.Globalization.CultureInfo.InvariantCulture), PlayerPrefs.GetString("MusicVolume").Split(',')[1]);

			Host.Run("drag VolumeKnob -100 0");	// the knob is pressed where it stands
			// A second drag from the knob's new place lowers the percent again, to at most one
			// below the first result.
			Assert.InRange(GameObject.Find("VolumeKnob").GetComponent<VolumeControl>().percent, 0, percent - 1);
		}

		[Fact]
		public void ResetThroughItsConfirmWindowWipesTheSave()
		{
			StartToMainMenu();
			Click("OptionsButton");
			Click("ResetButton");
			// Pressing reset only opens the confirm window, so the saved selection is still there.
			Assert.Equal("currentSnail,11,24;", PlayerPrefs.GetString("currentSkills"));
			Click("ok_button");
			// Confirming empties the snail, skill and selection keys and leaves touch handling
			// switched on for the options screen.
			Assert.Equal("", PlayerPrefs.GetString("snails"));
			Assert.Equal("", PlayerPrefs.GetString("skills"));
			Assert.Equal("", PlayerPrefs.GetString("currentSkills"));
			Assert.True(TouchHandler.getInstance().enableTouchHandling);

			// the main menu makes the default snail with its two skills anew
			Click("OptionsBackButton");
			Assert.True(Showing("MainMenuCamera"));
			// Returning to the main menu rebuilds the default snail with a fresh save's values and
			// selects its two skills again.
			Assert.StartsWith("currentSnail, 0, 1, 1, 1, 0, 0", PlayerPrefs.GetString("snails"));
			Assert.Equal("currentSnail,11,24;", PlayerPrefs.GetString("currentSkills"));
		}
	}
}
