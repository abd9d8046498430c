/*
 * Drives a menu footer bar that shows the coin balance and a count of new skills, and turns taps
 * on its skill, coin and tuning buttons into scene loads through MenuHandler. Start caches the
 * GUIAnchor components and wires click handlers for the buttons whose flags are set, while
 * OnEnable subscribes to CoinsDB so the coin label follows balance changes. Refresh applies the
 * flags to button visibility and fills both labels from CoinsDB and NewSkillsDB. SetAnchors
 * retargets the anchors to a camera and lays them out again, and Deactivate removes the labels'
 * generated meshes before hiding the footer.
 */
using AssemblyCSharp.DBObj;
using UnityEngine;

public class Footer : MonoBehaviour
{
    #region Data Objects

    public GameObject newSkillIcon;
    public TLabel newSkillLabel;

    public BaseThreeStateButton skillButton;
    public ParticleEmitter newSkillParticle;
    public ParticleEmitter skillButtonGlowParticle;

    public TLabel coinsLabel;
    public BaseThreeStateButton coinsButton;

    public BaseThreeStateButton tuningButton;

    private GUIAnchor skillsBtnAnchor;
    private GUIAnchor footerAnchor;
    private GUIAnchor tuningAnchor;

    /// <summary>
    /// Per-scene switches: Start only wires click handlers for enabled buttons, and Refresh shows
    /// or hides the skill and tuning buttons to match, while it only ever shows the coin button,
    /// never hides it.
    /// </summary>
    public bool isSkillActive = true;
    public bool isTuningActive = true;
    public bool isCoinsActive = true;
    public bool isShellsActive = true;

    #endregion

    #region Properties

    /// <summary>
    /// Loads NewSkillsDB on every read, so SetSkills reads the store twice when new skills exist.
    /// </summary>
    private static int NewSkillCount
    {
        get { return NewSkillsDB.Load().Count; }

    }

    #endregion

    #region MonoBehaviour

    // Use this for initialization
    void Start()
    {
        // SetAnchors uses these cached anchors, so it must not run before Start.
        skillsBtnAnchor = skillButton.GetComponent<GUIAnchor>();
        footerAnchor = gameObject.GetComponent<GUIAnchor>();
        tuningAnchor = tuningButton.GetComponent<GUIAnchor>();

        if (isSkillActive)
        {
            skillButton.clicked += new BaseThreeStateButton.Clicked(OnSkillButtonClicked);
        }

        // Without the in-app purchasing plugin the coin button gets no handler, and Refresh also
        // marks it unclickable.
        if (isCoinsActive && PluginManager.activePlugins.inAppPurchasing)
        {
            coinsButton.clicked += new BaseThreeStateButton.Clicked(OnCoinsButtonClicked);
        }

        if (isTuningActive)
        {
            // Removing before adding leaves a single handler even if this one was already
            // attached.
            tuningButton.clicked -= new BaseThreeStateButton.Clicked(OnGarageButtonClicked);
            tuningButton.clicked += new BaseThreeStateButton.Clicked(OnGarageButtonClicked);
        }
    }

    private void OnDisable()
    {
        //Unsubscribe from CoinChanged event
        if (PluginManager.activePlugins.inAppPurchasing)
        {
            CoinsDB.getInstance().OnCoinChanged -= HandleCoinsDBOnCoinChanged;
        }
    }

    private void OnEnable()
    {
        //Suscribe to the CoinChanged event of the DB
        CoinsDB.getInstance().OnCoinChanged += HandleCoinsDBOnCoinChanged;
    }

    private void HandleCoinsDBOnCoinChanged(int newCoinAmount)
    {
        coinsLabel.Text = newCoinAmount.ToString();
    }

    #endregion

    #region Methods

    public void Refresh()
    {
        if (isCoinsActive)
        {
            coinsButton.gameObject.SetActiveRecursively(true);
            SetCoins();
            if (!PluginManager.activePlugins.inAppPurchasing)
            {
                coinsButton.clickable = false;
            }
        }
        if (isSkillActive)
        {
            skillButton.gameObject.SetActiveRecursively(true);
            SetSkills();
        }
        else
        {
            skillButton.gameObject.SetActiveRecursively(false);
        }
        if (isTuningActive)
        {
            tuningButton.gameObject.SetActiveRecursively(true);
        }
        else
        {
            tuningButton.gameObject.SetActiveRecursively(false);
        }
    }

    public void Activate()
    {
        gameObject.SetActiveRecursively(true);
    }

    /// <summary>
    /// Destroys each label's generated mesh object when one exists, then hides the footer and all
    /// its children.
    /// </summary>
    public void Deactivate()
    {
        GameObject coinsObject = coinsLabel.getMeshBuilderObject();
        if (coinsObject != null)
        {
            Destroy(coinsObject);
        }
        GameObject skillsObject = newSkillLabel.getMeshBuilderObject();
        if (skillsObject != null)
        {
            Destroy(skillsObject);
        }
        gameObject.SetActiveRecursively(false);
    }

    void SetCoins()
    {
        int coins = CoinsDB.getInstance().load();
        coinsLabel.Text = coins.ToString();
    }

    void SetSkills()
    {
        // One flag drives the icon, the label and both particle emitters; a count of 3 shows all
        // four and sets the label to "3", while 0 hides them and leaves the old label text in
        // place.
        bool isNewSkillPresent = NewSkillCount > 0;
        newSkillIcon.renderer.enabled = isNewSkillPresent;
        newSkillLabel.Active = isNewSkillPresent;
        newSkillParticle.emit =  isNewSkillPresent;
        skillButtonGlowParticle.emit = isNewSkillPresent;

        if (isNewSkillPresent)
        {
            newSkillLabel.Text = NewSkillCount.ToString();
        }
    }

    public void SetAnchors(Camera anchorCamera)
    {
        footerAnchor.targetCamera = anchorCamera;
        skillsBtnAnchor.targetCamera = anchorCamera;
        tuningAnchor.targetCamera = anchorCamera;
        newSkillLabel.forceRedraw();
        coinsLabel.forceRedraw();
        // Labels are redrawn before the anchors reposition against the new camera.
        footerAnchor.Reposition(true);
        skillsBtnAnchor.Reposition(true);
        tuningAnchor.Reposition(true);
    }

    private void OnSkillButtonClicked(BaseThreeStateButton button)
    {
        MenuHandler.GetInstance().LoadScene(MenuHandler.GetInstance().skillSelectionMenuSceneId);
    }

    private void OnCoinsButtonClicked(BaseThreeStateButton button)
    {
        MenuHandler menuMan = MenuHandler.GetInstance();
        menuMan.LoadScene(menuMan.coinStoreMenuSceneId);
    }

    private void OnGarageButtonClicked(BaseThreeStateButton button)
    {
        MenuHandler menuMan = MenuHandler.GetInstance();
        // Both MenuHandler fields are set before LoadScene so they are already in place when the
        // customize scene loads.
        menuMan.doneSceneId = menuMan.mainSceneId;
        menuMan.isTuning = true;
        menuMan.LoadScene(menuMan.customizeMenuSceneId);
    }

    public enum ShellDisplayMode
    {
        None,
        Total,
        CurrentTourScoreOutOfMax,
    }

    #endregion
}
