using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp.Reference
{
/// <summary>
/// The DESCRIPTION placeholders follow PROPERTIES_IN_DESCRIPTION order: {0} takes Distance and {1}
/// takes Cooldown. Reordering that array swaps the numbers shown in the text.
/// </summary>
public static class SkillLevel_GeneralTrap_premium
{
	private const string NAME="GeneralTrap";
	private const int TIER=1; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=3;//when get this level, the skill is no longer updating
	private const string STORY="KABOOOOOM!!!";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="Places a bomb in front of your enemy, the explosion knocks your target back by {0} mm. \n Cooldown: {1} seconds";
	/// <summary>
	/// Keyed by level. Every value array must be long enough for the fixed price and measure
	/// indices used in GetSkillParams, or that call throws IndexOutOfRangeException.
	/// </summary>
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	/// <summary>
	/// Keyed by level, 0 to 5. Any level GetSkillParams is asked for needs an entry here as well as
	/// in parameters.
	/// </summary>
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"Distance","Cooldown"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"Duration"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		// Keys 0 to 3 are the only levels this skill can serve. All four rows currently hold the
		// same values, so each level returns identical numbers and price.
		parameters.Add(0,new float[]{1,-1,1,100});
		parameters.Add(1,new float[]{1,-1,1,100});
		parameters.Add(2,new float[]{1,-1,1,100});
		parameters.Add(3,new float[]{1,-1,1,100});
		// ready is set only after every Add has run. Dictionary.Add throws ArgumentException on a
		// key already present, so a second run of FillValues would fail; this flag keeps it to one
		// run.
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		// The text alternates between Rank 1 and Rank 2 by key. Levels 0, 2 and 4 share one
		// string, and levels 1, 3 and 5 share the other.
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		// Same pattern as ready: rankSpecifications.Add would throw on the second run for key 0,
		// so FillRanks must run only while readyRank is false.
		readyRank=true;
	}
	/// <summary>
	/// level must be a key in both parameters (0 to 3 here) and rankSpecifications (0 to 5), or the
	/// dictionary indexer throws KeyNotFoundException. A negative level fails this way, and so does
	/// level 4 or higher, which clears rankSpecifications but not parameters.
	/// </summary>
	public static SkillParameters GetSkillParams(int level)
	{
		// Both tables are filled on first use, not at type load. Each flag is checked on its own,
		// so the two tables are filled independently of each other.
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// LevelMeasure and LevelPrice are read at fixed indices 2 and 3 because every array in
		// FillValues holds four values. Adding or removing a value shifts them, so these indices
		// must change with the arrays. The int cast truncates toward zero: a stored 99.7 would
		// give a price of 99.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][3],
			LevelMeasure=(int)parameters[level][2]
		};
	}

};

public static class SkillLevel_Ghost_premium
{
	private const string NAME="Ghost";
	private const int TIER=3; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=2;//when get this level, the skill is no longer updating
	private const string STORY="\"Here's to alcohol: the cause of, and answer to, all of life's problems.\" \n (Matt Groening)";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="Summons the ghost of the Ghoul. The ghost absorbs the traps in front of you. \n ";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"DurationTime","Cooldown","GlobalCooldown"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"DurationOnField","Cooldown", "GlobalCooldown","DurationTime"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		parameters.Add(0,new float[]{3,20,1,3,40,-1,1,100});
		parameters.Add(1,new float[]{3,20,1,3,40,-1,1,100});
		parameters.Add(2,new float[]{6,20,1,3,40,-1,1,100});
		parameters.Add(3,new float[]{10,3,1,10,10,-1,1,100});
		parameters.Add(4,new float[]{3,20,1,3,40,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Eight values per array, four fields plus three trailing ones plus, in total, 8. So index
		// 7 gives LevelPrice and index 6 gives LevelMeasure; level 2 reads 100 and 1.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][7],
			LevelMeasure=(int)parameters[level][6]
		};
	}

};

public static class SkillLevel_Hobble_premium
{
	private const string NAME="Hobble";
	private const int TIER=0; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=1;//when get this level, the skill is no longer updating
	private const string STORY="A giant hobble appears in front of the snail who is stupid enough to step in it...";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="Shackles the opponent with a heavy hobble, reducing movement speed. \n ";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"DecreasePush","Cooldown","DurationPush"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"DurationPush","DurationOnField","Cooldown","GlobalCooldown","DecreasePush"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		parameters.Add(0,new float[]{5,8,6,1,20,3,3,50});
		parameters.Add(1,new float[]{5,8,6,1,20,3,3,50});
		parameters.Add(2,new float[]{5,8,14,5,40,-1,1,100});
		parameters.Add(3,new float[]{5,8,14,5,40,-1,1,100});
		parameters.Add(4,new float[]{5,8,6,1,20,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Eight values per array, so the price is at index 7 and the measure at 6. Levels 0 and 1
		// give LevelPrice 50 and LevelMeasure 3, and levels 2 to 4 give 100 and 1.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][7],
			LevelMeasure=(int)parameters[level][6]
		};
	}

};
public static class SkillLevel_HolySacriface_premium
{
	private const string NAME="Holy Sacrifice";
	private const int TIER=3; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=2;//when get this level, the skill is no longer updating
	private const string STORY="Great achievement is usually born of great sacrifice, and is never the result of selfishness. ";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="You receive the blessing of Heaven, allowing you to approach the opponent in front of you. \n ";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"CatchUpTime","Cooldown","GlobalCooldown","PullingMeasure","DurationTime"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"DurationTime","Cooldown","GlobalCooldown","CatchUpTime","PullingMeasure","PullingRuin"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		parameters.Add(0,new float[]{4.5f,30,1,3,1.3f,0,-1,1,100});
		parameters.Add(1,new float[]{4.5f,30,1,3,1.3f,0,-1,1,100});
		parameters.Add(2,new float[]{4.5f,20,1,3,1.3f,0,-1,1,100});
		parameters.Add(3,new float[]{4.5f,45,5,3,1.3f,0,-1,1,100});
		parameters.Add(4,new float[]{4.5f,30,1,3,1.3f,0,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Nine values per array, six fields plus three, so indices 8 and 7 hold the price and
		// measure. Each level shown yields 100 and 1.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][8],
			LevelMeasure=(int)parameters[level][7]
		};
	}

};
public static class SkillLevel_Hulk_premium
{
	private const string NAME="Rage";
	private const int TIER=2; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=2;//when get this level, the skill is no longer updating
	private const string STORY="Behold the fury of the big green beast!";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="Transforms you into a raging beast, increasing your speed. \n ";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"IncreaseStrength","IncreaseSpeed","Cooldown","DurationPush"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"DurationPush","DurationOnField","Cooldown","GlobalCooldown","IncreaseSpeed","IncreaseStrength"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		// This table has keys 0 to 5, one more than the other five-row skills. Level 5 resolves in
		// both dictionaries only here.
		parameters.Add(0,new float[]{3,8,15,1,55,0,-1,1,100});
		parameters.Add(1,new float[]{3,8,15,1,55,0,-1,1,100});
		parameters.Add(2,new float[]{5,8,15,1,55,0,-1,1,100});
		parameters.Add(3,new float[]{3,8,18,5,50,50,-1,1,100});
		parameters.Add(4,new float[]{3,8,18,1,55,0,-1,1,100});
		parameters.Add(5,new float[]{3,8,18,5,55,0,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Nine values per array, so index 8 is LevelPrice and index 7 LevelMeasure. For example,
		// level 5 yields 100 and 1.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][8],
			LevelMeasure=(int)parameters[level][7]
		};
	}

};
/// <summary>
/// Here DESCRIPTION uses {1} before {0}. Under the rule that {0} is the first name in
/// PROPERTIES_IN_DESCRIPTION, the slide count comes from DurationPush and the cooldown from
/// Cooldown.
/// </summary>
public static class SkillLevel_Infection_premium
{
	private const string NAME="Infection";
	private const int TIER=2; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=2;//when get this level, the skill is no longer updating
	private const string STORY="tba...";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="Places an infected puddle before an enemy, whoever slides into the puddle becomes sick. This effect prevents an enemy from skill using for {1} slides. \nCooldown: {0} seconds";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"Cooldown","DurationPush"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"DurationPush","DurationOnField","CoolDown","GlobalCooldown"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		parameters.Add(0,new float[]{5,8,6,1,-1,1,100});
		parameters.Add(1,new float[]{5,8,6,1,-1,1,100});
		parameters.Add(2,new float[]{4,8,14,5,-1,1,100});
		parameters.Add(3,new float[]{6,8,14,5,-1,1,100});
		parameters.Add(4,new float[]{6,8,14,1,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Arrays here hold seven values, four fields plus three trailing ones. So LevelPrice is
		// read at index 6 and LevelMeasure at 5; for every level shown, that gives price 100 and
		// measure 1.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][6],
			LevelMeasure=(int)parameters[level][5]
		};
	}

};
/// <summary>
/// PROPERTIES_IN_DESCRIPTION is empty, and DESCRIPTION has no placeholder, so the two agree. Adding
/// a {0} to the text needs a matching name in that array.
/// </summary>
public static class SkillLevel_IntimidationRevenge_premium
{
	private const string NAME="Intimidation Revenge";
	private const int TIER=-1; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=3;//when get this level, the skill is no longer updating
	private const string STORY="...";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="...";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"DurationOnField","Cooldown","GlobalCooldown","DurationPush","Slow","SpeedDebuff"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		parameters.Add(0,new float[]{10,6,0,5,0.5f,0.5f,-1,1,100});
		parameters.Add(1,new float[]{10,6,0,5,0.5f,0.5f,-1,1,100});
		parameters.Add(2,new float[]{10,6,0,5,0.5f,0.5f,-1,1,100});
		parameters.Add(3,new float[]{10,14,5,5,0.5f,0.5f,-1,1,100});
		parameters.Add(4,new float[]{10,14,0,5,0.5f,0.5f,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Nine values per array, six fields plus three, so index 8 is the price and index 7 the
		// measure. For example, level 3 yields LevelPrice 100 and LevelMeasure 1.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][8],
			LevelMeasure=(int)parameters[level][7]
		};
	}

};
public static class SkillLevel_Intimidation_premium
{
	private const string NAME="Intimidation";
	private const int TIER=3; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=2;//when get this level, the skill is no longer updating
	private const string STORY="Don't dare to attack me!!!";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="Roars at the opponent laying traps in front of you, causing it to tremble with fear. \n ";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"Cooldown","GlobalCooldown","OriginalDurationPush"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"DurationOnField","Cooldown","GlobalCooldown","OriginalDurationPush","DebuffToApply","SkillLevel"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		parameters.Add(0,new float[]{8,12,1,5,70,1,-1,1,100});
		parameters.Add(1,new float[]{8,12,1,5,70,1,-1,1,100});
		parameters.Add(2,new float[]{8,8,1,5,70,1,-1,1,100});
		parameters.Add(3,new float[]{8,18,5,5,70,3,-1,1,100});
		parameters.Add(4,new float[]{8,18,1,5,70,1,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Nine values per array, so indices 8 and 7 give LevelPrice 100 and LevelMeasure 1 for
		// every level shown.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][8],
			LevelMeasure=(int)parameters[level][7]
		};
	}

};
public static class SkillLevel_Lasso_premium
{
	private const string NAME="Lasso";
	private const int TIER=1; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=1;//when get this level, the skill is no longer updating
	private const string STORY="KABOOOOOM!!!";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="Pulls back the opponent in front of you. \n";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"Distance","Cooldown"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"Cooldown","GlobalCooldown","Distance","LassoTravelingTime","Duration"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		// In rows 0 to 3 the third-from-last value is 3, and in row 4 it is -1. That value sits
		// between the fields and the measure/price pair, and GetSkillParams does not read it
		// directly.
		parameters.Add(0,new float[]{6,1,40,0.3f,0.3f,3,3,50});
		parameters.Add(1,new float[]{6,1,40,0.3f,0.3f,3,3,50});
		parameters.Add(2,new float[]{6,1,50,0.3f,0.3f,3,1,100});
		parameters.Add(3,new float[]{14,5,100,0.5f,0.5f,3,1,100});
		parameters.Add(4,new float[]{8,1,40,0.3f,0.3f,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Eight values per array, so index 7 is LevelPrice and index 6 LevelMeasure. Levels 0 and
		// 1 give 50 and 3; levels 2 to 4 give 100 and 1.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][7],
			LevelMeasure=(int)parameters[level][6]
		};
	}

};
public static class SkillLevel_Lucky_premium
{
	private const string NAME="Lucky";
	private const int TIER=0; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=2;//when get this level, the skill is no longer updating
	private const string STORY="Hits the target snail in the head with a giant hammer.";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="Under the effect of luck, you can enjoy cooldown reduction. \n ";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"DurationPush","Cooldown"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"Cooldown","GlobalCooldown","Duration","NegativeCD","MinProccNumber","MaxProccNumber"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		parameters.Add(0,new float[]{120,1,15,2,2,5,-1,1,100});
		parameters.Add(1,new float[]{120,1,15,2,2,5,-1,1,100});
		parameters.Add(2,new float[]{120,1,30,2,4,10,-1,1,100});
		parameters.Add(3,new float[]{120,8,30,2,5,9,-1,1,100});
		parameters.Add(4,new float[]{120,1,15,2,5,5,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Nine values per array, so indices 8 and 7 give LevelPrice 100 and LevelMeasure 1 for
		// each level shown.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][8],
			LevelMeasure=(int)parameters[level][7]
		};
	}

};
public static class SkillLevel_Preparation_premium
{
	private const string NAME="Preparation";
	private const int TIER=0; //Hierarchy of skills
	private const int MAXIMUM_LEVEL=2;//when get this level, the skill is no longer updating
	private const string STORY="Hits the target snail in the head with a giant hammer.";
	//{0} means first element from PROPERTIES_IN_DESCRIPTION 
	private const string DESCRIPTION="Immediatly resets the cooldown on all of your skills. \n ";
	private static Dictionary<int,float[]> parameters=new Dictionary<int, float[]>();
	private static Dictionary<int,string> rankSpecifications=new Dictionary<int, string>();
	private static bool ready=false;
	private static bool readyRank=false;
	//changable values in description of skill (custom one, another are standart COOLDOWN, DURATION
	private static string[] PROPERTIES_IN_DESCRIPTION=new string[]{"DurationPush","Cooldown"};
	//Level params
	//they are values that cant be shown (like TargetCooldown it is influences properties from PROPERTIES_IN_DESCRIPTION)
	//  DONT FORGOT TO MAKE CUSTOM SkillParams (it is forSkillEditor) class consistent in use of this properties
	public static string[] FIELDS_IN_EDITOR=new string[]{"Cooldown"};//Fields on global skills datas (on strings from parameters, 0 in array is not visible)
	private static void FillValues()
	{
		// The first value lines up with the single name Cooldown in FIELDS_IN_EDITOR. It is 25 at
		// levels 0, 1 and 4, 15 at level 2 and 12 at level 3.
		parameters.Add(0,new float[]{25,-1,1,100});
		parameters.Add(1,new float[]{25,-1,1,100});
		parameters.Add(2,new float[]{15,-1,1,100});
		parameters.Add(3,new float[]{12,-1,1,100});
		parameters.Add(4,new float[]{25,-1,1,100});
		ready=true;
	}
	private static void FillRanks()
	{
		//Specifies what should be new in rank 1 (2,3 and so on up to 5)
		rankSpecifications.Add(0,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(1,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(2,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(3,"Rank 2: Increases the effectiveness of this skill.");
		rankSpecifications.Add(4,"Rank 1: Increases the effectiveness of this skill.");
		rankSpecifications.Add(5,"Rank 2: Increases the effectiveness of this skill.");
		readyRank=true;
	}
	public static SkillParameters GetSkillParams(int level)
	{
		if (!ready) {
			FillValues();
		}
		if (!readyRank) {
			FillRanks();
		}
		// Four values per array, one field plus three trailing ones, so indices 3 and 2 hold the
		// price and measure. Level 2 yields 100 and 1.
		return new SkillParameters { 
			Description=DESCRIPTION,
			RankDescription=rankSpecifications[level],
			MaximumLevel=MAXIMUM_LEVEL,
			Name=NAME,
			Tier=TIER,
			Params=parameters[level],
			PropertiesInDescription=PROPERTIES_IN_DESCRIPTION,
			Story=STORY,
			LevelPrice=(int)parameters[level][3],
			LevelMeasure=(int)parameters[level][2]
		};
	}

};
}
