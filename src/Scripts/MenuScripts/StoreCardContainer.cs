/*
 * Runs a three-card store carousel whose slider holds the skills, customize and coin cards;
 * clicking a card loads its menu scene through MenuHandler. Init must be called once after Awake
 * to hook the slider and button events and fill the slider, since each call adds the handlers and
 * cards again. The slider's movement event sets a shared clickable flag, so card clicks are
 * ignored while the slider is moving. Activate only passes on to the page tracker.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoreCardContainer : MonoBehaviour
{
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
    }

    public BannerLayout bannerLayout = new BannerLayout();
    public float horizontalPadding = 0.0f;
    
    public TournamentControl tournamentControl
    {
        get { return TournamentControl.getInstance(); }
    }

    public BaseThreeStateButton coinButton;
    public BaseThreeStateButton customizeButton;
    public BaseThreeStateButton skillsButton;

    public HighlightingSlider slider;
    public ActivePageTracker trackerBar;
    public ParticleEmitter[] particles;

    public BaseThreeStateButton activeButton;

    private bool areCardsClickable = true;


    void Awake()
    {
        // Stores the starting scale, position and slider maximum Y in the NonSerialized layout
        // fields, which get their values only here.
        this.bannerLayout.initCardContainerScale = this.transform.localScale;
        this.bannerLayout.initContainerPos = this.transform.localPosition;
        this.bannerLayout.initSliderMax = this.slider.maximumPosition.y;
    }

    public void Init()
    {
        slider.activeChanged += OnActiveChanged;
        slider.movementChanged += SliderMovementChanged;

        coinButton.clicked += OnCoinButtonClicked;
        customizeButton.clicked += OnCustomizeButtonClicked;
        skillsButton.clicked += OnSkillsButtonClicked;

        this.InitCards();
    }

    public void Activate()
    {
        trackerBar.Activate();
    }

    void InitCards()
    {
        slider.Items.AddRange(new List<GameObject>
        {
            this.skillsButton.gameObject,
            this.customizeButton.gameObject,
            this.coinButton.gameObject,
        });
        // Index 1 is the customize card in the list order above, so it starts as the active card.
        slider.SetActiveItem(1);
    }

    void OnActiveChanged(GameObject activeObject)
    {
        activeButton = activeObject.GetComponent<BaseThreeStateButton>();

        // The tracker page index follows slider item order: 0 skills, 1 customize, 2 coin.
        trackerBar.SetTrackerActive(slider.Items.IndexOf(activeObject), true);
    }

    void OnCoinButtonClicked(BaseThreeStateButton btn)
    {
        if (areCardsClickable)
            MenuHandler.GetInstance().LoadScene(MenuHandler.GetInstance().coinStoreMenuSceneId);
    }

    void OnCustomizeButtonClicked(BaseThreeStateButton btn)
    {
        if (areCardsClickable)
        {
            // Both handler fields are set before LoadScene; doneSceneId points back to the main
            // scene.
            MenuHandler.GetInstance().isTuning = true;
            MenuHandler.GetInstance().doneSceneId = MenuHandler.GetInstance().mainSceneId;
            MenuHandler.GetInstance().LoadScene(MenuHandler.GetInstance().customizeMenuSceneId);
        }
    }
    
    void OnSkillsButtonClicked(BaseThreeStateButton btn)
    {
        if (areCardsClickable)
            MenuHandler.GetInstance().LoadScene(MenuHandler.GetInstance().skillSelectionMenuSceneId);
    }
    
    void SliderMovementChanged(bool isMoving)
    {
        // Cards accept clicks only while the slider reports that it is not moving.
        this.areCardsClickable = !isMoving;
    }
}
