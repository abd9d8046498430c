/*
 * Holds the menu-side player state: the selected snail, its achievements and statistics, and the
 * local database reset. Start registers the first instance as the shared singleton. Initialize
 * then loads or creates the current snail and copies its part codes onto the main-menu snail. It
 * goes on to run UpdateLocalDB, load skins, statistics and achievements, and seed default skills
 * when none are stored. Initialize reads the singleton through getMenuPlayerInstance, so it must
 * run after Start. isLevelUp and the CurrentSnail setter write their changes straight to storage.
 */
using UnityEngine;
using AssemblyCSharp;
using AssemblyCSharp.Reference;
using AssemblyCSharp.DBObj;

using AssemblyCSharp.Debug;
using Console = AssemblyCSharp.Debug.LogInterface.Console;

public class MenuPlayer : MonoBehaviour
{
	public string flurryApiKey;
	public string flurryApiKeyCydia;
	public string flurryApiKeyGooglePlayFree;
	public bool getPlayerScoreFromReference = false;
	public SetSnailPartsScript snailOnMainMenu;
	
	private int userID;
	/// <summary>
	/// Backing field; writing it directly, as the default-snail path in Initialize does, skips the
	/// persistence done by the CurrentSnail setter.
	/// </summary>
	private Snails currentSnail;
	private int previousScreen; //direction where the back button in the slections will return to
	private static MenuPlayer singleton_instance;
	private Achievements achievements;
	

	private SkinsDB mySkinsDB;
	public bool resetDB = false;
	public int currentDBVersion = 0;

	public bool unlockAllLevels = false;

	private bool isPhoneRooted = false;
	public Snails CurrentSnail {
		get { 
			return currentSnail;
		}
		// Setting a non-null snail also stores its name as the current one; setting null changes
		// only the field.
		set {
			currentSnail = value;
			if (currentSnail != null)
			{
				Snails.saveCurrentSnail(currentSnail.Name);
				if (_DEBUG.logCurrentSnailChanges)
				{
					Console.writeToConsole("CurrentSnail changed to " + currentSnail.Name);
				}
			}
		}
	}
	public int PreviousScreen
	{
		get { return previousScreen;}
		set { previousScreen = value;}
	}
	public Achievements Achievements
	{
		get{ return achievements;}
	}
	
	public bool IsPhoneRooted
	{
		get { return isPhoneRooted; }
		protected set {isPhoneRooted = value;}
	}

	/// <summary>
	/// A later MenuPlayer destroys only its own component, so getMenuPlayerInstance keeps returning
	/// the first one.
	/// </summary>
	void Start()
	{
		if(singleton_instance == null)
		{
			singleton_instance = this;
		}
		else
		{
			Destroy(this);
		}
	}
	private void UpdateLocalDB()
	{
		// Runs when resetDB is set or the stored version is below 1, and bumps the stored version
		// by one. A store at version 0 is reset and saved as 1, and is not reset again unless
		// resetDB is set; resetDB at version 1 resets and saves 2. Clearing resetDB keeps a second
		// call in the same session from resetting again.
		if (resetDB || AssemblyCSharp.DBObj.DBVersion.Load() < 1)
		{
			UnityEngine.Debug.Log("DB: " + AssemblyCSharp.DBObj.DBVersion.Load());
			AssemblyCSharp.DBObj.DBVersion.Save(AssemblyCSharp.DBObj.DBVersion.Load() + 1);
			resetDB = false;
			Achievements.resetAchievements();
			AssemblyCSharp.DBObj.Attributes.resetAttributes();
			CoinsDB tempCoin = CoinsDB.getInstance();
			tempCoin.CoinCount = 0;
			tempCoin.save();
			CurrentSkills.resetSkills();
			NewSkillsDB.Clear();
			OtherOptions tempOpts = OtherOptions.getInstance();
			tempOpts.MasterVolume = 1;
			tempOpts.MusicVolume = 1;
			tempOpts.EffectsVolume = 1;
			tempOpts.save();
			PlayerProgressDB.Reset();
			AssemblyCSharp.DBObj.PurchasedCoins.Reset();
			RacesDB.getInstance().Reset();
			AssemblyCSharp.DBObj.Skills.resetSkills();
			SkinsDB.getInstance().reset();
			Statistics.resetStatistics();
		}
	}
	public void Initialize()
	{
		Snails	tempCurrentSnail = Snails.loadCurrentSnail();
		if ( tempCurrentSnail != null )
		{
			//Load the snail as the current one
			CurrentSnail = tempCurrentSnail;
			
			if (_DEBUG.logMenuPlayerDataGameStart)
			{
				dbg_logMenuPlayerData(Color.magenta);
			}
		}
		else 
		{
			CurrentSnail = null;
		}
		
		// Reached when nothing was loaded; builds a default snail with the first three part codes
		// at 1 and the last two at 0, saves it and records it as current.
		if (currentSnail == null)
		{
			//Default Snail
			currentSnail = new Snails();
			currentSnail.Name = "currentSnail";
			currentSnail.PartCodes[0]=1;
			currentSnail.PartCodes[1]=1;
			currentSnail.PartCodes[2]=1;
			currentSnail.PartCodes[3]=0;
			currentSnail.PartCodes[4]=0;
			currentSnail.SaveMeFull();
			Snails.saveCurrentSnail(currentSnail.Name);
		}else
		{
			snailOnMainMenu.head		=currentSnail.PartCodes[0];
			snailOnMainMenu.body		=currentSnail.PartCodes[1];
			snailOnMainMenu.shell		=currentSnail.PartCodes[2];
			snailOnMainMenu.adornment	=currentSnail.PartCodes[3];
			snailOnMainMenu.extension	=currentSnail.PartCodes[4];
		}
		// Goes through the singleton rather than this instance, which is why Start must already
		// have run.
		getMenuPlayerInstance ().snailOnMainMenu.HideAdornment ();
		UpdateLocalDB();
		mySkinsDB = SkinsDB.getInstance();
		mySkinsDB.load();
		mySkinsDB.UnlockDefaultBodyParts(currentSnail);
		Statistics temp = new Statistics();
		temp.load();
		// Achievements wraps the loaded statistics, and AchievementInitializer receives this
		// player before the stored achievement state is loaded. The save handlers are attached
		// only after both loads, so changes raised from then on save both statistics and
		// achievements.
		achievements = new Achievements(temp);
		AchievementInitializer.init(this);
		achievements.load();
		temp.OnChanged += temp.save;
		temp.OnChanged += achievements.save;

		// Seeds two level-1 skills, codes 11 and 24 with charges taken from SkillCode.Decode, when
		// the store returns null or an empty list for this snail.
		if (AssemblyCSharp.DBObj.Skills.loadAllSnailSkills(currentSnail.Name) == null || AssemblyCSharp.DBObj.Skills.loadAllSnailSkills(currentSnail.Name).Count == 0)
		{
			currentSnail.SnailSkills.Add(new Skills(currentSnail.Name, 11, 1, SkillCode.Decode(11, 1).SkillCharge));
			currentSnail.SnailSkills.Add(new Skills(currentSnail.Name, 24, 1, SkillCode.Decode(24, 1).SkillCharge));
			currentSnail.SaveMeFull();
		}
		// The active skill record is checked separately, so a snail that has stored skills but no
		// active record still gets the same two codes.
		if (AssemblyCSharp.DBObj.CurrentSkills.load(currentSnail.Name).Count == 0)
		{
			CurrentSkills tempC = new CurrentSkills();
			tempC.Name = currentSnail.Name;
			tempC.ActualSkills.Add(11);
			tempC.ActualSkills.Add(24);
			tempC.save();
		}
	}
	static public GameObject getMenuPlayerGameObject(string gameObjectName = "MenuPlayer")
	{
		return GameObject.Find(gameObjectName);
	}
	static public MenuPlayer getMenuPlayerInstance()
	{
		return singleton_instance;
	}
	/// <summary>
	/// Writes the selected snail's name, XP, attributes and skills to the in-game console in colour
	/// c; skills appear as code-level pairs separated by spaces, for example "11-1 24-1 ".
	/// </summary>
	public void dbg_logMenuPlayerData(Color c)
	{
		Console.writeToConsole("-- DUMPING MENUPLAYER DATA --",Severity.NONE,c);
		Console.writeToConsole("- Achievements:",Severity.ERROR);
		
		//Currently selected snail (almost everything on the snail can be changed ingame)
		Console.writeToConsole("- Snail selected:",Severity.NONE,c);
		if (currentSnail == null)
		{
			Console.writeToConsole("Current snail is not set!",Severity.NONE,c);
		}
		else
		{
			Console.writeToConsole(string.Format("name: {0}",currentSnail.Name),Severity.NONE,c);
			Console.writeToConsole(string.Format("xp: {0}",currentSnail.ExperiencePoints),Severity.NONE,c);
			Console.writeToConsole(string.Format("attributes: STR: {0}, DEX: {1}, SPD: {2}",currentSnail.SnailAttributes.Strength,currentSnail.SnailAttributes.Dexterity,currentSnail.SnailAttributes.Speed),Severity.NONE,c);
			string skills = string.Empty;
			foreach (Skills s in currentSnail.SnailSkills)
			{
				skills += string.Format("{0}-{1} ",s.SkillCode,s.SkillLevel );
			}
			Console.writeToConsole(string.Format("skills: {0}",skills),Severity.NONE,c);
		}

		Console.writeToConsole("-----------------------------",Severity.NONE,c);
		Console.writeToConsole(" ");
	}
	/// <summary>
	/// Adds the XP, saves, and returns whether the level from PlayerLevel.ConvertToLevel rose. Any
	/// rise grants exactly one attribute point and one skill point, so a gain that jumps two levels
	/// still adds one of each.
	/// </summary>
	public bool isLevelUp(int gainedXP)
	{
		int oldLevel = PlayerLevel.ConvertToLevel(currentSnail.ExperiencePoints);
		currentSnail.ExperiencePoints += gainedXP;
		int newLevel = PlayerLevel.ConvertToLevel(currentSnail.ExperiencePoints);
		currentSnail.SaveMeFull();
		if ((newLevel - oldLevel) > 0)
		{
			currentSnail.UnUsedAttributePoints += 1;
			currentSnail.UnUsedSkillPoints += 1;
			currentSnail.SaveMeFull();
			return true;
		}
		return false;
	}
	/// <summary>
	/// Only the resume transition (pause false) is logged, and only when the Flurry plugin is
	/// active.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		if (!pause) {
			MenuHandler mh = MenuHandler.GetInstance();
			bool activePluginFlurry = PluginManager.activePlugins.flurry;
			if(activePluginFlurry){
				FlurryManager.LogEvent( "app_resume" );
			}
		}
	}
}
