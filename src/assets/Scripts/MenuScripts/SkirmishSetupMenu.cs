/*
 * Runs the single-player setup screen. Start registers the screen and its camera with MenuHandler,
 * leaves the camera disabled and hooks up the back and start buttons. Initialize loads the current
 * snail and fills the skill shelves, the selected skills and the map buttons. The start button
 * either preloads the race and result scenes after a skill-count check, or, for map 0, preloads
 * the tutorial and character sheet scenes. The skill check also copies the chosen skills into
 * MenuSkirmishRaceSetup and reads the difficulty.
 */
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using System;
using UnityEngine;

public class SkirmishSetupMenu : MonoBehaviour
{
    public BaseThreeStateButton backButton;
    public ButtonBehaviour startButton;
    public Camera skirmishSetupCamera;
    public SkillShelves shelves;
    public GameObject scrollBar;
    public SelectedSkills selectedSkills;
    public TextBoxBehaviour header;
    public int numberOfSkillsRequiredToProceed = 3;

    MenuHandler menuHandler;

    void Start()
    {
        menuHandler = GameObject.Find("MenuHandler").GetComponent<MenuHandler>();
        menuHandler.skirmishSetupCamera = this.skirmishSetupCamera;
        menuHandler.skirmishSetupMenu = this;

        menuHandler.CheckInScene(menuHandler.skirmishSetupSceneId, gameObject);

        this.skirmishSetupCamera.enabled = false;
        backButton.clicked += new BaseThreeStateButton.Clicked(backButtonClicked);
        startButton.clicked += new ButtonBehaviour.Clicked(startButtonClicked);

    }

    public void Initialize()
    {
        /* Load player's stuff */
        Snails currentSnail = MenuPlayer.getMenuPlayerInstance().CurrentSnail;
        // LoadMeFull runs by snail name before the shelves read the snail's skills.
        currentSnail.LoadMeFull(currentSnail.Name);

        shelves.showSkills(currentSnail);
        shelves.fillMyObjects();
        if (this.scrollBar != null)
        {
            // The scroll bar appears only when the snail has more than nine skills: ten show it,
            // nine hide it.
            if (currentSnail.SnailSkills.Count > 9)
            {
                this.scrollBar.SetActiveRecursively(true);
            }
            else
            {
                this.scrollBar.SetActiveRecursively(false);
            }
        }

        if (this.header != null)
        {
            this.header.Text = "Single Player";
            this.header.MaterialRenderQueue = 4001;
            this.header.refreshOnce = true;
        }

        this.selectedSkills.Initialize();
        // Rebuilds the map buttons each time the screen is initialized; the lookup needs
        // MenuSkirmishRaceSetup to have run Start, so that its stored name is set.
        MenuSkirmishRaceSetup.getMenuSkirmishRaceSetupInstance().CreateMapButtons();
    }

    void backButtonClicked(BaseThreeStateButton b)
    {
        this.menuHandler.LoadScene(this.menuHandler.characterSheetSceneId);
    }

    void startButtonClicked(ButtonBehaviour b)
    {
        MenuSkirmishRaceSetup raceSetup = MenuSkirmishRaceSetup.getMenuSkirmishRaceSetupInstance();
        
        // Map 0 is the tutorial and skips the skill check.
        if (raceSetup.MapID != 0)
        {
            if (!this.validteSkillCount())
            {
                return;
            }
            // Preloads the race and result scenes with MenuHandler.startGame as the success
            // callback, and unloads the menu scenes right after the preload is requested.
            LoadScreenBehaviour loader = this.menuHandler.PreloadScenes(new int[2] { menuHandler.protoLevelSceneId, menuHandler.resultScreenSceneId }, 0, true);
            loader.GetProgressFunction = new LoadScreenBehaviour.GetProgress(this.menuHandler.GetProgress);
            loader.LoadSuccessFunction = new LoadScreenBehaviour.LoadSuccess(this.menuHandler.startGame);
            this.menuHandler.UnloadScenes(this.menuHandler.menuScenes);
        }
        else
        {
            // The tutorial path unloads no menu scenes and preloads the tutorial and character
            // sheet scenes, with startTutorial as the success callback.
            InitGameTutorial.raceStartMode = RaceStartMode.FROM_MENU;
            LoadScreenBehaviour loader = this.menuHandler.PreloadScenes(new int[2] { this.menuHandler.tutorialSceneId, this.menuHandler.characterSheetSceneId}, 0, true);
            loader.GetProgressFunction = new LoadScreenBehaviour.GetProgress(this.menuHandler.GetProgress);
            loader.LoadSuccessFunction = new LoadScreenBehaviour.LoadSuccess(this.menuHandler.startTutorial);
        }

    }

    private bool validteSkillCount()
    {
        // Requires at least numberOfSkillsRequiredToProceed selected skills (3 by default); with
        // fewer, it only prints a message and the start is blocked.
        if (this.numberOfSkillsRequiredToProceed > this.selectedSkills.NumberOfSkillsSelected)
        {
            print(string.Format("Unable to prceed. {0} skills selected but {1} is required", this.selectedSkills.NumberOfSkillsSelected, this.numberOfSkillsRequiredToProceed));
            return false;
        }

        MenuSkirmishRaceSetup raceSetup = MenuSkirmishRaceSetup.getMenuSkirmishRaceSetupInstance();
        // The race setup gets the skills only after the count passes. Refresh then reads the
        // difficulty and throws if no index 0 to 2 is selected, in which case the start mode below
        // is not set.
        raceSetup.SelectedSkills = this.selectedSkills.SelectedSkillsList;
        raceSetup.Refresh();
        InitGame2.raceStartMode = RaceStartMode.FROM_MENU;

        return true;
    }
}
