/*
 * Sets up and runs the tutorial race. When the static start mode is TUTORIAL, Start calls
 * Initialize, which builds four players on a new Map, registers their snails in a RaceSettings
 * component, then adds the skirmish view, an optional banana generator and a cache of skill
 * prefabs. Player 3 is the one the user controls: it gets the menu's current snail, a different
 * skill code and the highlight glow. The other players get a fixed push force of 140. Once goTime
 * is set, Update runs the pre-race countdown and then steps the map, while OnGUI turns phone
 * shakes into player 3's defense.
 */
using UnityEngine;
using System;
using AssemblyCSharp.Reference;
using AssemblyCSharp.Game;
using DBObj = AssemblyCSharp.DBObj;

public class InitGameTutorial : MonoBehaviour {
    public class PlayerColors
    {
        private static Color[] clr = {
											new Color(252.0f/255.0f,1.0f,0.0f/255.0f,1.0f),
											new Color(0.0f/255.0f,51.8f/255.0f,100.0f/255.0f,1.0f),
											new Color(193.0f/255.0f,35.0f/255.0f,0.9098f,1.0f),
											new Color(153.0f/255.0f,0.0f/255.0f,153.0f/255.0f,1.0f)
										};


        /// <summary>
        /// Player ids count from 1, so Id 1 maps to clr[0] and Id 4 to clr[3]; any id outside 1 to
        /// 4 throws IndexOutOfRangeException.
        /// </summary>
        public Color this[int player_id]
        {
            get { return clr[player_id - 1]; }
        }
    }
    
    private int numberOfPlayers = 4;
    public int fieldLength = 10000;
    private int fieldDistance = 50;
    private Map map;
    private ViewMapSkirmish viewSkirmishMap;
	private BananaGenerator generator;
	public float timeToRace = 5;

    private RaceSettings raceSettings;
    private AIProperties generatedAIProperties;

	private float maxSpeed = 160f;            // Snail constant.
	private float defaultForce = 70f;		// Snail constant.
	private float delayBetweenPushes = 2;		// Snail constant.
	public float pumpMaximumValue = 10;
	public float pumpMitigationModifier;
	private float pumpIncrementValue = .1f;
	private float speedMitigationModifier = 1.50f;
	private int shakesRequiredToTriggerDefense = 1;
	public int numberOfCachedItems = 3;

    private int[] skillList = { 11, 10, 24};
    private PlayerColors playerColors = new PlayerColors();
	public bool goTime;
	public static RaceStartMode raceStartMode;

	public RaceSettings MyRaceSettings {
		get { return raceSettings ; }
	}

	public Map Mymap{
		get { return map ; }
	}

	public PlayerColors MyplayerColors{
		get { return playerColors ; }
	}

	private Vector3 acceleration;
	private Vector3 deltaAcceleration;
	private static float accelerometerUpdateInterval = 1.0f / 60.0f;	
	private static float lowPassKernelWidthInSeconds = 1.0f;
	
	private Vector3 lowPassValue = Vector3.zero;
	/// <summary>
	/// With these values the factor is (1/60)/1, about 0.0167, so each OnGUI call moves
	/// lowPassValue roughly 1.7% toward the current reading.
	/// </summary>
	private float lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;

	private float deltaTime;
	private float holdTime = .3f;
	private float shakeDetectionThreshold = 0.4f;

	private bool abbleToDefense;


	public bool isThereBanana;


	public bool AbbleToDefense{
		get { return abbleToDefense; }
		set { abbleToDefense = value; }
	}


    void Start()
    {

		if(raceStartMode == RaceStartMode.TUTORIAL){
			Initialize ();
		}
    }

    public void Initialize() {
		MenuPlayer menuPlayer = MenuPlayer.getMenuPlayerInstance ();
		MenuHandler MH = MenuHandler.GetInstance ();

		if(menuPlayer != null && MH != null){
			// Records the tutorial scene as the screen to return to, but only when both menu
			// singletons exist.
			menuPlayer.PreviousScreen = MenuHandler.GetInstance().tutorialSceneId;
		}

        // setupGameSettings overwrites this reference with the component it adds to this
        // GameObject.
        raceSettings = RaceSettings.getRaceSettingsInstance();

        setupGameSettings();
        buildGameFromSettings();
    }

	// Update is called once per frame
	void Update () {
		if (goTime) { //wait for signal
			// Either the static tutorial start mode or a loaded scene equal to the tutorial scene
			// lets the race advance.
			if (InitGame2.raceStartMode == RaceStartMode.TUTORIAL
			    || (MenuHandler.GetInstance () != null && MenuHandler.GetInstance ().LoadedScene == MenuHandler.GetInstance ().tutorialSceneId)) {
					StepTime (Time.deltaTime);
			}
		}
	}

	void OnGUI() {
		acceleration = Input.acceleration;
		lowPassValue = Vector3.Lerp(lowPassValue, acceleration, lowPassFilterFactor);
		// Subtracting the slow-moving average leaves only sudden changes, which is what counts as
		// a shake.
		deltaAcceleration = acceleration - lowPassValue;

		if (deltaTime > 0) {
			deltaTime -= Time.deltaTime;

		}

		// The threshold is on the squared length, so a shake needs a sudden change of about 0.63
		// or more. deltaTime then blocks repeats for holdTime (0.3 s). No defense fires while
		// abbleToDefense is false.
		if (deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold && deltaTime <= 0 && abbleToDefense==true) {
			map.GetField(3).MyPlayer.forceDefense();
			deltaTime = holdTime;
		}


	}

    /// <summary>
    /// Builds the same level-3 attribute set as setupGameSettings, with the same fixed values, but
    /// adds no skills.
    /// </summary>
    public SnailAttribute getNewAttribute()
    {
        SnailAttribute attributes = new SnailAttribute() {
            Dexterity = AttrLevel_Dexterity.GetAttributeParams(3),
            Speed = AttrLevel_Speed.GetAttributeParams(3),
            Strength = AttrLevel_Strength.GetAttributeParams(3)
        };

		attributes.SpeedMax = maxSpeed;
		attributes.DelayBetweenPushes=delayBetweenPushes;
		attributes.Force = defaultForce;
		attributes.PumpIncrementValue=pumpIncrementValue;
		attributes.PumpMaximiumValue=pumpMaximumValue;
		attributes.PumpMitigationModifier=pumpMitigationModifier;
		attributes.ShakesRequiredForDefense=shakesRequiredToTriggerDefense;
		attributes.SpeedMitigationModifier=speedMitigationModifier;

        return attributes;
    }

	
	// Initialize game dependencies in non-order
    private void setupGameSettings()
    {
        map = new Map();
        // Resets the static id counter before any player is made, because later code picks out the
        // player with Id 3 as the one built when i is 3.
        Player.ResetPlayerID();

		raceSettings = gameObject.AddComponent<RaceSettings>();


        for (int i = 1; i <= numberOfPlayers; ++i)
        {
			DBObj.Snails snail;

			if(i == 3){
				// If no MenuPlayer exists, player 3 also gets a random snail.
				snail = MenuPlayer.getMenuPlayerInstance() != null ? MenuPlayer.getMenuPlayerInstance().CurrentSnail : randomizeSnail();
			}

			else{
				snail = randomizeSnail();
			}

			raceSettings.addSnailObject(snail);
            Player player = new Player(new AssemblyCSharp.DBObj.Statistics())
            {
                DefaultAttributes = new SnailAttribute()
            };

            player.PlayerColor = playerColors[player.Id];
			raceSettings.addPlayerToSnailObject(snail,player, false);

			// This loop runs after every new player over everyone registered so far, so each
			// player other than Id 3 ends up with a manual push force of 140.
			foreach(Player p in raceSettings.getPlayers()){
				if (p.Id != 3){
					p.TotalPushForceManually = true;
					p.TotalPushForce = 140;
				}
			}
			
			// This attribute replaces the empty SnailAttribute the player was created with once it
			// is assigned below.
			SnailAttribute attribute = new SnailAttribute()
			{
			    Dexterity = AttrLevel_Dexterity.GetAttributeParams(3),
			    Speed = AttrLevel_Speed.GetAttributeParams(3),
			    Strength = AttrLevel_Strength.GetAttributeParams(3),
			};
			setPlayerIndependentAttributeValues(attribute);

			if(i == 3){
				foreach (int skillId in skillList)
				{
				    // Player 3 decodes its skills with 101, while the other players use 100.
				    attribute.AddSkill(skillId, AssemblyCSharp.Reference.SkillCode.Decode(skillId,101));
				}
			}
			else{
				foreach (int skillId in skillList)
				{
				    attribute.AddSkill(skillId, AssemblyCSharp.Reference.SkillCode.Decode(skillId,100));
				}
			}

			raceSettings[i - 1].IngamePlayer.DefaultAttributes = attribute;
            
        }

        addPlayersToMap();
    }

    // Setup user interface
    private void buildGameFromSettings()
    {
        ViewMapSkirmish vms = gameObject.AddComponent<ViewMapSkirmish>();
        foreach(ViewFieldSkirmish vf in vms.MyFields)
        {
            // Only the field owned by player 3 gets the glow.
            if(vf.MyField.MyPlayer.Id == 3)
            {
                vf.Player_view.PlayerGlowOn = true;
            }
        }

		if(isThereBanana) {


			GameObject go = GameObject.Find("Banana");

			if(go != null){
				BananaProperties bp = go.GetComponent<BananaProperties>();
				// The generator exists only if the scene has an object named "Banana". Without a
				// BananaProperties component, it keeps its own defaults.
				generator = new BananaGenerator(map);


				if(bp != null) {

					generator.TimeBetweenBananas = bp.timeBetweenBananas;
					generator.BananaTypes = bp.bananaTypes;
					generator.DoBanana = bp.doBanana;
					generator.TimeToDieBanana = bp.timeToDieBanana;
					generator.SizeBanana = bp.sizeBanana;
					generator.SpeedBanana = bp.speedBanana;
					generator.MinPositionBanana = bp.minPositionBanana;
					generator.MaxPositionBanana = bp.maxPositionBanana;
					generator.MoveDirectionBananaX = bp.moveDirectionBananaX;
					generator.MoveDirectionBananaY = bp.moveDirectionBananaY;
				}

			}
		}

		// Prefab caching runs last because it reads the skill lists assigned in setupGameSettings.
		buildGameObjectRepository();
    }



	// Randomize a snail from random parts.
	private DBObj.Snails randomizeSnail() {
		
		// UnityEngine.Random.Range with int arguments excludes the upper bound, so the codes fall
		// in 1-18, 1-25, 1-21 and 1-10.
		return new DBObj.Snails()
		{
			Name = "snailAI",
			PartCodes = new[]{ 
				UnityEngine.Random.Range(1, 19), // Number of heads, with -Randomization
				UnityEngine.Random.Range(1, 26), // Number of bodies, with -Randomization
				UnityEngine.Random.Range(1, 22), // Number of shields, with -Randomization
				UnityEngine.Random.Range(1, 11)  // Number of Accessories, minimum 1 is always none
			}
		};

	}
	
	//Set Default Attributes like speed, pushforce, etc.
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

	void addPlayersToMap()
    {
        foreach (Player player in raceSettings.getPlayers())
        {
            // Every field gets the same length (10000) and distance (50), added in the order that
            // getPlayers returns the players.
            map.AddField(new Field(player) { Length = fieldLength, Distance = fieldDistance });
            player.Map = map;
        }
    }

    /// <summary>
    /// Counts down first and starts stepping the race once the countdown reaches zero. Trace: with
    /// timeToRace at 0.01 and dt at 0.016, only the countdown branch runs and leaves -0.006; from
    /// the next call on, only map and banana stepping run. At exactly 0, both branches run in the
    /// same call.
    /// </summary>
    private void StepTime(float dt)
    {
		if (timeToRace <= 0) {
			map.StepTime (dt);
			if(isThereBanana && generator != null){
				generator.StepTime(dt);
			}
		}
		if (timeToRace >= 0) {
			timeToRace -= dt;
			map.StepTimeToRace(dt);
		}

    }

    /// <summary>
    /// Pre-creates numberOfCachedItems instances of every prefab URI for every skill each player
    /// holds. An exception for one skill is printed and skipped, so the remaining skills are still
    /// cached.
    /// </summary>
    private void buildGameObjectRepository() {
        foreach (Player player in raceSettings.getPlayers()) {
            foreach (SkillBase skill in player.DefaultAttributes.SkillList.Values) {
                try {
                    foreach (string URI in SkillPrefabLoader.getAllPossiblePrefabURIs(skill.SkillCode))
                        GameObjectRepository.getInstance().initObjects(URI, numberOfCachedItems);
                } catch (Exception e) {
                    print(skill.SkillCode);
                    print(e.Message);
                    print(e.StackTrace);
                }
            }
        }

        // Also caches the default prefab for code 70 in the ONSNAIL state, whether or not any
        // player has that skill.
        GameObjectRepository.getInstance().initObjects(SkillPrefabLoader.getDefaultPrefabURI(70, SkillState.ONSNAIL), numberOfCachedItems);
    }
}
