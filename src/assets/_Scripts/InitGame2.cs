/*
 * Sets up and runs a snail race scene. It creates players and their snails, binds keyboard keys to
 * each human player's skills, targets, pump and defense, builds AI players, and registers the
 * players on a shared Map. Initialize must run first: setupGameSettings fills raceSettings and the
 * key tables, then buildGameFromSettings pools skill prefabs and creates the board view. Update
 * then drives StepTime, which counts down timeToRace and afterwards steps the map and the banana
 * generator, while OnGUI turns key presses and device shakes into player actions. The key tables
 * hold 1-based player ids, and raceSettings[id - 1] is expected to hold the player with that id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp.DBObj;
using AssemblyCSharp;
using AssemblyCSharp.Debug;
using AssemblyCSharp.Game;
using AssemblyCSharp.Reference;
using UnityEngine;
using Random = UnityEngine.Random;

public class InitGame2 : MonoBehaviour
{
    #region PUBLIC_MEMBER

    /// <summary>
    /// Defines player's colors for the game board
    /// </summary>
    #region CLASS PlayerColors

    public class PlayerColors
    {
        /// <summary>
        /// Player ids are 1-based: id 1 is yellow, 2 blue, 3 red and 4 purple; any id outside 1..4
        /// indexes past the array and throws.
        /// </summary>
        public Color this[int player_id]
        {
            get
            {
                return clr[player_id - 1];
            }
        }

        private static Color[] clr = new Color[]
        {
            Color.yellow,
            Color.blue,
            Color.red,
            new Color( 0.6f,0,0.6f,1)  // purple
        };
    }
    #endregion
    #region FIELDS

    public PlayerColors MyplayerColors
    {
        get { return playerColors; }
    }

    /// <summary>
    /// True once FROM_MENU setup has placed the menu player on a randomly chosen field.
    /// </summary>
    public bool RandomPlayerSet
    {
        get { return randomPlayerSet; }
    }

    #endregion

    /// <summary>
    /// Fixed step used by SimulateRace, giving 20 steps per simulated second regardless of frame
    /// time.
    /// </summary>
    private const float SIMULATION_STEP_TIME = 0.05f;

    /// <summary>
    /// Static, so it must be set before Start runs; Start only initializes on its own in NEW mode,
    /// and Update and setupGameSettings both branch on it.
    /// </summary>
    public static RaceStartMode raceStartMode;
    
    /// <summary>
    /// FROM_MENU setup overwrites this with the menu's player count; in NEW mode it decides how
    /// many Prefabs/PlayerN prefabs are loaded.
    /// </summary>
    public int numberOfPlayers = 1;
    public int fieldLength = 750;
    public int fieldDistance = 50;
    /// <summary>
    /// Id of the field that buildGameFromSettings highlights; FROM_MENU setup replaces it with a
    /// random position for the menu player.
    /// </summary>
    public int fieldOfPlayerFromMenu = 1;
    /// <summary>
    /// Countdown in seconds before the race proper; StepTime lowers it and starts the race once it
    /// reaches zero or less.
    /// </summary>
    public float timeToRace = 5;
    public float defaultForce;
    public float maxSpeed = 30.0f;
    public float delayBetweenPushes = 1f;
    public float pumpMaximumValue = 15;
    public float pumpIncrementValue = 0.1f;
    public float pumpMitigationModifier;
    public float speedMitigationModifier = 1.0f;
    public int shakesRequiredToTriggerDefense = 1;
    public float CooldownOnRaceStart = 3f;
    /// <summary>
    /// Number of instances pooled per skill prefab path in buildGameObjectRepository.
    /// </summary>
    public int numberOfCachedItems = 3;
    public Camera buttonsCamera;
    public CameraMoveForTest mainCamera;
    public bool AIfromMenu = false; // from Menu true, random false
    public UVChangerForStart start;

    #endregion

    #region PRIVATE_MEMBER


    private int humanPlayerId = 0;
    /// <summary>
    /// Maps a skill key to the player and skill it fires; only human players get entries.
    /// </summary>
    private Dictionary<KeyCode, PlayerSkillCodePair> buttons = new Dictionary<KeyCode, PlayerSkillCodePair>();
    /// <summary>
    /// Maps a target key to {target player id, casting player id}.
    /// </summary>
    private Dictionary<KeyCode, int[]> targetButtons = new Dictionary<KeyCode, int[]>();
    /// <summary>
    /// Per player id, the skill key waiting for a target, or KeyCode.None when nothing is pending.
    /// </summary>
    private Dictionary<int, KeyCode> pressedButtons = new Dictionary<int, KeyCode>();
    private Dictionary<KeyCode, int> pumpButtons = new Dictionary<KeyCode, int>();
    private Dictionary<KeyCode, int> doBanana = new Dictionary<KeyCode, int>();
    private Dictionary<KeyCode, int> defenseButtons = new Dictionary<KeyCode, int>();
    private Map map;
    private ViewMapSkirmish viewSkirmishMap;
    private BananaGenerator generator;
    private RaceSettings raceSettings;
    private AIProperties generatedAIProperties;
    private bool raceStarted = false;
    private PlayerColors playerColors = new PlayerColors();
    /// <summary>
    /// Seconds during which further shakes are ignored after one has triggered a defense.
    /// </summary>
    private float holdTime = 0.3f;  //startValues for shaking detection
    private float deltaTime = 0f;

    private static float accelerometerUpdateInterval = 1.0f / 60.0f;
    private static float lowPassKernelWidthInSeconds = 1.0f;
    /// <summary>
    /// Compared with the squared magnitude of the filtered-out acceleration, so a jolt of about
    /// 0.63 g (the square root of 0.4) or more counts as a shake.
    /// </summary>
    private float shakeDetectionThreshold = 0.4f;
    /// <summary>
    /// With a 1/60 s interval and a 1 s kernel, each call moves the low-pass value 1/60 of the way
    /// toward the new reading, so it follows slow tilt while sudden jolts show up in
    /// deltaAcceleration.
    /// </summary>
    private float lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
    private Vector3 lowPassValue = Vector3.zero;
    private Vector3 acceleration;
    private Vector3 deltaAcceleration;
    private bool randomPlayerSet = false;
    private Animation bunnyAnim;

    #endregion

    #region MONO_BEHAVIOUR

    /// <summary>
    /// Only NEW mode initializes here; other modes need Initialize called before Update runs,
    /// because Update uses bunnyAnim and the map.
    /// </summary>
    void Start()
    {
        
        if (raceStartMode == RaceStartMode.NEW)
        {
            Initialize();
        }
    }

    void Update()
    {

        // In NEW mode or in the prototype level scene, every frame sets the countdown flag, plays
        // the bunny animation and advances the race by the frame's delta time.
        if (raceStartMode == RaceStartMode.NEW || MenuHandler.GetInstance().LoadedScene == MenuHandler.GetInstance().protoLevelSceneId)
        {
            start.StartCountDown = true;
            bunnyAnim.Play();
            StepTime(Time.deltaTime);
        }
    }

    void OnGUI()
    {
        // Subtracting the low-pass average from the raw reading isolates sudden motion; a large
        // enough jolt applies the owner's defense and starts the holdTime cooldown, so one shake
        // fires only once.
        acceleration = Input.acceleration;
        lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
        deltaAcceleration = acceleration - lowPassValue;

        if (deltaTime > 0)
        {
            deltaTime -= Time.deltaTime;
        }

        // raceSettings is null until Initialize has run, so shakes before then are ignored.
        if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold && deltaTime <= 0 && raceSettings != null)
        {
            raceSettings.Owner.IngamePlayer.ApplyDefense();
            deltaTime = holdTime;
        }

        if (Event.current.type == EventType.KeyDown)
        {
            // A skill that needs a target is only remembered as pending for its player; one that
            // doesn't fires at once with target 0 and clears any pending skill.
            PlayerSkillCodePair skillCodePair = null;
            buttons.TryGetValue(Event.current.keyCode, out skillCodePair);
            if (skillCodePair != null)
            {
                if (skillCodePair.NeedTarget)
                    pressedButtons[skillCodePair.PlayerRef.Id] = Event.current.keyCode;
                else
                {
                    pressedButtons[skillCodePair.PlayerRef.Id] = KeyCode.None;
                    skillCodePair.PlayerRef.Fire(skillCodePair.SkillCode, 0);
                }
            }

            // A target key fires its player's pending skill at the chosen target; the pending key
            // is not cleared, so another target key fires the same skill again.
            int[] target = null;
            targetButtons.TryGetValue(Event.current.keyCode, out target);
            if (target != null)
            {
                int targetNumber = target[0];
                int playerNumber = target[1];
                KeyCode skillKey = pressedButtons[playerNumber];
                if (skillKey != KeyCode.None)
                {
                    skillCodePair = buttons[skillKey];
                    skillCodePair.PlayerRef.Fire(skillCodePair.SkillCode, targetNumber);
                }
            }

            int playerNr = 0;
            playerNr = 0;
            // TryGetValue leaves 0 for an unbound key, and player ids start at 1, so 0 means no
            // match; a found id minus one gives its raceSettings index.
            pumpButtons.TryGetValue(Event.current.keyCode, out playerNr);
            if (playerNr != 0)
                raceSettings[playerNr - 1].IngamePlayer.Pump();

            playerNr = 0;
            defenseButtons.TryGetValue(Event.current.keyCode, out playerNr);
            if (playerNr != 0)
                raceSettings[playerNr - 1].IngamePlayer.ApplyDefense();
        }
    }

    #endregion

    #region PUBLIC_METHODS

    /// <summary>
    /// Initializes all game components and settings. Must be invoked at the beginning of the game (e.g. in Unity's start function).
    /// </summary>
    public void Initialize()
    {
        // Replaced by a new component in NEW and FROM_MENU modes; only RESTART keeps this
        // instance.
        raceSettings = RaceSettings.getRaceSettingsInstance();
        // Must come before buildGameFromSettings, which reads the players' skill lists and the map
        // fields created here.
        setupGameSettings();        // create player objects, ...
        buildGameFromSettings();    // link MonoBehaviour components
        bunnyAnim = GameObject.Find("animals_bunny_01").GetComponent<Animation>();
    }

    /// <summary>
    /// Runs the race without rendering in fixed 0.05 s steps, stopping at the map's end condition
    /// or once the map's elapsed time passes 600 s.
    /// </summary>
    public void SimulateRace()
    {
        while (!Map.getGlobalReference().CheckEndCondition())
        {
            StepTime(SIMULATION_STEP_TIME);
            if (Map.getGlobalReference().ElapsedTime > 600f)//quit even if noone won after 600s 
                break;
        }
    }
    #endregion

    #region PRIVATE_METHODS

    private void setupGameSettings()
    {
        map = new Map();
        // Called before any Player is constructed, because the id-based lookups in this class
        // expect the nth player created to have id n.
        Player.ResetPlayerID();
        if (raceStartMode == RaceStartMode.NEW)
        {
            raceSettings = this.gameObject.AddComponent<RaceSettings>();
            // Every player is created before any is built, because buildPlayer's target-key loop
            // reads every raceSettings entry.
            for (int i = 1; i <= numberOfPlayers; ++i)
            {
                Snails snailObject = randomizeSnail();
                raceSettings.addSnailObject(snailObject);
                raceSettings.addPlayerToSnailObject(snailObject, new Player(new Statistics()));
            }

            for (int i = 1; i <= numberOfPlayers; ++i)
            {
                // Player i uses Prefabs/Player{i}, whose controlledBy field decides whether it
                // becomes a human or an AI player.
                this.buildPlayer(raceSettings[i - 1].IngamePlayer, i); // so far only humans
            }
        }
        if (raceStartMode == RaceStartMode.FROM_MENU)
        {
            TouchHandler.CurrentCamera = buttonsCamera;
            MenuSkirmishRaceSetup strSetup = MenuSkirmishRaceSetup.getMenuSkirmishRaceSetupInstance();
            numberOfPlayers = strSetup.NumberOfPlayers;
            raceSettings = this.gameObject.AddComponent<RaceSettings>();

            if (AssemblyCSharp.Debug._DEBUG.logRaceSettingsOnStart)
            {
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("Race starting with the following settings:");
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("----------------------------");
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("Number of players: " + numberOfPlayers.ToString());
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("Difficulty: " + strSetup.Difficulity.ToString());
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("Map id: " + strSetup.MapID.ToString());
                AssemblyCSharp.Debug.LogInterface.Console.writeToConsole("----------------------------");
            }


            //----------------------    Menu random fieldpos for menuPlayer
            fieldOfPlayerFromMenu = Random.Range(1, numberOfPlayers + 1);
            // Random.Range with int arguments excludes the upper bound, so the menu player lands
            // on a field from 1 to numberOfPlayers (1..4 for four players); the clamp below only
            // matters when numberOfPlayers is below 1.
            randomPlayerSet = true;
            if (numberOfPlayers < fieldOfPlayerFromMenu)
                fieldOfPlayerFromMenu = numberOfPlayers;

            for (int i = 1; i <= numberOfPlayers; ++i)
            {
                // The menu player takes its statistics, snail and attribute levels from the menu,
                // and its keys from Prefabs/Player1 whatever field it lands on.
                if (i == fieldOfPlayerFromMenu)//-------MENU_PLAYER-------
                {
                    MenuPlayer menuPlayer = MenuPlayer.getMenuPlayerInstance();
                    Player playerObject = new Player(menuPlayer.Achievements.Statistics);
                    playerObject.PlayerColor = playerColors[playerObject.Id];
                    raceSettings.addSnailObject(menuPlayer.CurrentSnail);
                    raceSettings.addPlayerToSnailObject(menuPlayer.CurrentSnail, playerObject, true);

                    SnailAttribute attributes = new SnailAttribute()
                    {
                        Dexterity = AttrLevel_Dexterity.GetAttributeParams(menuPlayer.CurrentSnail.SnailAttributes.Dexterity),
                        Speed = AttrLevel_Speed.GetAttributeParams(menuPlayer.CurrentSnail.SnailAttributes.Speed),
                        Strength = AttrLevel_Strength.GetAttributeParams(menuPlayer.CurrentSnail.SnailAttributes.Strength),
                    };

                    setPlayerIndependentAttributeValues(attributes);
                    GameObject thisPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Player1"));
                    Player_Attr prefabvalues = thisPrefab.GetComponent<Player_Attr>();
                    int skillIndex = 0;



                    // Selected skills are bound to skillKeys in selection order, so the prefab
                    // needs at least as many skill keys as there are selected skills.
                    foreach (Skills skill in strSetup.SelectedSkills)
                    {
                        attributes.AddSkill(skill.SkillCode, SkillCode.Decode(skill.SkillCode, skill.SkillLevel));
                        PlayerSkillCodePair pair = new PlayerSkillCodePair()
                        {
                            PlayerRef = raceSettings[i - 1].IngamePlayer,
                            SkillCode = skill.SkillCode,
                            NeedTarget = SkillCode.Decode(skill.SkillCode, skill.SkillLevel).CanCastOther
                        };

                        buttons.Add(prefabvalues.skillKeys[skillIndex], pair);
                        skillIndex++;
                    }
                    raceSettings[i - 1].IngamePlayer.DefaultAttributes = attributes;
                    raceSettings[i - 1].IngamePlayer.initCoolDownList(CooldownOnRaceStart);

                    int target = 0;
                    // One target key per other player in ascending id order; each entry stores the
                    // target id k and the caster's id.
                    for (int k = 1; k <= numberOfPlayers; ++k)
                    {
                        if (k == raceSettings[i - 1].IngamePlayer.Id)
                            continue;
                        targetButtons.Add(prefabvalues.targetKeys[target], new int[] { k, raceSettings[i - 1].IngamePlayer.Id });
                        target++;


                    }
                    // Starts with no pending skill, so a target key pressed before any skill key
                    // does nothing.
                    pressedButtons.Add(raceSettings[i - 1].IngamePlayer.Id, KeyCode.None);
                    pumpButtons.Add(prefabvalues.pumpKey, raceSettings[i - 1].IngamePlayer.Id);
                    doBanana.Add(prefabvalues.bananaKey, raceSettings[i - 1].IngamePlayer.Id);
                    defenseButtons.Add(prefabvalues.defenseKey, raceSettings[i - 1].IngamePlayer.Id);

                }
                else//-------AI_PLAYER------- 
                {
                    Snails snail = randomizeSnail(); ///NOT FROM MENU
                    raceSettings.addSnailObject(snail);
                    Player playerObject = new Player(new Statistics()) { DefaultAttributes = new SnailAttribute() };
                    playerObject.PlayerColor = playerColors[playerObject.Id];
                    raceSettings.addPlayerToSnailObject(snail, playerObject);
                    setPlayerIndependentAttributeValues(raceSettings[i - 1].IngamePlayer.DefaultAttributes);
                    // Every AI player shares the one cached AIProperties object, so all of them
                    // are built from the same settings.
                    generateAIProperties(strSetup.Difficulity);
                    this.buildAIPlayer(generatedAIProperties, raceSettings[i - 1].IngamePlayer);
                    playerObject.initCoolDownList(CooldownOnRaceStart);
                }
            }
            // Menu-mode players are added to the map here, whereas in NEW mode buildPlayer adds
            // each field.
            addPlayersToMap();
        }
        // RESTART leaves the map created above without any players.
        if (raceStartMode == RaceStartMode.RESTART)
        {

        }
    }

    private void buildGameFromSettings()
    {
        this.buildGameObjectRepository();
        ViewMapSkirmish skirmishMap = this.gameObject.AddComponent<ViewMapSkirmish>();

        // Highlights the menu player's field; in NEW mode fieldOfPlayerFromMenu keeps its
        // inspector value.
        foreach (ViewFieldSkirmish field in skirmishMap.MyFields)
        {
            if (field.MyField.MyPlayer.Id == fieldOfPlayerFromMenu)
            {
                field.Player_view.PlayerGlowOn = true;
                break;
            }
        }

        GameObject banana = GameObject.Find("Banana");
        BananaProperties bananaProperties = banana.GetComponent<BananaProperties>();
        // If the Banana object has no BananaProperties, the generator keeps its own settings.
        generator = new BananaGenerator(map);

        if (bananaProperties != null)
        {
            generator.TimeBetweenBananas = bananaProperties.timeBetweenBananas;
            generator.BananaTypes = bananaProperties.bananaTypes;
            generator.DoBanana = bananaProperties.doBanana;
            generator.TimeToDieBanana = bananaProperties.timeToDieBanana;
            generator.SizeBanana = bananaProperties.sizeBanana;
            generator.SpeedBanana = bananaProperties.speedBanana;
            generator.MinPositionBanana = bananaProperties.minPositionBanana;
            generator.MaxPositionBanana = bananaProperties.maxPositionBanana;
            generator.MoveDirectionBananaX = bananaProperties.moveDirectionBananaX;
            generator.MoveDirectionBananaY = bananaProperties.moveDirectionBananaY;
        }
    }

    private Snails randomizeSnail()
    {
        // Random.Range's exclusive upper bound gives part codes 1-18, 1-25, 1-21 and 1-10.
        return new Snails()
        {
            Name = "snailAI",
            PartCodes = new int[4] { 
                Random.Range(1, 19), 
                Random.Range(1, 26),
                Random.Range(1, 22),
                Random.Range(1, 11)
            }
        };
    }

    /// <summary>
    /// Turns a PlayerN prefab's settings into the player's attributes, key bindings or AI, then
    /// sets its map and cooldowns and adds its field; every player must already be in raceSettings
    /// for the target keys.
    /// </summary>
    private Player buildPlayer(Player player_model, int prefab_id)
    {
        GameObject thisPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Player" + prefab_id));
        Player_Attr prefabvalues = thisPrefab.GetComponent<Player_Attr>();
        SnailAttribute attributes = new SnailAttribute();
        this.setPlayerIndependentAttributeValues(attributes);

        if (prefabvalues.controlledBy == PlayerControl.HUMAN)
        {
            attributes.Dexterity = AttrLevel_Dexterity.GetAttributeParams(prefabvalues.DexterityLevel);
            attributes.Speed = AttrLevel_Speed.GetAttributeParams(prefabvalues.SpeedLevel);
            attributes.Strength = AttrLevel_Strength.GetAttributeParams(prefabvalues.StrengthLevel);

            // skillList, skillLevels and skillKeys are read with the same index, so they need
            // matching lengths.
            for (int i = 0; i < prefabvalues.skillList.Length; i++)
            {
                SkillBase skillBase = SkillCode.Decode(prefabvalues.skillList[i], prefabvalues.skillLevels[i]);
                skillBase.Level = prefabvalues.skillLevels[i];
                attributes.AddSkill(prefabvalues.skillList[i], skillBase);

                PlayerSkillCodePair pair = new PlayerSkillCodePair();
                pair.PlayerRef = player_model;
                pair.SkillCode = prefabvalues.skillList[i];
                pair.NeedTarget = skillBase.CanCastOther;
                buttons.Add(prefabvalues.skillKeys[i], pair);
            }



            // One targetKeys entry is used per other player, so the prefab needs numberOfPlayers -
            // 1 of them.
            int target = 0;
            for (int i = 1; i <= numberOfPlayers; i++)
            {
                if (i == player_model.Id)
                    continue;
                targetButtons.Add(prefabvalues.targetKeys[target], new int[] { raceSettings[i - 1].IngamePlayer.Id, player_model.Id });
                target++;
            }
            pressedButtons.Add(player_model.Id, KeyCode.None);
            pumpButtons.Add(prefabvalues.pumpKey, player_model.Id);
            doBanana.Add(prefabvalues.bananaKey, player_model.Id);
            defenseButtons.Add(prefabvalues.defenseKey, player_model.Id);
        }

        // Set before the AI branch, because buildAIPlayer builds on DefaultAttributes.
        player_model.DefaultAttributes = attributes;

        //------------------------ AI BUILD HERE -----------------------------
        if (prefabvalues.controlledBy == PlayerControl.AI)
        {
            // A missing AIProperties only prints a message; buildAIPlayer is still called with it.
            if (prefabvalues.AI_properties == null)
                print("Player" + player_model.Id + " is an AI but properties missing.");
            this.buildAIPlayer(prefabvalues.AI_properties, player_model);
        }

        player_model.Map = this.map;
        player_model.initCoolDownList(CooldownOnRaceStart);    
        this.map.AddField(
            new Field(player_model)
            {
                Length = this.fieldLength,
                Distance = this.fieldDistance
            }
        );

        return player_model;
    }

    /// <summary>
    /// The builder derives attributes from the current defaults, so DefaultAttributes must be set
    /// first; the result is then scaled to 85%, so a speed of 10 becomes 8.5.
    /// </summary>
    private void buildAIPlayer(AIProperties properties, Player player_model)
    {
        AIBuilder builder = new AIBuilder(properties);

        player_model.DefaultAttributes = builder.buildAttributes(player_model.DefaultAttributes);
        SnailAI ai = builder.buildAI();
        ai.subscribePlayer(player_model);
        player_model.AI_Instance = ai;
        //snails slower by 15%
        player_model.DefaultAttributes.Speed *= 0.85f;
        player_model.DefaultAttributes.Strength *= 0.85f;
        player_model.DefaultAttributes.Dexterity *= 0.85f;
    }

    /// <summary>
    /// Copies the inspector values that are the same for every player onto the given attributes.
    /// </summary>
    private void setPlayerIndependentAttributeValues(SnailAttribute attributes)
    {
        attributes.SpeedMax = maxSpeed;
        attributes.DelayBetweenPushes = delayBetweenPushes;
        attributes.Force = defaultForce;
        attributes.PumpIncrementValue = pumpIncrementValue;
        attributes.PumpMaximiumValue = pumpMaximumValue;
        attributes.PumpMitigationModifier = pumpMitigationModifier;
        attributes.ShakesRequiredForDefense = shakesRequiredToTriggerDefense;
        attributes.SpeedMitigationModifier = speedMitigationModifier;
    }

    /// <summary>
    /// Loads the prefab component once and edits it in place. With AIfromMenu true, level 7 on HARD
    /// gives 9 attribute and skill points, 3 skills and tierMax 9 / 3 + 1 = 4; otherwise the loaded
    /// values stay as they are.
    /// </summary>
    private void generateAIProperties(RaceDifficulty difficulty)
    {
        int desiredLevel = 0;
        int playerLevel = PlayerLevel.ConvertToLevel(GameObject.Find("MenuPlayer").GetComponent<MenuPlayer>().CurrentSnail.ExperiencePoints);
        if (generatedAIProperties == null)
        {
            GameObject thisPrefab = (GameObject)Resources.Load("Prefabs/testAI");
            generatedAIProperties = thisPrefab.GetComponent<AIProperties>();
        }

        if (AIfromMenu == true)
        {
            switch (difficulty)
            {
                case RaceDifficulty.EASY:
                    // EASY is two levels below the player with a floor of 0, MEDIUM matches the
                    // player, and HARD is two above with a cap of 30.
                    desiredLevel = playerLevel - 2;
                    if (desiredLevel < 0)
                        desiredLevel = 0;

                    generatedAIProperties.pumpingMin = 4;
                    generatedAIProperties.pumpingMax = 7;
                    generatedAIProperties.reakcionTimeMin = 300;
                    generatedAIProperties.reakcionTimeMax = 600;
                    break;
                case RaceDifficulty.MEDIUM:
                    desiredLevel = playerLevel;
                    generatedAIProperties.pumpingMin = 5;
                    generatedAIProperties.pumpingMax = 9;
                    generatedAIProperties.reakcionTimeMin = 250;
                    generatedAIProperties.reakcionTimeMax = 500;
                    break;
                case RaceDifficulty.HARD:
                    desiredLevel = playerLevel + 2;
                    if (desiredLevel > 30)
                        desiredLevel = 30;

                    generatedAIProperties.pumpingMin = 6;
                    generatedAIProperties.pumpingMax = 11;
                    generatedAIProperties.reakcionTimeMin = 200;
                    generatedAIProperties.reakcionTimeMax = 400;
                    break;
            }
            generatedAIProperties.attributePoints = desiredLevel;
            generatedAIProperties.skillPoints = desiredLevel;
            generatedAIProperties.numberOfSkills = 3;
            // Integer division, so a desiredLevel of 5 gives 5 / 3 + 1 = 2.
            generatedAIProperties.tierMax = (int)desiredLevel / generatedAIProperties.numberOfSkills+1;
        }
        
    }

    private void addPlayersToMap()
    {
        foreach (Player playerObject in raceSettings.getPlayers())
        {
            this.map.AddField(
                new Field(playerObject)
                {
                    Length = fieldLength,
                    Distance = fieldDistance
                });
            playerObject.Map = this.map;
        }
    }

    /// <summary>
    /// Counts timeToRace down and steps the map's countdown until it goes negative; the first call
    /// at zero or below force-pushes every player once, and from then on the map and banana
    /// generator advance each call.
    /// </summary>
    private void StepTime(float dt)
    {
        if (timeToRace <= 0)
        {
            if (!raceStarted)
            {
                raceStarted = true;

                foreach (Field field in map.GetFieldList())
                {
                    field.MyPlayer.forcePush();
                }
            }
            this.map.StepTime(dt);
            generator.StepTime(dt);
        }

        // At exactly zero both branches run in the same call. With timeToRace 0.02 and dt 0.05,
        // the countdown goes to -0.03 and the race starts on the next call.
        if (timeToRace >= 0)
        {
            timeToRace -= dt;
            this.map.StepTimeToRace(dt);
        }
    }

    /// <summary>
    /// Pools numberOfCachedItems instances of every prefab that any player's skills can use.
    /// </summary>
    private void buildGameObjectRepository()
    {
        foreach (Player player in raceSettings.getPlayers())
        {
            foreach (SkillBase skill in player.DefaultAttributes.SkillList.Values)
            {
                // A skill whose prefabs can't be loaded is logged and skipped, so the remaining
                // skills are still pooled.
                try
                {
                    foreach (String skillPrefabURI in SkillPrefabLoader.getAllPossiblePrefabURIs(skill.SkillCode))
                    {
                        GameObjectRepository.getInstance().initObjects(skillPrefabURI, this.numberOfCachedItems);
                    }
                }
                catch (Exception ex)
                {
                    print(skill.SkillCode);
                    // most likely error: neither onSnail nor in the air prefab for this skill available
                    print(ex.Message);
                    print(ex.StackTrace);
                }
            }
        }

        // The banana prefab is pooled whatever skills the players have.
        GameObjectRepository.getInstance().initObjects(
            SkillPrefabLoader.getDefaultPrefabURI(
                70,                                     // Banana
                SkillState.ONSNAIL), 
                this.numberOfCachedItems);
    }

    #endregion
}
