/*
 * Runs the in-race tutorials as a per-frame state machine keyed by currentTutorailID. Initialize
 * loads or creates the stored race record. For tournament 1 it picks state 1 (skill tutorial) on
 * race 1 or state 2 (shake tutorial) on race 2, but only while that race's tutorial is not
 * completed. Update dispatches on the state each frame. State 1 pauses the race and waits for a
 * bomb tap; nextClicked, destroyFakeBomb, sprintTutorial, skill2Clicked and sprintTutorialEnd then
 * move it through 5, 3 and 4 to -1. Each step is guarded by a one-shot flag, and handlers are
 * removed before being added so a repeated step cannot attach one twice.
 */
using UnityEngine;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Game;
using AssemblyCSharp;

public class TutorailHandler : MonoBehaviour {

    /// <summary>The codes of the skills the tutorial points at (Ooze is ChewingGum, Shield is StoneSkin).</summary>
    private enum SkillCode { OozeSkill = 10, BombSkill = 11, ShieldSkill = 12, SprintSkill = 24 }

    private RaceController raceHandler;
    private TournamentInfo tutorialDB;
    /// <summary>
    /// Starts at 0, which falls to Update's default case, so nothing runs until Initialize sets 1
    /// or 2.
    /// </summary>
    private int currentTutorailID;

    /// <summary>
    /// One-shot flags for the skill tutorial. Each flag is cleared after its step runs, so a step
    /// driven from Update happens once. The two that start false are raised later, by skillClicked
    /// and by the freeze countdown.
    /// </summary>
    private bool doItOnceSkillPause = true;
    private bool doItOnceSkillBeforePause = true;
    private bool doItOnceSkillPulzeBomb = true;
    private bool doItOnceSkillToGo;
    private bool doItOnceNextToGo;

    Vector2[] skillTutorialmainText1 = { new Vector2( 0f , 0.75f ), new Vector2( 0.5f , 0.75f ), new Vector2( 0f , 1f ) , new Vector2( 0.5f , 1f )};
    Vector2[] skillTutorialmainText2 = { new Vector2( 0f , 0.5f ), new Vector2( 0.5f , 0.5f ), new Vector2( 0f ,0.75f ) ,new Vector2( 0.5f , 0.75f )};

    /// <summary>
    /// Countdowns in seconds, reduced by Time.deltaTime on the frames where their step is active.
    /// </summary>
    private float timeSkillToPulzeBomb = 2f;
    private float timeSkillToGo = 4f;
    private float timeToFreeze = 2f;
    private float timeToDestroyFakeBomb = 1f;	
	private GameObject goTutorialBomb;
    private GameObject goTutorialBombPrefab;
    private GameObject goTutorialGeneralTrap;
	private GameObject goTutorialSprint;
    bool circleTheBomb = true;

    /// <summary>
    /// One-shot flags for the shake tutorial. doItOnceShakeDefense is cleared by OnDefense; the
    /// others are cleared in shakeTutorial.
    /// </summary>
    private bool doItOnceShakePause = true;
    private bool doItOnceShakeDefense = true;
    private bool doItOnceShakeGO = true;
    private bool doItOnceShakePauseSearch = true;
    private bool doItOnceShakePauseSearchEnd = true;

    Vector2[] shakeTutorialmainText1 = { new Vector2( 0f , 0.25f ), new Vector2( 0.5f , 0.25f ), new Vector2( 0f , 0.5f ) , new Vector2( 0.5f , 0.5f )};
    Vector2[] shakeTutorialmainText2 = { new Vector2( 0f , 0f ), new Vector2( 0.5f , 0f ), new Vector2( 0f , 0.25f ) ,new Vector2( 0.5f , 0.25f )};

	bool initializeSprintTutorial = true;
	/// <summary>
	/// Seconds the sprint active-skill indicator keeps pulsing in state 4 before the tutorial ends.
	/// </summary>
	private float snailCircleTime = 5f;

	Vector2[] nextUV = {	
		new Vector2( 0.5f , 0.93555f ), 
		new Vector2( 0.6416f , 0.93555f ), 
		new Vector2( 0.5f , 1.0000f ) , 
		new Vector2( 0.6416f , 1.0000f ) };	
    public void Initialize()
    {
        raceHandler = RaceController.getGlobalReference();
        TournamentControl tournamentControl = TournamentControl.getInstance();
        // If loading or the lookup throws, a new TournamentInfo is registered under the selected
        // tournament id so the race lookup below has a container to use.
        try
        {
            RacesDB.getInstance().DontClearTournamentsContainerOnLoad = false; 
            tutorialDB = RacesDB.getInstance().load()[tournamentControl.SelectedTournament];
        }
        catch (System.Exception e)
        {
            tutorialDB = new TournamentInfo();
            RacesDB.getInstance().Tournaments.Add(tournamentControl.SelectedTournament , tutorialDB);
            Debug.Log(e.ToString());
        }


        RaceInfo raceinfo;

        try
        {
            // A failing lookup is handled the same way: an empty RaceInfo is added under the
            // selected race id, so its IsTutorialCompleted value decides the checks below.
            raceinfo = tutorialDB.Races[tournamentControl.SelectedRace];
        }
        catch (System.Exception e)
        {
            raceinfo = new RaceInfo();
            tutorialDB.Races.Add(tournamentControl.SelectedRace , raceinfo);
            Debug.Log(e.ToString());
        }

       

        // Race 1 of tournament 1 gets the skill tutorial. A completed tutorial leaves the state
        // unchanged, so on a fresh component nothing runs.
        if ( !raceinfo.IsTutorialCompleted && tournamentControl.SelectedRace == 1 && tournamentControl.SelectedTournament == 1)
        {
            currentTutorailID = 1;
        }


        // Reads the same race entry as raceinfo. Race 2 of tournament 1 gets the shake tutorial.
        if (!tutorialDB.Races[tournamentControl.SelectedRace].IsTutorialCompleted && tournamentControl.SelectedTournament == 1 && tournamentControl.SelectedRace == 2)
        {
            currentTutorailID = 2;
        }


    }
	void Update () {
        // States 1 and 2 are set by Initialize; 5, 3, 4 and -1 are set in turn by nextClicked,
        // destroyFakeBomb, skill2Clicked and sprintTutorialEnd. Any value not listed does nothing.
        switch (currentTutorailID)
        {
            case 1:
                skillTutorial();
                break;
            case 2:
                shakeTutorial();
                break;
            case 3:
                sprintTutorial();
                break;
            case 4:
                sprintTutorialEnd();
                break;
            case 5:
                destroyFakeBomb();
                break;
            default:
                break;
        }


	}

    void skillTutorial()
    {

        // Runs on the first frame only, before the pause check. It touches the Sprint skill's
        // cooldown, which sprintTutorial later waits on.
        if (doItOnceSkillBeforePause)
        {
            RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.SkillStates.decreaseCooldown((int)SkillCode.SprintSkill, 100000000f);
            doItOnceSkillBeforePause = false;
        }

        // Waits until the Bomb skill is off cooldown, then pauses once, shows the turtle text and
        // hooks the bomb button.
        if (!RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.SkillStates.IsSkillOnCoolDown((int)SkillCode.BombSkill) && doItOnceSkillPause)
        {
            raceHandler.pauseGameTutorial();
            raceHandler.GameGUI.ConsoleControll.TutorailTurtle.layer = 8;
            TLabel tutorialTextComponent = raceHandler.GameGUI.ConsoleControll.TutorailTurtle.transform.FindChild("tutorialText").GetComponent<TLabel>();
            tutorialTextComponent.Text = "I'll show you how to use your skills. Let's try the Bomb first! Just tap on its icon and let's see what happens.";
            tutorialTextComponent.layer = 8;
            tutorialTextComponent.forceRedrawImmediate();
            raceHandler.GameGUI.ConsoleControll.PulzingButton.GetComponent<RaceSkillButton>().mouseRaceUp -= skillClicked;
            // Removing before adding keeps exactly one skillClicked subscription even if this
            // block were reached again.
            raceHandler.GameGUI.ConsoleControll.PulzingButton.GetComponent<RaceSkillButton>().mouseRaceUp += skillClicked;
			raceHandler.GameGUI.ConsoleControll.PauseButton.active = false;


            doItOnceSkillPause = false;
        }
        if (!doItOnceSkillPause)
        {
            // Two seconds after the pause, the bomb button starts pulsing once. If skillClicked
            // ran earlier it has already cleared doItOnceSkillPulzeBomb, so the pulse never
            // starts.
            if (timeSkillToPulzeBomb <= 0)
            {
                if (doItOnceSkillPulzeBomb)
                {
                    raceHandler.GameGUI.ConsoleControll.startPulzeMyButton();
                    doItOnceSkillPulzeBomb = false;
                }
            }
            else
            {
                timeSkillToPulzeBomb -= Time.deltaTime;
            }            
        }
       


        if (doItOnceNextToGo)
        {
            // The timer starts at 2, so the circle and fake bomb appear once it falls below 1.9,
            // about 0.1 s after the tap. The Next button follows once it passes 0, about 2 s after
            // the tap.
            timeToFreeze -= Time.deltaTime;
            if (timeToFreeze < 1.9 && circleTheBomb)
            {
                circleTheBomb = false;
                goTutorialBombPrefab = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Skills/OnField/Bomb"));
                goTutorialBombPrefab.name = "TutorialFakeBomb";
				System.Collections.Generic.LinkedList<SkillPosition> skills = Map.getGlobalReference().GetField(1).Skills;
                goTutorialBomb = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Tutorial/tutorial_circle_01"));
                goTutorialBomb.name = "TutorialCircle";

                // Each entry reparents both objects, so with several traps they end up under the
                // last trap in the list. That trap's smoke and particles are switched off while
                // the fake bomb is shown.
                foreach (SkillPosition s in skills)
                {
                    goTutorialGeneralTrap = ((GeneralTrapView)s.skill.View).goGeneralTrap;

                    goTutorialBombPrefab.transform.parent = goTutorialGeneralTrap.transform;
                    goTutorialBomb.transform.parent = goTutorialGeneralTrap.transform;
                    goTutorialGeneralTrap.transform.FindChild("Smoke").particleEmitter.emit = false;
                    goTutorialGeneralTrap.transform.FindChild("csilivili").particleEmitter.emit = false;
                }

                goTutorialBomb.transform.localPosition = Vector3.zero;
                goTutorialBombPrefab.transform.localPosition = Vector3.zero;
                
                goTutorialBombPrefab.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                goTutorialBombPrefab.layer = 9;
                


                // Moves the circle one world unit along the direction from the bomb toward the
                // game camera.
                Vector3 cameraDir = RaceController.getGlobalReference().GameGUI.FieldControll.GameCamera.transform.position - goTutorialBomb.transform.position;
                cameraDir.Normalize();
                goTutorialBomb.transform.position = goTutorialBomb.transform.position + cameraDir;
            }
            
            // Shows and hooks the Next button, and starts the 4 s auto-advance. Clearing
            // doItOnceNextToGo stops this block from running again.
            if (timeToFreeze < 0)
            {

                doItOnceSkillToGo = true;
                doItOnceNextToGo = false;
                raceHandler.GameGUI.ConsoleControll.TutorailNext.layer = 8;
                raceHandler.GameGUI.ConsoleControll.TutorailNext.GetComponent<RaceSkillButton>().mouseRaceUp -= nextClicked;
                raceHandler.GameGUI.ConsoleControll.TutorailNext.GetComponent<RaceSkillButton>().mouseRaceUp += nextClicked;
            }
        }

        if (doItOnceSkillToGo)
        {
            timeSkillToGo -= Time.deltaTime;
            // If Next is not pressed within timeSkillToGo seconds, the step advances by itself. A
            // manual Next switches the state to 5, so skillTutorial is no longer called and this
            // timer never fires afterwards.
            if (timeSkillToGo <= 0)
            {
                nextClicked("lejart");
                doItOnceSkillToGo = false;
            }
        }
    }

    /// <summary>
    /// Bomb button handler. It stops the pulse (or keeps it from starting) and arms the freeze
    /// countdown in skillTutorial. It also unsubscribes itself, so only the first tap counts.
    /// </summary>
    void skillClicked(string name)
    {
        doItOnceSkillPulzeBomb = false;
        doItOnceNextToGo = true;
        circleTheBomb = true;
        raceHandler.GameGUI.ConsoleControll.stopPulzeMyButton();
        TLabel tutorialTextComponent = raceHandler.GameGUI.ConsoleControll.TutorailTurtle.transform.FindChild("tutorialText").GetComponent<TLabel>();
        tutorialTextComponent.Text = "Well done! While your bomb skill is in cooldown, try to use another skill!";
        tutorialTextComponent.forceRedrawImmediate();
        FlurryManager.LogEvent("tutorial_1");

        raceHandler.GameGUI.ConsoleControll.PulzingButton.GetComponent<RaceSkillButton>().mouseRaceUp -= skillClicked;


    }
    
    /// <summary>
    /// Ends the skill step from either the Next button or the auto-advance. The name argument is
    /// not read here.
    /// </summary>
    void nextClicked(string name)
    {
        raceHandler.GameGUI.ConsoleControll.TutorailTurtle.layer = 0;
        TLabel tutorialTextComponent = raceHandler.GameGUI.ConsoleControll.TutorailTurtle.transform.FindChild("tutorialText").GetComponent<TLabel>();
        tutorialTextComponent.Text = "";
        tutorialTextComponent.forceRedrawImmediate();
        raceHandler.GameGUI.ConsoleControll.TutorailNext.layer = 0;
        raceHandler.GameGUI.ConsoleControll.TutorailNext.GetComponent<RaceSkillButton>().mouseRaceUp -= nextClicked;
		raceHandler.GameGUI.ConsoleControll.PauseButton.active = true;

        // Touches the Sprint skill's cooldown again; sprintTutorial waits until IsSkillOnCoolDown
        // for Sprint turns false.
        RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.SkillStates.decreaseCooldown((int)SkillCode.SprintSkill, 2f);
        raceHandler.continueGameTutorial();
        if (goTutorialBomb != null)
        {
            GameObject.Destroy(goTutorialBomb);
        }
        // The fake bomb is only detached here. destroyFakeBomb removes it after
        // timeToDestroyFakeBomb seconds in state 5.
        if (goTutorialBombPrefab != null)
        {
            goTutorialBombPrefab.transform.parent = null;
        }

        goTutorialGeneralTrap.transform.FindChild("Smoke").particleEmitter.emit = true;
        goTutorialGeneralTrap.transform.FindChild("csilivili").particleEmitter.emit = true;
        currentTutorailID = 5;

       

      
    }

    void destroyFakeBomb()
    {
        // With timeToDestroyFakeBomb at 1, state 5 lasts about one second of frames before the
        // bomb is destroyed and state 3 begins.
        if (timeToDestroyFakeBomb > 0)
        {
            timeToDestroyFakeBomb -= Time.deltaTime;
        }
        else
        {
            if (goTutorialBombPrefab != null)
            {
                GameObject.Destroy(goTutorialBombPrefab);
            }
            currentTutorailID = 3;
        }
    }

    void sprintTutorial()
    {
		// Waits until Sprint is off cooldown, then does its setup once, guarded by
		// initializeSprintTutorial. It pauses the race, shows the text, hooks the second button
		// and starts it pulsing.
		if(!RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.SkillStates.IsSkillOnCoolDown((int)SkillCode.SprintSkill) && initializeSprintTutorial)
		{
			initializeSprintTutorial = false;
			raceHandler.pauseGameTutorial();
			raceHandler.GameGUI.ConsoleControll.PauseButton.active = false;
			raceHandler.GameGUI.ConsoleControll.TutorailTurtle.layer = 8;
			TLabel tutorialTextComponent = raceHandler.GameGUI.ConsoleControll.TutorailTurtle.transform.FindChild("tutorialText").GetComponent<TLabel>();
			tutorialTextComponent.Text = "This is the Sprint skill, which increased your speed a little. You can see the duration of the skill in the red circle.";
			tutorialTextComponent.forceRedrawImmediate();
			raceHandler.GameGUI.ConsoleControll.PulzingButton2.GetComponent<RaceSkillButton>().mouseRaceUp -= skill2Clicked;
			// Remove-then-add keeps exactly one skill2Clicked subscription on the second button.
			raceHandler.GameGUI.ConsoleControll.PulzingButton2.GetComponent<RaceSkillButton>().mouseRaceUp += skill2Clicked;
			raceHandler.GameGUI.ConsoleControll.PauseButton.active = false;
			raceHandler.GameGUI.ConsoleControll.startPulzeMyButton2();
		}
    }
	
	
    /// <summary>
    /// Sprint button handler. It clears the turtle and resumes the race. It then moves to state 4,
    /// where the sprint indicator pulses.
    /// </summary>
    void skill2Clicked(string name)
    {
        raceHandler.GameGUI.ConsoleControll.stopPulzeMyButton2();
        raceHandler.GameGUI.ConsoleControll.TutorailTurtle.layer = 0;
        TLabel tutorialTextComponent = raceHandler.GameGUI.ConsoleControll.TutorailTurtle.transform.FindChild("tutorialText").GetComponent<TLabel>();
        tutorialTextComponent.Text = "";
        tutorialTextComponent.forceRedrawImmediate();
        raceHandler.GameGUI.ConsoleControll.TutorailNext.layer = 0;
        raceHandler.GameGUI.ConsoleControll.PulzingButton2.GetComponent<RaceSkillButton>().mouseRaceUp -= skillClicked;
		raceHandler.GameGUI.ConsoleControll.PauseButton.active = true;

        raceHandler.continueGameTutorial();

        currentTutorailID = 4;
        raceHandler.GameGUI.ConsoleControll.startPulzeMyActiveSkillIndicatorIcon((int)SkillCode.SprintSkill);
        FlurryManager.LogEvent("tutorial_2");
        

        // Unsubscribing here means later taps on the button no longer run this handler.
        raceHandler.GameGUI.ConsoleControll.PulzingButton2.GetComponent<RaceSkillButton>().mouseRaceUp -= skill2Clicked;

    }
    void sprintTutorialEnd()
    {
        // The check runs before the decrement, so the tutorial ends on the frame after the timer
        // goes negative: roughly 5 s after skill2Clicked. State -1 hits Update's default case, so
        // the handler goes idle.
        if (snailCircleTime < 0)
        {
            raceHandler.GameGUI.ConsoleControll.stopPulzeMyActiveSkillIndicatorIcon();
            currentTutorailID = -1;
        }
        snailCircleTime -= Time.deltaTime;

    }
    void shakeTutorial()
    {
        // Each frame until found, scans the player's skill list for an ATTACK-type skill whose
        // code is not the Shield code. Finding one ends the search and triggers the pause below.
        if (doItOnceShakePauseSearch)
        {
            foreach (SkillBase i in RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.SkillList)
            {
                if (i.Type == SkillType.ATTACK && i.SkillCode != (int)SkillCode.ShieldSkill)
                {
                    doItOnceShakePauseSearch = false;
                }
            }
        }
        // After the defense event, this rechecks each frame for any defense skill that has not
        // expired. While one is active the flag is restored to true. Once none remain it stays
        // false, which lets the resume block below run in the same frame.
        if (!doItOnceShakeDefense && doItOnceShakePauseSearchEnd)
        {
            doItOnceShakePauseSearchEnd = false;
            foreach (SkillBase i in RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.SkillList)
            {
                if (i.Type == SkillType.DEFENSE && !i.IsExpired())
                {
                    doItOnceShakePauseSearchEnd = true;
                    break;
                }
            }
        }
        // Runs once the search succeeds. It pauses the race, pulses the Ooze indicator and points
        // at the defense button. It also listens for the player's OnDefense event, removing the
        // handler before adding it.
        if (!doItOnceShakePauseSearch && doItOnceShakePause)
        {
            raceHandler.pauseGameTutorial();
			raceHandler.GameGUI.ConsoleControll.PauseButton.active = false;
            raceHandler.GameGUI.ConsoleControll.startPulzeMyActiveSkillIndicatorIcon((int)SkillCode.OozeSkill);
            raceHandler.GameGUI.ConsoleControll.TutorailTurtle.layer = 8;
            TLabel tutorialTextComponent = raceHandler.GameGUI.ConsoleControll.TutorailTurtle.transform.FindChild("tutorialText").GetComponent<TLabel>();
            tutorialTextComponent.Text = "The opponent dropped a sticky ooze in front of you. This slows you down. Get rid of it quickly by tapping the Shield icon.";
            tutorialTextComponent.layer = 8;
            tutorialTextComponent.forceRedrawImmediate();
            raceHandler.GameGUI.ConsoleControll.startPointMyDefenseButton();
            RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.OnDefense -= OnDefense;
            RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.OnDefense += OnDefense;
            doItOnceShakePause = false;
            
        }
        // Resumes only after OnDefense has fired and no defense skill is still active. It undoes
        // the pause-block setup, and doItOnceShakeGO keeps this from repeating.
        if (!doItOnceShakeDefense && doItOnceShakeGO && !doItOnceShakePauseSearchEnd)
        {
            raceHandler.GameGUI.ConsoleControll.TutorailTurtle.layer = 0;
            TLabel tutorialTextComponent = raceHandler.GameGUI.ConsoleControll.TutorailTurtle.transform.FindChild("tutorialText").GetComponent<TLabel>();
            tutorialTextComponent.Text = "";
            tutorialTextComponent.layer = 0;
            tutorialTextComponent.forceRedrawImmediate();
            raceHandler.GameGUI.ConsoleControll.stopPointMyDefenseButton();
            raceHandler.GameGUI.ConsoleControll.stopPulzeMyActiveSkillIndicatorIcon();
            RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.OnDefense -= OnDefense;
            raceHandler.continueGameTutorial();
			raceHandler.GameGUI.ConsoleControll.PauseButton.active = true;
            doItOnceShakeGO = false;
        }
    }

    /// <summary>
    /// Only the first defense event after subscription changes state and logs; later calls do
    /// nothing.
    /// </summary>
    void OnDefense(AssemblyCSharp.Game.Player p)
    {
        if (doItOnceShakeDefense)
        {
            doItOnceShakeDefense = false;
            FlurryManager.LogEvent("tutorial_3");
        }
    }
}
