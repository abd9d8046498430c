/*
 * Wires the pause menu's buttons in Start and turns each click into a RaceController or
 * MenuHandler call, logging an analytics event for most of them. Pausing and continuing swap this
 * menu and the pause button between layers 0 and 8. The menu button appears on pause only when the
 * moreGames plugin is off.
 */
using UnityEngine;
using customDataTypes;

public class PauseController:MonoBehaviour
{
    public ThreeStateUVButton pauseButton;
	public TwoStateHideButton continueButton;
	public TwoStateHideButton restartButton;
	public TwoStateHideButton levelSelectedButton;
    public TwoStateHideButton moreGamesButton;
	public BaseThreeStateButton menuButton;
	public TwoStateHideButton skillsButton;

    public GameObject pauseButtonObject;

    void Start()
    {
        if (this.pauseButton!=null)
        {
            this.pauseButton.clicked += this.Pauseclicked;
        }

        if (this.continueButton != null)
        {
            this.continueButton.clicked += this.Continueclicked;
        }

        if (this.restartButton != null)
        {
            this.restartButton.clicked += this.Restartclicked;
        }

        if (this.levelSelectedButton != null)
        {
            this.levelSelectedButton.clicked += this.LevelSelectedclicked;
        }

		// With moreGames on, the more-games button is wired and the menu button stays hidden.
		// Otherwise the more-games button is hidden, and the menu button is wired but kept hidden
		// until Pauseclicked shows it.
		if(PluginManager.activePlugins.moreGames)
		{
			if (this.moreGamesButton != null)
			{
				this.moreGamesButton.clicked += this.MoreGamesClicked;
			}
			
			this.menuButton.gameObject.SetActive(false);
		}
		else
		{
			this.moreGamesButton.gameObject.SetActive(false);
			this.menuButton.gameObject.SetActive(false);
			this.menuButton.clicked += this.MenuButtonClicked;
		}

		if (this.skillsButton != null)
		{
			this.skillsButton.clicked += this.SkillsButtonClicked;
		}
    }
    
	private void MoreGamesClicked (BaseTwoStateButton button) 
	{
		Application.OpenURL(MenuHandler.androidMoreGamesURL);
	}
	
	
	/// <summary>
	/// Unloads the race and loads the main scene, and only then tells RaceController to exit.
	/// </summary>
	private void MenuButtonClicked(BaseThreeStateButton btn)
    {
		FlurryManager.LogEvent("pause_menu");
		MenuHandler handler = MenuHandler.GetInstance();
		handler.UnloadRace();
        handler.LoadScene(handler.mainSceneId);
        RaceController.getGlobalReference().exit();
    }
	private void LevelSelectedclicked(BaseTwoStateButton button)
    {
		// The tournament and race indexes go into the event as strings.
		System.Collections.Generic.Dictionary<string,string> custom = new System.Collections.Generic.Dictionary<string, string>();
		custom.Add("tournament", TournamentControl.getInstance().SelectedTournament.ToString());
		custom.Add("race", TournamentControl.getInstance().SelectedRace.ToString());
		FlurryManager.LogEvent("pause_lvl_select", custom);
		RaceController.getGlobalReference().levelSelectGame();
    }
	private void Restartclicked(BaseTwoStateButton button)
    {
		System.Collections.Generic.Dictionary<string,string> custom = new System.Collections.Generic.Dictionary<string, string>();
		custom.Add("tournament", TournamentControl.getInstance().SelectedTournament.ToString());
		// The restart event adds a combined key. For example, tournament 2 and race 5 give "2/5".
		custom.Add("tour/race", string.Format("{0}/{1}",TournamentControl.getInstance().SelectedTournament,TournamentControl.getInstance().SelectedRace));
		FlurryManager.LogEvent("pause_restart", custom);

		RaceController.getGlobalReference().restartGame();
    }
    private void Continueclicked(BaseTwoStateButton button)
    {
        // Reverses Pauseclicked: the pause button returns to layer 8, and this menu and its direct
        // children return to layer 0. Deeper descendants keep their layer.
        this.pauseButtonObject.layer = 8;
        RaceController.getGlobalReference().continueGame();
        this.gameObject.layer = 0;
        foreach (Transform child in this.transform)
        {
            child.gameObject.layer = 0;
        }
    }

    private void Pauseclicked(BaseThreeStateButton button)
    {
		System.Collections.Generic.Dictionary<string,string> custom = new System.Collections.Generic.Dictionary<string, string>();
		custom.Add("tournament", TournamentControl.getInstance().SelectedTournament.ToString());
		custom.Add("race", TournamentControl.getInstance().SelectedRace.ToString());
		FlurryManager.LogEvent("pause_menu", custom);
		
        // The loop below moves only direct children. Grandchildren keep whatever layer they had.
        this.pauseButtonObject.layer = 0;
        RaceController.getGlobalReference().pauseGame();
        this.gameObject.layer = 8;
        foreach (Transform child in this.transform)
        {
            child.gameObject.layer = 8;
        }
		
		if(!PluginManager.activePlugins.moreGames)
		{
			this.menuButton.gameObject.SetActive(true);
		}
    }
	/// <summary>
	/// Same teardown as MenuButtonClicked, but it loads the skill selection scene instead of the
	/// main scene.
	/// </summary>
	private void SkillsButtonClicked(BaseTwoStateButton button)
	{
		System.Collections.Generic.Dictionary<string,string> custom = new System.Collections.Generic.Dictionary<string, string>();
		custom.Add("tournament", TournamentControl.getInstance().SelectedTournament.ToString());
		custom.Add("race", TournamentControl.getInstance().SelectedRace.ToString());
		FlurryManager.LogEvent("pause_skills", custom);
		
		MenuHandler handler = MenuHandler.GetInstance();
		handler.UnloadRace();
        handler.LoadScene(handler.skillSelectionMenuSceneId);
        RaceController.getGlobalReference().exit();
    }

    private void Update()
    {
    }
}
