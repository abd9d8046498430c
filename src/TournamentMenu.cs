using System.Linq;

using UnityEngine;

using AssemblyCSharp.DBObj;
using AssemblyCSharp.UVUtils;

public class TournamentMenu : MonoBehaviour
{	
	#region Members

	public Camera tournamentMenuCamera;

	private MenuHandler menuHandler;
	public TournamentCardContainer cardContainer;
	public LockedPopup lockedPopup;

	// Prevent redundant service calls
	public bool isInitialized;

	// Back button
	public BaseThreeStateButton backButton;

	public bool areCardsClickable = true;

	#endregion

	#region Properties

	private MenuHandler Handler
	{
		get
		{
			if(menuHandler == null)
			{
				menuHandler = MenuHandler.GetInstance();
			}

			return menuHandler;
		}
	}

	#endregion

	#region Methods

	void Start()
	{
		// The handler must know this camera and menu before CheckInScene decides whether the menu
		// is enabled.
		Handler.tournamentMenuCamera = tournamentMenuCamera;
		Handler.tournamentMenu = this;

		// Enables this menu only if it's the current scene
		Handler.CheckInScene(Handler.tournamentMenuSceneId, gameObject);
		
		// Disable the camera
		tournamentMenuCamera.enabled = false;
		
		// Subscribe to the slider's behaviors
		cardContainer.cardClicked += OnCardClicked;
		cardContainer.slider.movementChanged += SliderMovementChanged;

		// Locked Popup Buttons
		// Make sure events aren't double subscribed on scene change.
		lockedPopup.leftButton.clicked -= HandleLockedPopupOKClicked;
		lockedPopup.leftButton.clicked += HandleLockedPopupOKClicked;
		lockedPopup.rightButton.clicked -= HandleLockedPopupTuningClicked;
		lockedPopup.rightButton.clicked += HandleLockedPopupTuningClicked;

		backButton.clicked -= HandleBackButtonClicked;
		backButton.clicked += HandleBackButtonClicked;
	}

	public void Initialize()
	{
		cardContainer.Init();		
		Activate();
		return;
	}

	public void Activate()
	{
		MenuHandler.Instance.footerProto.Refresh();

		cardContainer.Activate();
	}

	public void Reset()
	{
		isInitialized = false;
		cardContainer.Reset();
	}

	private void SliderMovementChanged(bool isMoving)
	{
		// Clicks are ignored while the slider moves, so a drag that ends over a card is not
		// treated as a selection.
		areCardsClickable = !isMoving;
	}

	private void OnCardClicked(TournamentCard tournamentCard)
	{
		if (!areCardsClickable)
			return;
		
		if (tournamentCard.Locked)
		{
			lockedPopup.ShowDialog(tournamentCard.tournamentInfo.RequiredBoost, DialogWindow.DialogButtons.LeftRightCustom);

			// This needs to be the last thing that happens in this function
			cardContainer.slider.CanMove = false;
			cardContainer.slider.mousePressed = false;
		}
		else
		{
			// The tournament's key is found by matching this card's info against the dictionary
			// values. If nothing matches, FirstOrDefault gives the key of a default pair.
			TournamentControl.getInstance().SelectedTournament = TournamentControl.getInstance().Tournaments.FirstOrDefault(t=> t.Value == tournamentCard.tournamentInfo).Key;
			// This uses the menuHandler field, which is only filled when the Handler property is
			// first read, as Start does.
			menuHandler.LoadScene(menuHandler.raceMenuSceneId);
		}
	}

	private void HandleLockedPopupOKClicked(BaseThreeStateButton button)
	{
		// Can no longer ignore slider movements
		cardContainer.slider.CanMove = true;
		// Re-selecting the current active item snaps the slider back into place after the popup
		// froze it.
		cardContainer.slider.SetActiveItem(cardContainer.slider.items.IndexOf(cardContainer.slider.activeItem));
	}

	private void HandleLockedPopupTuningClicked(BaseThreeStateButton button)
	{
		cardContainer.slider.CanMove = true;
		cardContainer.slider.SetActiveItem(cardContainer.slider.items.IndexOf(cardContainer.slider.activeItem));
		
		// Save where we are so we can come back.
		menuHandler.isTuning = true;
		// doneSceneId records this menu as the scene to return to when tuning is finished.
		menuHandler.doneSceneId = menuHandler.tournamentMenuSceneId;
		menuHandler.LoadScene(menuHandler.customizeMenuSceneId);
	}

	private void HandleBackButtonClicked(BaseThreeStateButton button)
	{
	}

	#endregion
}
