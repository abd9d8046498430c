/*
 * Drives the main menu screen. Start registers the camera and this component with MenuHandler and
 * subscribes the button handlers. Each handler asks MenuHandler to load another scene, opens a URL
 * or quits. Initialize passes the displayed snail to MenuPlayer, hides the remove-ads sticker and
 * arranges the buttons according to which plugins are active.
 */
using UnityEngine;
using AssemblyCSharp;
using DBObj = AssemblyCSharp.DBObj;

public class MainMenu : MonoBehaviour
{
	private void Start()
	{
		this.menuHandler = MenuHandler.GetInstance();
		this.menuHandler.mainMenuCamera = this.mainMenuCamera;
		this.menuHandler.mainMenuCamera.enabled = false;
		this.menuHandler.mainMenu = this;
		this.menuHandler.CheckInScene(this.menuHandler.mainSceneId, base.gameObject);
		// Removing each handler before adding it keeps one subscription per button even if this
		// code runs again.
		this.optionsButton.clicked -= this.optionsButtonClicked;
		this.optionsButton.clicked += this.optionsButtonClicked;
		this.startGameButton.clicked -= this.startGameButtonClicked;
		this.startGameButton.clicked += this.startGameButtonClicked;
		this.tuningButton.clicked -= this.tuningButtonClicked;
		this.tuningButton.clicked += this.tuningButtonClicked;
		this.moreGamesButton.clicked -= this.moreGamesButtonClicked;
		this.moreGamesButton.clicked += this.moreGamesButtonClicked;
		this.storeButton.clicked -= this.storeButtonClicked;
		this.storeButton.clicked += this.storeButtonClicked;
	}

	public void Initialize()
	{
		MenuPlayer.getMenuPlayerInstance().snailOnMainMenu = this.showedSnail;
		// Whatever the purchase and root state, an assigned sticker ends up inactive; a null
		// sticker is left alone.
		if (!DBObj.PurchasedCoins.Load() && !MenuPlayer.getMenuPlayerInstance().IsPhoneRooted && this.removeAdsSticker != null)
		{
			this.removeAdsSticker.active = false;
		}
		else if (this.removeAdsSticker != null)
		{
			this.removeAdsSticker.active = false;
		}
		this.SetButtonLayout();
	}

	private void optionsButtonClicked(BaseThreeStateButton b)
	{
		this.menuHandler.LoadScene(this.menuHandler.optionsSceneId);
	}

	private void startGameButtonClicked(BaseThreeStateButton b)
	{
		// A progress value of 0 sends the player to customization first, with doneSceneId set so
		// that finishing there leads on to the tournament menu. Any other value goes straight to
		// the tournament.
		if (DBObj.PlayerProgressDB.Load() == 0)
		{
			this.menuHandler.isTuning = false;
			this.menuHandler.doneSceneId = this.menuHandler.tournamentMenuSceneId;
			this.menuHandler.LoadScene(this.menuHandler.customizeMenuSceneId);
		}
		else
		{
			this.menuHandler.LoadScene(this.menuHandler.tournamentMenuSceneId);
		}
		// Logged for both branches.
		FlurryManager.LogEvent("start_game");
	}

	private void tuningButtonClicked(BaseThreeStateButton sender)
	{
		this.menuHandler.isTuning = false;
		// Reuses the customize scene but returns to the main menu when done.
		this.menuHandler.doneSceneId = this.menuHandler.mainSceneId;
		this.menuHandler.LoadScene(this.menuHandler.customizeMenuSceneId);
	}

	private void moreGamesButtonClicked(BaseThreeStateButton sender)
	{
		Application.OpenURL(MenuHandler.androidMoreGamesURL);
	}

	private void storeButtonClicked(BaseThreeStateButton sender)
	{
		this.menuHandler.LoadScene(this.menuHandler.coinStoreMenuSceneId);
	}

	private void SetButtonLayout()
	{
		// With in-app purchasing off, the store and more-games buttons are hidden and the rest
		// move to the premium positions. With purchasing on but more games off, only more games is
		// hidden and the store, tuning and options buttons shift. With both on, the buttons keep
		// their positions.
		if (!PluginManager.activePlugins.inAppPurchasing)
		{
			this.storeButton.gameObject.SetActive(false);
			this.moreGamesButton.gameObject.SetActive(false);
			this.tuningButton.transform.localPosition = this.tuningButtonPremiumPosition;
			this.startGameButton.transform.localPosition = this.startButtonPremiumPosition;
			this.optionsButton.transform.localPosition = this.optionsButtonPremiumPosition;
			this.oszlop.localPosition = this.oszlopPremiumPosition;
		}
		else if (!PluginManager.activePlugins.moreGames)
		{
			this.moreGamesButton.gameObject.SetActive(false);
			this.storeButton.transform.localPosition = this.storeButtonNoMorePosition;
			this.tuningButton.transform.localPosition = this.tuningButtonNoMorePosition;
			this.optionsButton.transform.localPosition = this.optionsButtonNoMorePosition;
			// This branch also uses the premium position for oszlop.
			this.oszlop.localPosition = this.oszlopPremiumPosition;
		}
		// Applied in every case, whichever branch ran.
		this.logo.localPosition = this.logoNoBannerLocation;
	}

	public void OnQuitButton_Clicked()
	{
		Application.Quit();
	}

	public Camera mainMenuCamera;

	public BaseThreeStateButton optionsButton;

	public BaseThreeStateButton startGameButton;

	public BaseThreeStateButton tuningButton;

	public BaseThreeStateButton moreGamesButton;

	public BaseThreeStateButton storeButton;

	public Transform oszlop;

	public SetSnailPartsScript showedSnail;

	public Transform logo;

	public Vector3 logoBannerLocation;

	public Vector3 logoNoBannerLocation;

	/// <summary>
	/// These premium positions are applied by SetButtonLayout when in-app purchasing is off.
	/// </summary>
	public Vector3 tuningButtonPremiumPosition;

	public Vector3 startButtonPremiumPosition;

	public Vector3 optionsButtonPremiumPosition;

	public Vector3 oszlopPremiumPosition;

	/// <summary>
	/// These positions are applied when purchasing is on but more games is off.
	/// </summary>
	public Vector3 storeButtonNoMorePosition;

	public Vector3 tuningButtonNoMorePosition;

	public Vector3 optionsButtonNoMorePosition;

	/// <summary>
	/// Taken from MenuHandler.GetInstance in Start; handlers use it to change scenes.
	/// </summary>
	private MenuHandler menuHandler;

	public GameObject removeAdsSticker;
}
