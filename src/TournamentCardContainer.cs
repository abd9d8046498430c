using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using AssemblyCSharp.DBObj;

using AssemblyCSharp.UVUtils;


// Handles Sliding and Locking/Unlocking of cards
public class TournamentCardContainer : MonoBehaviour
{
	#region Members

	// World space distance between card pairs
	public float horizontalPadding;

	// Prefab containing the tournament card information
	public GameObject tournamentCardPrefab;

	// Handles all card slider logic
	public HighlightingSlider slider;

	public ActivePageTracker trackerBar;

	// Currently clicked button
	public BaseThreeStateButton activeButton;

	private static TournamentCardContainer instance;

	public AtlasImagePosition[] tournamentCards;

	// Container for the card instances
	private List<TournamentCard> cards = new List<TournamentCard>();

	[System.Serializable]
	public class BannerLayout
	{
		public Vector3 iPhoneCardContainerScale;
		public float iPhoneCardContainerY;
		public float particleSize;
		[System.NonSerialized]
		public Vector3 initCardContainerScale;
		[System.NonSerialized]
		public Vector3 initContainerPos;
		[System.NonSerialized]
		public float initSliderMax;

		public float initParticleSize;
	};
	public BannerLayout bannerLayout = new BannerLayout();

	#endregion

	#region Properties

	public TournamentControl tournamentControl
	{
		get { return TournamentControl.getInstance();}
	}

	public static TournamentCardContainer Instance
	{
		get { return TournamentCardContainer.instance; }
	}

	#endregion

	#region Events

	public delegate void TournamentCardClickedHandler(TournamentCard t);

	public event TournamentCardClickedHandler cardClicked;

	#endregion

	#region Methods

	void Awake()
	{
		if (TournamentCardContainer.instance == null)
		{
			TournamentCardContainer.instance = this;
		}

		bannerLayout.initCardContainerScale = transform.localScale;
		bannerLayout.initContainerPos = transform.localPosition;
		// These fields are NonSerialized, so the values captured here are never saved with the
		// scene and are rebuilt on every Awake.
		bannerLayout.initSliderMax = slider.maximumPosition.y;
	}

	public void Init()
	{
		RacesDB.getInstance().SyncTournaments();
		slider.activeChanged += OnActiveChanged;
		InitCards();
	}

	public void Activate()
	{
		trackerBar.Activate();
	
		foreach(TournamentCard card in cards)
		{
			card.Initialize(card.tournamentInfo);
			
			if (activeButton != null)
			{
				OnActiveChanged(activeButton.gameObject);
			}
		}
	}

	public void Reset()
	{

		// Delete all tournament cards and clear the slider
		foreach (Transform child in transform.Cast<Transform>().ToList())
			Object.DestroyImmediate(child.gameObject);
		cards.Clear();
		slider.Items.Clear();
		slider.activeItem = null;
	}

	void InitLayout()
	{
		// Move the active card to the center of all the other cards
		slider.MoveActiveToCenter();
	}

	void InitCards()
	{
		TournamentControl tournamentControl = TournamentControl.getInstance();

		// With no tournaments, no cards, trackers or slider items are created and no item is made
		// active.
		if(tournamentControl.Tournaments.Count <= 0)
			return;

		Vector3 refPosition = transform.position;

		int count = 0;
		foreach (TournamentInfo info in tournamentControl.Tournaments.Values)
		{
			// Instantiate the card
			TournamentCard card = (Instantiate(tournamentCardPrefab) as GameObject).GetComponent<TournamentCard>();
			card.transform.parent = transform;
			// Each card sits horizontalPadding to the right of the previous one, and the first
			// sits that far right of the container. With container x = 0 and padding 2, cards land
			// at 2, 4, 6 and so on.
			card.transform.position = new Vector3(refPosition.x + horizontalPadding, transform.position.y, transform.position.z);
			refPosition = card.transform.position;

			// Set the card's name
			card.name = string.Format("Card_{0}", info.Name);

			// Subscribe to the card's pressed event
			card.Button.clicked += OnCardClicked;

			// Set the card's images
			card.Button.normalImage = tournamentCards[count];
			card.Button.clickedImage = tournamentCards[count];
			card.Button.disabledImage = tournamentCards[count];
			card.Button.Refresh();
			count++;

			// Start the card instance
			card.Initialize(info);

			cards.Add(card);

			// Add the page tracker
			trackerBar.AddTracker();

			// Add the card to the slider
			slider.Items.Add(card.gameObject);
		}

		// Saved progress wins when it is positive. Otherwise the selected tournament is used. Both
		// are treated as 1-based: a value of 3 activates slider item 2.
		int tournamentIndex = (PlayerProgressDB.Load() > 0) ? PlayerProgressDB.Load() : tournamentControl.SelectedTournament;
		
		slider.SetActiveItem(tournamentIndex - 1);
	}

	private void OnActiveChanged(GameObject activeObject)
	{
		// Activate the new tracker
		TournamentCard card = activeObject.GetComponent<TournamentCard>();
		
		activeButton = activeObject.GetComponent<BaseThreeStateButton>();
		activeButton.clickable = true;

		// cards, slider.Items and the trackers are all filled in the same loop, so a card's list
		// index is also its tracker index.
		int cardIndex = cards.IndexOf(card);
		trackerBar.SetTrackerActive(cardIndex, true);
	}

	private void OnCardClicked(BaseThreeStateButton button)
	{
		activeButton = button;

		OnActiveChanged(button.gameObject);
		
		if (cardClicked != null)
		{
			cardClicked(button.GetComponent<TournamentCard>());
		}
	}

	#endregion
}
