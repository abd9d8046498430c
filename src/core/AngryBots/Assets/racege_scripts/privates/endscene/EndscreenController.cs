/*
 * Runs the in-race HUD and the end-of-race results screen. Awake connects the end-screen buttons,
 * the two dialog windows and the GUIInterface delegates to this component, and other code then
 * drives it through startGame, pauseGame, continueGame, endGame and exit. Once endGame sets start,
 * Update works as a staged sequence guarded by one-shot flags: it reads the player's rewards,
 * stamps a win or lose banner, fades the HUD, counts up coins, reveals star shells one by one,
 * stamps a bonus reward, shows one tip dialog, then fades in the buttons. Objects are shown and
 * hidden by moving them between DEFLAYER and HIDDENLAYER. The defense button is enabled or
 * disabled from the player's skill and defense events.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;
using DBObj = AssemblyCSharp.DBObj;
using AssemblyCSharp.Reference;
using AssemblyCSharp.Game;

public class EndscreenController : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Objects that appear at race end: Update puts them on DEFLAYER, setFading sets their alpha to
	/// 0, and fading raises it each frame.
	/// </summary>
	public List<UnityEngine.GameObject> fadingOn;
	/// <summary>
	/// End-screen buttons: setFading sets their alpha to 0, and they fade in only after
	/// ButtonFadeOn is set.
	/// </summary>
	public List<UnityEngine.GameObject> fadingOnButtons;
	/// <summary>
	/// HUD objects whose alpha fading lowers; they are deactivated once fadingTime runs out.
	/// </summary>
	public List<UnityEngine.GameObject> fadingOff;
	/// <summary>
	/// Labels whose mesh alpha fading lowers; exit destroys their mesh objects.
	/// </summary>
	public List<TLabel> fadingOffTexts;
	/// <summary>
	/// Indexed by shellOutCounter and by the count of playerRewardStars, so it needs at least as
	/// many entries as the player has non-coin rewards, or the indexer throws.
	/// </summary>
	public List<UnityEngine.GameObject> stars;
	public ShellRewardContainer starContainer;
	public UnityEngine.GameObject blizzardSkillPlane;
	public UnityEngine.GameObject pulzingButton;
	public UnityEngine.GameObject pulzingSkillIndicator;
	public UnityEngine.GameObject pulzingButton2;
	public UnityEngine.GameObject tutorailTurtle;
	public UnityEngine.GameObject tutorailNext;
	public UnityEngine.GameObject rewardSkin;
	public UnityEngine.GameObject rewardCoin;
	public UnityEngine.GameObject rewardSkill;
	public UnityEngine.GameObject rewardBackground;
	public UnityEngine.GameObject pauseButton;
	public UnityEngine.GameObject defenseButtonView;
	public UnityEngine.GameObject endRaceScenewinnerShell;
	public UnityEngine.GameObject endRaceScenewinner;
	public UnityEngine.GameObject endRaceScenelooser;	
	public UnityEngine.GameObject endRaceScene;
	public TLabel coin;
	/// <summary>
	/// Shows "tournament - race" on the first frame, the running time during the race, and is
	/// emptied when the results appear.
	/// </summary>
	public TLabel timerInRace;
	public TLabel endRaceTimeLabel;
	public TLabel rewardTextName;
	public TLabel rewardText;
	public GameButtonsScript2 buttons;
	public UnityEngine.Camera myCamera;
	public BaseThreeStateButton defenseButton;
	public ThreeStateUVButton replay;
	public ThreeStateUVButton next;
	public ThreeStateUVButton menu;
	public ThreeStateUVButton skills;
	public CountDown countDown;
	/// <summary>
	/// Tip dialog used by popUp for every id except 6.
	/// </summary>
	public DialogWindow myWindow;
	public TLabel newSkillLabel;
	public UnityEngine.GameObject newSkillIcon;
	public UnityEngine.ParticleEmitter newSkillParticle;
	public UnityEngine.ParticleEmitter skillButtonGlowParticle;
	public UnityEngine.GameObject leftFader;
	public UnityEngine.GameObject rightFader;
	/// <summary>
	/// Dialog used by popUp for id 6, the new-skill description.
	/// </summary>
	public DialogWindow newSkillDialogWindow;
	public UnityEngine.GameObject rewardSkillIcon;
	public UnityEngine.ParticleEmitter pePointerHand;
	public UnityEngine.ParticleEmitter nextsparkle;
	public UnityEngine.ParticleEmitter nextglow;
	/// <summary>
	/// Moved to DEFLAYER on pause and back to HIDDENLAYER on continue.
	/// </summary>
	public List<UnityEngine.GameObject> planesPause;
	
	//layers
	private const int DEFLAYER = 8;
	/// <summary>
	/// DEFLAYER is the layer the code uses to show an object and HIDDENLAYER the layer it uses to
	/// hide one.
	/// </summary>
	private const int HIDDENLAYER = 0;
	
	// Hány másodpercig legyenek láthatók a popupok
	private float popUpTime = 1.5f;
	
	//amikor a győztes megjelenik képernyőn ennyi másodpercig nagyon felnagyítva villog, aztán normalizálódik
	private float youWintime = 3;

	//pl: a controller secset. az adorment jutalma;hány másp\odpercig ott legyen a pálya felett
	private float coinShellCommingOutTimeOriginal = 3;
	
	//the fader north on the neteds, goes to 1 in n second
	private float fadingTime;
	/// <summary>
	/// Alpha change per second, 1 / fadingTime; with FadingTime 2 it is 0.5, so alpha goes from 0
	/// to 1 in 2 seconds.
	/// </summary>
	private float fadingEpsilon;
	
	//the epsilon if the money is counting down
	private float coinTime;
	/// <summary>
	/// Countdown for counting the bonus coins, kept apart from coinTime, which counts the collected
	/// coins.
	/// </summary>
	private float coinTime2;
	/// <summary>
	/// 1 / CoinTime; multiplied by a coin total it gives coins per second, so with CoinTime 2 and
	/// 20 coins the label climbs 10 per second and gains all 20 in 2 seconds.
	/// </summary>
	private float coinTimeEpsilon;
	/// <summary>
	/// Bonus coin total of the race reward, the base for the per-second rate of the bonus count.
	/// </summary>
	private float coinRewardEpsilonOriginal;
	/// <summary>
	/// Bonus coins still to be counted; shown on rewardText while it drops to 0.
	/// </summary>
	private float coinRewardEpsilon;
	/// <summary>
	/// Countdown reused for the gap between star shells, the wait before the bonus stamp and the
	/// wait before the bonus coin count.
	/// </summary>
	private float coinShellComingOutTime;
	/// <summary>
	/// Running coin total shown on the coin label, kept as a float so fractional per-frame
	/// increments add up.
	/// </summary>
	private float coinEpsilon;
	
	//switcher, default false
	private bool start;
	
	//one time loop
	private bool doItOnce = true;
	private bool doItOnceYouWin = true;
	private bool doItOnceYouWinStart = true;
	private bool doItOnceStart = true;
	private bool doItOnceStart2 = true;
	private bool doItOnceReward = true;
	private bool doItOnceRewardEnd = true;
	/// <summary>
	/// Starts false and is armed only when a stage is ready to count down popUpTime toward its tip
	/// dialog.
	/// </summary>
	private bool doItOnceRewardEnd2 = false;
	private bool doItOncePlayer = true;
	/// <summary>
	/// True only when a bonus reward should be stamped; a skill reward whose code is not in
	/// NewSkillsDB leaves it false and the stamp is skipped.
	/// </summary>
	private bool doItIfRewardActive = false;
	private bool doItOnceCoin = true;
	private bool doItOnceButtonFade = true;
	private bool doItOnceCoinShell = true;
	private bool doItOnceCoinShell2 = true;
	private bool doItOncepopUp = true;
	private bool doItOncepopUp2 = true;
	/// <summary>
	/// Set by either dialog button or by the no-reward path; starts the button fade-in.
	/// </summary>
	private bool ButtonFadeOn = false;
	/// <summary>
	/// Cleared each fade frame and set again while any button alpha is still below 1, so the fade
	/// loop stops once all reach 1.
	/// </summary>
	private bool ButtonFadeOn2 = true;
	/// <summary>
	/// Set when the stamped bonus is coins; holds back the tip dialog until the bonus coin count
	/// ends.
	/// </summary>
	private bool itWasRewardCoin = false;
	/// <summary>
	/// popUp returns at once when this is set, so at most one dialog opens per controller.
	/// </summary>
	private bool alreadyPopUped = false;
	
	//text render,id stampConf
	private string rewardTextDraw = String.Empty;
	private string rewardTextDrawName = String.Empty;
	/// <summary>
	/// Set only for a skill reward; the random tips in popUp ignore it.
	/// </summary>
	private string popUpString = String.Empty;
	
	//collects the rewards of the player
	private List<Reward> playerReward = new List<Reward>();
	/// <summary>
	/// Coin pickups from playerReward; their count is how many coins the end screen counts up.
	/// </summary>
	private List<Reward> playerRewardCoin = new List<Reward> ();
	/// <summary>
	/// Every non-coin reward from playerReward; each entry reveals one star shell.
	/// </summary>
	private List<Reward> playerRewardStars = new List<Reward>();
	
	/// <summary>
	/// Number of star shells already revealed, which is also the index of the next one in stars.
	/// </summary>
	private int shellOutCounter = 0;
	/// <summary>
	/// rewardCoin, rewardSkin or rewardSkill once the bonus stage picks one; null before, and popUp
	/// and the dialog handlers check for that.
	/// </summary>
	private GameObject currentUsedReward;
	private Vector3 currentUsedRewardOriginalPosition;
	private Vector3 currentUsedRewardOriginalScale;
	/// <summary>
	/// Per-second position and scale steps that carry the stamped reward back from its enlarged
	/// start within stampTimeToRewards.
	/// </summary>
	private Vector3 currentUsedRewardPositionDelay;
	private Vector3 currentUsedRewardScaleDelay;
	
	/// <summary>
	/// Set false on a win and true on a loss; the new-skill badge on the skills button is shown
	/// only when it is true.
	/// </summary>
	private bool doDisplayNewSkillNumber = false;
	
	// A győztes/vesztes szöveges képek nagyítási beállításai
	private float youWinstampDist = 1.1f;
	/// <summary>
	/// The banner starts at ten times its scale and shrinks back within youWinstampTime seconds.
	/// </summary>
	private float youWinstampScale = 10f;
	/// <summary>
	/// Decremented every frame, so it doubles as the banner's remaining animation time.
	/// </summary>
	private float youWinstampTime = 0.5f;
	private GameObject currentYouWin;
	private Vector3 youWinOriginalScale;
	private Vector3 youWinPositionDelay;
	private Vector3 youWinScaleDelay;
	
	//stampconfig/gameobjects
	private float stampDist = 1.1f;
	/// <summary>
	/// Same stamp scheme as the banner, used for the bonus reward; stampTimeToRewards is also
	/// counted down in place.
	/// </summary>
	private float stampScale = 10;
	private float stampTimeToRewards = 0.5f;
	
	//stampconfig/notGameObjects
	private bool abbleToGetRewards = false;
	
	//this seckets useful things from raceInfo and Tournaments.get the actual race and tournament
	private TournamentControl currentTournamentControl;
	private int selectedRace;
	/// <summary>
	/// Indices into TournamentControl.Tournaments and its Races, used to look up the race's reward
	/// list.
	/// </summary>
	private int selectedTournament;
	
	//sound manager, sfx
	private AudioClipRepository acr;
	
	//buttons text
	private DialogAtlas myUvAtlas = new DialogAtlas ();

	
	//effects
	private float countToShowShake = 0;
	
	//handlerobject	
	private GUIInterface myInterface;
	
	/// <summary>
	/// Skill codes that never enable the defense button; filled in Start.
	/// </summary>
	private System.Collections.Generic.List<int> dontHandleTheeseSkills = new System.Collections.Generic.List<int>();
	
	/// <summary>
	/// Glow emitter found by child name on each press of the defense button.
	/// </summary>
	private ParticleEmitter peDefenceButton;
	
	/// <summary>
	/// Set only by pauseGame and continueGame; the defense button handlers ignore input while it is
	/// set.
	/// </summary>
	private bool gamePaused = false;
	
	/// <summary>
	/// Set when the bonus is a skill, so its description is shown in the new-skill dialog (popUp id
	/// 6).
	/// </summary>
	private bool itsSkillAdornment = false;
	
	//these objects makes a criicle around a skill when its showed to the player in the tutorial
	private GameObject goTutorialCircle;
	/// <summary>
	/// Menu button position taken in Awake, before Update moves the button into the skills slot
	/// after a win.
	/// </summary>
	private Vector3 originalMenuButtonPosition;
	
	//set time on the screen
	public void startGame ()
	{
		// Turns on the HUD camera and starts the countdown with the race's TimeToRace.
		myCamera.enabled = true;
		countDown.startGame (RaceController.getGlobalReference().CurrentRaceInfo.TimeToRace);
	}
	
	/// <summary>
	/// Resets the star container scales and loads every timing value of the results sequence from
	/// the current race info, then sets start so Update begins it. A FadingTime or CoinTime of 0
	/// gives an infinite epsilon by float division instead of an exception. The defense button is
	/// hidden and made unclickable for the end screen.
	/// </summary>
	public void endGame()
	{
		starContainer.RestoreOriginalScales ();
		start = true;
		fadingTime = RaceController.getGlobalReference ().CurrentRaceInfo.FadingTime;
		coinTime2 = RaceController.getGlobalReference ().CurrentRaceInfo.CoinTime;
		coinTime = RaceController.getGlobalReference ().CurrentRaceInfo.CoinTime;
		coinTimeEpsilon = 1.0f / RaceController.getGlobalReference ().CurrentRaceInfo.CoinTime;
		fadingEpsilon = 1.0f / fadingTime;
		coinShellCommingOutTimeOriginal = RaceController.getGlobalReference ().CurrentRaceInfo.CoinShellCommingOutTime;
		coinShellComingOutTime = coinShellCommingOutTimeOriginal;
		shellOutCounter = 0;
		defenseButton.ButtonState = ButtonState.Disabled;
		defenseButton.clickable = false;
		defenseButtonView.renderer.enabled = false;
	}
	
	//pause the game and stop the music and other things
	public void pauseGame()
	{
		// The pause planes go to DEFLAYER so they become visible over the race.
		foreach(UnityEngine.GameObject go in planesPause)
			go.layer = DEFLAYER;
			
		myCamera.GetComponent<VortexEffect>().enabled = false;
		
		// Each skill button is told to pause, then the countdown stops and the defense button is
		// disabled.
		foreach(RaceSkillButton rsb in buttons.skillButtons)
			rsb.IsPaused = true;
			
		countDown.pauseGame();
			
		defenseButton.ButtonState = ButtonState.Disabled;
		defenseButton.clickable = false;
		gamePaused = true;
	}
	
	//continue the game and continue the music
	public void continueGame()
	{
		foreach(UnityEngine.GameObject go in planesPause)
			go.layer = HIDDENLAYER;
			
		// The vortex effect is turned back on only if its own IsEnabled flag says it was active
		// before the pause.
		if(myCamera.GetComponent<VortexEffect>().IsEnabled)
			myCamera.GetComponent<VortexEffect>().enabled = true;
			
		foreach(RaceSkillButton rsb in buttons.skillButtons)
			rsb.IsPaused = false;
			
		countDown.continueGame();
		// The defense button is enabled here regardless of whether any attack skill is active.
		defenseButton.ButtonState = ButtonState.Enabled;
		defenseButton.clickable = true;
		gamePaused = false;
	}
	
	public void pauseGameTutorial()
	{
		// Like pauseGame, but the skill buttons, the defense button and gamePaused are left alone.
		foreach(UnityEngine.GameObject go in planesPause)
			go.layer = DEFLAYER;
			
		myCamera.GetComponent<VortexEffect>().enabled = false;
		countDown.pauseGame();
	}
	
	public void continueGameTutorial()
	{
		// Mirror of pauseGameTutorial: the planes are hidden, the vortex is restored under the
		// same IsEnabled check, and the countdown resumes.
		foreach(UnityEngine.GameObject go in planesPause)
			go.layer = HIDDENLAYER;
			
		if(myCamera.GetComponent<VortexEffect>().IsEnabled)
			myCamera.GetComponent<VortexEffect>().enabled = true;

		countDown.continueGame();
	}
	
	//utolsó
	public void exit()
	{
		//unsubscribe
		menu.clicked -= new BaseThreeStateButton.Clicked(Menuclicked);
		// Removes the button and GUIInterface subscriptions made in Awake before the GameObject is
		// destroyed.
		replay.clicked -= new BaseThreeStateButton.Clicked(Replayclicked);
		next.clicked -= new BaseThreeStateButton.Clicked(Nextclicked);
		skills.clicked -= new BaseThreeStateButton.Clicked(Skillsclicked);	
		//unsubscribe interface methodcalls
		myInterface.myStartGame -= new GUIInterface.StartGame(this.startGame);
		myInterface.myPauseGame -= new GUIInterface.PauseGame(this.pauseGame);
		myInterface.myContinueGame -= new GUIInterface.ContinueGame(this.continueGame);
		myInterface.myEndGame -= new GUIInterface.EndGame(this.endGame);
		myInterface.myExit -= new GUIInterface.Exit(this.exit);
		myInterface.myStartPulzeMyButton -= new GUIInterface.StartPulzeMyButton(this.startPulzeMyButton);
		myInterface.myStopPulzeMyButton -= new GUIInterface.StopPulzeMyButton(this.stopPulzeMyButton);
		myInterface.myStartPulzeMyActiveSkillIndicatorIcon -= new GUIInterface.StartPulzeMyActiveSkillIndicatorIcon(this.startPulzeMyActiveSkillIndicatorIcon);
		myInterface.myStopPulzeMyActiveSkillIndicatorIcon -= new GUIInterface.StopPulzeMyActiveSkillIndicatorIcon(this.stopPulzeMyActiveSkillIndicatorIcon);
		myInterface.myStartPointMyDefenseButton -= new GUIInterface.StartPointMyDefenseButton(this.startPointMyDefenseButton);
		myInterface.myStopPointMyDefenseButton -= new GUIInterface.StopPointMyDefenseButton(this.stopPointMyDefenseButton);
		myInterface.mySetBlizzardSkillScreen -= new GUIInterface.SetBlizzardSkillScreen(this.setBlizzardSkillScreen);
		//kill labels
			try
			{
				// The label mesh objects are destroyed before the controller's own object; any
				// exception is logged and swallowed so the final Destroy still runs.
				Destroy(newSkillLabel.getMeshBuilderObject());
				foreach(TLabel fot in fadingOffTexts)
					if(fot.getMeshBuilderObject() != null)
						Destroy(fot.getMeshBuilderObject());
							
			}
				catch(Exception e)
			{
				UnityEngine.Debug.Log(e);
			}
		// Destroying the object also runs OnDisable and OnDestroy, which remove the reward,
		// defense and dialog subscriptions.
		Destroy (this.gameObject);
	}
	
	public void startPulzeMyButton()
	{
		// Pulsing is done by SkillButtonPulze on the target object; these methods only switch its
		// IsPulzing flag.
		pulzingButton.GetComponent<SkillButtonPulze>().IsPulzing = true;
	}
	
	public void stopPulzeMyButton()
	{
		pulzingButton.GetComponent<SkillButtonPulze>().IsPulzing = false;
	}
	
	public void startPulzeMyButton2()
	{
		pulzingButton2.GetComponent<SkillButtonPulze>().IsPulzing = true;
	}
	
	public void stopPulzeMyButton2()
	{
		pulzingButton2.GetComponent<SkillButtonPulze>().IsPulzing = false;
	}
	
	void startPulzeMyActiveSkillIndicatorIcon(int _skillcode)
	{
		// Starts the debuff pulse, then places a tutorial circle prefab at the origin of each
		// indicator whose skill matches the given code. If more than one matches, goTutorialCircle
		// keeps the last one created, and that is the one stopPulzeMyActiveSkillIndicatorIcon
		// destroys.
		pulzingSkillIndicator.GetComponentInChildren<ActiveSkillIndicatorManager>().startPulzingDeBuffs();
		
		ActiveSkillIndicatorScript[] skillList = pulzingSkillIndicator.transform.GetComponentsInChildren<ActiveSkillIndicatorScript>();
		
		foreach(ActiveSkillIndicatorScript skill in skillList)
		{
			if(skill.Skill.SkillCode == _skillcode)
			{
				goTutorialCircle = (GameObject)Instantiate(Resources.Load("Prefabs/Tutorial/tutorial_circle_01"));
				goTutorialCircle.name = "TutorialCircle";
				goTutorialCircle.transform.parent = skill.transform;
				goTutorialCircle.transform.localPosition = Vector3.zero;
			}	
		}	
	}
	
	void stopPulzeMyActiveSkillIndicatorIcon()
	{
		// Stops the debuff pulse and removes the tutorial circle if one was created.
		pulzingSkillIndicator.GetComponentInChildren<ActiveSkillIndicatorManager>().stopPulzingDeBuffs();
		
		if(goTutorialCircle != null) {
		Destroy(goTutorialCircle);
		}
	}
	
	void startPointMyDefenseButton()
	{
		// Turns on the pointer-hand particle over the defense button; stopPointMyDefenseButton
		// turns it off.
		pePointerHand.emit = true;
	}
	
	void stopPointMyDefenseButton()
	{
		pePointerHand.emit = false;
	}
	
	//event listener, in race scene
	private void setGetReward ()
	{
		// Handler for RewardHandler.showRewards, attached in OnEnable; until it runs, Update does
		// not enter the bonus reward stage.
		abbleToGetRewards = true;
	}
	
	void Awake()
	{
		// The four end-screen buttons are connected here and disconnected again in exit.
		menu.clicked += new BaseThreeStateButton.Clicked(Menuclicked);
		replay.clicked += new BaseThreeStateButton.Clicked(Replayclicked);
		next.clicked += new BaseThreeStateButton.Clicked(Nextclicked);
		skills.clicked += new BaseThreeStateButton.Clicked(Skillsclicked);
		
		//subscribe interface methodcalls
		myInterface = this.gameObject.GetComponent<GUIInterface>();
		// GUIInterface must be on the same GameObject; if GetComponent returns null, these
		// subscriptions throw a NullReferenceException.
		myInterface.myStartGame += new GUIInterface.StartGame(this.startGame);
		myInterface.myPauseGame += new GUIInterface.PauseGame(this.pauseGame);
		myInterface.myContinueGame += new GUIInterface.ContinueGame(this.continueGame);
		myInterface.myEndGame += new GUIInterface.EndGame(this.endGame);
		myInterface.myExit += new GUIInterface.Exit(this.exit);
		myInterface.myStartPulzeMyButton += new GUIInterface.StartPulzeMyButton(this.startPulzeMyButton);
		myInterface.myStopPulzeMyButton += new GUIInterface.StopPulzeMyButton(this.stopPulzeMyButton);
		myInterface.myStartPulzeMyActiveSkillIndicatorIcon += new GUIInterface.StartPulzeMyActiveSkillIndicatorIcon(this.startPulzeMyActiveSkillIndicatorIcon);
		myInterface.myStopPulzeMyActiveSkillIndicatorIcon += new GUIInterface.StopPulzeMyActiveSkillIndicatorIcon(this.stopPulzeMyActiveSkillIndicatorIcon);
		myInterface.myStartPulzeMyButton2 += new GUIInterface.StartPulzeMyButton2(this.startPulzeMyButton2);
		myInterface.myStopPulzeMyButton2 += new GUIInterface.StopPulzeMyButton2(this.stopPulzeMyButton2);
		myInterface.myStartPointMyDefenseButton += new GUIInterface.StartPointMyDefenseButton(this.startPointMyDefenseButton);
		myInterface.myStopPointMyDefenseButton += new GUIInterface.StopPointMyDefenseButton(this.stopPointMyDefenseButton);
		myInterface.mySetBlizzardSkillScreen += new GUIInterface.SetBlizzardSkillScreen(this.setBlizzardSkillScreen);
		
		// Removing before adding means each handler ends up attached once, because removing an
		// absent delegate does nothing. Both dialog windows share the same two handlers.
		myWindow.leftButton.clicked -= new BaseThreeStateButton.Clicked(MyWindowleftButtonclicked);
		myWindow.leftButton.clicked += new BaseThreeStateButton.Clicked(MyWindowleftButtonclicked);
		myWindow.rightButton.clicked -= new BaseThreeStateButton.Clicked(MyWindowrightButtonclicked);
		myWindow.rightButton.clicked += new BaseThreeStateButton.Clicked(MyWindowrightButtonclicked);
		
		newSkillDialogWindow.leftButton.clicked -= new BaseThreeStateButton.Clicked(MyWindowleftButtonclicked);
		newSkillDialogWindow.leftButton.clicked += new BaseThreeStateButton.Clicked(MyWindowleftButtonclicked);
		newSkillDialogWindow.rightButton.clicked -= new BaseThreeStateButton.Clicked(MyWindowrightButtonclicked);
		newSkillDialogWindow.rightButton.clicked += new BaseThreeStateButton.Clicked(MyWindowrightButtonclicked);
		
		//this is needed for feedbackbutton scaling
		originalMenuButtonPosition = menu.transform.localPosition;
	}

	void MyWindowrightButtonclicked (BaseThreeStateButton button)
	{
		// Undoes what popUp hid: the stamped reward and its texts return to DEFLAYER, one star per
		// non-coin reward and the winner shell are shown again, and ButtonFadeOn starts the button
		// fade-in.
		if(currentUsedReward != null)
		{
			currentUsedReward.layer = DEFLAYER;
			rewardBackground.layer = DEFLAYER;
			rewardTextName.layer = DEFLAYER;
			rewardText.layer = DEFLAYER;
			rewardTextName.forceRedraw();
			rewardText.forceRedraw();
		}
		
		for (int i = 0; i < playerRewardStars.Count; i++)
		{
			stars[i].renderer.enabled = true;
		}
		endRaceScenewinnerShell.renderer.enabled = true;
		ButtonFadeOn = true;
	}
	
	void MyWindowleftButtonclicked (BaseThreeStateButton button)
	{
		// Same steps as the right button in a different order, so either dialog button leads to
		// the same end screen.
		if(currentUsedReward != null)
		{
			currentUsedReward.layer = DEFLAYER;
			rewardBackground.layer = DEFLAYER;
			rewardTextName.layer = DEFLAYER;
			rewardText.layer = DEFLAYER;
			rewardTextName.forceRedraw();
			rewardText.forceRedraw();
		}
		endRaceScenewinnerShell.renderer.enabled = true;
		ButtonFadeOn = true;
		for (int i = 0; i < playerRewardStars.Count; i++)
		{
			stars[i].renderer.enabled = true;
		}
	}

	void Start ()
	{
		dontHandleTheeseSkills.Add(11); //nitrostr - these skills are hit by an another snail, but shoudnt be showed on the defense button
		dontHandleTheeseSkills.Add(38); //mirrosh
		dontHandleTheeseSkills.Add(90); //explosis
		
		// Caches the selected tournament and race, which Update uses to index the race's reward
		// list.
		currentTournamentControl = TournamentControl.getInstance ();
		selectedRace = currentTournamentControl.SelectedRace;
		selectedTournament = currentTournamentControl.SelectedTournament;
		
		// Passes the camera and the button objects to GUIInterface, which holds them for other
		// callers.
		myInterface.MyCameraToTuchhandler = myCamera;
		myInterface.PulzingButton = pulzingButton;
		myInterface.PulzingButton2 = pulzingButton2;
		myInterface.PauseButton = pauseButton;			
		myInterface.DefenseButton = defenseButton;
		myInterface.DefenseButtonView = defenseButtonView;
		myInterface.TutorailNext = tutorailNext;
		myInterface.TutorailTurtle = tutorailTurtle;
		
	}
	
	//Defense button related methods

	void HandleOnSkillAdded (AssemblyCSharp.Game.Player sender, AssemblyCSharp.Game.SkillBase skill)
	{
		//ha támadó skill
		if(skill.Type == SkillType.ATTACK)
		{
			//ha nem a fixstatos
			if(!dontHandleTheeseSkills.Contains(skill.SkillCode))
			{
				// Only attack skills outside dontHandleTheeseSkills reach here: the button is
				// shown and enabled, the skill's expiry is watched, and push-based skills also
				// subscribe to the sender's OnPush.
				defenseButtonView.renderer.enabled = true;
				defenseButton.ButtonState = ButtonState.Enabled;
				defenseButton.clickable = true;
				skill.OnSkillExpired += new AssemblyCSharp.Game.SkillBase.skillEventDelegate(HandleSkillOnSkillExpired);
				if(skill.DurationType == SkillDurationType.PUSH_BASED)
				{
					sender.OnPush += new AssemblyCSharp.Game.Player.snailPushDelegate(HandleSenderOnPush);
				}
			}
		}
	}
	
	void HandleSenderOnPush (Player p)
	{
		// Each push lowers countToShowShake by one.
		countToShowShake -= 1;
	}
	
	//ha eltunik a skill, megnezzuk hogy van-e meg ilyeskill
	void HandleSkillOnSkillExpired (SkillBase sender)
	{
		// Counts the owner's attack skills that are not excluded; with 0 or 1 left in the list
		// when the event fires, the button is hidden and disabled, and with 2 or more it stays on.
		if(RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.SkillList.Where(s => s.Type == SkillType.ATTACK && !dontHandleTheeseSkills.Contains(s.SkillCode)).Select(s => s).Count() <= 1)
		{
			defenseButtonView.renderer.enabled = false;
			defenseButton.ButtonState = ButtonState.Disabled;
			defenseButton.clickable = false;
		}
	}

	void HandleOnDefense (AssemblyCSharp.Game.Player p)
	{
		// Leaves the button alone while the player still holds any qualifying attack skill;
		// otherwise hides and disables it.
		if (p.SkillList.Where (s => s.Type == SkillType.ATTACK && !dontHandleTheeseSkills.Contains (s.SkillCode)).Select (s => s).Count () > 0)
		{
			return;
		}
		defenseButtonView.renderer.enabled = false;
		defenseButton.ButtonState = ButtonState.Disabled;
		defenseButton.clickable = false;
	}

	void HandleDefenseButtonClicking (BaseThreeStateButton button)
	{
		// Press feedback only: the glow emits and the button takes its pushed scale, unless the
		// game is paused.
		if (!gamePaused)
		{
			peDefenceButton = defenseButtonView.transform.FindChild("shakebutton_glow_01").particleEmitter;
			peDefenceButton.Emit ();
			defenseButtonView.transform.localScale = defenseButtonView.GetComponent<DefenseButtonViewScript>().PUSHED_SCALE;
		}
	}
	
	
	void HandleDefenseButton (BaseThreeStateButton button)
	{
		// On release the player is forced to defend and the button returns to its default scale;
		// ignored while paused.
		if (!gamePaused)
		{
			RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.forceDefense ();
			defenseButtonView.transform.localScale = defenseButtonView.GetComponent<DefenseButtonViewScript>().DEFAULT_SCALE;
		}
	}

	void Replayclicked (BaseThreeStateButton button)
	{
	    // A missing analytics parameter surfaces as a NullReferenceException; it is logged so the
	    // restart below still runs.
	    try
        {
            FlurryManager.LogEvent ("lvlend_restart", RaceController.getGlobalReference().FlurryParameters);
        }
        catch (System.NullReferenceException)
        {
            UnityEngine.Debug.LogError ("Flurry event nem lett megfeleloen parameterezve.");
        }
		
		RaceController.getGlobalReference ().restartGame ();
	}

	void Nextclicked (BaseThreeStateButton button)
	{
	    try
        {
            FlurryManager.LogEvent ("lvlend_next", RaceController.getGlobalReference().FlurryParameters);
        }
        catch (System.NullReferenceException)
        {
            UnityEngine.Debug.LogError ("Flurry event nem lett megfeleloen parameterezve.");
        }
		
		// The action depends on tagInfo: "NEXT" is set by the winner stages and "TUNING" by the
		// loser stage; any other tag does nothing beyond the analytics event.
		if (button.tagInfo == "NEXT"){
			RaceController.getGlobalReference ().nextGame ();
		} else if (button.tagInfo == "TUNING") {
			
			// Unloads the race, flags tuning mode, loads the customize scene and then exits the
			// race controller.
			MenuHandler menuHandler = MenuHandler.GetInstance ();
			menuHandler.UnloadRace ();
			menuHandler.isTuning = true;
			menuHandler.LoadScene (menuHandler.customizeMenuSceneId);		
			RaceController.getGlobalReference ().exit ();
		}
	}

	void Menuclicked (BaseThreeStateButton button)
	{
	    try
        {
            FlurryManager.LogEvent ("lvlend_menu", RaceController.getGlobalReference().FlurryParameters);
        }
        catch (System.NullReferenceException)
        {
            UnityEngine.Debug.LogError ("Flurry event nem lett megfeleloen parameterezve.");
        }
		
		RaceController.getGlobalReference ().menuGame ();
	}
	
	void Skillsclicked (BaseThreeStateButton button)
	{
	    try
        {
            FlurryManager.LogEvent ("lvlend_skills", RaceController.getGlobalReference().FlurryParameters);
        }
        catch (System.NullReferenceException)
        {
            UnityEngine.Debug.LogError ("Flurry event nem lett megfeleloen parameterezve.");
        }
		
		// Same sequence as the tuning path but loads the skill selection scene.
		MenuHandler menuHandler = MenuHandler.GetInstance ();
		menuHandler.UnloadRace ();
		menuHandler.LoadScene (menuHandler.skillSelectionMenuSceneId);		
		RaceController.getGlobalReference ().exit ();
	}

	void OnDestroy ()
	{
		// Removes the player defense and defense button subscriptions made in Update and the
		// new-skill dialog subscriptions made in Awake.
		RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.OnDefense -= new AssemblyCSharp.Game.Player.snailDefenseDelegate(HandleOnDefense);
		defenseButton.clicked -= new BaseThreeStateButton.Clicked(HandleDefenseButton);
		defenseButton.clicking -= new BaseThreeStateButton.Clicking(HandleDefenseButtonClicking);
		
		newSkillDialogWindow.leftButton.clicked -= new BaseThreeStateButton.Clicked(MyWindowleftButtonclicked);
		newSkillDialogWindow.rightButton.clicked -= new BaseThreeStateButton.Clicked(MyWindowrightButtonclicked);
	}
	
	void Update()
	{
		// Player subscriptions wait until IngamePlayer exists; doItOncePlayer limits this to one
		// pass, and remove-before-add keeps each handler attached once.
		if((RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer != null) && doItOncePlayer)
		{
			RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.OnDefense -= new AssemblyCSharp.Game.Player.snailDefenseDelegate(HandleOnDefense);
			RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.OnDefense += new AssemblyCSharp.Game.Player.snailDefenseDelegate(HandleOnDefense);
			defenseButton.clicking -= new BaseThreeStateButton.Clicking(HandleDefenseButtonClicking);
			defenseButton.clicking += new BaseThreeStateButton.Clicking (HandleDefenseButtonClicking);
			defenseButton.clicked -= new BaseThreeStateButton.Clicked(HandleDefenseButton);
			defenseButton.clicked += new BaseThreeStateButton.Clicked (HandleDefenseButton);
			RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.OnSkillAdded -= new AssemblyCSharp.Game.Player.skillAddedDelegate(HandleOnSkillAdded);
			RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.OnSkillAdded += new AssemblyCSharp.Game.Player.skillAddedDelegate(HandleOnSkillAdded);
			doItOncePlayer = false;
		}
		
		if(start)
		{
			// First end-screen frame: shows fadingOn, loads this player's rewards, and splits them
			// into coin pickups and everything else, which counts as a star; e.g. 3 coins and 2
			// other rewards give 3 coins to count and 2 shells to reveal. setFading then sets the
			// fade targets to alpha 0.
			if(doItOnce)
			{
				foreach(UnityEngine.GameObject go in fadingOn)
				{
					go.layer = DEFLAYER;
				}
				playerReward = RewardHandler.getGlobalReference ().playerRewardsByID(RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.Id);
				acr = AudioClipRepository.getInstance();
				foreach(Reward playerRewardItem in playerReward)
				{
					if(playerRewardItem.MyRevard == RewardsOnField.COIN)
					{
						playerRewardCoin.Add(playerRewardItem);
					}
					else
					{
						playerRewardStars.Add(playerRewardItem);
					}
				}
				setFading();
				doItOnce = false;
			}
			
			if(doItOnceYouWin)
			{
				// Banner setup runs once; race position 1 picks the winner banner and sound, any
				// other position the loser's.
				if(doItOnceYouWinStart)
				{
					if(RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.Statistics.getItem("race_position") == 1)
					{
						acr.playAudioSource(acr.winScene, false, AudioType.EFFECTS);
						acr.putOnLoop(acr.winScene, true, AudioType.EFFECTS);
						youWinOriginalScale = new Vector3(endRaceScenewinner.transform.localScale.x, endRaceScenewinner.transform.localScale.y, endRaceScenewinner.transform.localScale.z);
						endRaceScenewinnerShell.renderer.enabled = true;
						endRaceScenewinner.renderer.enabled = true;
						endRaceScenelooser.renderer.enabled = false;
						// The banner is moved by 1.1 times its offset to the camera and scaled by
						// 10; the delay vectors are per-second rates that undo both in
						// youWinstampTime. With scale 1 it starts at 10 and shrinks (10 − 1) / 0.5
						// = 18 per second, reaching 1 after 0.5 s.
						var youWinDistanceVector = (myCamera.transform.position - endRaceScenewinner.transform.position);
						youWinDistanceVector = youWinDistanceVector * youWinstampDist;
						endRaceScenewinner.transform.position = endRaceScenewinner.transform.position + youWinDistanceVector;
						endRaceScenewinner.transform.localScale = endRaceScenewinner.transform.localScale * youWinstampScale;
						youWinPositionDelay = youWinDistanceVector / youWinstampTime;
						youWinScaleDelay = (endRaceScenewinner.transform.localScale - youWinOriginalScale) / youWinstampTime;
						currentYouWin = endRaceScenewinner;
						// On a win the menu button takes the skills button's place, 0.07 lower,
						// and the skills button and its glow are hidden.
						menu.transform.localPosition = new Vector3 (skills.transform.localPosition.x, skills.transform.localPosition.y - 0.07f, skills.transform.localPosition.z);
						skills.gameObject.SetActive(false);
						skillButtonGlowParticle.gameObject.SetActive(false);
						doDisplayNewSkillNumber = false;
					}
					else
					{
						acr.putOnLoop(acr.looseSceneSarcasm, true, AudioType.EFFECTS);
						acr.playAudioSource(acr.looseScene, true, AudioType.EFFECTS);
						youWinOriginalScale = new Vector3(endRaceScenelooser.transform.localScale.x, endRaceScenelooser.transform.localScale.y, endRaceScenelooser.transform.localScale.z);
						endRaceScenewinnerShell.renderer.enabled = false;
						endRaceScenewinner.renderer.enabled = false;
						endRaceScenelooser.renderer.enabled = true;
						var youWinDistanceVector = (myCamera.transform.position - endRaceScenelooser.transform.position);
						youWinDistanceVector = youWinDistanceVector * youWinstampDist;
						endRaceScenelooser.transform.position = endRaceScenelooser.transform.position + youWinDistanceVector;
						endRaceScenelooser.transform.localScale = endRaceScenelooser.transform.localScale * youWinstampScale;
						youWinPositionDelay = youWinDistanceVector / youWinstampTime;
						youWinScaleDelay = (endRaceScenelooser.transform.localScale - youWinOriginalScale) / youWinstampTime;
						currentYouWin = endRaceScenelooser;
						// A loss lets the new-skill badge appear when the buttons fade in.
						doDisplayNewSkillNumber = true;
					}
					doItOnceYouWinStart = false;
				}
				// While time remains the banner steps back each frame; afterwards its scale is set
				// exactly to the original, since frame steps rarely land on it. Position gets no
				// such snap.
				youWinstampTime -= UnityEngine.Time.deltaTime;
				if(youWinstampTime > 0)
				{
					currentYouWin.transform.position -= youWinPositionDelay * UnityEngine.Time.deltaTime;
					currentYouWin.transform.localScale -= youWinScaleDelay * UnityEngine.Time.deltaTime;
				}
				else
				{
					currentYouWin.transform.localScale = youWinOriginalScale;
				}
				// After youWintime (3 s) both banners are hidden and the branch ends, so the
				// fading stage starts next frame.
				youWintime -= UnityEngine.Time.deltaTime;
				if(youWintime < 0)
				{
					doItOnceYouWin = false;
					endRaceScenewinner.renderer.enabled = false;
					endRaceScenelooser.renderer.enabled = false;
				}
			}
			else if(fadingTime > 0)
			{
				// Counts down FadingTime while fading applies that frame's alpha change.
				fadingTime -= UnityEngine.Time.deltaTime;
				fading(UnityEngine.Time.deltaTime);
			}
			else if(fadingTime <= 0)
			{
				// Runs once. The stored coin total already contains this race's coins, so the
				// count starts below it: stored total minus collected coins, and minus the bonus
				// too if a winner gets a coin reward. E.g. 500 stored, 20 collected, 50 bonus
				// gives 430, and the two counts bring it back to 500.
				if(doItOnceCoin)
				{
					var raceRewards = currentTournamentControl.Tournaments[selectedTournament].Races[selectedRace].Rewards;
					if(raceRewards.Count > 0 && raceRewards[0].RewardType == RewardType.COINS && RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.Statistics.getItem("race_position") == 1)
					{
						coinEpsilon = DBObj.CoinsDB.getInstance().load() - playerRewardCoin.Count - raceRewards[0].Conv.Coins;
					}
					else
					{
						coinEpsilon = DBObj.CoinsDB.getInstance().load() - playerRewardCoin.Count;
					}
					coin.Text = "Eye Candy:" + coinEpsilon.ToString();
					coin.forceRedraw();
					
					timerInRace.Text = String.Empty;
					endRaceTimeLabel.Text = "Time:" + timeParser(RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.Statistics.getItem("race_time"));
					
					// The faded-out HUD objects are deactivated once the fade ends.
					foreach(UnityEngine.GameObject go in fadingOff)
					{
						go.active = false;
					}
					doItOnceCoin = false;
				}
				
				// Only a winner gets the coin count, star shells and bonus reward; other positions
				// go to the tuning branch below.
				if(RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.Statistics.getItem("race_position") == 1)
					//ha nennj a jatekos, akkor ne ram, meg adorment se
				{
					// Adds coinTimeEpsilon × coins × deltaTime per frame, so the collected coins
					// are added over CoinTime seconds. The coin sound is requested on each
					// counting frame.
					coinTime -= UnityEngine.Time.deltaTime;
					if(coinTime > 0)
					{
						if(playerRewardCoin.Count > 0)
						{
							acr.playAudioSource(acr.race_Coin, false, AudioType.EFFECTS);
						}
						coinEpsilon += UnityEngine.Time.deltaTime * coinTimeEpsilon * playerRewardCoin.Count;
						coin.Text = "Eye Candy:" + ((int)coinEpsilon).ToString();
					}
					//mert felkerul a kagylo
					else
					{
						// Once the count ends the label is set to the exact stored total, minus
						// any coin bonus still to be counted, removing float drift.
						if(doItOnceCoinShell)
						{
							var raceRewards = currentTournamentControl.Tournaments[selectedTournament].Races[selectedRace].Rewards;
							if(raceRewards.Count > 0 && raceRewards[0].RewardType == RewardType.COINS)
							{
								coin.Text = "Eye Candy:" + (DBObj.CoinsDB.getInstance().load() - raceRewards[0].Conv.Coins).ToString();
							}
							else
							{
								coin.Text = "Eye Candy:" + DBObj.CoinsDB.getInstance().load().ToString();
							}
							acr.stopAllAudioSources(acr.race_Coin);
							doItOnceCoinShell = false;
						}
						// One shell is revealed each time the interval elapses; with a 3 s
						// interval and 2 stars they appear at about 3 s and 6 s.
						coinShellComingOutTime -= UnityEngine.Time.deltaTime;
						if(coinShellComingOutTime <= 0 && shellOutCounter < playerRewardStars.Count)//ha elteltek a shellreward masodpercek
						{
							stars[shellOutCounter].layer = DEFLAYER;
							stars[shellOutCounter].transform.FindChild("result_stars_01").gameObject.layer = DEFLAYER;
							stars[shellOutCounter].transform.FindChild("result_stars_01").particleSystem.Play();
							acr.stopAllAudioSources(acr.race_CoinExplosion);
							acr.playAudioSource(acr.race_CoinExplosion, false, AudioType.EFFECTS);
							coinShellComingOutTime = coinShellCommingOutTimeOriginal;
							shellOutCounter ++;
							// Plays the container effect for the shell just revealed, index
							// shellOutCounter − 1.
							starContainer.PlayShellEffect (shellOutCounter - 1);
						}
						else if(shellOutCounter == playerRewardStars.Count && currentTournamentControl.Tournaments[selectedTournament].Races[selectedRace].Rewards.Count > 0 && abbleToGetRewards)
						{
							// The bonus stage needs all shells out, at least one race reward, and
							// the showRewards event. Only Rewards[0] is used, and this setup runs
							// once.
							if(doItOnceReward)
							{
								RewardInfo reward = currentTournamentControl.Tournaments[selectedTournament].Races[selectedRace].Rewards[0];
								// A coin reward shows its coin amount and uses the coin icon.
								if(reward.RewardType == RewardType.COINS)
								{
									doItIfRewardActive = true;
									coinRewardEpsilonOriginal =	reward.Conv.Coins;
									coinRewardEpsilon = reward.Conv.Coins;
									rewardTextDrawName = "Bonus EyeCandies";
									rewardTextDraw = reward.Conv.Coins.ToString();
									currentUsedReward = rewardCoin;
									currentUsedRewardOriginalPosition = rewardCoin.transform.position;
									currentUsedRewardOriginalScale = rewardCoin.transform.localScale;
								}
								// A skin reward's labels come from its part type; types not listed
								// leave both labels empty.
								if(reward.RewardType == RewardType.SKIN)
								{
									doItIfRewardActive = true;
									if(reward.Conv.PartType == SelectedPartMode.ADORNMENT)
									{
										rewardTextDrawName = "Bonus ADORNMENT";
										rewardTextDraw = "Bonus ADORNMENT";
									}
									if(reward.Conv.PartType == SelectedPartMode.BODY)
									{
										rewardTextDrawName = "Bonus BODY";
										rewardTextDraw = "Bonus BODY";
									}
									if(reward.Conv.PartType == SelectedPartMode.HEAD)
									{
										rewardTextDrawName = "Bonus HEAD";
										rewardTextDraw = "Bonus HEAD";
									}
									if(reward.Conv.PartType == SelectedPartMode.SHELL)
									{
										rewardTextDrawName = "Bonus SHELL";
										rewardTextDraw = "Bonus SHELL";
									}
									currentUsedReward = rewardSkin;
									currentUsedRewardOriginalPosition = rewardSkin.transform.position;
									currentUsedRewardOriginalScale = rewardSkin.transform.localScale;	
								}
								//itt kell belepulunk, hogy neznuk, hogy az o gepin van-e ez a skill, ha van akkor a oda megyunk
								if(reward.RewardType == RewardType.SET_SKILL_LEVEL)
								{
									// The skill reward is stamped only if its code is in
									// NewSkillsDB; otherwise doItIfRewardActive stays false and
									// the branch below jumps to the button fade.
									if(DBObj.NewSkillsDB.Load().Where(x => x.Key == reward.Conv.SkillCode).Count() > 0)
									{
										doItIfRewardActive = true;
										
									}
									else
									{
										doItIfRewardActive = false;
									}
									rewardTextDrawName = "New skill";
									rewardTextDraw = SkillCode.GetSkillParams(reward.Conv.SkillCode,reward.Conv.ValueToSet).Name;
									currentUsedReward = rewardSkill;
									currentUsedRewardOriginalPosition = currentUsedReward.transform.position;
									currentUsedRewardOriginalScale = currentUsedReward.transform.localScale;
									itsSkillAdornment = true;
									popUpString = SkillCode.GetSkillParams(reward.Conv.SkillCode,reward.Conv.ValueToSet).Description;
									// Sets the icon mesh UVs to the skill's image from
									// SkillIconLoader.
									rewardSkillIcon.GetComponent<MeshFilter>().mesh.uv = SkillIconLoader.getSkillMaterial(reward.Conv.SkillCode);
								}
								// Same stamp as the banner: moved toward the camera by stampDist,
								// scaled by stampScale, with per-second steps that undo both in
								// stampTimeToRewards.
								currentUsedReward.layer = DEFLAYER;
								var stampVector = (myCamera.transform.position - currentUsedReward.transform.position);
								stampVector = stampVector * stampDist;
								currentUsedReward.transform.position = currentUsedReward.transform.position + stampVector;
								currentUsedReward.transform.localScale = currentUsedReward.transform.localScale * stampScale;
								currentUsedRewardPositionDelay = stampVector / stampTimeToRewards;
								currentUsedRewardScaleDelay = (currentUsedReward.transform.localScale - currentUsedRewardOriginalScale) / stampTimeToRewards;
								doItOnceReward = false;
								
								// The stamp waits one more shell interval before it starts moving.
								coinShellComingOutTime = coinShellCommingOutTimeOriginal;
								
							}
							coinShellComingOutTime -= UnityEngine.Time.deltaTime;
							if(coinShellComingOutTime <= 0 && doItIfRewardActive)
							{
								// The reward shrinks back over stampTimeToRewards seconds, which
								// counts down in place.
								if(stampTimeToRewards > 0)
								{
									currentUsedReward.transform.position = currentUsedReward.transform.position - (currentUsedRewardPositionDelay * UnityEngine.Time.deltaTime);
									currentUsedReward.transform.localScale = currentUsedReward.transform.localScale - (currentUsedRewardScaleDelay * UnityEngine.Time.deltaTime);
									stampTimeToRewards -= UnityEngine.Time.deltaTime;
								}
								else
								{
									if(doItOnceRewardEnd)
									{
										// On landing the reward is snapped to its original
										// transform, the background and its particles appear, and
										// the name and value labels are written.
										currentUsedReward.transform.position = currentUsedRewardOriginalPosition;
										currentUsedReward.transform.localScale = currentUsedRewardOriginalScale;
										rewardBackground.layer = DEFLAYER;
										
										//physalistnak
										rewardBackground.transform.FindChild("result_stars_01").gameObject.layer = DEFLAYER;
										rewardBackground.transform.FindChild("result_stars_01").particleEmitter.Emit();
										
										rewardTextName.Text = rewardTextDrawName;
										rewardText.Text = rewardTextDraw;
										rewardTextName.forceRedraw();
										rewardText.forceRedraw();
										acr.playAudioSource(acr.race_CoinExplosion, false, AudioType.EFFECTS);
										
										//hogy pénzt rajzoljak ki
										if(currentTournamentControl.Tournaments[selectedTournament].Races[selectedRace].Rewards[0].RewardType == RewardType.COINS)
										{
											itWasRewardCoin = true;
										}
										
										// Doubled wait before the next step. While this countdown
										// is positive the whole block above is skipped, so the tip
										// timer and the coin count wait about twice the shell
										// interval, e.g. 6 s for a 3 s interval.
										coinShellComingOutTime = (coinShellCommingOutTimeOriginal * 2);
										next.tagInfo = "NEXT";
										next.ButtonState = ButtonState.Enabled;
										
										
										doItOnceRewardEnd2 = true;
										doItOnceRewardEnd = false;
									}
									if(doItOnceRewardEnd2)
									{
										// After popUpTime a skill reward opens its description in
										// the new-skill dialog, a coin reward waits for its count
										// to finish, and other rewards show a random tip with id
										// 0–4 (the upper bound of Range is exclusive).
										popUpTime -= UnityEngine.Time.deltaTime;
										if(popUpTime < 0)
										{
											if(itsSkillAdornment)
											{
												popUp(6, popUpString);
												doItOnceRewardEnd2 = false;
											}
											else
											{
												if(!itWasRewardCoin)
												{
													int i = UnityEngine.Random.Range(0, 5);
													popUp(i, popUpString);
													doItOnceRewardEnd2 = false;
												}
											}
										}
									}
								}
								if(itWasRewardCoin)
								{
									coinShellComingOutTime -= UnityEngine.Time.deltaTime;
									if(coinShellComingOutTime < 0)
									{
										
											// Adds bonus coins at coinTimeEpsilon × bonus per
											// second for CoinTime seconds, moving them from
											// rewardText to the coin label; a 50 coin bonus with
											// CoinTime 2 moves 25 per second.
											coinTime2 -= UnityEngine.Time.deltaTime;
											if(coinTime2 > 0)
											{
												
												acr.playAudioSource(acr.race_Coin, false, AudioType.EFFECTS);
												var x = UnityEngine.Time.deltaTime * coinTimeEpsilon * coinRewardEpsilonOriginal;
												coinEpsilon += x;
												coinRewardEpsilon -= x;
												coin.Text = "Eye Candy:" + ((int)coinEpsilon).ToString();
												rewardText.Text = ((int)coinRewardEpsilon).ToString();
											}
											//-	1 miatt nerm jo, mert megutotte a szamot; atmeneti megoldas, hogy a -1-et kezdjuk beleszamolni
											else if(doItOnceCoinShell2 && coinShellComingOutTime < 0)
											{
												// When the count ends the label takes CoinCount from
												// the store, the bonus text is cleared, and a random
												// tip is shown.
												coin.Text = "Eye Candy:" + DBObj.CoinsDB.getInstance().CoinCount.ToString();
												rewardText.Text = String.Empty;
												acr.stopAllAudioSources(acr.race_Coin);
												doItOnceCoinShell2 = false;
												itWasRewardCoin = false;
												int i = UnityEngine.Random.Range(0, 5);
												popUp(i, popUpString);
												
											}
									}
								}
							}
							else if(!doItIfRewardActive)
							{
								// No bonus to stamp: Next is tagged and the buttons fade in with
								// no dialog.
								next.tagInfo = "NEXT";
								ButtonFadeOn = true;
							}
						}
						else if(shellOutCounter == playerRewardStars.Count)
						{
							// Reached when all shells are out and the race has no reward, or
							// before showRewards has fired. Next is enabled, and a random tip
							// follows after popUpTime.
							if(doItOncepopUp2)
							{
								next.tagInfo = "NEXT";
								next.ButtonState = ButtonState.Enabled;
								doItOnceRewardEnd2 = true;
								doItOncepopUp2 = false;
							}
							if(doItOnceRewardEnd2)
							{
								popUpTime -= UnityEngine.Time.deltaTime;
								if(popUpTime < 0)
								{
									int i = UnityEngine.Random.Range(0, 5);
									popUp(i, popUpString);
									doItOnceRewardEnd2 = false;
								}
							}
						}
					}
				}
				else//mert nem megy fel a kagyló
				{
					if(doItOncepopUp)
					{
						// Loser path: the coin label is cleared, Next becomes the Tuning button
						// with its atlas images, and a tip with id 0–2 follows after 1.5 s.
						coin.Text = String.Empty;
						next.tagInfo = "TUNING";
						next.normalImage = myUvAtlas.tunningButtonNormal;
						next.clickedImage = myUvAtlas.tunningButtonClicked;
						next.ButtonState = ButtonState.Enabled;
						popUpTime = 1.5f;
						doItOnceRewardEnd2 = true;
						doItOncepopUp = false;
					}
					if(doItOnceRewardEnd2)
					{
						popUpTime -= UnityEngine.Time.deltaTime;
						if(popUpTime < 0)
						{
							int i = UnityEngine.Random.Range(0, 3);
							popUp(i, popUpString);
							doItOnceRewardEnd2 = false;
						}
					}
				}
				//ha buttonok fadeolhatoak
				if(ButtonFadeOn && ButtonFadeOn2)
				{
					if(doItOnceButtonFade)
					{
						// The badge counts new skills but is shown only after a loss and when
						// NewSkillsDB is not empty.
						bool isNewSkill = DBObj.NewSkillsDB.Load().Count > 0 && doDisplayNewSkillNumber;
						newSkillLabel.Active = isNewSkill;
						newSkillParticle.emit = isNewSkill;
						skillButtonGlowParticle.emit = isNewSkill;
						newSkillIcon.active = isNewSkill;
						if(isNewSkill)
						{
							newSkillIcon.layer = DEFLAYER;
							newSkillLabel.layer = DEFLAYER;
							newSkillLabel.Text = DBObj.NewSkillsDB.Load().Count.ToString();
							newSkillLabel.forceRedrawImmediate();
						}
						
						foreach(UnityEngine.GameObject go in fadingOnButtons)
						{
							go.layer = DEFLAYER;
							go.renderer.enabled = true;
						}
						if(newSkillLabel.getMeshBuilderObject() != null)
						{
							newSkillLabel.getMeshBuilderObject().transform.renderer.material.color += new UnityEngine.Color(0,0,0,0);
							newSkillLabel.forceRedraw();
						}
						//NEXT GLOW BUTTON
						nextsparkle.emit = true;
						nextglow.emit = true;
						doItOnceButtonFade = false;
					}
					// Cleared here and set again below while any button's alpha is below 1; with
					// an empty button list the fade ends after this frame.
					ButtonFadeOn2 = false;
					if(fadingOnButtons != null && fadingOnButtons.Count != 0)
					{
						if(newSkillLabel.getMeshBuilderObject() != null)
						{
							// Same alpha step as fading, so the buttons and badge reach full alpha
							// in about FadingTime seconds.
							newSkillLabel.getMeshBuilderObject().transform.renderer.material.color += new UnityEngine.Color(0,0,0, fadingEpsilon * UnityEngine.Time.deltaTime);
							newSkillLabel.forceRedraw();
						}
						
						foreach(UnityEngine.GameObject go in fadingOnButtons)
						{
							go.transform.renderer.material.color += new UnityEngine.Color(0,0,0,fadingEpsilon * UnityEngine.Time.deltaTime);
							if(go.transform.renderer.material.color.a < 1)
							{
								ButtonFadeOn2 = true;
							}
						}
					}
				}
			}
		}
		
		if(doItOnceStart)
		{
			TournamentControl control = TournamentControl.getInstance();
			// On the first frame the label shows "tournament - race" at a fixed local position.
			timerInRace.Text = control.SelectedTournament.ToString() + " - " + control.SelectedRace.ToString();
			timerInRace.transform.localPosition = new Vector3(7.049042f, -4.984406f, 0.04223633f);
			timerInRace.forceRedraw();
			doItOnceStart = false;
		}
		
		// During the race the label follows race_time, which is in milliseconds.
		if(!RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.FinishedTheRace && RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.Statistics.getItem("race_time") > 0)
		{
			timerInRace.Text = timeParser(RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.Statistics.getItem("race_time"));
		}
		if(RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer.FinishedTheRace && doItOnceStart2)
		{
			// Runs once after the finish, hiding the defense button when no qualifying attack
			// skill is left.
			HandleOnDefense (RaceSettings.getRaceSettingsInstance ().Owner.IngamePlayer);
			doItOnceStart2 = false;
		}
	}
	
	//update for fading
	private void fading(float dt)
	{
		//fadin on
		if(fadingOn != null && fadingOn.Count != 0)
		{
			// Each call moves alpha by fadingEpsilon × dt, so calls summing to fadingTime seconds
			// change it by 1 in total; no clamping is done here.
			foreach(UnityEngine.GameObject go in fadingOn)
			{
				go.transform.renderer.material.color += new UnityEngine.Color(0,0,0,fadingEpsilon * dt);
			}
		}
		if(fadingOff != null && fadingOff.Count != 0)
		{
			foreach(UnityEngine.GameObject go in fadingOff)
			{
				go.transform.renderer.material.color -= new UnityEngine.Color(0,0,0,fadingEpsilon * dt);
			}
		}
		foreach(TLabel deletablelabel in fadingOffTexts)
		{
			if(deletablelabel.getMeshBuilderObject() != null)
			{
				deletablelabel.getMeshBuilderObject().transform.renderer.material.color -= new UnityEngine.Color(0,0,0,fadingEpsilon * dt);
				deletablelabel.forceRedraw();
			}
		}
	}
	
	//ezek lesznek elobb outdimzve, mint a ok, ami a kepernyon megjelenik...
	private void setFading()
	{
		// Keeps each colour's RGB and sets alpha to 0 so the objects can fade in from invisible.
		foreach(UnityEngine.GameObject go in fadingOn)
		{
			go.transform.renderer.material.color = new UnityEngine.Color(go.transform.renderer.material.color.r, go.transform.renderer.material.color.g, go.transform.renderer.material.color.b, 0);
		}
		foreach(UnityEngine.GameObject go in fadingOnButtons)
		{
			go.transform.renderer.material.color = new UnityEngine.Color(go.transform.renderer.material.color.r, go.transform.renderer.material.color.g, go.transform.renderer.material.color.b, 0);
		}
	}
	
	//format the time
	private string timeParser(int milliseconds)
	{
		// Integer division splits milliseconds; 83456 ms gives 83 s, then 1 min and 23 s, and 456
		// ms shown as 45 hundredths, i.e. "1:23.45".
		var seconds = milliseconds / 1000;
        var minutes = seconds / 60;
        seconds -= minutes * 60;
 
        var formattedMilliseconds = (milliseconds % 1000);
 
        return String.Format ("{0}:{1:D2}.{2:D2}", minutes, seconds, formattedMilliseconds/10);
	}
	
	private void popUp(int id, string pop)
	{
		// Id 6 selects the new-skill dialog; every other id uses the tip dialog.
		DialogWindow dialog = myWindow;
		if(id == 6)
			dialog = newSkillDialogWindow;
		if(alreadyPopUped)
		{
			return;
		}
		// The stamped reward, the winner shell and all stars are hidden while the dialog is open;
		// the dialog button handlers show them again.
		if(currentUsedReward != null)
		{
			currentUsedReward.layer = HIDDENLAYER;
			rewardBackground.layer = HIDDENLAYER;
			rewardTextName.layer = HIDDENLAYER;
			rewardText.layer = HIDDENLAYER;
			rewardTextName.forceRedraw();
			rewardText.forceRedraw();
		}
		
		endRaceScenewinnerShell.renderer.enabled = false;
		foreach(UnityEngine.GameObject go in stars)
		{
			go.renderer.enabled = false;
		}
		string text = "Check the store!";
		// The dialog's direct children, the dialog itself and both faders move to DEFLAYER.
		foreach(UnityEngine.Transform go in dialog.transform)
		{
			go.gameObject.layer = DEFLAYER;
		}
		dialog.gameObject.layer = DEFLAYER;
		
		leftFader.layer = DEFLAYER;
		rightFader.layer = DEFLAYER;
		
		// Ids 0–5 pick fixed tips, 6 uses the passed text, and any other id falls to the default
		// tip.
		switch(id)
		{
			case 0:
			{
				text = "Tap the 'Skills' button for new and more powerful skills.";
				break;
			}
			case 1:
			{
				text = "Tap the 'Skills' button to upgrade your favorite skills.";
				break;
			}
			case 2:
			{
				text = "The consumable skills are very powerful! Try to use them more often!";
				break;
			}
			case 3:
			{
				text = "In the 'Tuning' Shop you can choose from different Speed Packs to make your snail faster.";
				break;
			}
			case 4:
			{
				text = "Did you run out of your favorite consumable skill? You can refill them if you tap the 'Skills' button.";
				break;
			}
			case 5:
			{
				text = "You can change the appearance of your snail in the 'Tuning' Shop.";
				break;
			}
			case 6:
			{
				text = pop;
				break;
			}
			default:
			{
				text = "Tap the 'Skills' button for new and more powerful skills!";
				break;
			}
		}
		// The left button gets the OK images and the tag "CANCEL" before the dialog opens with an
		// OK button.
		dialog.leftButton.normalImage = myUvAtlas.okButtonNormal;
		dialog.leftButton.clickedImage = myUvAtlas.okButtonClicked;
		
		dialog.leftButton.tagInfo = "CANCEL";
		
		alreadyPopUped = true;
		dialog.ShowDialog(text, DialogWindow.DialogButtons.OK);
	
	}
	
	//szarozza a skillInfophez, hogy van-e uj skill
	private void SetSkills()
	{
		// Shows the new-skill badge whenever NewSkillsDB is not empty, without the loss check used
		// in Update, and sets the label's render queue one above the icon's so the number draws
		// over it.
		bool isNewSkill = DBObj.NewSkillsDB.Load().Count > 0;
		newSkillLabel.Active = isNewSkill;
		newSkillParticle.emit = isNewSkill;
		skillButtonGlowParticle.emit = isNewSkill;
		newSkillIcon.renderer.enabled = isNewSkill;
		if(isNewSkill)
		{
			newSkillIcon.layer = DEFLAYER;
			newSkillLabel.layer = DEFLAYER;
			newSkillLabel.Text = DBObj.NewSkillsDB.Load().Count.ToString();
			UnityEngine.Debug.Log("NewSkillsDB: " + DBObj.NewSkillsDB.Load().Count.ToString());
			
			newSkillLabel.forceRedrawImmediate();
			newSkillLabel.RenderQueue = newSkillIcon.gameObject.renderer.material.renderQueue + 1;
			newSkillLabel.forceRedrawImmediate();
		}
	}
	
	public void setBlizzardSkillScreen(bool onOff)
	{
		// Shows or hides the blizzard plane; reached through GUIInterface.
		blizzardSkillPlane.renderer.enabled = onOff;
	}
	
	//events
	void OnEnable()
	{
        // Paired with OnDisable so setGetReward receives showRewards only while this component is
        // enabled.
        RewardHandler.getGlobalReference ().showRewards += new RewardHandler.AbleToReward (setGetReward);
    }

    void OnDisable()
    {
        RewardHandler.getGlobalReference ().showRewards -= new RewardHandler.AbleToReward (setGetReward);
    }
    
    [Serializable]
	public class DialogAtlas
	{
		/// <summary>
		/// Atlas rectangles for the dialog and Next button images; each normal image sits beside
		/// its clicked image at the same YPos, 446 units apart, or 512 for the tuning pair.
		/// </summary>
		public readonly UVUtils.AtlasImagePosition okButtonNormal = new UVUtils.AtlasImagePosition() { XPos = 0f + 446f, YPos = 503f, Height = 131f, Width = 434f };
		public readonly UVUtils.AtlasImagePosition okButtonClicked = new UVUtils.AtlasImagePosition() { XPos = 0f, YPos = 502f, Height = 131f, Width = 434f };
		public readonly UVUtils.AtlasImagePosition skillsButtonNormal = new UVUtils.AtlasImagePosition() {XPos = 0f + 446f, YPos = 1206f, Height = 131f, Width = 434f};
		public readonly UVUtils.AtlasImagePosition skillsButtonClicked = new UVUtils.AtlasImagePosition() {XPos = 0f, YPos = 1206f, Height = 131f, Width = 434f};
		public readonly UVUtils.AtlasImagePosition customizeButtonNormal = new UVUtils.AtlasImagePosition() {XPos = 0f + 446f, YPos = 1348f, Height = 131f, Width = 434f};
		public readonly UVUtils.AtlasImagePosition customizeButtonClicked = new UVUtils.AtlasImagePosition() {XPos = 0f, YPos = 1348f, Height = 131f, Width = 434f};
		public readonly UVUtils.AtlasImagePosition cancelButtonNormal = new UVUtils.AtlasImagePosition() { XPos = 0f + 446f, YPos = 639f, Height = 131f, Width = 434f };
		public readonly UVUtils.AtlasImagePosition cancelButtonClicked = new UVUtils.AtlasImagePosition() { XPos = 0f, YPos = 639f, Height = 131f, Width = 434f };
		public readonly UVUtils.AtlasImagePosition storeButtonNormal = new UVUtils.AtlasImagePosition() {XPos = 0f  + 446f, YPos = 778f , Height = 131f, Width = 434f };
		public readonly UVUtils.AtlasImagePosition storeButtonClicked = new UVUtils.AtlasImagePosition() { XPos = 0f, YPos = 778f ,Height = 131f, Width = 434f };
		
		//ez lesz a tuning, hogy atlep a shopba
		public readonly UVUtils.AtlasImagePosition tunningButtonNormal = new UVUtils.AtlasImagePosition() { XPos = 1024f,YPos = 632f ,Height = 158f, Width = 512f };		
		public readonly UVUtils.AtlasImagePosition tunningButtonClicked = new UVUtils.AtlasImagePosition() { XPos = 1024f + 512f,YPos = 632f ,Height = 158f, Width = 512f };
	}
}
