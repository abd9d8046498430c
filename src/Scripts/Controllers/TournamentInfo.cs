/*
 * Holds the settings parsed for each racer (PlayerInfo), each race (RaceInfo) and each race reward
 * (RewardInfo), along with a race's progress fields. A RaceInfo owns its players by key, a list of
 * rewards and a list of star positions. RaceInfo.Clone copies the settings and clones every
 * player, and each PlayerInfo.Clone in turn rebuilds its skill-level dictionary and clones its AI
 * info. RewardInfo stores its data as positional strings. Its nested Converter reads those strings
 * back as typed values, choosing the index by reward type and returning a fixed fallback for types
 * a getter does not cover.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player info.
/// </summary>
public class PlayerInfo : ICloneable
{
	private ControlSource controlledBy;
	private int head;
	private int shell;
	private int adornment;
	private int extension;
	private int pumpMin;
	private int pumpMax;
	private float pumpIncrementValue;
	private float pumpMaximumValue;
	private float maxSpeed;
	private float delayBetweenPushes;
	private float speedMitigationModifier;
	private float pumpMitigationModifier;
	private int shakesToTriggerDefense;
	private int strength;
	private int dexterity;
	private int speed;
	private AIInfo aiInfo;
	private float sizeScale;
	private float defaultForce;
	private string playerName;

	/// <summary>
	/// Maps a skill code to its level. The dictionary is created with the object and has no setter,
	/// so callers fill and edit it in place through SkillsWithLevels.
	/// </summary>
	private Dictionary<int, int> skillsWithLevels = new Dictionary<int, int>();

	public PlayerInfo()
	{
	}

	public ControlSource ControlledBy {
		get {
			return this.controlledBy;
		}
		set {
			controlledBy = value;
		}
	}

	public int Head {
		get {
			return this.head;
		}
		set {
			head = value;
		}
	}

	public int Shell {
		get {
			return this.shell;
		}
		set {
			shell = value;
		}
	}

	public int Adornment {
		get {
			return this.adornment;
		}
		set {
			adornment = value;
		}
	}

	public int Extension {
		get {
			return extension;
		}
		set {
			extension = value;
		}
	}

	public Dictionary<int, int> SkillsWithLevels {
		get {
			return skillsWithLevels;
		}
	}

	public int PumpMin {
		get {
			return this.pumpMin;
		}
		set {
			pumpMin = value;
		}
	}


	public int PumpMax {
		get {
			return this.pumpMax;
		}
		set {
			pumpMax = value;
		}
	}

	public float PumpIncrementValue {
		get {
			return this.pumpIncrementValue;
		}
		set {
			pumpIncrementValue = value;
		}
	}

	public float PumpMaximumValue {
		get {
			return this.pumpMaximumValue;
		}
		set {
			pumpMaximumValue = value;
		}
	}

	public float MaxSpeed {
		get {
			return this.maxSpeed;
		}
		set {
			maxSpeed = value;
		}
	}

	public float DelayBetweenPushes {
		get {
			return this.delayBetweenPushes;
		}
		set {
			delayBetweenPushes = value;
		}
	}

	public float SpeedMitigationModifier {
		get {
			return this.speedMitigationModifier;
		}
		set {
			speedMitigationModifier = value;
		}
	}

	public float PumpMitigationModifier {
		get {
			return this.pumpMitigationModifier;
		}
		set {
			pumpMitigationModifier = value;
		}
	}

	public int ShakesToTriggerDefense {
		get {
			return this.shakesToTriggerDefense;
		}
		set {
			shakesToTriggerDefense = value;
		}
	}

	public int Strength {
		get {
			return this.strength;
		}
		set {
			strength = value;
		}
	}

	public int Dexterity {
		get {
			return this.dexterity;
		}
		set {
			dexterity = value;
		}
	}

	public int Speed {
		get {
			return this.speed;
		}
		set {
			speed = value;
		}
	}

	public AIInfo AiInfo {
		get {
			return this.aiInfo;
		}
		set {
			aiInfo = value;
		}
	}

	public float SizeScale
	{
		get {
			return sizeScale;
		}
		set {
			sizeScale = value;
		}
	}

	public float DefaultForce {
		get {
			return defaultForce;
		}
		set {
			defaultForce = value;
		}
	}

	public string PlayerName {
		get {
			return playerName;
		}
		set {
			playerName = value;
		}
	}
	
	/// <summary>
	/// Writes the scalar settings inside one bracket, then the AI info and each skill on indented
	/// lines below it. RaceInfo.ToString embeds this text for each of its players.
	/// </summary>
	public override string ToString ()
	{
		// AiInfo is passed as argument 17, but the format string has no placeholder for it. The
		// bracket therefore jumps from Speed to SizeScale, and the next line writes the AI info
		// instead.
		string result = string.Format ("[PlayerInfo: ControlledBy={0}, Head={1}, Shell={2}, Adornment={3}, Extension={4}, PumpMin={5}, PumpMax={6}, PumpIncrementValue={7}, PumpMaximumValue={8}, MaxSpeed={9}, DelayBetweenPushes={10}, SpeedMitigationModifier={11}, PumpMitigationModifier={12}, ShakesToTriggerDefense={13}, Strength={14}, Dexterity={15}, Speed={16}, SizeScale={18}, DefaultForce={19}, PlayerName={20}]", 
									ControlledBy, Head, Shell, Adornment, Extension, PumpMin, PumpMax, PumpIncrementValue, PumpMaximumValue, MaxSpeed, DelayBetweenPushes, SpeedMitigationModifier, PumpMitigationModifier, ShakesToTriggerDefense, Strength, Dexterity, Speed, AiInfo, SizeScale, DefaultForce, PlayerName);

		// A null aiInfo concatenates as an empty string, which leaves a blank indented line.
		result += Environment.NewLine + "\t\t\t" + aiInfo + Environment.NewLine;
		// Example: skill 3 at level 2 adds the line "Skill 3; rank: 2".
		foreach (KeyValuePair<int, int> x in skillsWithLevels) {
			result += "\t\t\tSkill " + x.Key + "; rank: " + x.Value + Environment.NewLine;
		}

		return result;
	}

	/// <summary>
	/// Builds a new PlayerInfo through the setters and copies every field. The skill dictionary and
	/// the AI info object are not shared with this instance, so edits to either on the copy leave
	/// this one unchanged.
	/// </summary>
	public object Clone ()
	{
		PlayerInfo newPlayerInfo = new PlayerInfo();
		
		newPlayerInfo.ControlledBy = this.controlledBy;
		newPlayerInfo.Head = this.head;
		newPlayerInfo.Shell = this.shell;
		newPlayerInfo.Adornment = this.adornment;
		newPlayerInfo.Extension = this.extension;
		newPlayerInfo.PumpMin = this.pumpMin;
		newPlayerInfo.PumpMax = this.pumpMax;
		newPlayerInfo.PumpIncrementValue = this.pumpIncrementValue;
		newPlayerInfo.PumpMaximumValue = this.pumpMaximumValue;
		newPlayerInfo.MaxSpeed = this.maxSpeed;
		newPlayerInfo.DelayBetweenPushes = this.delayBetweenPushes;
		newPlayerInfo.SpeedMitigationModifier = this.speedMitigationModifier;
		newPlayerInfo.PumpMitigationModifier = this.pumpMitigationModifier;
		newPlayerInfo.ShakesToTriggerDefense = this.shakesToTriggerDefense;
		newPlayerInfo.Strength = this.strength;
		newPlayerInfo.Dexterity = this.dexterity;
		newPlayerInfo.Speed = this.speed;
		newPlayerInfo.SizeScale = this.sizeScale;
		newPlayerInfo.DefaultForce = this.defaultForce;
		newPlayerInfo.PlayerName = this.playerName;

		// Entries go into the clone's own fresh dictionary instead of reusing this one. The keys
		// cannot collide because they come from a dictionary.
		foreach(KeyValuePair<int, int> x in this.skillsWithLevels) {
			newPlayerInfo.SkillsWithLevels.Add(x.Key, x.Value);
		}

		// Without AI info, the clone keeps its default of null.
		if(this.aiInfo != null) {
			newPlayerInfo.AiInfo = this.aiInfo.Clone() as AIInfo;
		}

		return newPlayerInfo;
	}
}
/// <summary>
/// Race info.
/// </summary>
public class RaceInfo : ICloneable
{
	private int mapId;
	private int guiId;
	private int fieldLength;
	private int fieldLengthInWorldCoordinates;
	private int skillDistance;
	private float timeToRace;
	/// <summary>
	/// Racers keyed by an int. Clone gives each entry its own PlayerInfo copy.
	/// </summary>
	private Dictionary<int, PlayerInfo> players = new Dictionary<int, PlayerInfo>();
	/// <summary>
	/// Rewards for this race, in list order. Clone copies the list but keeps the same RewardInfo
	/// objects.
	/// </summary>
	private List<RewardInfo> rewards = new List<RewardInfo>();
	private float cooldownOnRaceStart;
	private Vector3 firstPlayerPosition;
	private float distanceBetweenFields;
	private Vector3 startSignPrefabPosition;
	private Vector3 finishSignPrefabPosition;
	private Vector3 fieldPrefabPosition;
	private float cameraFollowSpeed;
	private float cameraFollowDistance;
	private Vector3 cameraOnStartMoveFrom;
	private Vector3 cameraOnStartMoveTo;
	private Vector3 cameraOnStartRotateFrom;
	private Vector3 cameraOnStartRotateTo;
    private float cameraOnStartIntarpolationTime;
    private Vector3 cameraOnEndMoveFrom;
    private Vector3 cameraOnEndMoveTo;
    private Vector3 cameraOnEndRotateFrom;
    private Vector3 cameraOnEndRotateTo;
    private float cameraOnEndInterpolationTime;

    private Vector3 startPlayerNamePosition;
    private Vector3 startPlayerNameRotation;
    private Vector3 startPlayerNamePositionFrom;
    private Vector3 startPlayerNameRotationFrom;
    private float startPlayerNameMoveTime;
    private string startPlayerName;
    private TFontType startPlayerNameType;

    private Vector3 startEnemyNamePosition;
    private Vector3 startEnemyNameRotation;
    private Vector3 startEnemyNamePositionFrom;
    private Vector3 startEnemyNameRotationFrom;
    private float startEnemyNameMoveTime;
    private string startEnemyName;
    private TFontType startEnemyNameType;

    private float startNameFadeTime;
    /// <summary>
    /// These are progress fields, unlike the layout settings above. They start as not completed,
    /// with 0 stars and a race time of -1, and Clone leaves them at these starting values.
    /// </summary>
    private bool isCompleted;
	private bool isTutorialCompleted;
	private int starsAquired = 0;
	private int raceTime = -1;

	private int numberOfCoins;
	private int numberOfCoinGroups;
	/// <summary>
	/// Star positions exposed without a setter, so they are filled in place through
	/// PositionsOfStars.
	/// </summary>
	private List<float> positionsOfStars = new List<float>();
	private float distanceBetweenCoins;
	private float fadingTime;
	private float coinTime;
	private float coinShellCommingOutTime;
    private float timeToBlanketRise;

    public RaceInfo()
    {
    }

    public int MapId {
		get {
			return this.mapId;
		}
		set {
			mapId = value;
		}
	}

    public int GuiId {
		get {
			return this.guiId;
		}
		set {
			guiId = value;
		}
	}

    public int FieldLength {
		get {
			return this.fieldLength;
		}
		set {
			fieldLength = value;
		}
	}

    public int FieldLengthInWorldCoordinates
    {
        get {
            return fieldLengthInWorldCoordinates;
        }
        set {
            fieldLengthInWorldCoordinates = value;
        }
    }

    public int SkillDistance {
		get {
			return this.skillDistance;
		}
		set {
			skillDistance = value;
		}
	}

    public float TimeToRace {
		get {
			return this.timeToRace;
		}
		set {
			timeToRace = value;
		}
	}

    public Dictionary<int, PlayerInfo> Players {
		get {
			return players;
		}
	}

    public List<RewardInfo> Rewards {
		get {
			return rewards;
		}
	}

    public float CooldownOnRaceStart
    {
        get {
            return cooldownOnRaceStart;
        }
        set {
            cooldownOnRaceStart = value;
        }
    }

    public Vector3 FirstPlayerPosition
    {
        get {
            return this.firstPlayerPosition;
        }
        set {
            this.firstPlayerPosition = value;
        }
    }

    public float DistanceBetweenFields {
        get {
            return this.distanceBetweenFields;
        }
        set {
            this.distanceBetweenFields = value;
        }
    }

    public Vector3 StartSignPrefabPosition
    {
        get {
            return startSignPrefabPosition;
        }
        set {
            startSignPrefabPosition = value;
        }
    }

    /// <summary>
    /// The property name drops "Sign" but reads and writes finishSignPrefabPosition. Clone and
    /// ToString both go through this name.
    /// </summary>
    public Vector3 FinishPrefabPosition {
        get {
            return finishSignPrefabPosition;
        }
        set {
            finishSignPrefabPosition = value;
        }
    }

    public Vector3 FieldPrefabPosition {
        get {
            return fieldPrefabPosition;
        }
        set {
            fieldPrefabPosition = value;
        }
    }

    public float CameraFollowSpeed {
        get {
            return cameraFollowSpeed;
        }
        set {
            cameraFollowSpeed = value;
        }
    }

    public float CameraFollowDistance
    {
        get {
            return cameraFollowDistance;
        }
        set {
            cameraFollowDistance = value;
        }
    }

    public Vector3 CameraOnStartMoveFrom {
        get {
            return cameraOnStartMoveFrom;
        }
        set {
            cameraOnStartMoveFrom = value;
        }
    }

    public Vector3 CameraOnStartMoveTo {
        get {
            return cameraOnStartMoveTo;
        }
        set {
            cameraOnStartMoveTo = value;
        }
    }

    public Vector3 CameraOnStartRotateFrom
    {
        get {
            return cameraOnStartRotateFrom;
        }
        set {
            cameraOnStartRotateFrom = value;
        }
    }

    public Vector3 CameraOnStartRotateTo
    {
        get {
            return cameraOnStartRotateTo;
        }
        set {
            cameraOnStartRotateTo = value;
        }
    }

    /// <summary>
    /// This is the start-camera interpolation time. Its name is spelled differently from
    /// CameraOnEndInterpolationTime, so a search for one will not find the other.
    /// </summary>
    public float CameraOnStartIntarpolationTime
    {
        get {
            return cameraOnStartIntarpolationTime;
        }
        set {
            cameraOnStartIntarpolationTime = value;
        }
    }

    public Vector3 CameraOnEndMoveFrom
    {
        get {
            return cameraOnEndMoveFrom;
        }
        set {
            cameraOnEndMoveFrom = value;
        }
    }

    public Vector3 CameraOnEndMoveTo {
        get {
            return cameraOnEndMoveTo;
        }
        set {
            cameraOnEndMoveTo = value;
        }
    }


    public Vector3 CameraOnEndRotateFrom
    {
        get {
            return cameraOnEndRotateFrom;
        }
        set {
            cameraOnEndRotateFrom = value;
        }
    }

    public Vector3 CameraOnEndRotateTo
    {
        get {
            return cameraOnEndRotateTo;
        }
        set {
            cameraOnEndRotateTo = value;
        }
    }


    public float CameraOnEndInterpolationTime
    {
        get {
            return cameraOnEndInterpolationTime;
        }
        set {
            cameraOnEndInterpolationTime = value;
        }
    }

    public bool IsCompleted {
        get {
            return isCompleted;
        }
        set {
            isCompleted = value;
        }
    }

    public bool IsTutorialCompleted
    {
        get {
            return this.isTutorialCompleted;
        }
        set {
            isTutorialCompleted = value;
        }
    }

    public int RaceTime {
        get {
            return raceTime;
        }
        set {
            raceTime = value;
        }
    }

    public int StarsAquired {
        get {
            return starsAquired;
        }
        set {
            starsAquired = value;
        }
    }

    public int NumberOfCoins {
        get {
            return numberOfCoins;
        }
        set {
            numberOfCoins = value;
        }
    }

    public int NumberOfCoinGroups {
        get {
            return numberOfCoinGroups;
        }
        set {
            numberOfCoinGroups = value;
        }
    }
    
    /// <summary>
    /// Returns the live list, so adding to it changes this race directly.
    /// </summary>
    public List<float> PositionsOfStars {
        get {
            return positionsOfStars;
        }
    }

    public float DistanceBetweenCoins {
        get {
            return distanceBetweenCoins;
        }
        set {
            distanceBetweenCoins = value;
        }
    }

    public float FadingTime {
        get {
            return fadingTime;
        }
        set {
            fadingTime = value;
        }
    }

    public float CoinTime
    {
        get {
            return coinTime;
        }
        set {
            coinTime = value;
        }
    }

    public float CoinShellCommingOutTime
    {
        get {
            return coinShellCommingOutTime;
        }
        set {
            coinShellCommingOutTime = value;
        }
    }

    public float TimeToBlanketRise
    {
        get {
            return timeToBlanketRise;
        }

        set {
            timeToBlanketRise = value;
        }
    }

    public Vector3 StartPlayerNamePosition
    {
        get
        {
            return startPlayerNamePosition;
        }

        set
        {
            startPlayerNamePosition = value;
        }
    }

    public Vector3 StartEnemyNamePosition
    {
        get
        {
            return startEnemyNamePosition;
        }

        set
        {
            startEnemyNamePosition = value;
        }
    }

    public string StartPlayerName
    {
        get
        {
            return startPlayerName;
        }

        set
        {
            startPlayerName = value;
        }
    }

    public string StartEnemyName
    {
        get
        {
            return startEnemyName;
        }

        set
        {
            startEnemyName = value;
        }
    }

    public float StartPlayerNameMoveTime
    {
        get
        {
            return startPlayerNameMoveTime;
        }

        set
        {
            startPlayerNameMoveTime = value;
        }
    }

    public float StartEnemyNameMoveTime
    {
        get
        {
            return startEnemyNameMoveTime;
        }

        set
        {
            startEnemyNameMoveTime = value;
        }
    }

    public float StartNameFadeTime
    {
        get
        {
            return startNameFadeTime;
        }

        set
        {
            startNameFadeTime = value;
        }
    }

    public Vector3 StartPlayerNamePositionFrom
    {
        get
        {
            return startPlayerNamePositionFrom;
        }

        set
        {
            startPlayerNamePositionFrom = value;
        }
    }

    public Vector3 StartEnemyNamePositionFrom
    {
        get
        {
            return startEnemyNamePositionFrom;
        }

        set
        {
            startEnemyNamePositionFrom = value;
        }
    }

    public TFontType StartPlayerNameType
    {
        get
        {
            return startPlayerNameType;
        }

        set
        {
            startPlayerNameType = value;
        }
    }

    public TFontType StartEnemyNameType
    {
        get
        {
            return startEnemyNameType;
        }

        set
        {
            startEnemyNameType = value;
        }
    }

    public Vector3 StartEnemyNameRotation
    {
        get
        {
            return startEnemyNameRotation;
        }

        set
        {
            startEnemyNameRotation = value;
        }
    }

    public Vector3 StartPlayerNameRotation
    {
        get
        {
            return startPlayerNameRotation;
        }

        set
        {
            startPlayerNameRotation = value;
        }
    }

    public Vector3 StartEnemyNameRotationFrom
    {
        get
        {
            return startEnemyNameRotationFrom;
        }

        set
        {
            startEnemyNameRotationFrom = value;
        }
    }

    public Vector3 StartPlayerNameRotationFrom
    {
        get
        {
            return startPlayerNameRotationFrom;
        }

        set
        {
            startPlayerNameRotationFrom = value;
        }
    }   

    /// <summary>
    /// Lists the map, field and camera settings inside one bracket, then each player on its own
    /// indented line. The coin, name-display and progress fields are left out.
    /// </summary>
    public override string ToString ()
	{
		// Players is passed as argument 6, but the format string has no placeholder for it. The
		// players appear only through the loop below.
		string result = string.Format ("[RaceInfo: MapId={0}, GuiId={1}, FieldLength={2}, " +
				"FieldLengthInWorldCoordinates={3}, SkillDistance={4}, TimeToRace={5}, " +
				"CooldownOnRaceStart={7}, FirstPlayerPosition={8}, DistanceBetweenFields={9}, StartSignPrefabPosition={10}, FinishPrefabPosition={11}, FieldPrefabPosition={12}, " +
				"CameraFollowSpeed={13}, CameraFollowDistance={14}, " +
				"CameraOnStartMoveFrom={15}, CameraOnStartMoveTo={16}, CameraOnStartRotateFrom={17}, CameraOnStartRotateTo={18}, CameraOnStartIntarpolationTime={19}, " +
				"CameraOnEndMoveFrom={20}, CameraOnEndMoveTo={21}, CameraOnEndRotateFrom={22}, CameraOnEndRotateTo={23}, CameraOnEndInterpolationTime={24}]", 
				MapId, GuiId, FieldLength, FieldLengthInWorldCoordinates, SkillDistance, TimeToRace, Players, CooldownOnRaceStart, FirstPlayerPosition, DistanceBetweenFields, StartSignPrefabPosition, 
				FinishPrefabPosition, FieldPrefabPosition, CameraFollowSpeed, CameraFollowDistance, CameraOnStartMoveFrom, CameraOnStartMoveTo, CameraOnStartRotateFrom, CameraOnStartRotateTo, CameraOnStartIntarpolationTime, 
				CameraOnEndMoveFrom, CameraOnEndMoveTo, CameraOnEndRotateFrom, CameraOnEndRotateTo, CameraOnEndInterpolationTime);

		result = result + Environment.NewLine;
		foreach(KeyValuePair<int, PlayerInfo> x in players) {
			// Each line starts with the player's key, for example "Player 2: [PlayerInfo: ...". A
			// null player entry would throw here.
			result += "\t\tPlayer " + x.Key + ": " + x.Value.ToString() + Environment.NewLine;
		}


		return result;
	}

	/// <summary>
	/// Copies the layout, camera, coin and name-display settings into a new RaceInfo, and gives it
	/// its own player, reward and star-position collections.
	/// </summary>
	public object Clone()
	{
		RaceInfo newRace = new RaceInfo();

		newRace.MapId = this.mapId;
		newRace.GuiId = this.guiId;
		newRace.FieldLength = this.fieldLength;
		newRace.FieldLengthInWorldCoordinates = this.fieldLengthInWorldCoordinates;
		newRace.SkillDistance = this.skillDistance;
		newRace.TimeToRace = this.timeToRace;
		newRace.CooldownOnRaceStart = this.cooldownOnRaceStart;
		newRace.FirstPlayerPosition = this.firstPlayerPosition;
		newRace.DistanceBetweenFields = this.distanceBetweenFields;
		newRace.StartSignPrefabPosition = this.startSignPrefabPosition;
		newRace.FinishPrefabPosition = this.finishSignPrefabPosition;
		newRace.FieldPrefabPosition  = this.fieldPrefabPosition;
		newRace.CameraFollowSpeed = this.cameraFollowSpeed;
		newRace.CameraFollowDistance = this.cameraFollowDistance;
		newRace.CameraOnStartMoveFrom = this.cameraOnStartMoveFrom;
		newRace.CameraOnStartMoveTo = this.cameraOnStartMoveTo;
		newRace.CameraOnStartRotateFrom = this.cameraOnStartRotateFrom;
		newRace.CameraOnStartRotateTo = this.cameraOnStartRotateTo;
		newRace.CameraOnStartIntarpolationTime = this.cameraOnStartIntarpolationTime;
		newRace.CameraOnEndMoveFrom = this.cameraOnEndMoveFrom;
		newRace.CameraOnEndMoveTo = this.cameraOnEndMoveTo;
		newRace.CameraOnEndRotateFrom = this.cameraOnEndRotateFrom;
		newRace.CameraOnEndRotateTo = this.cameraOnEndRotateTo;
		newRace.CameraOnEndInterpolationTime = this.cameraOnEndInterpolationTime;

		foreach(KeyValuePair<int, PlayerInfo> x in this.players) {
			// Each player is cloned, so editing stats or skills on the copy's players leaves this
			// race's players unchanged.
			newRace.players.Add(x.Key, x.Value.Clone() as PlayerInfo);
		}
		// AddRange copies references, so both races hold the same RewardInfo objects. Editing a
		// reward's Params through either race changes it for both.
		newRace.rewards.AddRange(this.rewards);

		newRace.NumberOfCoins = this.numberOfCoins;
		newRace.NumberOfCoinGroups = this.numberOfCoinGroups;

		// Star positions are floats, so copying them one by one gives an independent list with
		// equal values.
		foreach (float position in this.positionsOfStars) { 
			newRace.PositionsOfStars.Add(position);
		}
		
		newRace.DistanceBetweenCoins = this.distanceBetweenCoins;
		newRace.FadingTime = this.fadingTime;
		newRace.CoinTime = this.coinTime;
		newRace.CoinShellCommingOutTime = this.coinShellCommingOutTime;


        newRace.StartPlayerName = startPlayerName;
        newRace.StartPlayerNameType = startPlayerNameType;
        newRace.StartPlayerNameMoveTime = startPlayerNameMoveTime;
        newRace.StartPlayerNamePosition = startPlayerNamePosition;
        newRace.StartPlayerNameRotation = startPlayerNameRotation;
        newRace.StartPlayerNamePositionFrom = startPlayerNamePositionFrom;
        newRace.StartPlayerNameRotationFrom = startPlayerNameRotationFrom;

        newRace.StartEnemyName = startEnemyName;
        newRace.StartEnemyNameType = startEnemyNameType;
        newRace.StartEnemyNameMoveTime = startEnemyNameMoveTime;
        newRace.StartEnemyNamePosition = startEnemyNamePosition;
        newRace.StartEnemyNameRotation = startEnemyNameRotation;
        newRace.StartEnemyNamePositionFrom = startEnemyNamePositionFrom;
        newRace.StartEnemyNameRotationFrom = startEnemyNameRotationFrom;

        newRace.StartNameFadeTime = startNameFadeTime;

        newRace.TimeToBlanketRise = timeToBlanketRise;

		// The completion flags, starsAquired and raceTime are never assigned above, so the copy
		// keeps false, false, 0 and -1.
		return newRace;
	}
}
/// <summary>
/// Reward info.
/// </summary>
public class RewardInfo {
	private RewardType rewardType;
	/// <summary>
	/// Positional string arguments. Which index holds what depends on RewardType, and only
	/// Converter below decodes them.
	/// </summary>
	private List<string> parameters = new List<string>();
	private Converter converter;
	
	public RewardInfo()
	{
		// The converter keeps this instance rather than a snapshot, so its getters always reflect
		// the current RewardType and Params.
		converter = new Converter(this);
	}

	public RewardType RewardType {
		get {
			return rewardType;
		}
		set {
			rewardType = value;
		}
	}

	public List<string> Params {
		get {
			return parameters;
		}
	}

	public Converter Conv {
		get {
			return converter;
        }
    }

    /// <summary>
    /// Turns the string parameters into typed values. Each getter checks RewardType first and
    /// returns a fixed fallback (null, 0 or -1) for types it does not cover. For covered types,
    /// Int32.Parse throws on text that is not an integer, and a missing index throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public class Converter
    {
        RewardInfo info;

		public Converter(RewardInfo info)
        {
            this.info = info;
        }

        /// <summary>
        /// Attribute rewards keep the attribute name at index 0 and the number at index 1.
        /// PointsToAdd reads that number for ADD_ATTRIBUTE, and ValueToSet reads it for
        /// SET_ATTRIBUTE.
        /// </summary>
        public string AttributeType
        {
            get
            {
				if (info.RewardType == RewardType.SET_ATTRIBUTE || info.RewardType == RewardType.ADD_ATTRIBUTE)
                {
                    return info.Params[0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Example: an ADD_SKILL_LEVEL reward with Params {"7", "2"} gives SkillCode 7 and
        /// PointsToAdd 2, while ValueToSet returns -1 for it.
        /// </summary>
        public int PointsToAdd
        {
            get
            {
                if (info.RewardType == RewardType.ADD_ATTRIBUTE || info.RewardType == RewardType.ADD_SKILL_LEVEL)
                {
                    return Int32.Parse(info.Params[1]);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Unlike PointsToAdd, the fallback here is -1, so 0 stays available as a real value to
        /// set. Check RewardType before treating -1 as data.
        /// </summary>
        public int ValueToSet
        {
            get
            {
                if (info.RewardType == RewardType.SET_ATTRIBUTE || info.RewardType == RewardType.SET_SKILL_LEVEL)
                {
                    return Int32.Parse(info.Params[1]);
                }
                else
                {
                    return -1;
                }
            }
        }

        /// <summary>
        /// SPEC_SKILL_CHARGE uses the same layout as the skill-level rewards: the skill code at
        /// index 0, read by SkillCode, and the charge count at index 1.
        /// </summary>
        public int ChargesToAdd
        {
            get
            {
                if (info.RewardType == RewardType.SPEC_SKILL_CHARGE)
                {
                    return Int32.Parse(info.Params[1]);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Coin rewards carry one number at index 0. For example, Params {"50"} gives 50.
        /// </summary>
        public int Coins
        {
            get
            {
                if (info.RewardType == RewardType.COINS)
                {
                    return Int32.Parse(info.Params[0]);
                }
                else
                {
                    return 0;
                }
            }
        }

		public int SkillCode
		{
			get
			{
				// Index 0 holds the skill code for all three skill reward types. Any other type
				// gives -1.
				if (info.RewardType == RewardType.ADD_SKILL_LEVEL || info.RewardType ==  RewardType.SET_SKILL_LEVEL || info.RewardType == RewardType.SPEC_SKILL_CHARGE) {
					return Int32.Parse(info.Params[0]);
				} else {
					return -1;
                }
            }
		}

		public SelectedPartMode PartType
		{
			get {
				if (info.RewardType == RewardType.SKIN)
                {
                    // Skin rewards name the part with one letter at index 0: "B" for body, "S" for
                    // shell and "A" for adornment. The match is case-sensitive.
                    switch (info.Params[0])
                    {
                        case "B":
                            return SelectedPartMode.BODY;
                        case "S":
                            return SelectedPartMode.SHELL;
                        case "A":
                            return SelectedPartMode.ADORNMENT;
                    }
                }
                // Returned for rewards that are not skins, and for any other letter, such as a
                // lowercase "s".
                return SelectedPartMode.NONE;
			}
		}

		public int PartId
		{
			get {
				if (info.RewardType == RewardType.SKIN)
                {
					// Example: Params {"S", "4"} gives PartType SHELL and PartId 4.
					return Int32.Parse(info.Params[1]);
				} else {
					return -1;
                }
            }
        }
    }
}
