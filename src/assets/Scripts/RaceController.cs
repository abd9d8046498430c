/*
 * Sets up, runs and tears down one snail race in the scene. Initialize first calls setParameters,
 * which reads the selected tournament race and the menu snail into the private fields. It then
 * passes those fields to the CreateGame model and then to CreateGameGUI, so the calls must stay in
 * that order. Update runs the end-of-race sequence once when the in-game player finishes, steps
 * the model while gameIsOn is true, and starts the race when a boss cutscene animation stops.
 * OnGUI turns accelerometer shakes or alt key presses into defense. exit, restart and the
 * navigation methods all end by resetting the controller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AssemblyCSharp;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Reference;
using AssemblyCSharp.Game;

public class RaceController : MonoBehaviour
{
    //Game behavior variables
    public int[] PUMPMIN_BOOST_MULTIPLIER = { 0, 0, 0, 1 };
    /// <summary>
    /// Same indexing as the minimum table, added to PumpMax: part code 2 adds 1 and part code 3
    /// adds 2.
    /// </summary>
    public int[] PUMPMAX_BOOST_MULTIPLIER = { 0, 0, 1, 2 };
    /// <summary>
    /// This default and the tuning fields down to CooldownOnRaceStart are overwritten in
    /// setParameters from the human PlayerInfo and the RaceInfo before CreateGame receives them;
    /// fieldOfPlayerFromMenu changes only when a HUMAN player is found.
    /// </summary>
    private float maxSpeed = 30.0f; // Max running speed of the Snail
    private float delayBetweenPushes = 1.0f; // Delay between Pushes
    private float pumpMaximumValue = 15.0f; // Max speed increass when pushed
    private float pumpIncrementValue = 0.1f;// increment value for pushing
    private float speedMitigationModifier = 1.0f; // how much is the speed mitigated over time
    private int shakesRequiredToTriggerDefense = 1; // how much shake is required to trigger defense
    private int numberOfPlayers = 1; //How many player
    private int fieldLength = 750; // The length of the field
    private int fieldDistance = 50; // The distance of the skill from the start in the firs lap
    private int fieldOfPlayerFromMenu = 1; // Which field is player assigned by the menu
    private float CooldownOnRaceStart = 3.0f; // Time required to start the race in seconds
    private float defaultForce;
    private float pumpMitigationModifier;
    private bool useFieldFromMenu;

    // Dispose gameobjects
    private Dictionary<GameObject, string> disposableGameObjects = new Dictionary<GameObject, string>();
    /// <summary>
    /// The setter replaces the whole dictionary rather than merging into it.
    /// </summary>
    public Dictionary<GameObject, string> DisposableGameObjects
    {
        get { return disposableGameObjects; }
        set { disposableGameObjects = value; }
    }

    //Players stats
    private float playerPumpingMin;
    private float playerPumpingMax;
    /// <summary>
    /// Filled in setParameters in the same order as the AI players are found, so index i lines up
    /// with enemys[i] and enemyAIPropertys[i].
    /// </summary>
    private float[] enemyPumpingMin;
    private float[] enemyPumpingMax;
    private Statistics myStat; // stats of player
    private Snails myPlayerSnail; // Snail of player
    private List<Snails> enemys; // enemys of player
    private List<SnailAI> enemyAIPropertys; // enemys AIs
    /// <summary>
    /// Holds the codes of the player's charged skills, followed by each enemy skill code that is
    /// not already in the list; CreateGameGUI receives it.
    /// </summary>
    List<int> skillist = new List<int>();

    //Fields global varibales
    static float accelerometerUpdateInterval = 1.0f / 60.0f;
    static float lowPassKernelWidthInSeconds = 1.0f;
    List<Vector3> enemySizes = new List<Vector3>();
    /// <summary>
    /// When set to true, Update polls cutScene's animation every frame, so playBossCutScene must
    /// have created cutScene first.
    /// </summary>
    public bool PlayingBossCutScene
    {
        get { return playingBossCutScene; }
        set { playingBossCutScene = value; }
    }

    /// <summary>
    /// Set in setParameters when any enemy's AIInfo.IsBoss is true; bossId then holds the BossID of
    /// the last such enemy.
    /// </summary>
    private bool isBoss;
    public bool IsBoss
    {
        get { return isBoss; }
        set { isBoss = value; }
    }

    private int bossId;
    public int BossId
    {
        get { return bossId; }
        set { bossId = value; }
    }

    /// <summary>
    /// Overwritten by raceInfo.TimeToRace in setParameters and passed to both the model and the
    /// GUI.
    /// </summary>
    private float timeToRace = 5.0f; //in seconds

    /// <summary>
    /// Stays null until setParameters has run.
    /// </summary>
    public RaceInfo CurrentRaceInfo
    {
        get { return raceInfo; }
    }
    private float fieldLengthInWorldCoord;
    private Vector3 startPosPlayer1;
    private float distanceBetweenFields;
    private Vector3 endPos;
    private int typeOfField;
    private int typeOfConsole;

    public int FieldLength
    {
        get { return fieldLength; }
    }
    private Vector3 startPrefPos;
    private Vector3 endPrefPos;
    private Vector3 fieldPrefPos;
    private float followModifier;
    private float followDistance;
    private float timeToBlanketRise;
    private Vector3 playerSize;
    /// <summary>
    /// Cooldown after a detected shake: OnGUI loads it into deltaTime and blocks further shake
    /// triggers until deltaTime counts down to zero or below.
    /// </summary>
    private float holdTime = 0.3f; // The holding time of the device for a shake
    float deltaTime = 0.0f; // in seconds
    /// <summary>
    /// Compared with sqrMagnitude, so it is in squared units; 0.4 matches a high-pass magnitude of
    /// about 0.63.
    /// </summary>
    private float shakeDetectionThreshold = 0.4f; // The force (strength of the shake) above it is shake
    private float lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
    private Vector3 lowPassValue = Vector3.zero;
    Vector3 acceleration = Vector3.zero;
    Vector3 deltaAcceleration = Vector3.zero;

    //Coins
    private int numberOfCoins;
    private int numberOfCoinGroups;
    private List<float> positionsOfStars;
    private float distanceBetweenCoins;

    //EndGame related stuff
    private bool endTheGame = true;
    private bool playingBossCutScene;

    //General game Classes
    private bool gameIsOn;
    /// <summary>
    /// True only while restartGame runs exit and the MenuHandler reload calls, so other code can
    /// tell a restart from a plain exit.
    /// </summary>
    public bool isRestarting;
    private CreateGame gameModell; // the modell behind the game
    private CreateGameGUI gameGUI; // GUI of the game
    private RaceSettings raceSettings; // Race Setting for Race controller
    private RewardHandler handlingSystem; // Handling system
    private TutorailHandler tutorialHandler;
    /// <summary>
    /// Set in Initialize and returned by getGlobalReference, which gives null before the first
    /// Initialize.
    /// </summary>
    private static RaceController global_reference_racecontroller;
    private Camera cameraToTouchHandler;
    private GameObject cutScene; // cutscene for boss races
    public CreateGameGUI GameGUI
    {
        get { return this.gameGUI; }
    }

    public Camera CameraToTouchHandler
    {
        get { return this.cameraToTouchHandler; }
    }

    // Get RaceInformation for data analisys
    private RaceInfo raceInfo;
    /// <summary>
    /// Replaced by the dictionary that RewardHandler.saveGame returns when the race finishes; it
    /// stays empty before that.
    /// </summary>
    private Dictionary<string, string> flurryParameters = new Dictionary<string, string>();
    public Dictionary<string, string> FlurryParameters
    {
        get { return flurryParameters; }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Method evoked by Menu Handler
    public void Initialize()
    {
        // startGame reads the touch camera through getGlobalReference, so this reference must
        // exist before the race starts.
        global_reference_racecontroller = this;
        this.gameIsOn = false;
        // Re-armed so that the new race's finish is handled once.
        this.endTheGame = true;
        handlingSystem = new RewardHandler();
        // Added as a component here and destroyed in ResetRaceController; OnGUI null-checks it
        // because OnGUI can run before Initialize.
        raceSettings = gameObject.AddComponent<RaceSettings>();

        //create Game Settings
        this.setParameters();
        this.gameModell = new CreateGame(this.playerPumpingMin, this.playerPumpingMax, this.myStat, this.myPlayerSnail,
            this.enemys, this.enemyAIPropertys, this.maxSpeed, this.defaultForce, this.delayBetweenPushes,
            this.pumpMaximumValue, this.pumpIncrementValue, this.speedMitigationModifier, this.pumpMitigationModifier, this.shakesRequiredToTriggerDefense, this.numberOfPlayers,
            this.fieldLength, this.fieldDistance, this.fieldOfPlayerFromMenu, CooldownOnRaceStart, this.useFieldFromMenu, this.enemyPumpingMin, this.enemyPumpingMax, timeToRace,
            numberOfCoins, numberOfCoinGroups, distanceBetweenCoins, positionsOfStars);
        // The model settings are built before the GUI because the GUI constructor reads
        // gameModell.MyMap.
        this.gameModell.createGameSettings();

        //create Graphical Settings
        this.gameGUI = new CreateGameGUI(this.gameModell.MyMap, fieldLengthInWorldCoord,
            skillist, startPosPlayer1, distanceBetweenFields, endPos, typeOfField, typeOfConsole,
            startPrefPos, fieldPrefPos, endPrefPos, followModifier, followDistance, timeToBlanketRise, timeToRace, playerSize, enemySizes);
        // Cached so startGame can hand it to TouchHandler and enable its AudioListener.
        cameraToTouchHandler = gameGUI.ConsoleControll.MyCameraToTuchhandler;
        tutorialHandler = gameObject.AddComponent<TutorailHandler>();
        tutorialHandler.Initialize();
    }

    //Check for end
    void Update()
    {
        // Each link of the chain is null-checked before the next is read, and endTheGame makes the
        // block run only once per race.
        if (RaceSettings.getRaceSettingsInstance() != null && RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer != null
            && RaceSettings.getRaceSettingsInstance().Owner.IngamePlayer.FinishedTheRace && endTheGame)
        {
            this.gameGUI.FieldControll.endGame();
            this.gameGUI.EndControll.endGame();
            this.gameGUI.ConsoleControll.endGame();

            // Saves the game through RewardHandler and keeps its returned parameters for
            // FlurryParameters.
            flurryParameters = this.handlingSystem.saveGame();

            endTheGame = false;
        }
        // gameIsOn is switched by the start, pause and continue methods, so a paused model gets no
        // time steps, and rewards are checked each frame before the step.
        if (gameIsOn && gameModell != null)
        {
            handlingSystem.checkReward();
            this.gameModell.StepTime(Time.deltaTime); //Do the REAL behavior of the game
        }
        if (playingBossCutScene)
        {
            // The race starts only after the cutscene animation has finished; the cutscene object
            // is destroyed after startGame has switched the camera back.
            if (!cutScene.animation.isPlaying)
            {
                this.startGame();
                Destroy(cutScene);
                playingBossCutScene = false;
            }
        }
    }

    /// <summary>
    /// Unity can call OnGUI several times per frame, once per GUI event, so the filter update and
    /// the cooldown decrement below run per call rather than per frame.
    /// </summary>
    void OnGUI()
    {
        // simple method to get the acceleration data
        // from unity documentation
        acceleration = Input.acceleration;

        // Perform the Lerp and store its value in lowPassValue
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);

        // Subtract the low-pass value from the current value to get a simplified high-pass filter      
        deltaAcceleration = acceleration - lowPassValue;

        // Counts down the cooldown set after the last shake.
        if (deltaTime > 0)
        {
            deltaTime -= Time.deltaTime;
        }

        // Lower our sqrMagnitude to allow for less "strength" required per shake.
        // This value should be tuned to fit your specific needs.

        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold && deltaTime <= 0 && raceSettings != null)
        {
            raceSettings.Owner.IngamePlayer.forceDefense();
            deltaTime = holdTime;
        }

        // If statement to handle testing on PC or Mac: a key pressed with alt forces the defense
        if (Event.current.type == EventType.KeyDown && Event.current.alt && raceSettings != null)
        {
            raceSettings.Owner.IngamePlayer.forceDefense();
        }
    }

    //--------------------------------
    // Methods
    //--------------------------------
    public void startGame()
    {
        //Start the Race,
        //Be aware, the countDown starts at this point

        SendStartLevelFlurryEvents();

        // Switches touch input from the cutscene camera, if one was used, back to the race console
        // camera.
        TouchHandler.CurrentCamera = getGlobalReference().CameraToTouchHandler;
        this.gameGUI.startGame();

        AudioClipRepository audioclipRep = AudioClipRepository.getInstance();
        // Stops every audio source first, so only the race music, unless the menu turned it off,
        // plays from here on.
        audioclipRep.StopAllAudioSources();
        if (!MenuHandler.GetInstance().turnOffRaceMusic)
        {
            SoundManager.PlayConnection("Race_Music", false, 0);
        }
        this.cameraToTouchHandler.GetComponent<AudioListener>().enabled = true;

        // Set last, so Update starts stepping the model only after the GUI has started.
        gameIsOn = true;
    }

    public void pauseGame()
    {
        //Stop the Race/Game

        this.gameIsOn = false;
        // The model stops stepping at once because gameIsOn is false; the GUI pauses itself.
        this.gameGUI.pauseGame();
    }

    public void continueGame()
    {
        //Continue the Race/Game from the point it was stopped
        this.gameIsOn = true;
        this.gameGUI.continueGame();
    }

    public void pauseGameTutorial()
    {
        this.gameIsOn = false;
        this.gameGUI.pauseGameTutorial();
    }

    public void continueGameTutorial()
    {
        this.gameIsOn = true;
        this.gameGUI.continueGameTutorial();
    }

    public void exit()
    {
        //Exit the Game
        endTheGame = false;
        this.gameModell.exit();
        this.gameGUI.exit();
        this.ResetRaceController();
    }

    public void restartGame()
    {
        isRestarting = true;
        exit();
        // RestartRace is called before LoadRace; isRestarting stays true through both calls.
        MenuHandler.GetInstance().RestartRace();
        MenuHandler.GetInstance().LoadRace();
        isRestarting = false;
    }

    public void nextGame()
    {
        MenuHandler menuHandl = MenuHandler.GetInstance();
        TournamentControl tourControl = TournamentControl.getInstance();
        int lastPlayedTournamentId = tourControl.SelectedTournament;
        // SetNextLevel moves the tournament selection on, and SelectedTournament is read again
        // afterwards because it may have changed. A true result takes the branch that shows the
        // result screen instead of skill selection.
        bool juststarted = TournamentControl.SetNextLevel();
        int savedTournamentId = tourControl.SelectedTournament;

        if (!juststarted)
        {
            exit();

            // The race is exited and unloaded before the next screen loads, and progress is saved
            // under the tournament id read after SetNextLevel.
            menuHandl.UnloadRace();
            menuHandl.navigationManager.TryJumpingToExistingScreen(menuHandl.skillSelectionMenuSceneId);
            menuHandl.LoadScene(menuHandl.skillSelectionMenuSceneId);

            PlayerProgressDB.Save(savedTournamentId);
        }
        else
        {
            Debug.Log("JATEK VEGE");
            // Preloads the menu scenes before the race is torn down, then goes to the result
            // screen while the navigation stack points at the tournament menu.
            menuHandl.PreloadScenes(menuHandl.menuScenes, 0, true);
            exit();

            menuHandl.UnloadRace();
            menuHandl.navigationManager.TryJumpingToExistingScreen(menuHandl.tournamentMenuSceneId);
            menuHandl.LoadScene(menuHandl.resultScreenSceneId);

            PlayerProgressDB.Save(savedTournamentId);
        }
    }

    public void menuGame()
    {
        MenuHandler menuHandl = MenuHandler.GetInstance();
        // Unlike nextGame, this unloads the race and loads the main scene before calling exit.
        menuHandl.UnloadRace();
        menuHandl.LoadScene(menuHandl.mainSceneId);
        exit();
    }

    public void levelSelectGame()
    {
        MenuHandler menuHandl = MenuHandler.GetInstance();
        menuHandl.UnloadRace();
        menuHandl.LoadScene(menuHandl.raceMenuSceneId);
        exit();
    }



    public void setParameters()
    {
        TournamentControl tC = TournamentControl.getInstance();
        // raceInfo is taken from the currently selected tournament and race; CurrentRaceInfo
        // returns it afterwards.
        TournamentInfo currTournament = tC.Tournaments[tC.SelectedTournament];
        raceInfo = currTournament.Races[tC.SelectedRace];
        Snails menuSnail = MenuPlayer.getMenuPlayerInstance().CurrentSnail;
        if (menuSnail == null)
        {
            Debug.Log("hianyzik a menuplayer");
        }
        PlayerInfo p = null; // find main snail
        List<PlayerInfo> enemies = new List<PlayerInfo>();
        // If several HUMAN players exist, the last one wins, and its dictionary key becomes the
        // player's field. A HUMAN player must be present, since p is dereferenced below.
        foreach (KeyValuePair<int, PlayerInfo> v in raceInfo.Players)
        {
            if (v.Value.ControlledBy == ControlSource.HUMAN)
            {
                p = v.Value;
                this.fieldOfPlayerFromMenu = v.Key;
            }
            else if (v.Value.ControlledBy == ControlSource.AI)
            {
                enemies.Add(v.Value);
            }
        }
        // Example: a PumpMin of 2 and a PartCodes[4] of 3 give a playerPumpingMin of 3.
        this.playerPumpingMin = p.PumpMin + this.PUMPMIN_BOOST_MULTIPLIER[menuSnail.PartCodes[4]];
        this.playerPumpingMax = p.PumpMax + this.PUMPMAX_BOOST_MULTIPLIER[menuSnail.PartCodes[4]];
        myStat = new Statistics();
        myStat.load();
        myPlayerSnail = new Snails();
        myPlayerSnail.Name = menuSnail.Name;
        // Copies the five part codes into a new array, so the race snail does not share the menu
        // snail's array.
        myPlayerSnail.PartCodes = new int[] { menuSnail.PartCodes[0], menuSnail.PartCodes[1], menuSnail.PartCodes[2], menuSnail.PartCodes[3], menuSnail.PartCodes[4] };

        skillist = new List<int>();
        CurrentSkills temp = new CurrentSkills();

        // Skills with zero charge are left out of the race, out of skillist and out of the saved
        // CurrentSkills, which is rewritten under the snail's name.
        foreach (Skills s in CurrentSkills.load(menuSnail.Name))
        {
            if (s.SkillCharge != 0)
            {
                temp.ActualSkills.Add(s.SkillCode);
                myPlayerSnail.SnailSkills.Add(s);
                skillist.Add(s.SkillCode);
            }
        }
        temp.Name = MenuPlayer.getMenuPlayerInstance().CurrentSnail.Name;
        temp.save();
        myPlayerSnail.SnailAttributes.Dexterity = menuSnail.SnailAttributes.Dexterity;
        myPlayerSnail.SnailAttributes.Speed = menuSnail.SnailAttributes.Speed;
        myPlayerSnail.SnailAttributes.Strength = menuSnail.SnailAttributes.Strength;

        // Counts every entry in the race, the human player included.
        numberOfPlayers = raceInfo.Players.Count;
        this.enemys = new List<Snails>();
        isBoss = false;
        enemySizes = new List<Vector3>();
        enemyAIPropertys = new List<SnailAI>();
        foreach (PlayerInfo ep in enemies)
        {
            Snails e = new Snails();
            e.Name = ep.PlayerName;
            // The enemy part-code array is built from head, head, shell, adornment and extension,
            // in that order.
            e.PartCodes = new int[] { ep.Head, ep.Head, ep.Shell, ep.Adornment, ep.Extension };
            foreach (KeyValuePair<int, int> sid in ep.SkillsWithLevels)
            {
                // Each skill's charge is derived by decoding its code and level through
                // SkillCode.Decode.
                e.SnailSkills.Add(new Skills(e.Name, sid.Key, sid.Value, SkillCode.Decode(sid.Key, sid.Value).SkillCharge));
            }
            e.SnailAttributes.Dexterity = ep.Dexterity;
            e.SnailAttributes.Speed = ep.Speed;
            e.SnailAttributes.Strength = ep.Strength;
            enemys.Add(e);
            foreach (Skills s in e.SnailSkills)
            {
                if (!skillist.Contains(s.SkillCode))
                {
                    skillist.Add(s.SkillCode);
                }
            }

            // Enemy scale is uniform on all three axes, and its index matches the enemy's position
            // in enemys.
            enemySizes.Add(new Vector3(ep.SizeScale, ep.SizeScale, ep.SizeScale));

            //enemy AI
            AIInfo currentAI = ep.AiInfo;
            AIProperties ai = new AIProperties();
            if (currentAI.IsBoss)
            {
                isBoss = true;
                bossId = currentAI.BossID;
            }

            ai.arcadeMinimumSpeedForce = currentAI.ArcadeMinimumSpeedForce;
            ai.arcadeDifficulity = currentAI.ArcadeModeSpeedModifier;
            ai.arcadeDistance = currentAI.ArcadeDistance;
            ai.mentality = currentAI.Mentality;
            ai.skillUsePreference = currentAI.SkillUsePreference;
            ai.targetSelectPreference = currentAI.TargetSelectPreference;
            ai.timeToWait = currentAI.TimeToWait;
            ai.pumpingMin = ep.PumpMin;
            ai.pumpingMax = ep.PumpMax;
            ai.lostPumpByDefensePercent = currentAI.LostPumpByDefense;
            ai.reakcionTimeMin = currentAI.ReactionTimeMin;
            ai.reakcionTimeMax = currentAI.ReactionTimeMax;
            ai.reakcionTimeMeanwhileDefense = currentAI.ReactionTimeMeanwhileDefense;
            ai.numberOfSkills = ep.SkillsWithLevels.Count;
            // Skills are set manually, banana use and AI pumping are switched off, and skill use,
            // defense and arcade mode follow the AIInfo settings.
            ai.setManualAISkills = true;
            ai.enableAIActions = true;
            ai.enableSkillUse = currentAI.EnableSkillUse;
            ai.enableDefense = currentAI.EnableDefense;
            ai.enableBananaUse = false;
            ai.enablePumping = false;
            ai.enableArcadeMode = currentAI.EnableArcadeMode;

            AIBuilder aiBuilder = new AIBuilder(ai);
            // The built AI is appended in the same order as enemys.
            enemyAIPropertys.Add(aiBuilder.buildAI());


        }

        this.maxSpeed = p.MaxSpeed;
        this.defaultForce = p.DefaultForce;
        this.delayBetweenPushes = p.DelayBetweenPushes;
        this.pumpMaximumValue = p.PumpMaximumValue;
        this.pumpIncrementValue = p.PumpIncrementValue;
        this.speedMitigationModifier = p.SpeedMitigationModifier;
        this.pumpMitigationModifier = p.PumpMitigationModifier;
        this.shakesRequiredToTriggerDefense = p.ShakesToTriggerDefense;

        // The race-level values come from RaceInfo, while the physics values above come from the
        // human player's PlayerInfo.
        this.fieldLength = raceInfo.FieldLength;
        this.fieldDistance = raceInfo.SkillDistance;
        this.CooldownOnRaceStart = (float)(raceInfo.CooldownOnRaceStart);
        this.useFieldFromMenu = true;



        // Pump limits are copied again from the same enemies list, so their order matches enemys
        // and enemyAIPropertys.
        List<float> enmypmin = new List<float>();
        List<float> enmypmax = new List<float>();

        foreach (var pinfo in enemies)
        {
            enmypmin.Add((float)pinfo.PumpMin);
            enmypmax.Add((float)pinfo.PumpMax);
        }
        this.enemyPumpingMin = enmypmin.ToArray();
        this.enemyPumpingMax = enmypmax.ToArray();

        this.timeToRace = (float)(raceInfo.TimeToRace);

        this.fieldLengthInWorldCoord = (float)(raceInfo.FieldLengthInWorldCoordinates);
        this.startPosPlayer1 = raceInfo.FirstPlayerPosition;
        this.distanceBetweenFields = raceInfo.DistanceBetweenFields;
        typeOfField = raceInfo.MapId;
        typeOfConsole = raceInfo.GuiId;
        this.startPrefPos = raceInfo.StartSignPrefabPosition;
        this.endPrefPos = raceInfo.FinishPrefabPosition;
        this.fieldPrefPos = raceInfo.FieldPrefabPosition;
        followModifier = raceInfo.CameraFollowSpeed;
        followDistance = raceInfo.CameraFollowDistance;
        playerSize = new Vector3(p.SizeScale, p.SizeScale, p.SizeScale);
        positionsOfStars = new List<float>();
        numberOfCoins = raceInfo.NumberOfCoins;
        numberOfCoinGroups = raceInfo.NumberOfCoinGroups;
        // The empty list created above is replaced by raceInfo's own list reference, so the model
        // and raceInfo share the same list.
        positionsOfStars = raceInfo.PositionsOfStars;
        distanceBetweenCoins = raceInfo.DistanceBetweenCoins;
        timeToBlanketRise = raceInfo.TimeToBlanketRise;
    }

    public static RaceController getGlobalReference()
    {
        return global_reference_racecontroller;
    }

    /// <summary>
    /// Nulls the model, GUI and reward handler so Update stops using them, then destroys the two
    /// components that Initialize added; Unity removes destroyed components at the end of the
    /// frame.
    /// </summary>
    private void ResetRaceController()
    {
        this.gameIsOn = false;
        this.gameModell = null;
        this.gameGUI = null;
        this.handlingSystem = null;
        //New Tutorial script
        Destroy(tutorialHandler);
        //end script
        Destroy(raceSettings);
    }

    /// <summary>
    /// Boss ids 1 to 11 each choose a cutscene prefab and a clip. Each case plays the clip once as
    /// an effect, turns off its looping, and points TouchHandler at the cutscene camera. Any other
    /// id creates nothing and leaves cutScene unchanged.
    /// </summary>
    public void playBossCutScene(int bossId)
    {
        AudioClipRepository audRep = AudioClipRepository.getInstance();
        switch (bossId)
        {
            case 1:
                cutScene = (GameObject) Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss1"));
                audRep.playAudioSource(audRep.SteamShellBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.SteamShellBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 2:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss2"));
                audRep.playAudioSource(audRep.TronBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.TronBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 3:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss3"));
                audRep.playAudioSource(audRep.DragoSnailBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.DragoSnailBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 4:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss4"));
                audRep.playAudioSource(audRep.BohocBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.BohocBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 5:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss5"));
                audRep.playAudioSource(audRep.CaptainPiratosBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.CaptainPiratosBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 6:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss6"));
                audRep.playAudioSource(audRep.GhoulBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.GhoulBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 7:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss7"));
                audRep.playAudioSource(audRep.LunaSoneaBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.LunaSoneaBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 8:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss8"));
                audRep.playAudioSource(audRep.SherifBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.SherifBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 9:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss9"));
                audRep.playAudioSource(audRep.VikingBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.VikingBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 10:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss10"));
                audRep.playAudioSource(audRep.GenieBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.GenieBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;

            case 11:
                cutScene = (GameObject)Instantiate(Resources.Load("Prefabs/BossCutScenes/miniboss11"));
                audRep.playAudioSource(audRep.AngelBossCutScene, false, AudioType.EFFECTS);
                audRep.putOnLoop(audRep.AngelBossCutScene, false, AudioType.DEFAULT);
                TouchHandler.CurrentCamera = cutScene.GetComponent<BossCutScene>().myCamera;
                break;
        }
    }

    /// <summary>
    /// Sends the start-of-level analytics event for the selected tournament. Tournament 1 uses
    /// fixed names for races 1 to 4 only, tournament 2 puts the race number into the event name,
    /// and tournaments 3 and 4 pass it as a parameter. Other tournaments send nothing.
    /// </summary>
    private static void SendStartLevelFlurryEvents()
    {
        var parameters = new Dictionary<string, string>();

        switch (TournamentControl.getInstance().SelectedTournament)
        {
            case 1:
                var raceNumber = TournamentControl.getInstance().SelectedRace;
                switch (raceNumber)
                {
                    case 1:
                        FlurryManager.LogEvent("lvl_1_start");
                        break;
                    case 2:
                        FlurryManager.LogEvent("lvl_2_start");
                        break;
                    case 3:
                        FlurryManager.LogEvent("lvl_3_start");
                        break;
                    case 4:
                        FlurryManager.LogEvent("lvl_4_start");
                        break;
                }
                break;
            case 2:
                parameters.Add("raceNumber", TournamentControl.getInstance().SelectedRace.ToString());
                var eventName = "lvl_start_rimi_pines_lvl" + TournamentControl.getInstance().SelectedRace;
                FlurryManager.LogEvent(eventName, parameters);
                break;
            case 3:
                parameters.Add("raceNumber", TournamentControl.getInstance().SelectedRace.ToString());
                FlurryManager.LogEvent("lvl_start_halloween", parameters);
                break;
            case 4:
                parameters.Add("raceNumber", TournamentControl.getInstance().SelectedRace.ToString());
                FlurryManager.LogEvent("lvl_start_desert_run", parameters);
                break;
        }
    }

    private void HandleEndRacePlayHavenRequests()
    {
    }
}
