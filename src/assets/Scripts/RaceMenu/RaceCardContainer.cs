using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;

/// <summary>
/// Builds one RaceCard per race of the selected tournament, lays them out with TableLayout and
/// sizes the scroll slider. Instance points to the container that woke most recently.
/// </summary>
[RequireComponent(typeof(TableLayout))]
public class RaceCardContainer : MonoBehaviour {
    #region Serialized Fields
    public RaceCardAnimationAttribs animationAttribs = new RaceCardAnimationAttribs();
    public float cardRowHeight = 1.5f;
    
    public TournamentInfo tournament;

    public RaceCard raceCardPrefab;
    public DraggableSlider slider;
    public TableLayout table;
    /// <summary>
    /// Cars get spawned to this location BEFORE positioned in their place.
    /// </summary>
    public Transform raceCardSpawnPosition;
    public RaceCardImagePosition[] cardUVsOfTournament;
    public Material raceCardAtlas;
    public BannerLayout bannerLayout;
    #endregion
    #region Private Members
    private List<RaceCard> cards = new List<RaceCard>();
    private bool exiting;
    private Texture bossImage;
    #endregion
    #region Public Fields
    public static bool doInitMeshBuilder = true;
    private bool updateLevelLabel = false;
    /// <summary>
    /// Found after initial refresh of all labels only just once
    /// </summary>
    public static GameObject levelFontMeshBuilder;
    #endregion
    //
    // Public properties
    //

    private static RaceCardContainer instance;

    public static RaceCardContainer Instance
    {
        get { return RaceCardContainer.instance; }
    }
    public Vector3 tweenScale;
    public float scaleAnimationTime;

    private void Awake(){
        instance = this;

    }
    void Update()
    {
        // Labels are built only after the table has finished refreshing, because InitLevelLabel
        // reads the first card's mesh builder.
        if (this.updateLevelLabel && !this.table.isRefreshing)
        {
            this.InitLevelLabel();
        }
    }

	public void Init(){
        this.tournament = TournamentControl.getInstance().Tournaments[
            TournamentControl.getInstance().SelectedTournament
        ];
        this.InitCards();
        // Prepare the slider min max values
        // to match the expanded positions later.
        bannerLayout.initSliderMax = slider.maximumPosition.y;
        bannerLayout.initSliderMin = slider.minimumPosition.y;
        this.exiting = false;
	}
    /// <summary>
    /// Removes everything Init built: the shared level font mesh builder, every child card and the
    /// table. Children are copied to a list first, because DestroyImmediate removes them from the
    /// transform during the loop.
    /// </summary>
    public void Reset()
    {
        if (RaceCardContainer.levelFontMeshBuilder != null)
        {
            TFontRepository.getInstance().DeleteMeshBuilders(RaceCardContainer.levelFontMeshBuilder.name);
        }
        RaceCardContainer.levelFontMeshBuilder = null;
        RaceCardContainer.doInitMeshBuilder = true;
        foreach (Transform card in this.transform.Cast<Transform>().ToList())
        {
            DestroyImmediate(card.gameObject);
        }
        this.cards.Clear();
        this.table.Reset();
    }
	/// <summary>
	/// Inits the race cards.
	/// </summary>
	private void InitCards(){
		var tournament = this.tournament;
		// Without races no cards are built, and the table and slider are left as they were.
		if (tournament.Races.Count <= 0) {
			Debug.LogError(string.Format(@"There are no races in this Tournament '{0}'.", tournament.Name));
			return;
		}

        // We need the races list of the selected tournament
        // from DB to properly set isCompleted states on race cards.
        
        // On the first race card it is always we need to set isUnlocked to true.
        bool isUnlocked = true;

        // We need the star count from database for instantiating
        // the star holder objects on each race card
        TournamentInfo DBTournament = null;
        // There are two sources for star count that shouldn't be a problem.
        if (!MenuPlayer.getMenuPlayerInstance().getPlayerScoreFromReference)
        {
            DBTournament = RacesDB.getInstance().load()[TournamentControl.getInstance().SelectedTournament];
        }

        table.Clear();
        // i is the 1-based race number, and saved races are looked up by i, so their keys must run
        // 1..n in the same order.
        for (int i = 1; i < tournament.Races.Values.Count + 1; i++)
        {
			var race = Enumerable.ElementAt(tournament.Races, i-1);
            // Check if this is a boss race
            bool isBossRace = false;
            // The first AI player decides the boss flag; later AI players are not checked.
            foreach (var playerInfo in race.Value.Players)
            {
                if (playerInfo.Value.ControlledBy == ControlSource.AI)
                {
                    isBossRace = playerInfo.Value.AiInfo.IsBoss;
                    break;
                }
            }

			var card = Instantiate(raceCardPrefab) as RaceCard;
			card.name = string.Format("RaceCard_{0}", race.Key);
            card.transform.parent = this.transform;

            // We should check if the lock state of the card is valid
            RaceInfo nextRaceInfo = null;
            // isUnlocked carries the previous race's completion, and the card also opens if the
            // saved next race is completed. The first card is always open.
            if (DBTournament != null)
                DBTournament.Races.TryGetValue(i + 1, out nextRaceInfo);
            bool isNextRaceCompleted = (nextRaceInfo != null) ? nextRaceInfo.IsCompleted : false;
            
            isUnlocked = isUnlocked ? true : isNextRaceCompleted;

            // unlockAllLevels overrides every lock.
            if (MenuPlayer.getMenuPlayerInstance().unlockAllLevels)
            {
                isUnlocked = true;
            }
            card.Locked = !isUnlocked;

            // Set the level number field for levelNumbeing later
            card.levelNumber = race.Key;

			var ts = card.GetComponent<ThreeStateUVButton>();
			ts.clicked += this.OnRaceCardClicked;

            table.tableItems.Add(card.transform);

            // We need the DB race info of the best score for presenting the star count
            if (MenuPlayer.getMenuPlayerInstance().getPlayerScoreFromReference)
            {
                card.starCount = race.Value.StarsAquired;
                isUnlocked = race.Value.IsCompleted;
            }
            else
            {

                RaceInfo DBRace = null;
                DBTournament.Races.TryGetValue(i, out DBRace);

                if (DBRace != null)
                {
                    card.starCount = DBRace.StarsAquired;
                    isUnlocked = DBRace.IsCompleted;
                }
                else
                {
                    // A race missing from the save shows no stars and locks the next card.
                    card.starCount = 0;
                    isUnlocked = false;
                }

            }

			// Set card UVs
            int tournamentArrayNum = TournamentControl.getInstance().SelectedTournament-1;
            if (isBossRace)
            {
                ts.normalImage = cardUVsOfTournament[tournamentArrayNum].bossOpen;
                ts.clickedImage = cardUVsOfTournament[tournamentArrayNum].bossOpen;
                ts.disabledImage = cardUVsOfTournament[tournamentArrayNum].bossLocked;
            }
            else
            {
                ts.normalImage = cardUVsOfTournament[tournamentArrayNum].open;
                ts.clickedImage = cardUVsOfTournament[tournamentArrayNum].open;
                ts.disabledImage = cardUVsOfTournament[tournamentArrayNum].locked;
            }
            card.Initialize(race.Value);
			this.cards.Add(card);
		}
        // The cards must exist before the current one is picked and the slider is sized. The table
        // refresh must start before updateLevelLabel lets Update wait on it.
        TrySelectCurrentCard();
        slider.Reset();
        this.SetSliderSize();
        slider.HandlePositionMarkers();
        table.Refresh();
        this.updateLevelLabel = true;
        
	}
    /// <summary>
    /// Inits the levelnumbers by writing the values to the first
    /// label then switching the meshbuilder back to any other. update()
    /// function detects the end of the refresh, and calls this.
    /// </summary>
    private void InitLevelLabel()
    {
        // All labels are redrawn at once. The first card's mesh builder then becomes the shared
        // static one that Reset deletes.
        foreach (var card in this.cards)
        {
            card.levelLabel.forceRedrawImmediate();
        }
        
        // Since the mesh builder of first card is created
        // it is the only one that shoud have default settings.
        // Assign that to the only instance aka the static instance.
        RaceCardContainer.levelFontMeshBuilder = this.cards.First().levelLabel.getMeshBuilderObject();

        // Should prepare pretty early
        // so it can be expanded later BEFORE screen fade
        if (RaceCardContainer.levelFontMeshBuilder != null)
        {
            // Parented to the container so it moves with the cards, then faded from alpha 0 to 1
            // over levelLabelFadeTime.
            RaceCardContainer.levelFontMeshBuilder.transform.parent = this.transform;
            var fadeColor = new Color(0.5f, 0.5f, 0.5f, 0);
            RaceCardContainer.levelFontMeshBuilder.renderer.material.SetColor("_Color", fadeColor);

            iTween.FadeTo(RaceCardContainer.levelFontMeshBuilder, iTween.Hash(
                "NamedColorValue", "_Color",
                "a", 1f,
                "time", this.animationAttribs.levelLabelFadeTime,
                "amount", 1));
        }

        this.updateLevelLabel = false;
    }

    private void SetSliderSize()
    {
        var columns = this.GetComponent<TableLayout>().columns;
        // Rows round up: 7 cards in 3 columns give 3 rows. Only rows past the second extend the
        // slider, so 3 rows add one cardRowHeight, 1.5 by default.
        var rows = (this.cards.Count + columns - 1) / columns;
        // The initial positions are for two row cards;
        // Extend with one card region height when more than two rows are present.
        for (int i = 0; i < rows; i++)
        {
            // Do not set the first two because they aren't scrolled
            if (i < 2)
                continue;

            this.slider.GetComponent<DraggableSlider>().maximumPosition.y += this.cardRowHeight;
        }
    }
    private void OnRaceCardClicked(BaseThreeStateButton button)
    {
        // Avoid player touching another card when one is already pressed
        if (this.exiting)
            return;

        var clickedCard = button.gameObject.GetComponent<RaceCard>();
        if (clickedCard.Locked) {
			return;
		}
        ScreenFader.FadeTo(1, 3);
        
        // The race key is found by comparing RaceInfo references; if none matches, the key is 0.
        TournamentControl.getInstance().SelectedRace = Enumerable.FirstOrDefault(tournament.Races,
			r => r.Value == clickedCard.raceInfo).Key;
        MenuHandler.GetInstance().LoadRace();
        
        // exiting stays set until Init runs again, so any further click is ignored.
        this.exiting = true;
	}

    private void TrySelectCurrentCard()
    {
        // The last unlocked card is the current one; if all cards are locked, none glows.
        var currentCard = this.cards.Where(c => !c.Locked).LastOrDefault();
        
        if (currentCard != null)
        {
            currentCard.IsCurrent = true;
        }
    }

    /// <summary>
    /// With the defaults, min and max rotation are both 15, so every card punches by exactly 15
    /// degrees.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// Contains key values for fancy effects on RaceCard containers.
    /// </summary>
    public class RaceCardAnimationAttribs
    {
        /// <summary>
        /// The time required for font to fully fade in.
        /// Consider that fading in effect BEFORE the star holders spawn.
        /// </summary>
        public float levelLabelFadeTime = 0.5f;

        /// <summary>
        /// Move time to expected spawn location of card the initial spawn location.
        /// </summary>
        public float raceCardMoveTime = 2;

        /// <summary>
        /// Provide a value for psuedo-random rotation during card movement.
        /// </summary>
        public int  raceCardRotationRndMin = 15,
                    raceCardRotationRndMax = 15;

        /// <summary>
        /// Provide a value for psuedo-random time for card-rotation return.
        /// </summary>
        public float raceCardPunchTimeRndMin = 1.5f,
                     raceCardPunchTimeRndMax = 2.5f;

        /// <summary>
        /// Uses a transition effect on the star holders. The delay is defined here.
        /// </summary>
        public float raceCardPunchDelay = 0.4f;
    }
    [System.Serializable]
    public class RaceCardImagePosition
    {
        public UVUtils.AtlasImagePosition open;
        public UVUtils.AtlasImagePosition locked;
        public UVUtils.AtlasImagePosition bossOpen;
        public UVUtils.AtlasImagePosition bossLocked;
    }
    /// <summary>
    /// initSliderMin and initSliderMax are captured from the slider in Init and are not serialized.
    /// </summary>
    [System.Serializable]
    /// <summary>
    /// Re-assigns the max and min values to slider when necessary.
    /// </summary>
    public class BannerLayout
    {
        #region Layout settings 

        /// <summary>
        /// Max-min values for the Draggable slider
        /// that move the content.
        /// </summary>
        [NonSerialized]
        public float initSliderMax, initSliderMin;
        public float bannerSliderMax, bannerSliderMin;
        public float bannerSlider4RowsMax;
        #endregion
    }
}
