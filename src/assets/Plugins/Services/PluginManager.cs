/*
 * Lazily created singleton with a static set of three plugin switches, all on by default.
 * InitializePlugins starts a Flurry session with the flurryApiKey of the MenuPlayer component on
 * the scene object named MenuPlayer, or with an empty key when either is missing. It then touches
 * StoreKitHandler.Instance so that its constructor subscribes to the store events.
 */
using UnityEngine;

public class PluginManager
{
	[System.Serializable]
	public class ActivePlugins
	{
		public bool inAppPurchasing = true;
		public bool moreGames = true;
		public bool flurry = true;
	}

	private static PluginManager instance;
	private static ActivePlugins active = new ActivePlugins();

	public static PluginManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PluginManager();
			}
			return instance;
		}
	}

	public static ActivePlugins activePlugins
	{
		get { return active; }
	}

	public void InitializePlugins()
	{
		if (active.flurry)
		{
			GameObject menuPlayer = GameObject.Find("MenuPlayer");
			MenuPlayer player = menuPlayer != null ? menuPlayer.GetComponent<MenuPlayer>() : null;
			FlurryAgent.StartSession(player != null ? player.flurryApiKey : string.Empty);
		}
		if (active.inAppPurchasing)
		{
			// its first use starts listening to the store
			StoreKitHandler handler = StoreKitHandler.Instance;
		}
	}
}
