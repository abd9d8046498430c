/*
 * Holds one tournament's data: unlock requirements in stars and boost, an open state with a
 * separately stored original value, picture URLs, and races keyed by integer. It sums the stars
 * gained over its races, reports a maximum of three per race, prints itself with one line per
 * race, and deep-copies itself, races included, in Clone.
 */
using System;
using System.Collections.Generic;

public class TournamentInfo: ICloneable
{
	private int requiredStars;
	private int requiredBoost;
	private string name;
	private bool isOpen = false;
	private bool originalIsOpen;
	private string pictureUrl;
	private string lockedPictureUrl;
	private string defaultOpenRacePicture;
	private string defaultLockedRacePicture;
	private string defaultBossPicture;
	private string defaultLockedBossPicture;
	/// <summary>
	/// Races has no setter and hands out this dictionary itself, so callers and Clone add races to
	/// it directly.
	/// </summary>
	private Dictionary<int, RaceInfo> races = new Dictionary<int, RaceInfo>();
	
	public TournamentInfo()
	{
		
	}
	
	public int RequiredStars
	{
		get
		{
			return requiredStars;
		}
		set
		{
			requiredStars = value;
		}
	}
	
	public int RequiredBoost
	{
		get
		{
			return requiredBoost;
		}
		set
		{
			requiredBoost = value;
		}
	}
	
	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}
	
	public bool IsOpen
	{
		get
		{
			return isOpen;
		}
		set
		{
			isOpen = value;
		}
	}
	
	public bool OriginalIsOpen
	{
		get
		{
			return originalIsOpen;
		}
		set
		{
			originalIsOpen = value;
		}
	}
	
	public Dictionary<int, RaceInfo> Races
	{
		get
		{
			return races;	
		}	
	}

	public string PictureUrl
	{
		get
		{
			return pictureUrl;
		}
		set
		{
			pictureUrl = value;
		}
	}
	
	
	public string LockedPictureUrl
	{
		get
		{
			return lockedPictureUrl;
		}
		set
		{
			lockedPictureUrl = value;
		}
	}
	
	/// <summary>
	/// TournamentPictureUrl and DefaultOpenRacePictureUrl read and write the same field, so setting
	/// either one changes both.
	/// </summary>
	public string TournamentPictureUrl 
	{
		get {
			return defaultOpenRacePicture;
		}
		set {
			defaultOpenRacePicture = value;
		}
	}
	
	public string DefaultOpenRacePictureUrl 
	{
		get {
			return defaultOpenRacePicture;
		}
		set {
			defaultOpenRacePicture = value;
		}
	}
	
	public string DefaultLockedRacePictureUrl
	{
		get 
		{
			return defaultLockedRacePicture;	
		}
		set
		{
			defaultLockedRacePicture = value;
		}
	}
	
	public string DefaultBossRacePictureUrl
	{
		get 
		{
			return defaultBossPicture;	
		}
		set
		{
			defaultBossPicture = value;
		}
	}
	
	public string DefaultLockedBossRacePictureUrl
	{
		get 
		{
			return defaultLockedBossPicture;	
		}
		set
		{
			defaultLockedBossPicture = value;
		}
	}
	
	public override string ToString()
	{
		// Placeholder numbers follow argument order, so {0} is RequiredStars and {1} is Name even
		// though Name prints first; the locked and boss picture URLs are not printed.
		string info = string.Format("[TournamentInfo: Name={1}, RequiredStarts={0}, IsOpen={2}, OriginalIsOpen={3}, PictureUrl={4}, DefaultOpenRacePictureUrl={5}, DefaultLockedRacePictureUrl={6}, RequiredBoost={7}]",
                                    RequiredStars, 
		                            Name,
		                            IsOpen,
		                            OriginalIsOpen,
		                            PictureUrl,
		                            DefaultOpenRacePictureUrl,
		                            DefaultLockedRacePictureUrl,
		                            RequiredBoost);
		
		info += Environment.NewLine;
		
		// Each race adds a tab-indented line built from RaceInfo's own string form.
		foreach(KeyValuePair<int, RaceInfo> raceInfo in races)
		{
			info += "\tRace "+raceInfo.Key+": "+raceInfo.Value+Environment.NewLine;
		}
		
		return info;
	}
	
	public int GetAcquiredTournamentStars()
	{
		// Adds up StarsAquired over every race; with no races the sum is 0.
		int starCount = 0;
		
		foreach(KeyValuePair<int, RaceInfo> race in races)
		{
			starCount += race.Value.StarsAquired;
		}
		
		return starCount;
	}
	
	public int GetMaximumTournamentStars()
	{
		// Counts three stars per race, so a tournament with 4 races reports 12.
		return races.Count * 3;
	}
	
	/// <summary>
	/// Numbers and strings are assigned directly, while each race is copied through its own Clone
	/// and cast with as, so a clone that is not a RaceInfo would be stored as null; the copy gets
	/// its own races dictionary.
	/// </summary>
	public object Clone()
	{
		TournamentInfo newTournamentInfo = new TournamentInfo();
		
		newTournamentInfo.RequiredStars = requiredStars;
		newTournamentInfo.RequiredBoost = requiredBoost;
		
		newTournamentInfo.Name = name;
		
		newTournamentInfo.IsOpen = isOpen;
		newTournamentInfo.OriginalIsOpen = originalIsOpen;
		
		newTournamentInfo.PictureUrl = pictureUrl;
		newTournamentInfo.LockedPictureUrl = lockedPictureUrl;
		newTournamentInfo.DefaultOpenRacePictureUrl = defaultOpenRacePicture;
		newTournamentInfo.DefaultLockedRacePictureUrl = defaultLockedRacePicture;
		newTournamentInfo.DefaultBossRacePictureUrl = defaultBossPicture;
		newTournamentInfo.DefaultLockedBossRacePictureUrl = DefaultLockedBossRacePictureUrl;
		
		foreach(KeyValuePair<int, RaceInfo> race in races)
		{
			newTournamentInfo.Races.Add(race.Key, race.Value.Clone() as RaceInfo);
		}
		
		return newTournamentInfo;
	}
}
