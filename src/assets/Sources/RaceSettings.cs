/*
 * Ziskava informacie potrebne k pretekom. Napriklad o losoch s ktorymi sa pobezi... Atd.
 */

using UnityEngine;
using System.Collections.Generic;

using AssemblyCSharp.Game;
using AssemblyCSharp.DBObj;
using AssemblyCSharp.Debug;
using Console = AssemblyCSharp.Debug.LogInterface.Console;

public class RaceSettings: MonoBehaviour
{
	/// <summary>
	/// Static, so it persists across scene loads and decides in Awake whether a new instance
	/// replaces the old one.
	/// </summary>
	public static RaceStartMode raceStartMode = RaceStartMode.FROM_MENU;
	
	private static RaceSettings instanceReference;
	private SnailPlayerModel owner;
	private List<SnailPlayerModel> snailList = new List<SnailPlayerModel>();

	public SnailPlayerModel this[int index]
	{
		get { return snailList[index]; }
	}
	/// <summary>
	/// Returns the live list, so callers see entries added later.
	/// </summary>
	public ICollection<SnailPlayerModel> SnailWithPlayerList
	{
		get { return snailList; }
	}
	public SnailPlayerModel Owner
	{
		get { return owner; }
	}

	private void Awake()
	{
		// Survives scene loads, so settings prepared before a race are still present when the race
		// scene starts.
		DontDestroyOnLoad(this);

		// Any start mode except RESTART makes the newest instance current and destroys the
		// previous component. On RESTART the existing instance and its snail list are kept and the
		// new component is destroyed.
		if (raceStartMode != RaceStartMode.RESTART)
		{//if new race from MENU, discard old data
			if(instanceReference != null)
			{
				Destroy(instanceReference);
			}
			instanceReference = this;
		}
		else
		{
			if (instanceReference == null)
			{
				instanceReference = this;
			}
			else
			{
				Destroy(this);
			}
		}
	}

	//Pridaj objekt
	public void addSnailObject(Snails s)
	{
		// The entry starts unpaired, and getPlayers skips it until addPlayerToSnailObject binds a
		// player.
		snailList.Add(new SnailPlayerModel { SnailObject = s, IngamePlayer = null } );
		Console.writeToConsole ( string.Format("snail {0} added.", s.Name) );
	}
	//Pri inicializacii hry prirad figurke objekt snaila. za snota = true (tyka sa len hraca zvoleneho v menu)
	public void addPlayerToSnailObject(Snails s, AssemblyCSharp.Game.Player p, bool isOwner = false)
	{
		// Matches by reference, so every entry holding this Snails object gets the player. A
		// second owner throws, but only after that entry's IngamePlayer has already been set.
		foreach (SnailPlayerModel snailPlayer in snailList)
		{
			if (snailPlayer.SnailObject == s)
			{
				snailPlayer.IngamePlayer = p;
				if (isOwner)
				{
					if (owner != null)
					{
						throw new System.Exception("Owner is already set! Only one owner can be set.");
					}
					owner = snailPlayer;
				}
			}
		}
	}
	public List<Snails> getSnailObjects()
	{
		List<Snails> result = new List<Snails>();
		foreach (SnailPlayerModel snailPlayer in snailList)
		{
			result.Add( snailPlayer.SnailObject );
		}
		return result;
	}
	public List<AssemblyCSharp.Game.Player> getPlayers()
	{
		List<AssemblyCSharp.Game.Player> players = new List<AssemblyCSharp.Game.Player>();
		foreach (SnailPlayerModel snailPlayer in snailList)
		{
			if (snailPlayer.IngamePlayer != null)
			{
				players.Add(snailPlayer.IngamePlayer );
			}
		}
		return players;
	}
	public static RaceSettings getRaceSettingsInstance()
	{
		return instanceReference;
	}
}
